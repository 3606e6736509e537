/*
 * Node type values 0 through 3; OrdinaryNode shares 1 with Content, and SinglePage shares 2 with
 * Container.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 节点类型
    /// </summary>
    public enum NodeType
    {
        General = 0,
        Content = 1,
        Container = 2,
        PublicNode = 3,
        OrdinaryNode = 1,
        SinglePage = 2
    }
}
