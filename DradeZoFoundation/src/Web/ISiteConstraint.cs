/*
 * Marks data that belongs to one site, exposing only its site Id.
 */
namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 属于某个站点的数据：管理时只能操作当前站点的
    /// </summary>
    public interface ISiteConstraint
    {
        int SiteId { get; }
    }
}
