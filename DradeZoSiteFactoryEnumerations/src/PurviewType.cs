/*
 * Browse permission levels for a node, numbered 0 to 2.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 节点的浏览权限类型
    /// </summary>
    public enum PurviewType
    {
        Open = 0,
        Registered = 1,
        Full = 2
    }
}
