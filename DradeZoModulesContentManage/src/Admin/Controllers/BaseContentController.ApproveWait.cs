/*
 * Admin endpoints that take published content back to the waiting-for-approval state, either at
 * once or on a schedule, and that set or clear that schedule. Each action loads the entity by id,
 * returns an error before changing anything if the content is outside the user's node permission
 * range, and only then changes and saves it. Each action makes the same change to the entity's
 * virtual copies returned by GetVirtualContent. Scheduled changes set TimedApproveWaitTime, update
 * timedApproveWaitCacheLogic, and save through Logic.Modify, for the entity first and then for
 * each copy.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using Toolbelt.ComponentModel.DataAnnotations;
using System.Net.Mime;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容管理
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 设置预发布
        /// </summary>
        /// <param name="id">Id</param>
        /// <param name="pageSourceType">页面来源类型</param>
        /// <param name="redirectToDetails">为true时，重定向到内容详情页</param>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ApproveWait(int id, PageSourceType? pageSourceType, bool redirectToDetails = false)
        {
            // Runs the permission check on the loaded entity before any state changes, so a
            // refused request leaves data, caches and index untouched.
            var entity = Logic.GetEntity(id);

            if (!Logic.IsPermissionContentRange(entity))
                return ErrorMessage(NodePermissionErrorMessage);

            // Only approved content is changed; for any other status the method still returns the
            // success message and, when asked, the redirect.
            if (entity.IsApprove())
            {
                // Clears any scheduled publish time and removes its timed-publish cache entry
                // together, so the saved record and the cache agree that no publish is pending.
                entity.TimedPublishTime = null;
                timedPublishCacheLogic.DeleteCache(entity);
                entity.Status = Status.ApproveWait;
                // Virtual node ids and the auto-sync flag are recomputed before Modify, so the
                // saved row carries current values alongside the new ApproveWait status.
                entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);
                entity.AutoSync = Logic.SetAutoSync(entity);
                this.Logic.Modify(entity);
                // After the save, the item is queued for removal from the full-text index under
                // this logic's provider name. View caches for its node and affected nodes and its
                // content cache are cleared, and its route URL is updated.
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
                contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, contentNodeLogic.GetAffectedNodes);
                baseContentLogicHelper.DeleteContentCache(entity);
                Logic.UpdateContentRouteUrl(entity);
                // Each virtual copy goes through the helper's BatchSetApproveWait; the copies are
                // fetched after the source has been saved.
                List<TModel> virtualContents = Logic.GetVirtualContent(entity.ContentId);
                virtualContents.ForEach(x => baseContentLogicHelper.BatchSetApproveWait(x));

                // Removes the generated static HTML for the entity; the message text keeps the
                // {MoldName} placeholder as written.
                staticHtmlContentHelper.Delete(entity, "取消发布{MoldName}");
            }
            // showPageSide comes from the query string, defaults to "false", and is passed on to
            // the Details redirect.
            var showPageSide = Request.Query("showPageSide") ?? "false";

            // The Details URL is built only when redirectToDetails is true; otherwise an empty
            // string is returned in its place.
            return SuccessMessage("已将发布状态设置成待发布！",
                redirectToDetails ? Url.AdminAction("Details", new { id, pageSourceType, showPageSide = showPageSide }) : string.Empty);
        }



        [ValidateAntiForgeryToken, HttpPost]
        public ActionResult ApproveWaitOnTime(int contentId, string timedApproveWaitTime, PageSourceType? pageSourceType)
        {
            TModel model = Logic.GetEntity(contentId);

            if (!Logic.IsPermissionContentRange(model))
                return ErrorMessage(NodePermissionErrorMessage);

            // Convert.ToDateTime uses the current culture; a null string gives DateTime.MinValue,
            // and an unparseable one throws FormatException before the model is changed.
            var publishTime = Convert.ToDateTime(timedApproveWaitTime);
            model.TimedApproveWaitTime = publishTime;

            // The cache entry is added before the save. With two virtual copies, AddCache and
            // Modify each run three times, all with the same time.
            timedApproveWaitCacheLogic.AddCache(model);
            Logic.Modify(model);

            //设置虚拟内容定时取消发布
            List<TModel> modelvirtulContents = Logic.GetVirtualContent(model.ContentId);
            // A null or empty copy list skips the loop, so only the source content is scheduled.
            if (modelvirtulContents != null && modelvirtulContents.Any())
            {
                modelvirtulContents.ForEach(x =>
                {
                    x.TimedApproveWaitTime = publishTime;
                    timedApproveWaitCacheLogic.AddCache(x);
                    Logic.Modify(x);
                });
            }
            var showPageSide = Request.Query("showPageSide") ?? "false";
            // Redirects to Details with contentId, pageSourceType and showPageSide as route
            // values.
            return SuccessMessage("设置定时取消发布成功！", Url.AdminAction("Details", new { contentId, pageSourceType, showPageSide = showPageSide }), false);
        }

        /// <summary>
        /// Reverses ApproveWaitOnTime: the schedule is cleared on the entity and on every virtual
        /// copy.
        /// </summary>
        [ValidateAntiForgeryToken, HttpPost]
        public ActionResult CancelApproveWaitOnTime(int contentId, PageSourceType? pageSourceType)
        {
            TModel model = Logic.GetEntity(contentId);

            if (!Logic.IsPermissionContentRange(model))
                return ErrorMessage(NodePermissionErrorMessage);

            // Setting the time to null and deleting the cache entry together leaves no pending
            // scheduled unpublish in either the record or the cache.
            model.TimedApproveWaitTime = null;
            timedApproveWaitCacheLogic.DeleteCache(model);//撤销缓存信息
            Logic.Modify(model);

            //撤销虚拟内容定时取消发布
            List<TModel> virtulContent = Logic.GetVirtualContent(model.ContentId);
            if (virtulContent != null && virtulContent.Any())
            {
                virtulContent.ForEach(x =>
                {
                    x.TimedApproveWaitTime = null;
                    timedApproveWaitCacheLogic.DeleteCache(x);
                    Logic.Modify(x);
                });
            }
            var showPageSide = Request.Query("showPageSide") ?? "false";
            return SuccessMessage("撤销定时取消发布成功！", Url.AdminAction("Details", new { contentId, pageSourceType, showPageSide = showPageSide }), false);
        }


        /// <summary>
        /// Applies the same scheduling steps as ApproveWaitOnTime but returns only a success
        /// message, with no redirect URL or showPageSide lookup.
        /// </summary>
        [ValidateAntiForgeryToken, HttpPost]
        public ActionResult ManageTimedApproveWait(int contentId, string timedApproveWaitTime)
        {
            TModel model = Logic.GetEntity(contentId);

            if (!Logic.IsPermissionContentRange(model))
                return ErrorMessage(NodePermissionErrorMessage);

            // The parse rules here are the same as in ApproveWaitOnTime; a parse failure throws
            // before any entity or cache is touched.
            var approveWaitTime = Convert.ToDateTime(timedApproveWaitTime);
            model.TimedApproveWaitTime = approveWaitTime;

            timedApproveWaitCacheLogic.AddCache(model);
            Logic.Modify(model);

            //设置虚拟内容定时取消发布
            List<TModel> virtulContents = Logic.GetVirtualContent(model.ContentId);
            if (virtulContents != null && virtulContents.Any())
            {
                virtulContents.ForEach(x =>
                {
                    x.TimedApproveWaitTime = approveWaitTime;
                    timedApproveWaitCacheLogic.AddCache(x);
                    Logic.Modify(x);
                });
            }
            return SuccessMessage("设置定时取消发布成功");
        }

        /// <summary>
        /// Applies the same cancel steps as CancelApproveWaitOnTime, ending with a plain success
        /// message and no redirect.
        /// </summary>
        [ValidateAntiForgeryToken, HttpPost]
        public ActionResult ManageCancelTimedApproveWait(int contentId)
        {
            TModel model = Logic.GetEntity(contentId);

            if (!Logic.IsPermissionContentRange(model))
                return ErrorMessage(NodePermissionErrorMessage);

            model.TimedApproveWaitTime = null;

            timedApproveWaitCacheLogic.DeleteCache(model);
            Logic.Modify(model);

            //撤销虚拟内容定时取消发布
            List<TModel> virtualContents = Logic.GetVirtualContent(model.ContentId);
            // A null or empty copy list means only the source content's schedule is cleared.
            if (virtualContents != null && virtualContents.Any())
            {
                virtualContents.ForEach(x =>
                {
                    x.TimedApproveWaitTime = null;
                    timedApproveWaitCacheLogic.DeleteCache(x);
                    Logic.Modify(x);
                });
            }

            return SuccessMessage("撤销定时取消发布成功！");
        }
    }
}
