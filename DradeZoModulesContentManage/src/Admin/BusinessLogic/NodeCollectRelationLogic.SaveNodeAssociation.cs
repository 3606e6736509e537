/*
 * Saves a node's relation settings in four passes: the nodes it references, the nodes that
 * reference it, the nodes it collects from, and the internal and external targets that collect it.
 * It then stores the resulting values on the node and refreshes caches and static pages. Each pass
 * reads the stored relation ids before writing. It diffs them against the view model's lists and
 * purges caches and static-page references for removed ids before the new set is written. Shared
 * state lives in the injected logic objects and in SiteContext.Current, which supplies the site id
 * and administrator name. A private helper describes a node of this site as a push target.
 */
using DradeZo.Foundation.Web;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, DradeZo.Foundation.Data.GenericCachedRepository<NodeCollectRelation, Data.ContentManageDbContext>>
    {
        #region 节点关联关系

        /// <summary>
        /// 保存节点关联关系
        /// </summary>
        public void SaveNodeAssociation(NodeAssociationViewModel model)
        {


            // When the node id does not resolve, the whole method does nothing and reports
            // nothing.
            var node = nodeLogic.GetEntity(model.NodeId);



            if (node != null)
            {
                // The mold type chosen here picks the entity type for every cache purge below; a
                // type outside the six listed cases gets no cache purge.
                var contentMold = contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId);
                // Duplicates are dropped first so the joined string and the count agree, e.g.
                // [4,4,6] becomes "4,6" with count 2.
                model.ReferenceNodeIds = model.ReferenceNodeIds?.Distinct().ToList();

                #region 引用关系

                var oldReferenceNodeIds = nodeReferenceRelationLogic.GetMany(x => x.NodeId == node.NodeId).Select(x => x.ReferenceNodeId).ToList();
                // A null list removes every stored reference; otherwise it is a set difference,
                // e.g. stored [3,5,7] and new [5,9] give [3,7].
                var removeReferenceNodeIds = model.ReferenceNodeIds == null ? oldReferenceNodeIds : oldReferenceNodeIds.Except(model.ReferenceNodeIds).ToList();
                switch (contentMold.MoldType)
                {
                    case MoldType.Article:
                        nodeLogicHelper.DeleteReferenceNodeCache<Article>(node, removeReferenceNodeIds);
                        break;
                    case MoldType.Content:
                        nodeLogicHelper.DeleteReferenceNodeCache<Content>(node, removeReferenceNodeIds);
                        break;
                    case MoldType.Photo:
                        nodeLogicHelper.DeleteReferenceNodeCache<Photo>(node, removeReferenceNodeIds);
                        break;
                    case MoldType.Video:
                        nodeLogicHelper.DeleteReferenceNodeCache<Video>(node, removeReferenceNodeIds);
                        break;
                    case MoldType.PublicInformation:
                        nodeLogicHelper.DeleteReferenceNodeCache<PublicInformation>(node, removeReferenceNodeIds);
                        break;
                    case MoldType.Archive:
                        nodeLogicHelper.DeleteReferenceNodeCache<Archive>(node, removeReferenceNodeIds);
                        break;
                }

                // Static pages for this node drop the removed references, logged under the current
                // administrator's name.
                staticHtmlNodeHelper.DeleteReferenceNode(SiteContext.Current.SiteId, model.NodeId, removeReferenceNodeIds,
                    SiteContext.Current.Admin.AdministratorName, "设置节点关联关系-移除被引用节点");

                // The new list is stored comma-joined, or as an empty string when none was sent.
                node.NodeReferenceRelation = model.ReferenceNodeIds != null ? string.Join(",", model.ReferenceNodeIds) : string.Empty;
                node.NodeReferenceCount = model.ReferenceNodeIds?.Count() ?? 0;

                // The relation table is rewritten only after the removed ids have been purged from
                // caches and static pages.
                nodeReferenceRelationLogic.UpdateNodeReferenceRelation(node);



                #endregion

                #region 被引用关系

                // Reverse direction: rows where this node is the ReferenceNodeId, projected to the
                // nodes that point at it.
                var originalReferencedByNodeIds =
                    nodeReferenceRelationLogic.GetMany(r => r.ReferenceNodeId == node.NodeId).Select(r => r.NodeId)
                        .ToList(); ;
                // Same diff rule as above, e.g. original referrers [10,11] with new [11] remove
                // 10; null removes all.
                var removeReferenceNodeIds2 = model.ReferencedByNodeIds == null ? originalReferencedByNodeIds : originalReferencedByNodeIds.Except(model.ReferencedByNodeIds).ToList();
                if (removeReferenceNodeIds2.Any())
                {
                    // Full Node entities are loaded because the cache helper takes a Node, not an
                    // id.
                    var removeReferenceNodes = nodeLogic.GetMany(x => removeReferenceNodeIds2.Contains(x.NodeId)).ToList();
                    foreach (var removeReferenceNode in removeReferenceNodes)
                    {
                        // The switch uses the mold type of the node being saved, not that of each
                        // former referrer.
                        switch (contentMold.MoldType)
                        {
                            case MoldType.Article:
                                nodeLogicHelper.DeleteReferenceNodeCache<Article>(removeReferenceNode, new List<int>() { node.NodeId });
                                break;
                            case MoldType.Content:
                                nodeLogicHelper.DeleteReferenceNodeCache<Content>(removeReferenceNode, new List<int>() { node.NodeId });
                                break;
                            case MoldType.Photo:
                                nodeLogicHelper.DeleteReferenceNodeCache<Photo>(removeReferenceNode, new List<int>() { node.NodeId });
                                break;
                            case MoldType.Video:
                                nodeLogicHelper.DeleteReferenceNodeCache<Video>(removeReferenceNode, new List<int>() { node.NodeId });
                                break;
                            case MoldType.PublicInformation:
                                nodeLogicHelper.DeleteReferenceNodeCache<PublicInformation>(removeReferenceNode, new List<int>() { node.NodeId });
                                break;
                            case MoldType.Archive:
                                nodeLogicHelper.DeleteReferenceNodeCache<Archive>(removeReferenceNode, new List<int>() { node.NodeId });
                                break;
                        }

                        // From each former referrer only this node's id is removed from its static
                        // pages.
                        staticHtmlNodeHelper.DeleteReferenceNode(SiteContext.Current.SiteId, removeReferenceNode.NodeId, new List<int>() { node.NodeId },
                            SiteContext.Current.Admin.AdministratorName, "设置节点关联关系-移除自动映射的目标节点");
                    }
                }
                // The new referenced-by set is written after all former referrers have been
                // cleaned up.
                nodeReferenceRelationLogic.UpdateNodeReferencedByRelation(node, model.ReferencedByNodeIds);

                var allNeedUpdateCountNodeId = originalReferencedByNodeIds.Union(model.ReferencedByNodeIds ?? new List<int>()).ToList();
                if (allNeedUpdateCountNodeId.Any())
                {
                    var currentReferenceCountDic = nodeReferenceRelationLogic.GetAll().Where(r => allNeedUpdateCountNodeId.Contains(r.NodeId)).GroupBy(r => r.NodeId).ToDictionary(g => g.Key, g => g.Count());
                    allNeedUpdateCountNodeId.ForEach(id =>
                    {
                        var count = currentReferenceCountDic.TryGetValue(id, out var currentCount) ? currentCount + 1 : 1;
                    });
                }
                #endregion

                #region 采集关系

                // Only internal-interface rows (DataExchangeInterfaceId 0) are captured, and
                // before the update, so the later union covers both dropped and added collect
                // sources.
                var originalCollectNodeIds = this.GetMany(r => r.NodeId == node.NodeId && r.DataExchangeInterfaceId == 0).Select(r => r.CollectNodeId).ToList();//内部接口
                // Collect sources and the auto-approve setting are written together.
                UpdateNodeCollectRelation(node, model.CollectNodeIds, model.IsAutoApproveNodeIdsStr);


                var allNeedUpdateCountNodeId2 = originalCollectNodeIds.Union(model.CollectNodeIds ?? new List<int>()).ToList();
                if (allNeedUpdateCountNodeId2.Any())
                {
                    var currentReferenceCountDic = this.GetAll().Where(r => allNeedUpdateCountNodeId2.Contains(r.CollectNodeId)).GroupBy(r => r.CollectNodeId).ToDictionary(g => g.Key, g => g.Count());
                    allNeedUpdateCountNodeId2.ForEach(id =>
                    {
                        var count = currentReferenceCountDic.TryGetValue(id, out var currentCount) ? currentCount + 1 : 1;
                    });
                    // Stub Node objects carrying only NodeId are enough for the helper to purge
                    // cache entries of every old and new collect source.
                    nodeLogicHelper.DeleteNodeCache(allNeedUpdateCountNodeId2.Select(id => new Node() { NodeId = id }));
                }

                UpdateNodeCollectedByRelation(node, model.CollectedByNodeIds, model.IsAutoPushNodeIdsStr);
                // The same auto-push setting is passed for internal and external collected-by
                // targets.
                UpdateNodeCollectedByExternalRelation(node, model.ExternalInterfaceTargetInfos, model.IsAutoPushNodeIdsStr);

                // The count adds internal and external targets, with null lists counting as 0,
                // e.g. 2 internal plus 1 external gives 3.
                node.NodeCollectedByCount = (model.CollectedByNodeIds?.Count ?? 0) + (model.ExternalInterfaceTargetInfos?.Count ?? 0);
                // The node is saved before its cache entry is deleted, so the next read reloads
                // the stored values.
                nodeLogic.Update(node);
                nodeLogicHelper.DeleteNodeCache(node.NodeId);

                #endregion

                //更新静态化
                staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, model.NodeId, SiteContext.Current.Admin.AdministratorName, "设置节点关联关系", true, true);

                // All three relation caches are cleared last, after every write, so later reads
                // see the new relations.
                nodeReferenceRelationLogic.ClearCache();
                ClearCache();
                nodeLogic.ClearCache();
            }
        }
        /// <summary>
        /// 取得本站点节点收集信息
        /// </summary>
        private PushTargetInfoModel GetPushTargetInfoForNode(int nodeId)
        {
            // When the node or its site cannot be found, this model is returned as constructed,
            // without a target list assigned.
            PushTargetInfoModel targetInfos = new PushTargetInfoModel();
            var node = nodeLogic.GetEntity(nodeId);
            if (node != null)
            {
                var site = siteLogic.GetEntity(node.SiteId);
                if (site != null)
                {
                    // The node's level path is reduced to names, e.g. News and Local become "News
                    // >> Local", and the site name is prefixed below.
                    var nodeLevelDirectory = nodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeName);
                    var nodeDirectoryStr = string.Join(" >> ", nodeLevelDirectory);
                    // DataExchangeInterfaceId 0 marks a target of this site, matching the
                    // internal-interface filter used for collect relations.
                    var s = new PushTargetInfoModel.PushTargetInfoItemModel()
                    {
                        DataExchangeInterfaceId = 0,

                        SiteId = site.SiteId,
                        SiteName = site.SiteName,
                        NodeId = nodeId,
                        NodeName = node.NodeName,
                        NodeDirectory = site.SiteName + " >> " + nodeDirectoryStr,
                    };
                    // The result always holds exactly one target, the requested node.
                    targetInfos.TargetIntos = new List<PushTargetInfoModel.PushTargetInfoItemModel>() { s };
                }

            }
            return targetInfos;
        }
        #endregion
    }
}
