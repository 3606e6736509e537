/*
 * Looks up a node's reference-relation records and resolves them to nodes through NodeService. The
 * three overloads take an identifier, a node or a node id: the first delegates to the second, and
 * the last returns the referenced nodes themselves.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    public class NodeReferenceRelationService : CachedBaseService<NodeReferenceRelation, ContentManageDbContext>
    {
        private readonly NodeService nodeService;
        public NodeReferenceRelationService(GenericCachedRepository<NodeReferenceRelation, ContentManageDbContext> repository, NodeService nodeService, IPowerCache powerCache)

            : base(repository, powerCache)
        {
            this.nodeService = nodeService;
        }
        public Dictionary<int, Node> GetNodeReferenceRelation(string identifier)
        {
            Node node = nodeService.GetNodeByIdentifier(identifier);

            return GetNodeReferenceRelation(node);
        }
        public Dictionary<int, Node> GetNodeReferenceRelation(Node node)
        {
            var referenceNodes = GetMany(pi => pi.NodeId == node.NodeId)?.Distinct()?.ToList();

            // No relations gives an empty dictionary here, while the int overload returns null in
            // the same case.
            if (referenceNodes == null || !referenceNodes.Any())
            {
                return new Dictionary<int, Node>();
            }

            var nodes = nodeService.GetMany(n => referenceNodes.Select(r => r.NodeId).Distinct().Contains(n.NodeId));
            // Relations are grouped by ReferenceNodeId, so duplicate keys collapse to their first
            // entry; since every relation was filtered to this node's NodeId, each value is this
            // node, or null if it wasn't loaded.
            var nodeDictionary = referenceNodes.ToLookup(s => s.ReferenceNodeId, s => nodes.SingleOrDefault(c => c.NodeId == s.NodeId))
                .ToDictionary(t => t.Key, t => t.FirstOrDefault());

            return nodeDictionary;
        }

        public IEnumerable<Node> GetNodeReferenceRelation(int nodeId)
        {
            var referenceNodes = GetMany(pi => pi.NodeId == nodeId)?.Distinct()?.ToList();

            if (referenceNodes == null || !referenceNodes.Any())
            {
                return null;
            }

            return nodeService.GetMany(n => referenceNodes.Select(r => r.ReferenceNodeId).Distinct().Contains(n.NodeId));
        }
    }
}
