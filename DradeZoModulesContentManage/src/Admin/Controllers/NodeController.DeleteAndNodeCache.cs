/*
 * Admin actions for a node: two ways to delete it, the delete confirmation page, per-node content
 * counts as JSON, a front-end preview redirect, the batch-set form and a node cache reset.
 * DeleteNodeAndBackToManage refuses to delete while any of six content kinds remains under the
 * node's subtree and sends the user to the Delete page. DeleteNodeInformation deletes that content
 * first. Both delete paths end the same way: they clear node caches, queue static HTML removal,
 * call Logic.DeleteNode with SuperordinateId, then clear the view and permission caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    #region 控制器

    /// <summary>
    /// 节点管理
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteNodeAndBackToManage(int id)
        {
            // This is a deferred sequence, not a list, so each of the six Count lambdas below
            // reads it again.
            IEnumerable<int> nodeIdList = Logic.GetChildNodeList(id).Select(c => c.NodeId);
            // Adds up the matching rows of all six content kinds across the subtree; for example 2
            // articles plus 1 photo gives 3.
            int totalCount = baseContentLogicArticle.Count(c => nodeIdList.Contains(c.NodeId.Value)) + baseContentLogicVideo.Count(c => nodeIdList.Contains(c.NodeId.Value)) + baseContentLogicPhoto.Count(c => nodeIdList.Contains(c.NodeId.Value)) +
                    baseContentLogicContent.Count(c => nodeIdList.Contains(c.NodeId.Value)) + baseContentLogicPublicInformation.Count(c => nodeIdList.Contains(c.NodeId.Value)) + baseContentLogicArchive.Count(c => nodeIdList.Contains(c.NodeId.Value));
            // Any count above zero sends the user to the Delete confirmation page before anything
            // is removed.
            if (totalCount > 0)
                return WarningMessage(null, null, Url.AdminAction("delete", new { id }));
            //清理相关的节点缓存
            nodeLogicHelper.DeleteNodeCache(id);
            // Only the relations of this single node are removed here, while DeleteNodeInformation
            // removes relations for the whole subtree in both directions.
            nodeReferenceRelationLogic.DeleteNodeReferenceRelation(id);
            // The removal is recorded against the current site and the logged-in administrator's
            // name.
            staticHtmlNodeHelper.Delete(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "删除节点");
            // The node is deleted only after its caches, relations and static HTML have been
            // handled.
            Logic.DeleteNode(id, SuperordinateId);
            // The caches are cleared after the deletion so that views and permission lookups stop
            // using the removed node.
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return DeleteSuccessMessage(GetModelDisplayName(typeof(Node)), Url.AdminAction("Manage", new { SuperordinateId }));
        }

        /// <summary>
        /// 删除节点确认页面
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult Delete(int id)
        {
            // The node, or null if none matches, is passed to the view unchanged.
            Node node = Logic.GetEntity(x => x.NodeId == id);
            // The view gets every content mold, so it can show the node's content by mold.
            ViewBag.contentMolds = contentMoldLogic.GetAll();
            return View(node);
        }

        /// <summary>
        /// 每个节点下的内容统计中不同类型的请求
        /// </summary>
        /// <param name="moldId"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [AllowAnyRole]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public JsonNetResult GetNodeContentCountList(int moldId, int nodeId)
        {
            // The mold's MoldType picks which content logic does the counting.
            ContentMold mold = contentMoldLogic.GetEntity(moldId);
            int count;
            switch (mold.MoldType)
            {
                case MoldType.Content:
                    count = baseContentLogicContent.GetNodeContentSum(moldId, nodeId);
                    break;
                case MoldType.Photo:
                    count = baseContentLogicPhoto.GetNodeContentSum(moldId, nodeId);
                    break;
                case MoldType.Video:
                    count = baseContentLogicVideo.GetNodeContentSum(moldId, nodeId);
                    break;
                case MoldType.PublicInformation:
                    count = baseContentLogicPublicInformation.GetNodeContentSum(moldId, nodeId);
                    break;
                case MoldType.Archive:
                    count = baseContentLogicArchive.GetNodeContentSum(moldId, nodeId);
                    break;
                // Article has no case of its own, so article molds and any unlisted type are
                // counted by the article logic.
                default:
                    count = baseContentLogicArticle.GetNodeContentSum(moldId, nodeId);
                    break;
            }
            return JsonNet(count);
        }

        /// <summary>
        /// 待审核内容数目
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [AllowAnyRole]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public JsonNetResult GetContentSum(int nodeId)
        {
            // The array carries no keys, so position is its only label: content, photo, video,
            // article, public information, archive.
            ArrayList list = new ArrayList() { baseContentLogicContent.GetContentSum(nodeId), baseContentLogicPhoto.GetContentSum(nodeId), baseContentLogicVideo.GetContentSum(nodeId), 
                baseContentLogicArticle.GetContentSum(nodeId), baseContentLogicPublicInformation.GetContentSum(nodeId), baseContentLogicArchive.GetContentSum(nodeId) };
            return JsonNet(list);
        }

        /// <summary>
        /// 删除当前节点下的所有内容以及子节点与内容
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteNodeInformation(int nodeId)
        {
            //清理相关的节点缓存
            nodeLogicHelper.DeleteNodeCache(nodeId);
            // Static HTML removal is queued before any content rows are touched.
            staticHtmlNodeHelper.Delete(SiteContext.Current.SiteId, nodeId, SiteContext.Current.Admin.AdministratorName, "删除节点");
            // ToList fixes the subtree ids once, so every query below uses the same set.
            List<int> nodeIdList = Logic.GetChildNodeList(nodeId).Select(c => c.NodeId).ToList();
            // The smallest id in the subtree is passed to the pending-audit updates, and Min
            // throws InvalidOperationException if the list is empty.
            int firstNodeId = nodeIdList.Min();
            //加载这些节点下的文章
            List<int> articleIds = articleLogic.GetMany(n => nodeIdList.Contains(n.NodeId.Value))?.Select(n => n.ContentId)?.ToList();
            // The ?. chain can yield null, so deletion runs only when at least one article was
            // found.
            if (articleIds != null && articleIds.Any())
            {
                // This removes rows whose ActualContentId points at a found article, as well as
                // rows placed in a subtree node; for example, article 10 in node 5 and any row
                // with ActualContentId 10 both go.
                articleLogic.BatchDelete(n => articleIds.Contains(n.ActualContentId.Value) || nodeIdList.Contains(n.NodeId.Value));
                // Only articles also update pending comments, and both updates run after the rows
                // are gone.
                articleLogic.DeleteNodeUpdateAnyPendingAuditComment(firstNodeId);
                articleLogic.DeleteNodeUpdateAnyPendingAudit(firstNodeId);
            }
            //加载这些节点下的视频
            List<int> videoIds = videoLogic.GetMany(n => nodeIdList.Contains(n.NodeId.Value))?.Select(n => n.ContentId)?.ToList();
            if (videoIds != null && videoIds.Any())
            {
                // Same pattern as articles: rows pointing at found videos or sitting in the
                // subtree are deleted, then pending audit is updated.
                videoLogic.BatchDelete(n => videoIds.Contains(n.ActualContentId.Value) || nodeIdList.Contains(n.NodeId.Value));
                videoLogic.DeleteNodeUpdateAnyPendingAudit(firstNodeId);
            }
            //加载这些节点下的图片
            List<int> photoIds = photoLogic.GetMany(n => nodeIdList.Contains(n.NodeId.Value))?.Select(n => n.ContentId)?.ToList();
            if (photoIds != null && photoIds.Any())
            {
                // Photos follow the same ActualContentId-or-NodeId rule.
                photoLogic.BatchDelete(n => photoIds.Contains(n.ActualContentId.Value) || nodeIdList.Contains(n.NodeId.Value));
                photoLogic.DeleteNodeUpdateAnyPendingAudit(firstNodeId);
            }
            //加载这些节点下的内容
            List<int> contentIds = contentLogic.GetMany(n => nodeIdList.Contains(n.NodeId.Value))?.Select(n => n.ContentId)?.ToList();
            if (contentIds != null && contentIds.Any())
            {
                // Generic content follows the same ActualContentId-or-NodeId rule.
                contentLogic.BatchDelete(n => contentIds.Contains(n.ActualContentId.Value) || nodeIdList.Contains(n.NodeId.Value));
                contentLogic.DeleteNodeUpdateAnyPendingAudit(firstNodeId);
            }
            //加载这些节点下的公共信息
            List<int> publicInformationIds = publicInformationLogic.GetMany(n => nodeIdList.Contains(n.NodeId.Value))?.
                Select(n => n.ContentId)?.ToList();
            if (publicInformationIds != null && publicInformationIds.Any())
            {
                // Public information follows the same ActualContentId-or-NodeId rule.
                publicInformationLogic.BatchDelete(n => publicInformationIds.Contains(n.ActualContentId.Value) || nodeIdList.Contains(n.NodeId.Value));
                publicInformationLogic.DeleteNodeUpdateAnyPendingAudit(firstNodeId);
            }
            //加载这些节点下的档案信息
            List<int> archiveIds = archiveLogic.GetMany(n => nodeIdList.Contains(n.NodeId.Value))?.Select(n => n.ContentId)?.ToList();
            if (archiveIds != null && archiveIds.Any())
            {
                // Archives follow the same ActualContentId-or-NodeId rule, the last content kind
                // before the node data itself.
                archiveLogic.BatchDelete(n => archiveIds.Contains(n.ActualContentId.Value) || nodeIdList.Contains(n.NodeId.Value));
                archiveLogic.DeleteNodeUpdateAnyPendingAudit(firstNodeId);
            }
            //删除选中节点的参照关系
            nodeReferenceRelationLogic.BatchDelete(n => nodeIdList.Contains(n.NodeId) || nodeIdList.Contains(n.ReferenceNodeId));
            //删除这些节点下的用户权限信息
            nodeUserGroupPurviewLogic.BatchDeleteNodePurview(nodeIdList);
            // The node is deleted last, once the content, relations and purview rows that depend
            // on it are gone.
            Logic.DeleteNode(nodeId, SuperordinateId);
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            return DeleteSuccessMessage(GetModelDisplayName(typeof(Node)), Url.AdminAction("Manage", new { SuperordinateId }));
        }

        /// <summary>
        /// This action is not bound by site data purview and needs the BaseContent Preview
        /// permission.
        /// </summary>
        [NotSiteConstraintDataPurview]
        [AdminAuthorize("BaseContent", "Preview")]
        [HttpGet]
        public ActionResult Preview(int id)
        {
            Node node = Logic.GetEntity(id);
            string tempSiteName = SiteContext.Current.SiteSubdomain;
            // The node's relative URL is computed for every node type; link nodes use it only for
            // the emptiness check.
            string url = contentRouteUrlHelperExtension.GetNodeUrl(node);
            Site site = siteLogic.GetEntity(x => x.SiteId == node.SiteId);
            // A link node redirects to the address from nodeExtend.FrontUrlAsync without the
            // same-domain check, unless its route URL is empty.
            if (node.NodeType == NodeType.Link)
            {
                if (string.IsNullOrEmpty(url))
                    return new ErrorResult("找不到页面");
                return RedirectNotCheckSameDomain(nodeExtend.FrontUrlAsync(node, SiteContext.Current.SiteId));
            }
            // The site's public base address is what the relative URL is joined onto.
            string siteClientUrl = siteHelperBusiness.GetForegroundAccessUrl(site);
            // With catalog domains on, a base ending in the current subdomain as its last segment
            // loses that segment; for example "host/news/" with subdomain "news" is trimmed to
            // "host/news" and then to "host".
            if (site.EnableCatalogDomain &&
                (siteClientUrl.EndsWith("/" + tempSiteName + "/", StringComparison.OrdinalIgnoreCase) ||
                siteClientUrl.EndsWith("/" + tempSiteName, StringComparison.OrdinalIgnoreCase)))
            {
                siteClientUrl = siteClientUrl.TrimEnd('/');
                siteClientUrl = siteClientUrl.Substring(0, siteClientUrl.LastIndexOf('/'));
            }
            // Joins the base address and the node path into the address the browser is sent to.
            url = siteClientUrl.AppendUrl(url);
            return Redirect(url);
        }

        /// <summary>
        /// 批量设置节点(读取当前节点下的模型类型,加载不同模型的模板)
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult BatchSet()
        {
            ViewBag.EditState = EditState.Create;
            ViewBag.PageTitle = "批量设置节点";
            // The form starts without archived nodes.
            ViewBag.IncludeArchivedNode = false;
            InjectNodeUpdateCycles();
            InjectAuditProcesses();
            var model = new BatchSetNodeViewModel();
            // The archive time defaults to now, so the form opens with a filled value.
            model.ArchivedTime = DateTime.Now;
            return View(model);
        }

        /// <summary>
        /// 清理节点缓存
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteNodeCache(int id)
        {
            //清理相关的节点缓存
            nodeLogicHelper.DeleteNodeCache(id);
            // The node's site cache is rebuilt, which throws NullReferenceException if no node has
            // this id.
            Logic.DeleteNodeCacheAlsoAddAgain(Logic.GetEntity(x => x.NodeId == id).SiteId);
            // Queues static HTML regeneration for this node under the current site and
            // administrator.
            staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "清理节点缓存文件", true);
            return SuccessMessage("清理节点缓存文件成功！");
        }
    }
    #endregion
}
