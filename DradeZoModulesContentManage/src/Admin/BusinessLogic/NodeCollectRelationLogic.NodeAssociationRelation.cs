/*
 * Builds the association view model for a node by gathering four groups of related nodes: nodes it
 * references, nodes that reference it, nodes it collects from, and nodes or external interfaces
 * that collect it. Each group follows the same path: read relation rows, take the other side's
 * node ids, load those nodes, load their sites, then join the two on SiteId and serialize the
 * result to JSON for display. Node-to-node collect relations are picked out by
 * DataExchangeInterfaceId == 0, and relations with an external interface by a value above zero.
 * The referencing and collected-by groups are skipped when the node's stored counters are zero.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation,
        GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
        /// <summary>
        /// Fills a new view model from the node's relations and returns it; properties of skipped
        /// groups keep their initial values.
        /// </summary>
        public NodeAssociationViewModel GetNodeAssociationRelation(Node node)
        {
            var nodeAssociationViewModel = new NodeAssociationViewModel
            {
                NodeId = node.NodeId,
            };
            // Local copy of the injected reference-relation logic used for both reference
            // directions below.
            var nodeReferenceRelationLogic = this.nodeReferenceRelationLogic;


            // The counter gates the outgoing-reference queries, so a node with a count of zero
            // gets no ReferenceNodeIds or ReferenceNodeDisplay even if relation rows exist.
            if (node.NodeReferenceCount > 0)
            {
                // Relation rows whose NodeId is this node point outward; ReferenceNodeId is the
                // node being referenced.
                var referenceNodeIds = 
                    nodeReferenceRelationLogic.GetMany(r => r.NodeId == node.NodeId)
                        .Select(s => s.ReferenceNodeId).ToList();
                nodeAssociationViewModel.ReferenceNodeIds = referenceNodeIds;

                // Loads only id, name and site of the referenced nodes, projected into an
                // anonymous type for the join below.
                var referenceNodes =
                nodeLogic.GetMany(n => referenceNodeIds.Contains(n.NodeId)).Select(n => new
                {
                    n.NodeId,
                    n.NodeName,
                    n.SiteId,
                })
                    .ToList();

                // Looks up only the sites that host the referenced nodes; repeated SiteIds from
                // several nodes on one site yield one site row.
                var sites =
                    siteLogic.GetMany(s => referenceNodes.Select(n => n.SiteId).Contains(s.SiteId))
                        .Select(s => new
                        {
                            s.SiteId,
                            s.SiteName,
                        })
                        .ToList();

                // Inner join, so a referenced node whose SiteId matches no loaded site is dropped
                // from the display JSON while its id stays in ReferenceNodeIds.
                var referenceNodeDisplayNames =
                    from n in referenceNodes
                    join s in sites
                    on n.SiteId equals s.SiteId
                    select new
                    {
                        n.NodeId,
                        n.NodeName,
                        s.SiteName,
                    };
                nodeAssociationViewModel.ReferenceNodeDisplay = JsonConvert.SerializeObject(referenceNodeDisplayNames);
            }

            // The reverse direction has no counter gate and is always queried: rows whose
            // ReferenceNodeId is this node, taking their NodeId.
            var referencedByNodeIds =
                nodeReferenceRelationLogic.GetMany(r => r.ReferenceNodeId == node.NodeId)
                    .Select(s => s.NodeId).ToList();

            nodeAssociationViewModel.ReferencedByNodeIds = referencedByNodeIds;

            var referencedByNodes =
            nodeLogic.GetMany(n => referencedByNodeIds.Contains(n.NodeId)).Select(n => new
            {
                n.NodeId,
                n.NodeName,
                n.SiteId,
            }).ToList();

            var referencedBySites =
                siteLogic.GetMany(s => referencedByNodes.Select(n => n.SiteId).Contains(s.SiteId))
                    .Select(s => new
                    {
                        s.SiteId,
                        s.SiteName,
                    })
                    .ToList();

            // Serialized as an array of objects with NodeId, NodeName and SiteName, the same shape
            // as the other display strings except the collected-by one.
            var referencedByNodesDisplayName =
                from n in referencedByNodes
                join s in referencedBySites
                on n.SiteId equals s.SiteId
                select new
                {
                    n.NodeId,
                    n.NodeName,
                    s.SiteName,
                };

            nodeAssociationViewModel.ReferencedByNodeDisplay = JsonConvert.SerializeObject(referencedByNodesDisplayName);

            // The relation rows are kept, not just the ids, because the IsAutoPush flag is read
            // from them again for the auto-approve list.
            var collectRelations =
                GetMany(r => r.NodeId == node.NodeId && r.DataExchangeInterfaceId == 0).ToList();
            var collectNodeIds = collectRelations
                    .Select(s => s.CollectNodeId).ToList();
            nodeAssociationViewModel.CollectNodeIds = collectNodeIds;
            var collectNodes =
            nodeLogic.GetMany(n => collectNodeIds.Contains(n.NodeId)).Select(n => new
            {
                n.NodeId,
                n.NodeName,
                n.SiteId,
            }).ToList();

            var collectNodeSites =
                siteLogic.GetMany(s => collectNodes.Select(n => n.SiteId).Contains(s.SiteId))
                    .Select(s => new
                    {
                        s.SiteId,
                        s.SiteName,
                    })
                    .ToList();

            var collectNodeDisplayNames =
                from n in collectNodes
                join s in collectNodeSites
                on n.SiteId equals s.SiteId
                select new
                {
                    n.NodeId,
                    n.NodeName,
                    s.SiteName,
                };

            nodeAssociationViewModel.CollectNodeDisplay = JsonConvert.SerializeObject(collectNodeDisplayNames);
            // JSON array of the collect node ids whose relation has IsAutoPush set; relations to
            // nodes 12 and 15 with only 15 flagged give "[15]".
            nodeAssociationViewModel.IsAutoApproveNodeIdsStr = JsonConvert.SerializeObject(
                collectRelations
                .Where(c => c.IsAutoPush)
                .Select(c => c.CollectNodeId)
                .ToList()
            );

            // Only nodes whose collected-by counter is positive get CollectedByNodeIds,
            // CollectedByNodeDisplay, ExternalInterfaceTargetInfos or IsAutoPushNodeIdsStr filled.
            if (node.NodeCollectedByCount > 0)
            {
                #region 被采集

                var collectedByNodes = GetMany(r => r.CollectNodeId == node.NodeId && r.DataExchangeInterfaceId == 0)?.ToList();

                // Starts empty so the interface branch can append to it even when no node-to-node
                // rows exist.
                var collectedByNodeNamesList = new List<string>();

                if (collectedByNodes is not null && collectedByNodes.Any())
                {
                    var collectedByNodeIds = collectedByNodes.Select(c => c.NodeId)
                        .ToList();
                    nodeAssociationViewModel.CollectedByNodeIds = collectedByNodeIds;

                    var collectedByNodesInfo =
                    nodeLogic.GetMany(n => collectedByNodeIds.Contains(n.NodeId)).Select(n => new
                    {
                        n.NodeId,
                        n.NodeName,
                        n.SiteId,
                    }).ToList();

                    var collectedByNodeSites =
                        siteLogic.GetMany(s => collectedByNodesInfo.Select(n => n.SiteId).Contains(s.SiteId))
                            .Select(s => new
                            {
                                s.SiteId,
                                s.SiteName,
                            })
                            .ToList();

                    var collectedByNodeDisplayNames =
                        from n in collectedByNodesInfo
                        join s in collectedByNodeSites
                        on n.SiteId equals s.SiteId
                        select new
                        {
                            // Unlike the other display entries, this one carries SiteId and an
                            // auto-push flag taken from the first relation row of that collecting
                            // node.
                            n.NodeId,
                            n.NodeName,
                            n.SiteId,
                            s.SiteName,
                            IsAutoApproveName = collectedByNodes.Where(nc => nc.NodeId == n.NodeId)
                                .Select(c => c.IsAutoPush)
                                .FirstOrDefault(),
                        };
                    nodeAssociationViewModel.CollectedByNodeDisplay = 
                        JsonConvert.SerializeObject(collectedByNodeDisplayNames);

                    // Collects names through each relation's Node navigation property, not ids,
                    // for the rows with IsAutoPush set.
                    collectedByNodeNamesList = collectedByNodes.Where(c => c.IsAutoPush)
                        .Select(c => c.Node.NodeName)
                        ?.ToList();
                }
                #endregion
                #region 被外部数据源采集（即被发布）

                // Rows with a positive DataExchangeInterfaceId are collect relations owned by an
                // external interface rather than a node.
                var collectedByInterfaceRelationList = GetMany(r => r.CollectNodeId == node.NodeId && r.DataExchangeInterfaceId > 0)?.ToList();

                if (collectedByInterfaceRelationList is not null && collectedByInterfaceRelationList.Any())
                {
                    var collectedByInterfaceIds = collectedByInterfaceRelationList.Select(c => c.DataExchangeInterfaceId)
                        .ToList();

                    var interfaces = DataExchangeInterfaceLogic.GetMany(i => collectedByInterfaceIds.Contains(i.DataExchangeInterfaceId)).ToList();

                    // One target entry per relation row whose interface was found; rows pointing
                    // at an interface id with no loaded record are left out.
                    var collectedByInterfaces = interfaces.Join(collectedByInterfaceRelationList, i => i.DataExchangeInterfaceId,
                        r => r.DataExchangeInterfaceId,
                        (i, r) => new ExternalInterfaceTargetInfo
                        {
                            DataExchangeInterfaceId = i.DataExchangeInterfaceId,
                            DataExchangeInterfaceName = i.DataExchangeInterfaceName,
                            CollectNodeId = r.CollectNodeId,
                            SiteInterfaceTargetNodeId = r.SiteInterfaceTargetNodeId,
                            SiteInterfaceTargetSiteId = r.SiteInterfaceTargetSiteId,
                            IsAutoPush = r.IsAutoPush,
                        }).ToList();

                    nodeAssociationViewModel.ExternalInterfaceTargetInfos = collectedByInterfaces;

                    var collectedByInterfaceNamesList = 
                        collectedByInterfaceRelationList.Where(c => c.IsAutoPush).Select(c => c.Node.NodeName)?.ToList();

                    // Names from node-to-node relations come first, followed by names from
                    // interface relations.
                    collectedByNodeNamesList = collectedByNodeNamesList.Concat(collectedByInterfaceNamesList).ToList();
                }

                #endregion
                // Written whenever the counter is positive, so it is "[]" when neither branch
                // found auto-push rows.
                nodeAssociationViewModel.IsAutoPushNodeIdsStr = 
                    JsonConvert.SerializeObject(collectedByNodeNamesList);
            }
            return nodeAssociationViewModel;
        }
    }
}
