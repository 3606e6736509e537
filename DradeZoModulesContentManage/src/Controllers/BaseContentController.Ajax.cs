/*
 * Ajax endpoints of the generic content controller that let a logged-in member edit, submit,
 * withdraw and delete their own submissions, and that feed the front-end submission form with
 * permitted column menus, a default node, duplicate-title checks, audit steps and mold lists. Edit
 * and delete first check contribute permission through contentBaseService, then load the
 * submission through ContentBaseLogic and gate the change with HasEditPermission. Edit may turn a
 * submission into an approved one on the spot and then hands it to AutoApprove after Modify has
 * saved it. The edit, delete and audit-step endpoints catch exceptions and return false or an
 * empty result instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http.Extensions;

using DradeZo.Foundation.Data;
using Newtonsoft.Json;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;

using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.Admin.ViewModels;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 网站内容模块控制器基类
    /// </summary>
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController
        where TModel : class, IContent, new()
        where TService : ContentBaseService<TModel>
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 会员修改或提交内容
        /// </summary>
        /// <param name="id">内容编号</param>
        /// <param name="status">审核状态</param>
        /// <returns>是否修改或提交成功</returns>
        [UserLoginAuthentication]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public virtual bool AjaxEdit(int id, Status status)
        {
            //权限判断
            if (!this.contentBaseService.CheckUserContributePermission()) return false;
            var submission = this.ContentBaseLogic.GetEntity(id);
            // Because && binds tighter than ||, the request is rejected in four cases. The
            // submission is missing or is not the current user's. It has no linked actual content
            // and the requested status is neither Draft nor its current status. Or Draft (a
            // withdrawal) is requested while the submission is not in Draft or NotApprove.
            if (submission == null || submission.UserId != this.userProvider.GetCurrentUserId() || (!submission.ActualContentId.HasValue || submission.ActualContentId <= 0) && status != Status.Draft && status != submission.Status || submission.Status != Status.Draft && submission.Status != Status.NotApprove && status == Status.Draft)
                return false;
            try
            {
                // AutoSync is cleared and the update time stamped before branching, so the
                // withdrawal path through CancelAudit also receives these values.
                submission.AutoSync = false;
                submission.UpdateTime = DateTime.Now;
                //撤销审核
                if (status == Status.Draft)
                    return this.CancelAudit(submission);
                //判断用户对此内容的操作权限
                if (!this.HasEditPermission(submission))
                    return false;
                // The new status is applied only after the permission check. Draft requests have
                // already returned through CancelAudit and never reach this point.
                submission.Status = status;
                // NodeId.Value throws when the submission has no node. A missing node makes the
                // next check throw as well, and the catch below turns either case into false.
                var node = this.nodeService.GetEntity(n => n.NodeId == submission.NodeId.Value);
                //提交：待审核状态
                if (submission.Status == Status.PendingAudit && (node.UserContributeAutoApprove || this.userProvider.CheckUserContributeAutoApprove(this.userProvider.GetCurrentUserId())))
                {
                    // A submission goes straight to Approve when either the node allows
                    // auto-approval for contributions or the current user is marked for
                    // auto-approval.
                    submission.Status = Status.Approve;
                    submission.StatusUpdateTime = DateTime.Now;
                }
                //提交内容
                if (submission.Status == Status.PendingAudit)
                {
                    // Only submissions still waiting for audit get a submission time and a
                    // notification. Auto-approved ones skip this.
                    submission.SubmissionTime = DateTime.Now;
                    ContentManageNotify(submission, true);
                }
                //修改投稿
                ContentBaseLogic.Modify(submission);
                //将自动通过的稿件同步投稿
                if (submission.Status == Status.Approve)
                    this.AutoApprove(submission);
                return true;
            }
            catch
            {
                // Any failure, including in Modify or AutoApprove, returns false, so the caller
                // cannot tell a rejection from an error.
                return false;
            }
        }

        /// <summary>
        /// 会员删除投稿
        /// </summary>
        /// <param name="id">内容编号</param>
        /// <returns>是否删除成功</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual bool AjaxDelete(int id)
        {
            //权限判断
            if (!this.contentBaseService.CheckUserContributePermission()) return false;
            try
            {
                var submission = this.ContentBaseLogic.GetEntity(id);
                if (this.HasEditPermission(submission, true))
                {
                    // Only Draft and NotApprove submissions may be deleted. Anything under audit
                    // or already approved returns false.
                    if (submission.Status != Status.Draft && submission.Status != Status.Draft && submission.Status != Status.NotApprove)
                        return false;
                    // The delete is staged on the repository and committed by Save.
                    this.ContentBaseLogic.Repository.Delete(submission);
                    this.ContentBaseLogic.Repository.Save();
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 根据节点路径格式获取有权限的栏目节点前台菜单
        /// </summary>
        /// <param name="keyValue">节点路径格式，多个之间用“，”逗号隔开</param>
        /// <param name="moldType">模型类型（营销版本）</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult AjaxGetPermissionMenuNodes(string keyValue, string moldType)
        {
            int siteId = SiteContext.Current.SiteId;
            // Collects molds whose type name matches moldType, ignoring case, and excludes
            // public-information and archive molds. An unmatched moldType gives an empty array, so
            // no node passes the filter below.
            var validMoldIds = this.contentMoldService.GetMany(n => n.MoldType != MoldType.PublicInformation && n.MoldType != MoldType.Archive && n.MoldType.ToString().Equals(moldType, StringComparison.InvariantCultureIgnoreCase)).Select(n => n.MoldId).ToArray();
            // Restricts the menu to open, unarchived content nodes of the current site that use
            // one of the valid molds. The set is narrowed further to nodes where the user may
            // contribute.
            Expression<Func<Node, bool>> where = n => n.SiteId == siteId
                                              && n.NodeType == NodeType.Content
                                              && n.NodeStatus == NodeStatus.Open
                                              && n.Archived == false
                                              && !n.IsParentAndContentChangeless
                                              && validMoldIds.Contains(n.MoldId.Value);
            //有投稿权限的栏目
            var nodeIds = this.nodeLogic.GetContributePurviewNodeIds(siteId);
            where = where.And(n => nodeIds.Contains(n.NodeId));
            // Nodes that satisfy the full filter. These are used below to decide which tree items
            // can be clicked.
            var nodes = this.nodeLogic.GetMany(where).ToList();
            var menuNodeViewModelList = this.nodeLogic.GetFilterTreeListItems(keyValue, siteId, moldType, null, where).ToList();
            foreach (MenuNodeViewModel node in menuNodeViewModelList)
            {
                // A tree item stays clickable only when its TreeParentNodeId is one of the
                // filtered nodes. Any other item returned by the tree builder is shown but
                // disabled.
                var flag = nodes.Any(n => n.NodeId == node.TreeParentNodeId);
                node.DisabledClick = !flag;
            }
            // Projects only the fields the menu needs, so the rest of the view model is left out
            // of the JSON.
            var data =
                menuNodeViewModelList.Select(
                    c =>
                    new
                    {
                        c.TreeParentNodeId,
                        c.ParentId,
                        c.DisabledClick,
                        c.Name,
                        c.Enable,
                        c.Visible,
                        c.Checked,
                        c.IndexUrl,
                        c.IconSkin,
                        c.MoldName,
                        c.ContentChangeless
                    });

            return Json(data);
        }

        /// <summary>
        /// 异步获取默认发布节点
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public int AjaxGetDefaultNodeIdForSubmission(string permissionNodeIds)
        {
            // Without candidate nodes there is no default, and 0 means none.
            if (string.IsNullOrEmpty(permissionNodeIds))
                return 0;
            var permissionNodeIdsArray = permissionNodeIds.Split(',');
            List<int> nodeIdList = new List<int>();
            foreach (var s in permissionNodeIdsArray)
            {
                // Entries that are not numbers or are not positive are dropped. For example,
                // "5,abc,-2,7" yields 5 and 7.
                var id = int.TryParse(s, out int parsedId) ? parsedId : 0;
                if (id > 0)
                    nodeIdList.Add(id);
            }
            var siteId = SiteContext.Current.SiteId;
            var userId = this.userProvider.GetCurrentUserId();
            // Picks the current user's most recent submission by highest ContentId that is
            // unapproved and has no linked actual content, within the given nodes. A null NodeId
            // is compared as 0 and never matches, because only positive ids are in the list.
            TModel model = ContentBaseLogic.GetMany(x => x.BelongSiteId == siteId && x.UserId == userId && x.Status != Status.Approve 
                                 && (x.ActualContentId == null || x.ActualContentId == 0) && nodeIdList.Contains(x.NodeId??0)).OrderByDescending(x=>x.ContentId).Take(1).FirstOrDefault();
            // Stays 0 when no such submission exists.
            var nodeid = 0;
            if (model != null)
                nodeid=model.NodeId??0;
            return nodeid;
        }

        /// <summary>
        /// 异步判断新内容标题是否重复
        /// </summary>
        /// <param name="contentid">内容编号</param>
        /// <param name="title">标题</param>
        /// <returns>若标题重复则返回重复的标题，否则为null</returns>
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public string AjaxCheckRepeatTitle(int? contentid, string title)
        {
            var siteId = DradeZo.Foundation.Web.SiteContext.Current.SiteId;
            // Exact title match, scoped to the current site through the content's node.
            Expression<Func<TModel, bool>> where = x => x.Title == title && x.Node.SiteId == siteId;
            // When editing existing content, its own record is excluded so it does not count as
            // its own duplicate.
            if (contentid.HasValue && contentid.Value > 0)
                where = where.And(x => x.ContentId != contentid);
            // At most four matches are returned, each with node name, id and status for display.
            var list = ContentBaseLogic.GetMany(where)?.Select(x => new { x.Node.NodeName, x.ContentId, x.Status }).Take(4).ToList();
            if (list.Any())
            {
                // Returns the matches as a JSON array string. A null return means the title is
                // free.
                return JsonConvert.SerializeObject(list);
            }

            return null;
        }

        /// <summary>
        /// 工作流
        /// 异步获取审核步骤
        /// </summary>
        [HttpGet]
        public string AjaxGetAuditProcessStepData()
        {
            // If enumeration fails partway, the exception is logged and the steps gathered so far
            // are still returned.
            List<object> modelList = new List<object>();
            try
            {
                var model = contentBaseService.GetAuditProcessStepData();
                foreach (var item in model)
                {
                    // Flattens each step with its process level and step-audit flag, so the client
                    // needs no nested objects.
                    var data = new
                    {
                        item.AuditProcessStepId,
                        item.AuditProcessId,
                        item.AuditProcessStepName,
                        item.AuditProcessStepStatus,
                        item.AuditProcess.AuditProcessLevel,
                        item.AuditProcess.IsStepAudit
                    };
                    modelList.Add(data);
                }
            }
            catch (Exception ex)
            {
                this.logger.AddFileLogByAsync(ex);
            }

            return JsonConvert.SerializeObject(modelList);
        }



        /// <summary>
        /// 获取一级栏目分类，1 内容，2 商品
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        [HttpGet]
        public JsonResult AjaxGetMoldListData(int type)
        {
            var list = this.GetMoldList(type);
            // Each mold is sent as its lowercase enum name plus the display name that
            // TypeExtensions.GetDisplayName resolves for it.
            return Json(list.Select(m => new { m = m.ToString().ToLower(), mold = TypeExtensions.GetDisplayName(typeof(MoldType), m.ToString()) }));
        }

    }


}
