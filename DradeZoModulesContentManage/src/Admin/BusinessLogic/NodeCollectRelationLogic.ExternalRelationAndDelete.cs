/*
 * Keeps a node's NodeCollectRelation rows in step with an edited set of external interface pushes,
 * and deletes relations on request. Relations with DataExchangeInterfaceId above zero are
 * interface pushes keyed by the collecting node, and those with zero are bindings.
 * UpdateNodeCollectedByExternalRelation compares the submitted targets with the stored ones and
 * deletes the dropped ones through the three-argument delete. It then adds the new ones with
 * auto-push off and sets or clears IsAutoPush from a JSON list. Each method that writes rows ends
 * with ClearCache on the cached base logic.
 */
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
        /// <summary>
        /// node supplies the collecting NodeId, and externalInterfaces is the full set of push
        /// targets wanted after the edit. isAutoPushNodeIdsStr is a JSON array of
        /// "interfaceId_targetNodeId" strings, or null or empty for none.
        /// </summary>
        public void UpdateNodeCollectedByExternalRelation(Node node, List<ExternalInterfaceTargetInfo> externalInterfaces, string isAutoPushNodeIdsStr)
        {

            if (externalInterfaces != null && externalInterfaces.Any())//勾选了推送节点
            {
                // Stored pushes and submitted targets are projected to the same anonymous shape,
                // so Intersect and Contains compare them by value across all four fields.
                var existRelations = GetMany(r => r.CollectNodeId == node.NodeId && r.DataExchangeInterfaceId > 0).Select(r => new { r.CollectNodeId, r.DataExchangeInterfaceId, r.SiteInterfaceTargetNodeId, r.SiteInterfaceTargetSiteId })
                 .ToList();
                var dialogInterfaces = externalInterfaces.Select(d => new { d.CollectNodeId, d.DataExchangeInterfaceId, d.SiteInterfaceTargetNodeId, d.SiteInterfaceTargetSiteId }).ToList();
                // For example, stored {A,B} and submitted {B,C} give same {B}, new {C} and delete
                // {A}.
                var sameRelations = existRelations.Intersect(dialogInterfaces).ToList();
                dialogInterfaces = dialogInterfaces.Where(d => !sameRelations.Contains(d)).ToList();
                // The delete overload matches on collecting node and interface only, so each
                // dropped entry removes every stored target under that interface.
                var needDeleteRelations = existRelations.Where(r => !sameRelations.Contains(r)).ToList();

                //删除（取消）的接口推送关系
                needDeleteRelations.ForEach(d => DeleteNodeCollectRelation(node.NodeId, d.CollectNodeId, d.DataExchangeInterfaceId));

                //自动推送绑定关系
                var nodeIds = new List<(int, int)>();
                if (!string.IsNullOrEmpty(isAutoPushNodeIdsStr))//勾选了节点自动推送
                {
                    // A JSON literal null deserializes to null, which the next check handles.
                    var isAutoNodeIdsTemp = JsonConvert.DeserializeObject<List<string>>(isAutoPushNodeIdsStr);
                    if (isAutoNodeIdsTemp != null && isAutoNodeIdsTemp.Any())
                    {
                        foreach (var nodeId in isAutoNodeIdsTemp)
                        {
                            if (!nodeId.StartsWith("0_"))//排除由栏目自动绑定的外部绑定
                            {
                                // Splits at the first underscore, so "5_12" becomes (5, 12). An
                                // entry without an underscore makes Substring throw, and a
                                // non-numeric part makes int.Parse throw.
                                int index = nodeId.IndexOf("_");
                                var intefaceString = nodeId.Substring(0, index);
                                var interfaceId = int.Parse(intefaceString);
                                var nodeString = nodeId.Substring(index + 1, nodeId.Length - index - 1);
                                var nodeIdInt = int.Parse(nodeString);
                                nodeIds.Add((interfaceId, nodeIdInt));
                            }
                        }
                    }
                }

                //外部绑定
                dialogInterfaces.ForEach(d =>
                {
                    // Submitted entries with interface 0 are not stored as pushes here.
                    if (d.DataExchangeInterfaceId != 0)
                    {
                        Add(new NodeCollectRelation { IsAutoPush = false, CollectNodeId = node.NodeId, SiteInterfaceTargetNodeId = d.SiteInterfaceTargetNodeId, SiteInterfaceTargetSiteId = d.SiteInterfaceTargetSiteId, DataExchangeInterfaceId = d.DataExchangeInterfaceId });
                    }
                });

                //外部绑定自动推送
                if (nodeIds != null && nodeIds.Any())
                {
                    // Ids are not deduplicated, so an interface listed twice is processed twice
                    // with the same result.
                    var interfaceIds = nodeIds.Select(n => n.Item1).ToList();
                    foreach (var dataExchangeInterfaceId in interfaceIds)
                    {
                        var dataExchangeInterfaceNodeIds = nodeIds.Where(n => n.Item1 == dataExchangeInterfaceId).Select(n => n.Item2).ToList();
                        // Turns auto-push off for this interface's relations whose NodeId is not
                        // listed, then turns it on for non-auto relations whose target node is
                        // listed. Interfaces absent from the list are left as they are.
                        BatchUpdate(x => x.CollectNodeId == node.NodeId && x.IsAutoPush && x.DataExchangeInterfaceId == dataExchangeInterfaceId && !dataExchangeInterfaceNodeIds.Contains(x.NodeId), x => new NodeCollectRelation { IsAutoPush = false });
                        if (dataExchangeInterfaceNodeIds != null && dataExchangeInterfaceNodeIds.Any())
                        {
                            BatchUpdate(x => x.CollectNodeId == node.NodeId && !x.IsAutoPush && x.DataExchangeInterfaceId == dataExchangeInterfaceId && dataExchangeInterfaceNodeIds.Contains(x.SiteInterfaceTargetNodeId), x => new NodeCollectRelation { IsAutoPush = true });
                        }
                    }
                }
                else
                {
                    // With no usable auto-push entries, the flag is cleared on every relation
                    // collected by this node.
                    BatchUpdate(x => x.CollectNodeId == node.NodeId && x.IsAutoPush, x => new NodeCollectRelation { IsAutoPush = false });
                }
            }
            else //取消了所有的接口推送关系
            {
                // A null or empty list means no pushes remain, so all interface relations of the
                // node are removed, while bindings with interface 0 stay.
                BatchDelete(r => r.DataExchangeInterfaceId > 0 && r.CollectNodeId == node.NodeId);
            }

            // Runs after the writes of both branches.
            ClearCache();
        }


        /// <summary>
        /// 删除与本栏目关联的信息（接口推送与绑定）
        /// </summary>
        /// <param name="nodeId">本栏目的栏目ID</param>
        public void DeleteNodeCollectRelation(int nodeId)
        {
            // Matches only bindings (interface 0) where this node is the NodeId. CollectNodeId is
            // projected, but only Id is used.
            var sources = GetMany(r => r.NodeId == nodeId && r.DataExchangeInterfaceId == 0);
            var relationIds = sources.Select(s => new { s.Id, s.CollectNodeId }).ToList();
            if (relationIds.Any())
            {
                BatchDelete(relationIds.Select(r => r.Id).ToList());
                // The cache is cleared only when rows were deleted.
                ClearCache();
            }
        }

        /// <summary>
        /// 删除与本栏目（采集节点）关联的信息（接口推送与绑定）
        /// </summary>
        /// <param name="collectNodeId">本栏目的栏目ID</param>
        public void DeleteNodeCollectRelationByCollectNodeId(int collectNodeId)
        {
            // Same as the method above, but keyed by CollectNodeId instead of NodeId.
            var sources = GetMany(r => r.CollectNodeId == collectNodeId && r.DataExchangeInterfaceId == 0);
            var ids = sources.Select(s => s.Id).ToList();
            if (ids.Any())
            {
                BatchDelete(ids);
                ClearCache();
            }
        }

        /// <summary>
        /// 删除本栏目与一个外部接口的推送关系
        /// </summary>
        /// <param name="nodeId">本栏目的栏目ID</param>
        /// <param name="collectNodeId">采集（推送来源）栏目ID</param>
        /// <param name="dataExchangeInterfaceId">接口ID</param>
        public void DeleteNodeCollectRelation(int nodeId, int collectNodeId, int dataExchangeInterfaceId)
        {
            // nodeId is not part of the filter, so every target of this collecting node under the
            // interface is matched.
            var ids = GetMany(r => r.CollectNodeId == collectNodeId && r.DataExchangeInterfaceId == dataExchangeInterfaceId).Select(s => s.Id).ToList();
            if (ids.Any())
            {
                BatchDelete(ids);
                ClearCache();
            }
        }
    }
}
