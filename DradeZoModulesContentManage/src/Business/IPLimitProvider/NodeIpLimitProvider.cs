/*
 * Supplies IP limits for nodes, both the node's own limit and the limits of the nodes above it,
 * all read through NodeLogic. A node that cannot be found yields a null limit.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business.IPLimitProvider;

public class NodeIPLimitProvider : IIPLimitProvider, IInjectedService
{
    private readonly NodeLogic nodeLogic;

    public NodeIPLimitProvider(NodeLogic nodeLogic)
    {
        this.nodeLogic = nodeLogic;
    }

    public string GetIPLimit(int id)
    {
        Node node = nodeLogic.GetEntity(n => n.NodeId == id);
        return node?.IPLimit;
    }

    /// <summary>
    /// Only ancestors with a non-empty limit are kept, ordered from the deepest upward. When none
    /// qualify, the method returns null rather than an empty list.
    /// </summary>
    public IEnumerable<string> GetParentIPLimit(int id)
    {
        List<Node> parentNodes = nodeLogic.GetParentNodes(id).Where(x => !string.IsNullOrEmpty(x.IPLimit))?.OrderByDescending(x => x.Depth)?.ToList();
        if (parentNodes != null && parentNodes.Any())
        {
            return parentNodes.Select(x => x.IPLimit).ToList();
        }
        return null;
    }
}
