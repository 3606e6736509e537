namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 控制器自己给出数据所属的站点（数据不实现 ISiteConstraint 时）
    /// </summary>
    public interface ICustomSiteConstraint<in TModel>
    {
        int CustomGetSiteConstraint(TModel model);
    }
}
