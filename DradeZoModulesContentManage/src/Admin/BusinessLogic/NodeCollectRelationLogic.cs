/*
 * Keeps NodeCollectRelation rows in step with lists of node ids chosen for a node, working through
 * a cached repository base class. One update method edits the rows in which the node is NodeId,
 * the other the rows in which it is CollectNodeId, and each compares only rows whose
 * DataExchangeInterfaceId is 0. Both remove duplicates from the submitted ids, diff them against
 * the stored ids, delete rows for dropped ids and add rows for new ones. A null or empty list
 * triggers a bulk delete instead, and the cache is cleared last. The second method also sets each
 * row's IsAutoPush flag from a JSON id list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper.QueryableExtensions;
using Microsoft.Extensions.DependencyInjection;
using MediatR;
using Newtonsoft.Json;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Infrastructure;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using HtmlAgilityPack;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic : CachedBaseLogic<NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
        #region 构造函数

        /// <summary>
        /// Collaborating services come in through the constructor and are kept read-only, each
        /// assigned once there.
        /// </summary>
        private readonly ArticlePushLogic articlePushLogic;

        private readonly ContentPushLogic contentPushLogic;

        private readonly PhotoPushLogic photoPushLogic;

        private readonly VideoPushLogic videoPushLogic;

        private readonly PublicInformationPushLogic publicInformationPushLogic;

        private readonly ArchivePushLogic archivePushLogic;

        private readonly NodeLogic nodeLogic;

        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;

        private readonly ArticleLogic articleLogic;
        private readonly VideoLogic videoLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly NodeLogicHelper nodeLogicHelper;
        private readonly BaseContentPushLogicHelper baseContentPushLogicHelper;
        private readonly StaticHtmlNodeHelper staticHtmlNodeHelper;
        private readonly NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic;
        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly AsyncHelper asyncHelper;
        private readonly AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic;
        /// <summary>
        /// The repository goes to the base class; every other argument is only stored, in a field
        /// or in one of the two private properties.
        /// </summary>
        public NodeCollectRelationLogic(GenericCachedRepository<NodeCollectRelation, ContentManageDbContext> repository,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            ArticlePushLogic articlePushLogic,
            ContentPushLogic contentPushLogic,
            PhotoPushLogic photoPushLogic,
            VideoPushLogic videoPushLogic,
            PublicInformationPushLogic publicInformationPushLogic,
            ArchivePushLogic archivePushLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic,
            SiteLogic siteLogic,
            VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic,
            ContentLogic contentLogic,
            PhotoLogic photoLogic,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
            NodeLogicHelper nodeLogicHelper,
            ArticleLogic articleLogic,
            BaseContentPushLogicHelper baseContentPushLogicHelper,
            StaticHtmlNodeHelper staticHtmlNodeHelper, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            IServiceScopeFactory serviceScopeFactory, AsyncHelper asyncHelper,
            AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic)
            : base(repository)
        {
            this.articlePushLogic = articlePushLogic;
            this.contentPushLogic = contentPushLogic;
            this.photoPushLogic = photoPushLogic;
            this.videoPushLogic = videoPushLogic;
            this.publicInformationPushLogic = publicInformationPushLogic;
            this.archivePushLogic = archivePushLogic;
            this.siteLogic = siteLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            DataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            SiteAllowDesignatedSiteRelationLogic = siteAllowDesignatedSiteRelationLogic;
            this.nodeLogic = nodeLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.videoLogic = videoLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.nodeLogicHelper = nodeLogicHelper;
            this.articleLogic = articleLogic;
            this.baseContentPushLogicHelper = baseContentPushLogicHelper;
            this.staticHtmlNodeHelper = staticHtmlNodeHelper;
            this.nodeAllowDesignatedSiteRelationLogic = nodeAllowDesignatedSiteRelationLogic;
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.asyncHelper = asyncHelper;
            this.allowCrossMoldPushTargetContentMoldLogic = allowCrossMoldPushTargetContentMoldLogic;
        }
        #endregion

        #region 属性
        /// <summary>
        /// Unlike the other dependencies, these two are get-only properties, so only the
        /// constructor can set them.
        /// </summary>
        private SiteAllowDesignatedSiteRelationLogic SiteAllowDesignatedSiteRelationLogic { get; }
        private DataExchangeInterfaceLogic DataExchangeInterfaceLogic { get; }
        public const int SendWithinWebsite = 0;
        #endregion

        /// <summary>
        /// 更新栏目可推送目标栏目
        /// </summary>
        /// <param name="node">节点</param>
        /// <param name="nodeCollectRelationList">节点id列表</param>
        /// <param name="isAutoApproveNodeIdsStr">自动审核目标栏目id</param>
        public void UpdateNodeCollectRelation(Node node, List<int> nodeCollectRelationList, string isAutoApproveNodeIdsStr)
        {
            // A null or empty list means the node should keep no such relations, so the else
            // branch hands removal to DeleteNodeCollectRelation instead of diffing.
            if (nodeCollectRelationList != null && nodeCollectRelationList.Any())
            {
                // Duplicates are removed first so one request cannot add the same target twice.
                nodeCollectRelationList = nodeCollectRelationList.Distinct().ToList();
                // Example: stored [3,5,7] and submitted [5,5,9] give distinct [5,9], sameIds [5],
                // adds [9] and deletedIds [3,7]; row 5 is left untouched and keeps its current
                // settings.
                var old = GetMany(x => x.NodeId == node.NodeId && x.DataExchangeInterfaceId == 0).Select(x => x.CollectNodeId).ToList();
                var sameIds = old.Intersect(nodeCollectRelationList).ToList();
                var adds = nodeCollectRelationList.Where(x => !sameIds.Contains(x)).ToList();
                var deletedIds = old.Where(x => !sameIds.Contains(x)).ToList();
                if (deletedIds.Any())
                {
                    // Only this node's rows whose CollectNodeId was dropped are removed, so
                    // unchanged rows keep their flags.
                    BatchDelete(x => x.NodeId == node.NodeId && deletedIds.Contains(x.CollectNodeId));
                }

                // New rows are created by AppendNodeCollectRelation together with the auto-approve
                // id string; the call is made even when adds is empty.
                AppendNodeCollectRelation(node, adds, isAutoApproveNodeIdsStr);

            }
            else
            {
                DeleteNodeCollectRelation(node.NodeId);
            }
            // Clearing the cache after either branch keeps later cached reads from returning the
            // relations as they were before the update.
            ClearCache();
        }

        /// <summary>
        /// 更新被哪些栏目收录
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeCollectedByRelationList"></param>
        /// <param name="isAutoPushNodeIdsStr"></param>
        public void UpdateNodeCollectedByRelation(Node node, List<int> nodeCollectedByRelationList, string isAutoPushNodeIdsStr)
        {
            // Mirror of the method above: here the node is CollectNodeId, and the list holds the
            // NodeId values on the other side of each relation.
            if (nodeCollectedByRelationList != null && nodeCollectedByRelationList.Any())
            {
                nodeCollectedByRelationList = nodeCollectedByRelationList.Distinct().ToList();
                // Same diff as above, keyed the other way: stored NodeId values of rows collected
                // by this node, limited to DataExchangeInterfaceId 0.
                var old = GetMany(x => x.CollectNodeId == node.NodeId && x.DataExchangeInterfaceId == 0).Select(x => x.NodeId).ToList();
                var sameIds = old.Intersect(nodeCollectedByRelationList).ToList();
                var adds = nodeCollectedByRelationList.Where(x => !sameIds.Contains(x)).ToList();
                var deletedIds = old.Where(x => !sameIds.Contains(x)).ToList();
                if (deletedIds.Any())
                {
                    BatchDelete(x => x.CollectNodeId == node.NodeId && deletedIds.Contains(x.NodeId));
                }
                // nodeIds collects the auto-push node ids; it stays empty unless the JSON string
                // is non-empty and the node's SiteId is 1, and an empty list makes every flagged
                // row for this node lose IsAutoPush below.
                var nodeIds = new List<int>();
                if (!string.IsNullOrEmpty(isAutoPushNodeIdsStr) && node.SiteId == 1)//只有主站同步才有自动审核状态，并且值不为空
                {
                    //解析json数据，取出0_开头的，是站内的节点
                    var deserializeObject = JsonConvert.DeserializeObject<List<string>>(isAutoPushNodeIdsStr);
                    if (deserializeObject != null && deserializeObject.Any())
                    {
                        foreach (var item in deserializeObject)
                        {
                            // Only entries starting with 0_ are taken. Example: ["0_12","3_40"]
                            // yields nodeIds [12], and the 3_40 entry is ignored.
                            if (item.StartsWith("0_"))
                            {
                                var replace = item.Replace("0_", string.Empty);
                                // int.Parse throws a FormatException if what remains after
                                // removing 0_ is not an integer, which aborts the update after the
                                // deletes above have already run.
                                var nodeId = int.Parse(replace);
                                nodeIds.Add(nodeId);
                            }
                        }
                    }
                }
                foreach (var newNodeId in adds)
                {
                    // New rows get IsAutoPush directly from nodeIds, so the batch updates below
                    // only change rows that already existed.
                    var nodeCollectRelation = new NodeCollectRelation
                    {
                        NodeId = newNodeId,
                        CollectNodeId = node.NodeId,
                        IsAutoPush = nodeIds.Contains(newNodeId)
                    };
                    Add(nodeCollectRelation);
                }

                // Rows collected by this node that are flagged but no longer listed are switched
                // off; with the example above, a flagged row with NodeId 40 becomes false.
                BatchUpdate(x => x.CollectNodeId == node.NodeId && x.IsAutoPush && !nodeIds.Contains(x.NodeId), x => new NodeCollectRelation
                {
                    IsAutoPush = false
                });
                //如果是自动推送的，则将自动推送状态改成true
                if (nodeIds != null && nodeIds.Any())
                {
                    // Listed rows not yet flagged are then switched on; the !x.IsAutoPush filter
                    // limits the write to rows whose flag actually changes.
                    BatchUpdate(x => x.CollectNodeId == node.NodeId && !x.IsAutoPush && nodeIds.Contains(x.NodeId),
                        x => new NodeCollectRelation
                        {
                            IsAutoPush = true
                        });
                }
            }
            else
            {
                // A null or empty list removes every relation in which this node is the collector,
                // via DeleteNodeCollectRelationByCollectNodeId.
                DeleteNodeCollectRelationByCollectNodeId(node.NodeId);
            }
            // As in the method above, the cache is cleared after either branch so later reads see
            // the new rows and flags.
            ClearCache();
        }
    }
}
