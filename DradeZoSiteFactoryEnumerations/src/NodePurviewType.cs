/*
 * Node browsing permission: 开放 is 0, 游客 is 1 and 会员 is 2.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 节点的浏览权限
    /// </summary>
    public enum NodePurviewType
    {
        开放 = 0,
        游客 = 1,
        会员 = 2
    }
}
