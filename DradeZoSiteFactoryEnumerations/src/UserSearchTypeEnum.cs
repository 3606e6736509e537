/*
 * Holds a single member, title search, with the value 0.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 会员问题的查询字段
    /// </summary>
    public enum UserSearchTypeEnum
    {
        按问题标题搜索 = 0
    }
}
