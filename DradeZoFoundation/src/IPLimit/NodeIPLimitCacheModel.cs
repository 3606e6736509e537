/*
 * Cached IP-limit entry for a node, adding the node's id and depth to the inherited
 * request-filtering fields.
 */
using DradeZo.Foundation.RequestFiltering;

namespace DradeZo.Foundation.IPLimit
{
    /// <summary>
    /// 有 IP 访问限制的节点
    /// </summary>
    public class NodeIPLimitCacheModel : RequestFilteringCacheModel
    {
        public int NodeId { get; set; }

        public int Depth { get; set; }
    }
}
