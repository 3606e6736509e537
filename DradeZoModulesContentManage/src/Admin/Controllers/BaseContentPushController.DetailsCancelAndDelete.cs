/*
 * Handles the detail view, withdrawal and deletion of pushed content records in the admin area.
 * Details loads the record and fills the view bag with push status, content status, the actual
 * content's permission and the inputter's nickname. Cancel and Delete check site and push status,
 * work out the source mold type, then call CommonDelete with Draft or Deleted status. Delete then
 * refreshes the source record's push and submit state. CommonDelete clears the cache, changes the
 * local record, syncs an external site when an interface id is set, and picks a redirect from the
 * page source type and the pushstatus query value.
 */
using System;
using System.Collections.Generic;
using System.Reflection.Emit;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 外部站点稿件管理
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic>
        : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>,
            ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        [NodePermissionSetPermission("id", Purview = "Details")]
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public override ActionResult Details(int id = 0)
        {
            var request = Request;
            // The pushstatus query value is kept so the view can return to the same filtered list;
            // when it is absent, AllPushed is used.
            ViewBag.PushStatus = request.Get("pushstatus") ?? AllPushed;
            var model = Logic.GetEntity(id);
            // Returns 404 before any model-dependent view bag value is set.
            if (model == null) { return NotFound(); }
            ViewBag.ContentStatus = model.Status;
            ViewBag.SuperordinateId = this.ModelTypeData.GetSuperordinateIdValue(model);
            if (ViewBag.PageTitle == null) { ViewBag.PageTitle = GetDetailsPageTitle(); }
            // The overridable hook runs after the common view bag values are set, so derived
            // controllers can read or replace them.
            OnDetailsExecuting(model);
            // Only a positive ActualContentId is looked up; null or zero becomes 0 through
            // GetValueOrDefault and skips the permission lookup.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                var entity = Logic.GetEntity(model.ActualContentId.Value);
                if (entity != null)
                {
                    // The permission comes from the actual content's node, not from the pushed
                    // record's node.
                    ViewBag.ActualContentPermission = contentNodeLogic.GetDetailsPermission(entity.NodeId.Value);
                }
            }

            // Matches the inputter by administrator name; when no administrator matches,
            // AdminNickName stays unset.
            Administrator admin =
                administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);
            if (admin != null)
            {
                ViewBag.AdminNickName = admin.NickName;
            }

            return GetViewResult(null, "Details", model, SuperordinateId);
        }

        /// <summary>
        /// 撤回
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Cancel(int id)
        {
            string pageSourceType = Request.Get("pageSourceType");
            var model = Logic.GetEntity(id);
            // Applies only when the config disallows cancelling approved pushes and the current
            // site id is not 1. Then an approved or approval-pending record that another site
            // pushed into site 1 cannot be withdrawn.
            if (!BaseConfig<ContentManageConfig>.Instance.PushToMainSiteApproveAllowCancel &&
                SiteContext.Current.SiteId != 1)
            {
                if (model.Status == Status.Approve || model.Status == Status.ApproveWait)
                {
                    if (model.SourceSiteId != 1 && model.BelongSiteId == 1)
                    {
                        return ErrorMessage("抱歉，报送到主站的信息被采用后无法撤回，请联系主站退回！");
                    }
                }
            }

            //普通站点撤回采用的稿件
            if (SiteContext.Current.SiteId != 1 && model.PushStatus != PushStatus.Approve)
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }

            var sourceMoldType = model.SourceMoldType;
            if (!sourceMoldType.HasValue)
            {
                // With no stored source mold type, the base type name of the source model is
                // parsed into MoldType; Enum.Parse throws if that name is not a MoldType member.
                var sourceModel = Logic.GetSourceModel(model);
                sourceMoldType = (MoldType) Enum.Parse(typeof(MoldType), sourceModel.GetType().BaseType.Name);
            }

            if (!sourceMoldType.HasValue) { sourceMoldType = (MoldType) Enum.Parse(typeof(MoldType), typeof(TModel).Name); }

            // Withdrawal reuses the delete path with Status.Draft, so the record is kept and set
            // to draft rather than removed.
            return CommonDelete(id, Status.Draft, model, pageSourceType, sourceMoldType.Value);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Delete(int id)
        {
            string pageSourceType = Request.Get("pageSourceType");
            var model = Logic.GetEntity(id);
            // Delete is the reverse of Cancel: an approved push is refused here.
            if (model.PushStatus == PushStatus.Approve) { return ErrorMessage(NodePermissionErrorMessage); }

            var sourceMoldType = model.SourceMoldType;
            // The source model is loaded unconditionally because it is also needed after the
            // delete to update the source's push state.
            var sourceModel = Logic.GetSourceModel(model);
            if (!sourceMoldType.HasValue)
            {
                sourceMoldType = (MoldType) Enum.Parse(typeof(MoldType), sourceModel.GetType().BaseType.Name);
            }

            if (!sourceMoldType.HasValue) { sourceMoldType = (MoldType) Enum.Parse(typeof(MoldType), typeof(TModel).Name); }

            var result = CommonDelete(id, Status.Deleted, model, pageSourceType, sourceMoldType.Value);

            // Runs whatever CommonDelete returned, including an error for a missing or unreachable
            // external interface.
            UpdateSourcePushAndSubmitStatus(model, sourceModel);
            return result;
        }

        [NonAction]
        public ActionResult CommonDelete(int id, Status status, TModel model, string pageSourceType, MoldType sourceMoldType)
        {
            // The base type name of the runtime model is later parsed as MoldType to build the
            // push controller name. For example, "Article" gives "ArticlePush".
            var modelType = model.GetType().BaseType?.Name;
            var successMessage = string.Empty;
            var exceptionMessage = string.Empty;
            var exceptionMessage2 = string.Empty;

            // Cache removal comes before the status branches, so it runs for both withdrawal and
            // deletion.
            baseContentLogicHelper.DeleteContentCache(model);
            if (modelType == "Article" && model.SiteInterfaceId <= 0)
            {
                articleLogic.UpdateNodeAnyPendingAuditCommentByDelete(id);
            }

            if (status == Status.Deleted)
            {
                if (model.NodeId.HasValue)
                {
                    // The pending-audit bookkeeping needs a node id, so it is skipped for records
                    // without one; the local delete still runs.
                    Logic.DeletePushDataUpdateExistsPendingAudit(id, model.NodeId.Value);
                }

                successMessage = "稿件删除成功！";
                exceptionMessage = "稿件删除失败，外站群接口不存在！";
                exceptionMessage2 = "稿件删除失败，外站群接口无法连接！";
                //删除本站的数据
                Logic.Delete(id);
            }
            else if (status == Status.Draft)
            {
                successMessage = "稿件撤回成功！";
                exceptionMessage = "稿件撤回失败，外站群接口不存在！";
                exceptionMessage2 = "稿件撤回失败，外站群接口无法连接！";
                // Withdrawal only changes the status and saves; the row stays in place.
                model.Status = Status.Draft;
                Logic.Modify(model);
            }

            //同步外站
            if ((model.SiteInterfaceId ?? 0) > 0)
            {
                // The local change is already saved at this point, so a missing or unreachable
                // interface returns an error while the local delete or draft stays in effect.
                var externalSite = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == model.SiteInterfaceId);
                if (externalSite == null)
                {
                    return ErrorMessage(exceptionMessage);
                }
                // The async send runs on the thread pool and is blocked on with Result. Only
                // HttpRequestException becomes false; other exceptions propagate, wrapped in an
                // AggregateException.
                var isSuccess = Task.Run(async () =>
                {
                    try
                    {
                        await Logic.SendSyncExternalSiteStatusByUrl(externalSite.DataExchangeInterfaceId, model, "SyncExternalSiteRevoke", status);
                        return true;
                    }
                    catch (System.Net.Http.HttpRequestException)
                    {
                        return false;
                    }
                }).Result;
                if (!isSuccess)
                {
                    return ErrorMessage(exceptionMessage2);
                }
                // Local sync bookkeeping runs only after the remote call has succeeded.
                Logic.SyncExternalSiteRevoke(model, status);
            }

            var addon =
                    (MoldType)Enum.Parse(typeof(MoldType), modelType);

            string pushStatus = Request.Get("pushstatus");

            // Requests from the content manage or details pages, compared case-insensitively
            // through ToLower, go to the source record's Details action. That action uses
            // sourceMoldType as the controller and SourceId as the id.
            if (!string.IsNullOrEmpty(pageSourceType) && (pageSourceType.ToLower() == "contentmanage" || pageSourceType.ToLower() == "details"))
            {
                var url = Url.AdminAction("Details", sourceMoldType.ToString(),
                    new { id = model.SourceId, @for = ModuleName });
                return SuccessMessage(successMessage, url, false);
            }

            if (status == Status.Deleted)
            {
                // After a delete, the push manage list reopens with the incoming pushstatus, or
                // with AllPushed when it is empty.
                pushStatus = !string.IsNullOrEmpty(pushStatus) ? pushStatus : AllPushed;
                var url = Url.AdminAction("Manage", addon + "Push",
                    new { pushstatus = pushStatus });
                return SuccessMessage(successMessage, url, false);
            }

            if (status == Status.Draft)
            {
                // After a withdrawal, pushstatus defaults to "-2" when none was sent; a sent value
                // is passed through unchanged.
                pushStatus = string.IsNullOrEmpty(pushStatus) ? "-2" : pushStatus;
                var url = Url.AdminAction("Manage", addon + "Push",
                    new { pushstatus = pushStatus });
                return SuccessMessage(successMessage, url, false);
            }

            // Reached only for statuses other than Deleted and Draft, and then no redirect URL is
            // given.
            return SuccessMessage(successMessage);
        }
    }
}
