/*
 * Sets or cancels scheduled (timed) publishing for a content item and its virtual copies, for the
 * shared admin content controller. Each action loads the item by id and checks it against the
 * user's permitted content range. It then applies the change through Logic.Modify, or in the
 * detail-page cancel path by clearing TimedPublishTime and the timed-publish cache itself. It then
 * repeats the change on each copy returned by Logic.GetVirtualContent that the current admin may
 * approve.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    #region

    using BusinessLogic;
    using Foundation.Compatible;
    using Foundation.Mvc;
    using Foundation.Security;
    using Foundation.Web;
    using Microsoft.AspNetCore.Mvc;
    using Modules.ContentManage.Data;
    using Modules.ContentManage.Models;
    using System;
    using System.Linq;
    using Admin.BusinessLogic.TimedPublish;
    using Foundation.Principal;

    #endregion

    /// <summary>
    ///     抽象的内容控制器(统一提供CRUD功能)
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="THistory"></typeparam>
    /// <typeparam name="THistoryLogic"></typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : Foundation.History.BaseHistory, new()
        where THistoryLogic : Foundation.Web.BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        ///     取消定时发布
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="pageSourceType"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult CancelPublishOnTime(int contentId, PageSourceType? pageSourceType)
        {
            // Detail or edit page cancel: the permission check below runs before anything is
            // changed, so a refused request leaves the item and its copies untouched.
            var entity = Logic.GetEntity(contentId);
            //取消定时发布时判断是否用户权限信内容是否包含请求的内容
            if (!Logic.IsPermissionContentRange(entity))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // pageType selects the return page: a case-insensitive "modify" goes back to the edit
            // page, and any other value or none goes to the details page.
            var pageType = Request.Get("pageType");
            //js传过来的显示页侧值
            var showPageSide = Request.Query("showPageSide") ?? "false";

            // Approved content cannot be cancelled; the error redirects to Modify, or to Details
            // with showPageSide kept so the page layout is restored.
            if (entity.Status == Status.Approve)
                if (pageType != null && pageType.ToLower() == "modify")
                    return ErrorMessage("当前审核状态为已发布，无法进行取消定时发布操作！",
                        string.Empty, Url.AdminAction(nameof(Modify), new { contentId, pageSourceType }));
                else return ErrorMessage("当前审核状态为已发布，无法进行取消定时发布操作！",
                        string.Empty, Url.AdminAction(nameof(Details), new { contentId, pageSourceType, showPageSide }));

            // Unlike the list-page action, this path clears the schedule directly and removes the
            // cache entry before saving, rather than going through TimedPublishHelper.
            entity.TimedPublishTime = null;
            timedPublishCacheLogic.DeleteCache(entity);
            Logic.Modify(entity);

            #region 设置相关内容

            var virtualContent = Logic.GetVirtualContent(entity.ContentId);

            // A copy is skipped unless the user is a super admin or site administrator, or the
            // copy is awaiting approval and the user holds approval permission on its node. For
            // example, an ordinary admin's copy in any status other than ApproveWait is left as
            // is.
            if (virtualContent != null && virtualContent.Any())
                virtualContent.ForEach(x =>
                {
                    //验证不是主页设置设置取消定时发布时,审核类型节点非本站点时不设置
                    //主页内容可以设置取消定时发布只要站点是其自己的站点则设置定时发布
                    if (!SiteContext.Current.Admin.IsSuperAdmin
                        && SiteManager.SiteAuthorize() != SiteUserIdentity.网站管理员
                        && (x.Status != Status.ApproveWait
                            || !contentNodeLogic.HasNodeApprovePermission(x.NodeId!.Value)))
                        return;
                    // A new helper is built for every copy here, whereas the other two actions
                    // reuse a single helper.
                    var helper = new TimedPublishHelper<TModel, TLogic>(HttpContext, timedPublishCacheLogic);
                    helper.ManageCancelTimedPublish(x);
                    Logic.Modify(x);
                });

            #endregion

            // The edit page gets the standard modify-success result for the main item rather than
            // a redirect message.
            if (pageType != null && pageType.ToLower() == "modify")
                //表示从编辑页面状态对内容取消发布
                return ModifySuccess(entity, 0);
            return SuccessMessage("取消定时发布成功！",
                Url.AdminAction(nameof(Details), new { contentId, pageSourceType, showPageSide }));
        }

        /// <summary>
        ///     内容列表页取消定时发布
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult ManageCancelTimedPublish(int contentId)
        {
            // List-page cancel: same permission and status rules as above, but the error and
            // success results carry no redirect URL.
            var entity = Logic.GetEntity(contentId);

            //取消定时发布时判断是否用户权限信内容是否包含请求的内容
            if (!Logic.IsPermissionContentRange(entity))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }

            if (entity.Status == Status.Approve)
                return ErrorMessage("当前审核状态为已发布，无法进行取消定时发布操作！", "", "", false);

            // One helper handles both the main item and all its copies; each change is persisted
            // with Logic.Modify right after the helper call.
            var helper = new TimedPublishHelper<TModel, TLogic>(HttpContext, timedPublishCacheLogic);
            helper.ManageCancelTimedPublish(entity);
            Logic.Modify(entity);

            #region 设置相关内容

            var virtualContent = Logic.GetVirtualContent(entity.ContentId);
            if (virtualContent != null && virtualContent.Any())
                virtualContent.ForEach(x =>
                {
                    //验证不是主页设置时,审核类型节点非本站点时不设置
                    //主页内容可以设置取消定时发布只要站点是其自己的站点则设置定时发布
                    if (!SiteContext.Current.Admin.IsSuperAdmin
                        && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员
                        && (x.Status != Status.ApproveWait
                            || !contentNodeLogic.HasNodeApprovePermission(x.NodeId!.Value)))
                        return;
                    helper.ManageCancelTimedPublish(x);
                    Logic.Modify(x);
                });

            #endregion 设置相关内容

            return SuccessMessage("取消定时发布成功！", "", false);
        }

        /// <summary>
        ///     管理页面设置定时发布
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult ManageTimedPublish(int contentId)
        {
            // There is no status check here, so scheduling is attempted whatever the main item's
            // approval state.
            var entity = Logic.GetEntity(contentId);
            //设置定时发布时判断是否用户权限信内容是否包含请求的内容
            if (!Logic.IsPermissionContentRange(entity))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            var helper = new TimedPublishHelper<TModel, TLogic>(HttpContext, timedPublishCacheLogic);
            helper.ManageTimedPublish(entity);
            Logic.Modify(entity);

            #region 设置相关副本的内容

            var virtualContent = Logic.GetVirtualContent(entity.ContentId);

            if (virtualContent != null && virtualContent.Any())
                virtualContent.ForEach(x =>
                {
                    //验证不是主页设置时,审核类型节点非本站点时不设置
                    if (!SiteContext.Current.Admin.IsSuperAdmin
                        && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员
                        && !contentNodeLogic.HasNodeApprovePermission(x.NodeId!.Value))
                        return;
                    helper.ManageTimedPublish(x);
                    Logic.Modify(x);
                });

            #endregion

            // The list page receives a plain success message with no redirect.
            return SuccessMessage("设置定时发布成功", "", false);
        }
    }
}
