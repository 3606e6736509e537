/*
 * Closes a node and every not-yet-closed node beneath it in the current site, then withdraws their
 * published content. The subtree is picked by the Left/Right bounds of the node. For each content
 * mold type, approved items in the affected nodes get an approve-wait history entry, are set back
 * to awaiting approval, and are queued for deletion from the fulltext index. Node caches, static
 * pages, route rules and view caches are then cleared or rebuilt so the closed nodes stop being
 * served.
 */
#region

using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

#endregion

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        /// 关闭节点
        /// </summary>
        /// <param name="id">节点Id</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public ActionResult NodeStatusClose(int id)
        {
            // The loaded node's Left and Right values bound the subtree used by the queries and
            // updates below.
            var node = Logic.GetEntity(id);
            var closingNodes = new List<Node>();
            // The subtree is read before the batch updates, because afterwards every node in it is
            // Close and this filter would match nothing. A node whose Left and Right lie inside
            // the target's range is a descendant; with target bounds 2 and 9, a child at 3 and 4
            // matches and a node at 10 and 11 does not. The target itself matches too, unless it
            // is already closed.
            closingNodes.AddRange(Logic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left >= node.Left && pi.Right <= node.Right && pi.NodeStatus != NodeStatus.Close));
            // Rows are grouped by NodeId and the first row of each group is kept, so each node id
            // appears once in the list.
            closingNodes = closingNodes.GroupBy(pi => pi.NodeId).Select(pi => pi.FirstOrDefault()).ToList();

            // The target node gets Close in both fields, so its saved previous status is Close as
            // well.
            Logic.BatchUpdate(pi => pi.NodeId == id, pi => new Node { NodeStatus = NodeStatus.Close, LastNodeStatus = NodeStatus.Close });
            // Descendants keep their current status in LastNodeStatus; a node that was Open
            // becomes Close with LastNodeStatus Open. Nodes already closed are skipped, so an
            // earlier saved status is not overwritten. The target is excluded because the update
            // above has already set it.
            Logic.BatchUpdate(id2 => id2.NodeId != id && id2.SiteId == SiteContext.Current.SiteId && id2.NodeStatus != NodeStatus.Close && id2.Left >= node.Left && id2.Right <= node.Right, id2 => new Node
            {
                NodeStatus = NodeStatus.Close,
                LastNodeStatus = id2.NodeStatus
            });

            // Nodes are sorted by the type of their mold. A node whose MoldId is null lands in no
            // group, and its content is left as it is.
            var articleMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article).Select(x => x.MoldId);
            var articleNodeIds = closingNodes.Where(pi => pi.MoldId.HasValue && articleMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);

            var contentMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Content).Select(x => x.MoldId);
            var contentNodeIds = closingNodes.Where(pi => pi.MoldId.HasValue && contentMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);

            var photoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Photo).Select(x => x.MoldId);
            var photoNodeIds = closingNodes.Where(pi => pi.MoldId.HasValue && photoMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);

            var videoMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Video).Select(x => x.MoldId);
            var videoNodeIds = closingNodes.Where(pi => pi.MoldId.HasValue && videoMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);

            var publicInformationMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.PublicInformation).Select(x => x.MoldId);
            var publicInformationNodeIds = closingNodes.Where(pi => pi.MoldId.HasValue && publicInformationMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);

            var archiveMoldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Archive).Select(x => x.MoldId);
            var archiveNodeIds = closingNodes.Where(pi => pi.MoldId.HasValue && archiveMoldIds.Contains(pi.MoldId.Value)).Select(pi => pi.NodeId);


            //审核通过的内容改为待审核，并添加操作历史
            if (articleNodeIds.Any())
            {
                // Only approved items are taken. The history must be written before the status
                // update below, since that update moves these items out of Approve.
                var aritlceIds = articleLogic.GetMany(pi => articleNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                articleLogic.BatchAddApproveWaitHistory(aritlceIds);
                // The status change works on node ids, which is why the ids of the approved items
                // were taken beforehand for the history and the index step.
                baseContentLogicArticle.UpdateStatusByNodeIds(articleNodeIds, Status.Approve, Status.ApproveWait);
                // The ids are the ones collected before the status change, so only items that had
                // been approved are removed from the search index.
                indexInstructionProvider.BatchAddDeleteInstruction(articleLogic.GetIndexContentProviderName(), aritlceIds);
            }
            if (contentNodeIds.Any())
            {
                // Content, photo, video, public information and archive items follow the same
                // order as articles: collect the approved ids, write history, change the status,
                // then queue index deletion.
                var contentIds = contentLogic.GetMany(pi => contentNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                contentLogic.BatchAddApproveWaitHistory(contentIds);
                baseContentLogicContent.UpdateStatusByNodeIds(contentNodeIds, Status.Approve, Status.ApproveWait);
                indexInstructionProvider.BatchAddDeleteInstruction(contentLogic.GetIndexContentProviderName(), contentIds);
            }

            if (photoNodeIds.Any())
            {
                var photoIds = photoLogic.GetMany(pi => photoNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                photoLogic.BatchAddApproveWaitHistory(photoIds);
                baseContentLogicPhoto.UpdateStatusByNodeIds(photoNodeIds, Status.Approve, Status.ApproveWait);
                indexInstructionProvider.BatchAddDeleteInstruction(photoLogic.GetIndexContentProviderName(), photoIds);
            }

            if (videoNodeIds.Any())
            {
                var videoIds = videoLogic.GetMany(pi => videoNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                videoLogic.BatchAddApproveWaitHistory(videoIds);
                baseContentLogicVideo.UpdateStatusByNodeIds(videoNodeIds, Status.Approve, Status.ApproveWait);
                indexInstructionProvider.BatchAddDeleteInstruction(videoLogic.GetIndexContentProviderName(), videoIds);
            }

            if (publicInformationNodeIds.Any())
            {
                var publicInformationIds = publicInformationLogic.GetMany(pi => publicInformationNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                publicInformationLogic.BatchAddApproveWaitHistory(publicInformationIds);
                baseContentLogicPublicInformation.UpdateStatusByNodeIds(publicInformationNodeIds, Status.Approve, Status.ApproveWait);
                indexInstructionProvider.BatchAddDeleteInstruction(publicInformationLogic.GetIndexContentProviderName(), publicInformationIds);
            }

            if (archiveNodeIds.Any())
            {
                var archiveIds = archiveLogic.GetMany(pi => archiveNodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve).Select(pi => pi.ContentId).ToList();
                archiveLogic.BatchAddApproveWaitHistory(archiveIds);
                baseContentLogicArchive.UpdateStatusByNodeIds(archiveNodeIds, Status.Approve, Status.ApproveWait);
                indexInstructionProvider.BatchAddDeleteInstruction(archiveLogic.GetIndexContentProviderName(), archiveIds);
            }


            //删除节点路径缓存
            nodeLogicHelper.DeleteNodeCache(id);

            #region 删除静态页面 

            // Static pages are removed only for the given node id. The administrator name and the
            // reason text "关闭节点" are passed along with the site id.
            staticHtmlNodeHelper.Delete(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "关闭节点");

            #endregion

            //更新节点属性路由规则
            Logic.UpdateNodeRouteUrl(node);
            //重新构造栏目全局缓存
            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);
            //清空浏览缓存
            contentManageViewCacheManager.ClearAllCache();
            // The permission relation cache is cleared with the other caches, so lookups built
            // from the old node tree are not reused.
            nodePermissionSetAllRelationLogic.ClearCache();
            // Success is reported when the last step finishes. The closed node and its descendants
            // can be told apart later by the LastNodeStatus values written above.
            return SuccessMessage("关闭节点成功！", "");
        }

    }
}
