/*
 * Runs the admin side of article comments on top of a generic comment controller: listing,
 * deleting, approving, rejecting, pinning and viewing. Each action that changes a comment first
 * goes through the comment logic, then adjusts the parent article's comment count or reply count,
 * then recomputes the article's pending-audit flag, then walks the article's node hierarchy to
 * clear node flags that no article still backs. The nodeId, contentId and entrance query values
 * are copied into ViewBag and into redirect URLs, so the admin returns to the same filtered page.
 * Responses are either a success or warning message, optionally with a URL, or a JavaScript
 * snippet that calls page functions such as removeHasNewMsg and removeCommentCount to update the
 * list in place.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.Comment;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.IPLimit;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文章评论 控制器
    /// </summary>
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    public class ArticleCommentController : CommentControllerBase<ArticleComment, ArticleCommentLogic>
    {
        /// <summary>
        /// Reads and writes articles: comment counts, the AnyPendingAuditComment flag, route URLs,
        /// and the article-to-node link.
        /// </summary>
        private readonly ArticleLogic articleLogic;
        /// <summary>
        /// Supplies child node lists and a node's level directory, and resets node pending flags in
        /// bulk.
        /// </summary>
        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// Used only to drop the cached page at an article's route URL after its reply count
        /// changes.
        /// </summary>
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        /// <summary>
        /// Looked up only to copy the auditing administrator's nickname onto approved comments.
        /// </summary>
        private readonly AdministratorLogic administratorLogic;

        /// <summary>
        /// The comment logic and logger go to the base class, which exposes the logic as Logic. The
        /// other dependencies are kept in fields for the article and node bookkeeping below.
        /// </summary>
        public ArticleCommentController(
            ArticleLogic articleLogic,
            ArticleCommentLogic logic,
            NodeLogic nodeLogic,
            IUrlCacheKeyProvider urlCacheKeyProvider,
            ILogger<ArticleCommentController> logger,
            AdministratorLogic administratorLogic) :
            base(logic, logger: logger)
        {
            this.nodeLogic = nodeLogic;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.articleLogic = articleLogic;
            this.administratorLogic = administratorLogic;
        }

        /// <summary>
        /// 当管理控制器执行时
        /// </summary>
        protected override void OnManageExecuting(int superordinateId)
        {
            // int.Parse throws a FormatException on a non-numeric nodeId or contentId. The second
            // argument to Request.Query is used as the text when the key is absent, so a missing
            // key parses as 0.
            ViewBag.ActionName = Request.Get("actionname");
            var nodeId = int.Parse(Request.Query("nodeId", "0"));
            int contentId = int.Parse(Request.Query("contentId", "0"));
            ViewBag.Entrance = Request.Get("entrance");

            ViewBag.NodeId = nodeId;
            ViewBag.SuperordinateId = superordinateId;

            ViewBag.ContentId = contentId;
            ViewBag.Title = Request.Get("title");
            // Relabels the SourceId column for this view only, because in this controller SourceId
            // holds the article's ContentId.
            InjectPropertyDynamicMetadata(pi => pi.SourceId, new DynamicPropertySetting() { DisplayName = "文章Id" });
        }

        #region 重写
        /// <summary>
        /// 根据条件构造列表过滤表达式
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult GetList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            // The node and article scope come from the query string, not from searchParameters, so
            // the grid's post URL must carry them.
            var nodeId = int.Parse(Request.Query("nodeId", "0"));
            int contentId = int.Parse(Request.Query("contentId", "0"));
            //数据筛选条件
            System.Linq.Expressions.Expression<Func<ArticleComment, bool>> filterGrid = PredicateBuilder.True<ArticleComment>();
            // A positive SuperordinateId narrows the list to that one article's comments, on top
            // of the node and content rules below.
            if (SuperordinateId > 0)
            {
                filterGrid = filterGrid.And(pi => pi.SourceId == SuperordinateId);
            }
            // Every query is limited to the current site.
            filterGrid = filterGrid.And(pi => pi.SiteId == SiteContext.Current.SiteId);

            #region //处理节点或文章查询条件

            // The branches depend on which of nodeId and contentId are zero. With both zero, only
            // one article's comments are listed: the commented article with pending audits first,
            // then the latest comment time. If no article has comments, articleId is null and
            // `null == SourceId` matches no row, so the grid is empty. A negative id matches none
            // of the four branches and leaves only the site and superordinate filters.
            if (nodeId == 0 && contentId == 0)//查询全部
            {
                //默认只获取最新的
                var articleId = articleLogic.GetAll().Where(x => x.CommentCount > 0).OrderByDescending(x => x.AnyPendingAuditComment).ThenByDescending(x => x.LatestCommentTime).FirstOrDefault()?.ContentId;
                filterGrid = filterGrid.And(pi => articleId == pi.SourceId);
            }
            else if (nodeId > 0 && contentId == 0)//获取节点下的文章评论
            {
                // Collects the ids that GetChildNodeList returns for nodeId. The same
                // single-article ranking is then applied, restricted to articles in those nodes.
                List<int> nodeIds = nodeLogic.GetChildNodeList(nodeId).Select(pi => pi.NodeId).ToList();

                var articleId = articleLogic.GetAll().Where(x => x.CommentCount > 0 && nodeIds.Contains(x.NodeId.Value)).OrderByDescending(x => x.AnyPendingAuditComment).ThenByDescending(x => x.LatestCommentTime).FirstOrDefault()?.ContentId;
                filterGrid = filterGrid.And(pi => articleId == pi.SourceId);
            }
            else if (nodeId == 0 && contentId > 0)//获取文章下评论
            {
                // When a contentId is given, it decides the filter alone, whether or not nodeId is
                // set. This branch and the next apply the same rule.
                filterGrid = filterGrid.And(pi => contentId == pi.SourceId);
            }
            else if (nodeId > 0 && contentId > 0)//获取文章下评论
            {
                filterGrid = filterGrid.And(pi => contentId == pi.SourceId);
            }
            #endregion

            // Extra column rules from the grid's search box are ANDed in only when SetListRules
            // returns a non-null expression.
            var listRules = SetListRules(searchParameters);
            if (listRules != null)
            {
                filterGrid = filterGrid.And(listRules);
            }

            // The combined predicate is paged by the logic layer. The operate-column purviews are
            // then worked out per row of that page from the allowed action list.
            IPagedList<ArticleComment> dataSource = Logic.GetPagedList(searchParameters, filterGrid);
            var operateColumnPurviews = GetOperateColumnPurviews(dataSource, gridActionPurviews);

            var result = DradeZo.Foundation.WebGrid.GridResult.Create(dataSource, operateColumnPurviews);
            // Unpaged requests report page 1 of 0 pages, so the grid draws no pager.
            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }

            return result;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        [DataChanged]
        [AllActionLog("删除{ModelName}")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Delete(int id)
        {
            // The comment is read before it is deleted because its SourceId is still needed
            // afterwards to find the article.
            var model = Logic.GetEntity(id);
            Logic.Delete(id);
            AfterDelete(id);

            //减少文章评论数量
            var article = articleLogic.GetEntity(model.SourceId);
            // Lowers the article's stored comment count by one for the single removed comment.
            article.CommentCount = article.CommentCount - 1;
            articleLogic.Modify(article);

            // Recomputes the article's pending flag first. The node pass after it reads article
            // flags, so this order lets a node clear once its last pending article clears.
            var haveMore = UpdateArticleAnyPendingAuditComment(model.SourceId);

            UpdateNodeAnyPendingAuditComment(model.SourceId);

            // When the article has no Verifying comments left, the script also removes the "new
            // message" marker for that article in the page.
            if (!haveMore)
            {
                return JavaScript($"new window.top.pe.ui.message(\"删除文章评论成功！\",\"success\");removeHasNewMsg({model.SourceId.ToString()});removeCommentCount({model.SourceId.ToString()});");
            }
            else
            {
                return JavaScript($"new window.top.pe.ui.message(\"删除文章评论成功！\",\"success\");removeCommentCount({model.SourceId.ToString()});");
            }
        }
        /// <summary>
        /// 删除数据后返回到管理界面
        /// </summary>
        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // These values go into ViewBag before the base delete runs, and into the manage URL
            // returned at the end.
            var nodeId = int.Parse(Request.Query("nodeId", "0"));
            var contentId = int.Parse(Request.Query("contentId", "0"));
            var entrance = Request.Get("entrance");

            ViewBag.NodeId = nodeId;
            ViewBag.ContentId = contentId;
            base.DeleteAndBackToManage(id);

            // The comment is read after the base delete, and its SourceId is used to reach the
            // article.
            var model = Logic.GetEntity(id);

            //减少文章评论数量
            var article = articleLogic.GetEntity(model.SourceId);
            article.CommentCount = article.CommentCount - 1;
            // Clamps the count at zero. Example: a count of 0 becomes -1 after the decrement and
            // is reset to 0.
            if (article.CommentCount < 0)
            {
                article.CommentCount = 0;
            }
            articleLogic.Modify(article);

            UpdateArticleAnyPendingAuditComment(model.SourceId);
            UpdateNodeAnyPendingAuditComment(model.SourceId);

            // The redirect rebuilds the manage URL with nodeId, contentId, entrance and
            // SuperordinateId, so the same filtered list is shown again.
            return DeleteSuccessMessage(GetModelDisplayName(), Url.AdminAction("Manage", new { nodeId, contentId, entrance, SuperordinateId }, true));
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        [DataChanged]
        [AllActionLog("批量删除{ModelName}")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // Snapshots the comments from the current site before the batch delete; each snapshot
            // row drives one article decrement below.
            var models = Logic.GetMany(pi => ids.Contains(pi.CommentId) && pi.SiteId == SiteContext.Current.SiteId).ToArray();
            Logic.BatchDelete(ids);
            AfterBatchDelete(ids);

            // haveMore is overwritten on each pass, so it ends up reflecting only the last article
            // processed. It stays true when the snapshot is empty.
            var haveMore = true;

            foreach (var item in models)
            {
                var article = articleLogic.GetEntity(item.SourceId);
                article.CommentCount = article.CommentCount - 1;
                articleLogic.Modify(article);

                // Each deleted comment lowers its article's count by one. Two comments on one
                // article lower it by two.
                UpdateNodeAnyPendingAuditComment(item.SourceId);
                haveMore = UpdateArticleAnyPendingAuditComment(item.SourceId);
            }

            if (!haveMore)
            {
                // The script refers to the first snapshot row's article, and passes ids.Count as
                // the number to subtract from the count shown on the page.
                return JavaScript($"new window.top.pe.ui.message(\"批量删除文章评论成功！\",\"success\");removeHasNewMsg({models[0].SourceId.ToString()});removeBatchCommentCount({models[0].SourceId.ToString()}, {ids.Count.ToString()});");
            }

            return JavaScript($"new window.top.pe.ui.message(\"批量删除文章评论成功！\",\"success\");removeBatchCommentCount({models[0].SourceId.ToString()}, {ids.Count.ToString()});");


        }
        /// <summary>
        /// 设置推荐级别
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult SetRecommendedLevel(int id, int recommendedLevel, bool isReturnDetails = true)
        {
            //完整的请求
            string nodeid = Request.Get("nodeid");
            // Raw query text is forwarded unchanged into the redirect URL, so an absent key is
            // simply omitted from it.
            string contentid = Request.Get("contentid");
            string entrance = Request.Get("entrance");

            var model = Logic.GetEntity(id);
            model.RecommendedLevel = recommendedLevel;
            // Only RecommendedLevel changes; the other fields of the loaded entity are written
            // back as read.
            Logic.Update(model);

            // isReturnDetails picks the target: the Details page, or the SetRecommendedLevel GET
            // form again.
            var url = isReturnDetails ? Url.AdminAction("Details", new { id, SuperordinateId, nodeid, contentid, entrance }, true)
                :
                Url.AdminAction("SetRecommendedLevel", new { id, SuperordinateId, nodeid, contentid, entrance }, true);
            return SuccessMessage("设置推荐级别成功！", url, true);
        }
        /// <summary>
        /// 获取详情
        /// </summary>
        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            // Missing values fall back to the string "0", so the views always get a node and
            // content id.
            ViewBag.NodeId = Request.Get("nodeId") ?? "0";
            ViewBag.ContentId = Request.Get("contentId") ?? "0";
            ViewBag.Entrance = Request.Get("entrance");
            return base.Details(id);
        }

        /// <summary>
        /// 评论置顶功能
        /// </summary>
        [HttpGet]
        public override ActionResult SetRecommendedLevel(int id)
        {
            // Same ViewBag preparation as Details, so the pin form can build its return links.
            ViewBag.NodeId = Request.Get("nodeId") ?? "0";
            ViewBag.ContentId = Request.Get("contentId") ?? "0";
            ViewBag.Entrance = Request.Get("entrance");
            return base.SetRecommendedLevel(id);
        }

        /// <summary>
        /// 审核评论
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Approve(int id, bool isReturnDetails = false)
        {
            // Here the node id is read with the key "nodeid", while the list and delete actions
            // use "nodeId".
            int contentId = int.Parse(Request.Query("contentId", "0"));
            int nodeId = int.Parse(Request.Query("nodeid", "0"));
            var entrance = Request.Get("entrance");

            var model = Logic.GetEntity(id);


            // A comment with status Deleted cannot be approved. The error comes back with a
            // Details link when isReturnDetails is set, and as a plain error otherwise.
            if (model.Status == CommentStatus.Deleted)
            {
                return isReturnDetails
                    ? Message(false, string.Empty, "已经删除评论无法审核！", Url.AdminAction("Details", new { id, SuperordinateId, entrance }, true))
                    : ErrorMessage("已经删除评论无法审核！");
            }

            // Records the approving administrator. Without a signed-in admin the id is 0, and the
            // nickname lookup may then yield null.
            model.Status = CommentStatus.Verified;
            model.AdministratorId = SiteContext.Current.Admin?.AdministratorInfo.AdministratorId ?? 0;
            model.AdministratorNickName = administratorLogic.GetEntity(model.AdministratorId.Value)?.NickName;
            model.AuditTime = DateTime.Now;
            model.AuditIP = IPHelper.GetClientIP();
            // The status is saved before AddReplyCount runs, so the reply count and cache update
            // follow a committed approval.
            Logic.Modify(model);

            //新增回复数量
            AddReplyCount(model);

            //重新统计文章是否还有待审核评论
            var haveMore = UpdateArticleAnyPendingAuditComment(model.SourceId);

            // Pending flags are recomputed after the approval, because this comment no longer
            // counts as Verifying.
            UpdateNodeAnyPendingAuditComment(model.SourceId);

            // The response depends on the entry point. A non-zero nodeId means the node tree view;
            // the "details" query key means the component details view; isReturnDetails alone
            // means the outside comment list; anything else is the pending or plain list.
            if (nodeId != 0)//文章评论
            {
                if (isReturnDetails)
                {
                    return SuccessMessage("审核通过成功！", Url.AdminAction("Details", new { id, SuperordinateId, nodeId, contentId, entrance, isReturnDetails = true }, true));
                }
                else
                {
                    if (!haveMore)
                    {
                        return JavaScript($"new window.top.pe.ui.message(\"审核通过成功！\",\"success\");removeHasNewMsg({model.SourceId.ToString()});");
                    }

                    return SuccessMessage("审核通过成功！");
                }
            }

            // With the details key, a Details URL is attached only when isReturnDetails is true;
            // otherwise the URL is empty.
            if (Request.Get("details") != null)//部件详情评论
            {
                return SuccessMessage("审核通过成功！", isReturnDetails ? Url.AdminAction("Details", "ArticleComment", new { id, contentId, nodeId, entrance, isReturnDetails = true }, true) : string.Empty);
            }

            // Sends the admin back through ViewComment, which opens the manage list scoped to this
            // article.
            if (isReturnDetails)//访问外部列表评论
            {
                return SuccessMessage("审核通过成功！", Url.AdminAction("ViewComment", "ArticleComment", new { contentId, entrance, isReturnDetails = true }, true));
            }

            // In the list views, the script clears the new-message marker once the article has
            // nothing left Verifying.
            if (!haveMore)//待审核和列表
            {
                return JavaScript($"new window.top.pe.ui.message(\"审核通过成功！\",\"success\");removeHasNewMsg({model.SourceId.ToString()});");
            }

            return SuccessMessage("审核通过成功！");
        }

        /// <summary>
        /// 评论批量审核
        /// </summary>
        [AllActionLog("批量评论审核")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchApprove(List<int> ids)
        {
            //已驳回才能审核，待审核也可以审核防止出现审核过的
            var models = Logic.GetMany(pi => ids.Contains(pi.CommentId) && pi.SiteId == SiteContext.Current.SiteId && (pi.Status == CommentStatus.Verifying || pi.Status == CommentStatus.JustVerified)).ToArray();

            //所有需要编辑的数据集
            var updateIds = models.Select(pi => pi.CommentId).ToList();

            // If none of the requested ids are on this site in an approvable status, nothing is
            // written and a warning is returned.
            if (updateIds.Count <= 0)
            {
                return WarningMessage("没有可审核的评论！");
            }

            // The administrator is looked up once and the same audit values are stamped on every
            // selected comment in a single bulk update.
            var administratorId = SiteContext.Current.Admin?.AdministratorInfo.AdministratorId ?? 0;
            var administratorNickName = administratorLogic.GetEntity(administratorId)?.NickName;

            // The bulk update touches only the filtered ids, so ids in other statuses or on other
            // sites are left unchanged.
            Logic.BatchUpdate(pi => updateIds.Contains(pi.CommentId), m => new ArticleComment()
            {
                Status = CommentStatus.Verified,
                AuditIP = IPHelper.GetClientIP(),
                AuditTime = DateTime.Now,
                AdministratorNickName = administratorNickName,
                AdministratorId = administratorId
            });

            // Starts true and is overwritten for each article. The marker script therefore depends
            // on the last item processed and targets models[0]'s article.
            var haveMore = true;
            //更新缓存
            foreach (var item in models)
            {
                //新增回复数量
                AddReplyCount(item);

                //更新文章是否有待审中评论
                haveMore = UpdateArticleAnyPendingAuditComment(item.SourceId);

                // Reply counts and cache are refreshed per comment from the pre-update snapshot,
                // since the bulk update does not return entities.
                UpdateNodeAnyPendingAuditComment(item.SourceId);
            }

            if (!haveMore)
            {
                return JavaScript($"new window.top.pe.ui.message(\"批量审核通过成功！\",\"success\");removeHasNewMsg({models[0].SourceId.ToString()});");
            }

            return SuccessMessage("批量审核通过成功！");
        }

        /// <summary>
        /// 评论批量审核不通过
        /// </summary>
        [AllActionLog("评论批量审核不通过")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchNoPassApprove(List<int> ids)
        {
            //待审或通过才能批量审核不过
            var models = Logic.GetMany(pi => ids.Contains(pi.CommentId) && pi.SiteId == SiteContext.Current.SiteId && (pi.Status == CommentStatus.Verifying || pi.Status == CommentStatus.Verified)).ToArray();

            //所有需要编辑的数据集
            var updateIds = models.Select(pi => pi.CommentId).ToList();

            // Only Verifying or Verified comments on this site qualify; with none, nothing is
            // changed.
            if (updateIds.Count <= 0)
            {
                return WarningMessage("没有可审核的评论！");
            }

            // Only approved comments were counted in their parent's reply count.
            var verifiedIds = models.Where(pi => pi.Status == CommentStatus.Verified).Select(pi => pi.CommentId).ToList();
            // Rejection stores the status JustVerified and clears every audit field, matching what
            // NoPassApprove does for a single comment.
            Logic.BatchUpdate(pi => updateIds.Contains(pi.CommentId), m => new ArticleComment()
            {
                Status = CommentStatus.JustVerified,
                AuditIP = null,
                AuditTime = null,
                AdministratorNickName = null,
                AdministratorId = null
            });

            // Like BatchApprove, the final flag reflects the last item processed, and the script
            // targets the first item's article.
            var haveMore = true;
            foreach (var item in models)
            {
                // Comments that were still Verifying never raised the reply count, so they skip
                // the reduction.
                if (verifiedIds.Contains(item.CommentId))
                {
                    ReduceReplyCount(item);
                }
                // Pending flags are recomputed because rejected comments no longer count as
                // Verifying.
                haveMore = UpdateArticleAnyPendingAuditComment(item.SourceId);

                UpdateNodeAnyPendingAuditComment(item.SourceId);
            }

            if (!haveMore)
            {
                return JavaScript($"new window.top.pe.ui.message(\"批量审核不通过成功！\",\"success\");removeHasNewMsg({models[0].SourceId.ToString()});");
            }

            return SuccessMessage("批量审核不通过成功！");
        }

        /// <summary>
        /// 评论审核不通过
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult NoPassApprove(int id, bool isReturnDetails = false)
        {
            // Same query keys and the same response routing as Approve.
            int contentId = int.Parse(Request.Query("contentId", "0"));
            int nodeId = int.Parse(Request.Query("nodeid", "0"));
            var entrance = Request.Get("entrance");

            var model = Logic.GetEntity(id);
            // Deleted comments are refused with the same two response shapes as in Approve.
            if (model.Status == CommentStatus.Deleted)
            {
                return isReturnDetails
                    ? Message(false, string.Empty, "已经删除评论无法审核！", Url.AdminAction("Details", new { id, SuperordinateId, entrance }, true))
                    : ErrorMessage("已经删除评论无法审核！");
            }
            // The previous status is captured before it is overwritten, since it decides whether
            // the reply count must drop.
            var wasVerified = model.Status == CommentStatus.Verified;
            model.Status = CommentStatus.JustVerified;
            model.AdministratorId = null;
            model.AdministratorNickName = null;
            model.AuditTime = null;
            model.AuditIP = null;
            // The audit fields are cleared and the change is saved before the counts are touched.
            Logic.Modify(model);

            // Only a comment that had been Verified lowers the reply count. Rejecting a Verifying
            // comment leaves the count alone.
            if (wasVerified)
            {
                ReduceReplyCount(model);
            }
            // The result says whether the article still has Verifying comments; it drives the
            // marker script below.
            var haveMore = UpdateArticleAnyPendingAuditComment(model.SourceId);

            UpdateNodeAnyPendingAuditComment(model.SourceId);

            // A non-zero nodeId means the request came from the node tree; the remaining branches
            // follow the same order as in Approve.
            if (nodeId != 0)
            {
                if (isReturnDetails)//文章评论
                {
                    return SuccessMessage("审核不通过成功！", Url.AdminAction("Details", new { id, SuperordinateId, nodeId, contentId, entrance }, true), true);
                }
                else
                {
                    if (!haveMore)
                    {
                        return JavaScript($"new window.top.pe.ui.message(\"审核不通过成功！\",\"success\");removeHasNewMsg({model.SourceId.ToString()});");
                    }

                    return SuccessMessage("审核不通过成功！");
                }
            }

            // With the details key, a Details URL is attached only when isReturnDetails is true.
            if (Request.Get("details") != null)//部件详情评论
            {
                return SuccessMessage("审核不通过成功！", isReturnDetails ? Url.AdminAction("Details", "ArticleComment", new { id, contentId, nodeId, entrance }, true) : string.Empty);
            }

            // Returns to the single-article comment list through ViewComment.
            if (isReturnDetails)//访问外部列表评论
            {
                return SuccessMessage("审核不通过成功！", Url.AdminAction("ViewComment", "ArticleComment", new { contentId, entrance }, true));
            }

            // In the pending and list views, the marker is removed once the article has no
            // Verifying comments left.
            if (!haveMore)//待驳回和列表
            {
                return JavaScript($"new window.top.pe.ui.message(\"审核不通过成功！\",\"success\");removeHasNewMsg({model.SourceId.ToString()});");
            }

            return SuccessMessage("审核不通过成功！");
        }

        /// <summary>
        /// Extends the base reply-count increment with a cache purge for the article's public page.
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        protected override void AddReplyCount(ArticleComment model)
        {
            // The base increment runs first, so the cache is cleared after the new count is in
            // place.
            base.AddReplyCount(model);
            var articleInfo = articleLogic.GetEntity(model.SourceId);
            // Clears the cached page for the article's route URL on the current site, so the next
            // request re-renders it with the new count.
            urlCacheKeyProvider.ClearFileCache(articleInfo.ContentRouteUrl, SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 查看评论
        /// </summary>
        [HttpGet]
        public ActionResult ViewComment(int id)
        {
            // Here id is an article ContentId, not a comment id. Redirecting with SuperordinateId
            // 0 and this contentId sends GetList into its single-article branch.
            ViewBag.ContentId = id;
            var nodeId = int.Parse(Request.Query("nodeId", "0"));
            var entrance = Request.Get("entrance");
            return RedirectToAdminAction("manage", "ArticleComment", new { SuperordinateId = 0, nodeId = nodeId, contentId = ViewBag.ContentId, entrance = entrance, isReturnDetails = true });
        }

        #endregion

        /// <summary>
        /// Requires the article to exist and have a NodeId; a null NodeId throws an
        /// InvalidOperationException at .Value.
        /// </summary>
        private void UpdateNodeAnyPendingAuditComment(int contentId)
        {
            /*
            逻辑：
            1.查找文章的节点
            2.随后找它所属的层级节点，倒着轮询
            3.从当前节点找所属子节点，若子节点下的文章都没有待审核评论，就将该节点的AnyPendingAuditComment重置为false
            */
            var article = articleLogic.GetEntity(contentId);
            var node = nodeLogic.GetEntity(article.NodeId.Value);
            // Gets the article node's level directory ids, sorted in descending numeric order
            // before the loop.
            var nodeIds = nodeLogic.GetNodeLevelDirectory(node).Select(x => x.NodeId).OrderByDescending(m => m).ToList();

            foreach (var item in nodeIds)
            {
                // A node with an empty child list is skipped, so its flag is never reset here.
                var nodeItems = nodeLogic.GetChildNodeList(item);

                if (nodeItems.Any())
                {
                    var newArr = nodeItems.Select(x => x.NodeId).ToList();
                    // A node is reset only when no article in its child nodes still has
                    // AnyPendingAuditComment set.
                    var haveMore = articleLogic.Exists(x => newArr.Contains(x.NodeId.Value) && x.AnyPendingAuditComment == true);

                    if (!haveMore)
                    {
                        nodeLogic.BatchUpdateAnyPendingAuditCommentByFalse(item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true while the article has at least one Verifying comment. It only ever clears
        /// the article's flag and never sets it.
        /// </summary>
        private bool UpdateArticleAnyPendingAuditComment(int contentId)
        {
            var result = true;
            // Only Verifying counts as pending; JustVerified (rejected) and Verified comments do
            // not keep the flag set.
            var haveMore = Logic.Exists(x => x.SourceId == contentId && x.Status == CommentStatus.Verifying);
            if (!haveMore)
            {
                result = false;
                // Loads the article and writes it back with the flag off, which the node pass then
                // reads.
                var articelCategory = articleLogic.GetEntity(contentId);
                articelCategory.AnyPendingAuditComment = false;
                articleLogic.Modify(articelCategory);
            }

            return result;
        }

    }
}
