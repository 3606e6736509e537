using System;
using System.Diagnostics.CodeAnalysis;
using Microsoft.AspNetCore.Http.Extensions;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// Picks the redirect after an item is edited. Each branch checks the image download
        /// message first, so a failed download always shows the warning instead of the success
        /// message.
        /// </summary>
        [NotSiteConstraintDataPurview]
        protected ActionResult ModifySuccess(TModel model, int nodeId = 0)
        {
            // A status in the query string wins over the item's own status, so the editor goes
            // back to the list they came from.
            var status = Request.Query("status");
            if (string.IsNullOrEmpty(status))
            {
                status = model.Status.ToString();
            }
            // NodeId must be set, because .Value throws InvalidOperationException when it is null.
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var mold = node.MoldId == null
               ? null
               : ContentMoldLogic.GetEntity(node.MoldId.Value);

            string pageSourceType = Request.Query("pagesourcetype");
            string managelistType = Request.Query("managelisttype");
            var showPageSide = Request.Query("showPageSide");
            string newReturnUrl = string.Empty;
            // The value is lowercased first, so "True" or "TRUE" also count.
            if (showPageSide?.ToLower() == "true")
            {
                newReturnUrl = Url.AdminAction("Details", new { model.ContentId, pagesourcetype = pageSourceType, showPageSide });
            }
            //工作台编辑完成之后进去管理我的文件，保持审核、退稿这些状态对应一致
            if (pageSourceType == "MyWorkbench" && string.IsNullOrEmpty(status))
            {
                if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
                {
                    return DownloadImageWarningMessage(mold?.MoldName, Url.AdminAction("ManageMywork", new
                    {
                        MoldId = mold?.MoldId,
                        pagesourcetype = pageSourceType
                    }));
                }
                return SuccessMessage("修改" + mold?.MoldName + "成功！", Url.AdminAction("ManageMywork", new
                {
                    MoldId = mold?.MoldId,
                    pagesourcetype = pageSourceType
                }));
            }
            // A return address wins over the status lists below. Only the workbench branch above
            // takes precedence over it.
            SetReturnUrlViewBag();
            if (!string.IsNullOrEmpty(ViewBag.ReturnUrl))
            {
                if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
                {
                    // The image warning goes to the return address, not to the side-panel details
                    // URL.
                    return DownloadImageWarningMessage(mold?.MoldName, ViewBag.ReturnUrl);
                }
                else if (!string.IsNullOrEmpty(newReturnUrl))
                {
                    return SuccessMessage("修改" + mold?.MoldName + "成功！", newReturnUrl, false);
                }
                return SuccessMessage("修改" + mold?.MoldName + "成功！", ViewBag.ReturnUrl);
            }
            if (string.IsNullOrEmpty(status) || status == "PendingAudit" || status == "Audit" || status == "Approve" || status == "ApproveWait")
            {
                // Unlike the null-tolerant mold lookup above, this path needs the node to have a
                // mold, because MoldId.Value throws when it is null.
                var managerUrl = GenerateUrlToManage(node.MoldId.Value, nodeId);
                var isPhoneRequest = Request.Get("isPhoneRequest");
                if (!string.IsNullOrEmpty(isPhoneRequest))
                {
                    managerUrl = managerUrl + "&isPhoneRequest=" + isPhoneRequest;
                }

                if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
                {
                    return DownloadImageWarningMessage(mold?.MoldName, managerUrl);
                }
                // When the details URL replaces the list URL, the phone flag appended above is
                // dropped.
                if (!string.IsNullOrEmpty(newReturnUrl))
                {
                    managerUrl = newReturnUrl;
                }
                return SuccessMessage("修改" + mold?.MoldName + "成功！", managerUrl);
            }

            // Any other status goes to the list filtered by that status.
            if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
            {
                return DownloadImageWarningMessage(mold?.MoldName, Url.AdminAction("ManageStatusList", new
                {
                    pagesourcetype = pageSourceType,
                    managelisttype = managelistType,
                    status,
                    MoldId = mold?.MoldId
                }));
            }
            return SuccessMessage("修改" + mold?.MoldName + "成功！", Url.AdminAction("ManageStatusList", new
            {
                pagesourcetype = pageSourceType,
                managelisttype = managelistType,
                status,
                MoldId = mold?.MoldId
            }));
        }

        /// <summary>
        /// Empty by default; derived controllers override it.
        /// </summary>
        protected virtual void ComputeElementQuantity(TModel model)
        {
        }
    }
}
