/*
 * Handles a posted reorder of the current site's node tree. It first rejects any move that would
 * put an unarchived node inside an archived node's left/right range. It then hands the move to the
 * base controller. Next it recomputes each moved node's root and master node IDs and writes the
 * changed pairs into six content tables. Last, it clears caches, notifies the site and queues a
 * search index rebuild.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点管理控制器。
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// Overrides the base action so that the archive check runs before the move and the ID sync
        /// runs after it.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public override ActionResult MoveAndSort(string nodesJson)
        {
            //把原来节点信息存到list里，用于后面計算根節點ID和Master節點ID的变化
            var fromList = Logic.GetMany(a => a.SiteId == SiteContext.Current.SiteId).ToList();
            // The posted list carries the new Left/Right values of each node and is compared
            // against the stored snapshot in fromList.
            var toList = JsonConvert.DeserializeObject<List<Node>>(nodesJson).AsQueryable();

            //若有归档节点移入未归档节点则返回不允许
            Expression<Func<Node, bool>> lambda = PredicateBuilder.False<Node>();
            // Taken before the base call on purpose: once the move is saved, the database only
            // holds the new tree.
            var old_IDs = GetRootNodeIDAndMasterNodeID(fromList); //--移动前的数据

            foreach (var item in toList)
            {
                // The archived flag comes from the stored snapshot, not from the posted JSON;
                // First throws if a posted node is not among this site's nodes.
                item.Archived = fromList.First(n => n.NodeId == item.NodeId).Archived;
                if (item.Archived)
                {
                    // In the nested-set layout a descendant lies strictly inside its ancestor's
                    // range, e.g. archived node 2..9 contains node 4..5.
                    lambda = lambda.Or(n => n.Left > item.Left && n.Right < item.Right);
                }
            }

            // The predicate starts from False, so with no archived node nothing matches and the
            // check passes.
            var qq = toList.Where(lambda);
            // Any unarchived node that falls inside an archived range rejects the whole request
            // before anything is saved.
            if (qq.Any(a => a.Archived == false))
            {
                return WarningMessage("不允许将节点移动到归档节点下！", string.Empty, Url.AdminAction("MoveAndSort", true),
                    false);
            }

            //已完成节点移动及归档更新
            var result = base.MoveAndSort(nodesJson);

            //---------开始实现根节点ID，主节点ID发生了变动，需要同步文章表，档案表中数据
            var siteId = SiteContext.Current.SiteId;

            var sortNodeIdList = toList.Select(x => x.NodeId).ToList();
            // Reloaded without tracking so the values read are the ones the base move just saved.
            var items = Logic.Repository.DbContext.Nodes.AsNoTracking().Where(x => sortNodeIdList.Contains(x.NodeId))
                .ToList();

            //通过对比移动操作前后每个节点的根节点ID，主节点ID变动
            //现在NodeID_RootNodeID_MasterNodeIDList保存的是排序后的节点对应ID的情况
            var NodeID_RootNodeID_MasterNodeIDList = GetRootNodeIDAndMasterNodeID(items);
            //获取排序后根节点变化的节点信息
            var idListToBeSync = NodeID_RootNodeID_MasterNodeIDList.Except(old_IDs).ToList();
            if (idListToBeSync != null && idListToBeSync.Any())
            {
                // 同步文章，档案，内容，图片，视频，信息公开中排序后根节点变化的数据表中的数据
                foreach (var id in idListToBeSync)
                {
                    // Copied into locals so each BatchUpdate expression captures the values of
                    // this entry.
                    var nodeId = id.id;
                    var rootNodeId = id.rootNodeId;
                    var masterNodeId = id.masterNodeId;
                    // Each update is limited to both the node and the current site.
                    articleLogic.BatchUpdate(x=>x.NodeId==nodeId && x.BelongSiteId==siteId, x=>new Article
                    {
                        RootNodeID = rootNodeId, MasterNodeID = masterNodeId
                    });
                    archiveLogic.BatchUpdate(x=>x.NodeId==nodeId && x.BelongSiteId==siteId, x=>new Archive
                    {
                        RootNodeID = rootNodeId, MasterNodeID = masterNodeId
                    });
                    contentLogic.BatchUpdate(x=>x.NodeId==nodeId && x.BelongSiteId==siteId, x=>new Content
                    {
                        RootNodeID = rootNodeId, MasterNodeID = masterNodeId
                    });
                    photoLogic.BatchUpdate(x=>x.NodeId==nodeId && x.BelongSiteId==siteId, x=>new Photo
                    {
                        RootNodeID = rootNodeId, MasterNodeID = masterNodeId
                    });
                    videoLogic.BatchUpdate(x=>x.NodeId==nodeId && x.BelongSiteId==siteId, x=>new Video
                    {
                        RootNodeID = rootNodeId, MasterNodeID = masterNodeId
                    });
                    publicInformationLogic.BatchUpdate(x=>x.NodeId==nodeId && x.BelongSiteId==siteId, x=>new PublicInformation
                    {
                        RootNodeID = rootNodeId, MasterNodeID = masterNodeId
                    });
                }
            }

            var creator = SiteContext.Current.Admin.AdministratorName;
            // Caches are cleared after all table updates so later views read the synced IDs.
            siteLogicHelper.ClearSiteViewCache(SiteContext.Current.SiteId);
            SetIsSuperAdminAndAdministratorId();
            Logic.AddFromSiteAlsoNoticeMQ(siteId);

            // 更新索引
            asyncHelper.RunAsync<NodeLogic>((s, serviceProvider) => s.RebuildElasticSearchIndex());
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();

            return result;
        }
    }
}
