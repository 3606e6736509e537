/*
 * Contravariant in TModel, so an implementation for a base type also serves derived models.
 */
namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 控制器给出数据来源的站点：来源站点也可以操作这条数据
    /// </summary>
    public interface ICustomSourceSiteIdConstraint<in TModel>
    {
        int CustomGetSourceSiteIdConstraint(TModel model);
    }
}
