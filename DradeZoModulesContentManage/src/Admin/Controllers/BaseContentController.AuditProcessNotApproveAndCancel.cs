/*
 * Adds admin actions that send content back for re-review, cancel an audit, and check for
 * duplicate identifiers or titles. The audit actions hand the state change to
 * AuditProcessNotApprovePermission or AuditProcessCancelPermission. A false result from either
 * gives a warning that the audit status has changed and the page should be refreshed. The
 * "OnDetails" variants also return a URL to the Details action, which carries the page-source and
 * side-panel values over from the request. The check actions build expressions, query
 * Logic.GetMany, and return only a handful of matches.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : DradeZo.Foundation.History.BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, Data.ContentManageDbContext>
    {
        #region 审核相关

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AuditProcessNotApprove(int contentId, int? auditProcessNotApproveStep, string notApproveOpinion = null)
        {
            // An opinion that is null, empty or only whitespace gets the plain text "error", and
            // no state change is attempted.
            if (string.IsNullOrEmpty(notApproveOpinion?.Trim()))
            {
                return Content("error");
            }
            else if (AuditProcessNotApprovePermission(contentId, auditProcessNotApproveStep, notApproveOpinion))
            {
                return SuccessMessage("退回重审成功！", "", false);
            }
            return WarningMessage("审核状态已发生改变，请刷新页面后重试！", "", "", false);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AuditProcessNotApproveOnDetails(int contentId, int? auditProcessNotApproveStep, string notApproveOpinion = null)
        {
            // Unlike AuditProcessNotApprove, the opinion is not trimmed here, so an opinion of
            // only spaces reaches the state change.
            if (string.IsNullOrEmpty(notApproveOpinion))
            {
                return Content("error");
            }
            else if (AuditProcessNotApprovePermission(contentId, auditProcessNotApproveStep, notApproveOpinion))
            {
                string from = Request.Get("from");
                string pageSourceType = Request.Get("pagesourcetype");
                // showPageSide is read from the query string only and falls back to "false". The
                // other two values come through Request.Get.
                string showPageSide = Request.Query("showPageSide") ?? "false";
                return SuccessMessage("退回重审成功！", Url.AdminAction("Details", new { id = contentId, from, pageSourceType, showPageSide }, true), true);
            }
            return WarningMessage("审核状态已发生改变，请刷新页面后重试！", "", "", false);
        }

        #endregion

        #region 取消审核相关

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AuditProcessCancel(int id)
        {
            // The return URL built below keeps pageSourceType and showPageSide but, unlike the
            // not-approve variant, no "from" value.
            if (AuditProcessCancelPermission(id))
            {
                return SuccessMessage("取消审核成功！", "", false);
            }
            return WarningMessage("审核状态已发生改变，请刷新页面后重试！", "", "", false);
        }
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult AuditProcessCancelOnDetails(int id)
        {
            if (AuditProcessCancelPermission(id))
            {
                string pageSourceType = Request.Get("pagesourcetype");
                string showPageSide = Request.Query("showPageSide") ?? "false";
                return SuccessMessage("取消审核成功！", Url.AdminAction("Details", new { id, pageSourceType, showPageSide }, true), true);
            }
            return WarningMessage("审核状态已发生改变，请刷新页面后重试！", "", "", false);
        }

        #endregion

        #region 重复标识/标题

        [NotSiteConstraintDataPurview, HttpPost, ValidateAntiForgeryToken, ExcludeActionLog]
        public JsonNetResult CheckIdentifier(string identifier, int currentcontentId = 0)
        {
            // The identifier must match exactly. When currentcontentId is positive, that content
            // is excluded so the item being edited does not count as its own duplicate.
            Expression<Func<TModel, bool>> search = pi => string.Equals(pi.Identifier, identifier);
            if (currentcontentId > 0)
            {
                Expression<Func<TModel, bool>> identifierParameter = search;
                search = PredicateBuilder.And(identifierParameter, pi => pi.ContentId != currentcontentId);
            }

            // Results are ordered newest first by ContentId, and only the first five are sent. For
            // example, with matches 3, 8, 12, 15, 20 and 21, the client gets 21, 20, 15, 12 and 8.
            List<TModel> list = Logic.GetMany(search).OrderByDescending(pi => pi.ContentId).ToList();
            var items = new List<object>();
            if (list.Count > 0)
            {
                foreach (TModel item in list.Take(5))
                {
                    items.Add(new { item.ContentId, item.Title, item.Identifier });
                }
            }
            // When nothing matches, the response is an object whose items list is empty.
            return JsonNet(new { items });
        }
        [NotSiteConstraintDataPurview, HttpPost, ValidateAntiForgeryToken, ExcludeActionLog]
        public string CheckRepeatTitle(int? contentId, string title)
        {
            // Only titles in the current site count, and only contents whose ActualContentId is
            // null or 0.
            Expression<Func<TModel, bool>> search = x => (x.Title == title && x.Node.SiteId == SiteContext.Current.SiteId && (x.ActualContentId == null || x.ActualContentId == 0));
            if (contentId.HasValue && contentId.Value > 0)
            {
                search = PredicateBuilder.And(search, x => x.ContentId != contentId);
            }
            // At most four matches are listed, each with its node name, id and status.
            List<TModel> list = Logic.GetMany(search)?.Take(4).ToList();
            if (list.Any())
            {
                var contents = list.Select(x => new { NodeName = x.Node.NodeName, ContentId = x.ContentId, Status = x.Status }).ToList();
                return JsonConvert.SerializeObject(contents);
            }
            // An empty string tells the caller there is no duplicate. Otherwise the caller gets a
            // JSON array.
            return string.Empty;
        }
        #endregion
    }
}
