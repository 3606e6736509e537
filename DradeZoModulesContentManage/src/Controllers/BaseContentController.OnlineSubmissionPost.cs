/*
 * Handles a logged-in user's content submission. It checks contribution permission and the chosen
 * node, then normalizes the posted model: timestamps, site, source, user, escaped title text and
 * status. After validating and storing the model, it adds an identifier, a route URL and video
 * conversion, then either notifies reviewers or runs automatic approval. The nested result type
 * lets a rejection render the node-change view and then append a script to the same response.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;

namespace DradeZo.Modules.ContentManage.Controllers
{
    public partial class BaseContentController<TModel, TService, TLogic>
        : FrontController where TModel : class, IContent, new()
        where TService : ContentBaseService<TModel>
        where TLogic : BaseContentLogic<TModel>
    {
        [HttpPost]
        [UserLoginAuthentication]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [AvoidRepeatableCommit]
        public virtual ActionResult OnlineSubmission(TModel model)
        {
            // Users without contribute permission get a 404, not an error message.
            if (!contentBaseService.CheckUserContributePermission())
            {
                return NotFound();
            }
            var siteId = SiteContext.Current.SiteId;
            // The node lookup and the permission check below both use NodeId.Value, so a missing
            // node is rejected first.
            if (!model.NodeId.HasValue)
            {
                return new ErrorResult("请先选择节点！");
            }
            model.Inputter = string.Empty;
            var node = nodeService.GetEntity(n => n.SiteId == siteId && n.NodeId == model.NodeId.Value);
            // On a node closed to contribution, the script alert is written after the node-change
            // view is rendered.
            if (!HasEditPermission(model, false))
            {
                return new TrailingScriptResult(ChangeNode(model, model.NodeId.Value), "<script>alert('该节点已关闭投稿功能，无法投稿，请重新选择!');</script>");
            }
            model.SubmissionTime = DateTime.Now;
            model.CreateTime = DateTime.Now;
            model.PublishTime = DateTime.Now;
            model.BelongSiteId = siteId;
            model.SourceType = SourceType.UserSubmit;
            // Encoded angle brackets become full-width characters, so restored title text cannot
            // form HTML tags. A missing title is left for the model validation below.
            model.Title = model.Title?.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            // Subheading and full title get the same treatment as the title, and null fields are
            // skipped. Because "&lt;" is replaced before "&amp;", "&amp;lt;" ends as the literal
            // text "&lt;", while "a &lt;b&gt;" becomes "a ＜b＞".
            if (model.Subheading != null)
            {
                model.Subheading = model.Subheading.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            if (model.TitleIntact != null)
            {
                model.TitleIntact = model.TitleIntact.Replace("&lt;", "＜").Replace("&gt;", "＞").Replace("&amp;", "&");
            }
            model.UserId = userProvider.GetCurrentUserId();
            // Only PendingAudit or Draft may be posted; anything else, such as Approve, is forced
            // to PendingAudit. Only PendingAudit can then become Approve, through the node's or
            // the user's auto-approve setting, so drafts are never auto-approved.
            if (model.Status != Status.PendingAudit && model.Status != Status.Draft)
            {
                model.Status = Status.PendingAudit;
            }
            if (model.Status == Status.PendingAudit && (node.UserContributeAutoApprove || userProvider.CheckUserContributeAutoApprove(userProvider.GetCurrentUserId())))
            {
                model.Status = Status.Approve;
                model.StatusUpdateTime = DateTime.Now;
            }

            // ModelState was filled when the request was bound, so the changes made above do not
            // alter this check.
            if (!ModelState.IsValid)
            {
                return ValidationErrorResult();
            }
            FilterModelByFieldPermission(model);
            var userInfo = userProvider.GetCurrentUserInfo();
            var departmentIds = globalDepartmentProvider.GetDepartmentIdsBySiteId(SiteContext.Current.SiteId).ToList();
            if (userInfo != null)
            {
                model.UserNickName = userInfo.NickName;
                // The user's department is copied only if it belongs to the current site's
                // departments; otherwise this code leaves DepartmentId as posted.
                if (userInfo.DepartmentId.HasValue && departmentIds.Contains(userInfo.DepartmentId.Value))
                {
                    model.DepartmentId = userInfo.DepartmentId;
                }
            }


            // The content is added before the identifier step, because that step updates the
            // stored row by model.ContentId.
            ContentBaseLogic.Add(model);

            // An identifier is built only when the dynamic setting is on and a rule is configured.
            // FormatIdentifier sets model.Identifier, and BatchUpdate writes only that column.
            if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule))
            {
                ContentBaseLogic.FormatIdentifier(model, node);
                ContentBaseLogic.BatchUpdate(mm => mm.ContentId.Equals(model.ContentId), mm => new TModel() { Identifier = model.Identifier });
            }

            ContentBaseLogic.UpdateContentRouteUrl(model);
            mediaConverterProvider.RemoteConvertVideoToMp4(model);

            // PendingAudit triggers a reviewer notification and Approve runs automatic approval; a
            // Draft does neither.
            if (model.Status == Status.PendingAudit)
            {
                ContentManageNotify(model, true);
            }
            else if (model.Status ==Status.Approve)
            {
                AutoApprove(model);
            }
            return RedirectToAction("MySubmissionList", typeof(TModel).Name, new { area = "ContentManage", siteId = 1 });
        }

        /// <summary>
        /// Wraps another result so that extra markup can follow its output.
        /// </summary>
        private sealed class TrailingScriptResult : ActionResult
        {
            private readonly IActionResult inner;
            private readonly string script;

            public TrailingScriptResult(IActionResult inner, string script)
            {
                this.inner = inner;
                this.script = script;
            }

            public override async Task ExecuteResultAsync(ActionContext context)
            {
                // The inner result runs first, so the script is written after the rendered view in
                // the same response body.
                await inner.ExecuteResultAsync(context);
                await context.HttpContext.Response.WriteAsync(script);
            }
        }
    }
}
