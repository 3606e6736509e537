/*
 * Ten search fields for service questions, numbered 0 to 9, the same range as
 * ServiceCenter.SearchType.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 客服问题的查询字段
    /// </summary>
    public enum SearchFieldEnum
    {
        按周 = 0,
        按月 = 1,
        月 = 2,
        按我的问题类型 = 3,
        我参与的问题 = 4,
        我关注的问题 = 5,
        按问题标题搜索 = 6,
        按提问人搜索 = 7,
        按最终回复人搜索 = 8,
        综合搜索 = 9
    }
}
