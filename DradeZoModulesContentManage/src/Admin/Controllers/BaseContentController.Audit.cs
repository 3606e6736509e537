/*
 * Changes one content item's review status as an admin request: approve and publish, timed
 * publish, back to pending, or reject. The item is loaded, empty opinion and track lists are
 * nulled, and the admin's content range is checked. On nodes whose audit process has more than one
 * level, approve and cancel requests from admins who are neither site administrator nor super
 * admin go to step-by-step process checks. Every other request needs node audit permission, then
 * sets the status and runs nearly the same sequence: audit records, save, virtual content sync,
 * index instruction, view cache clearing, notification, route URL update and static HTML output.
 */
using System;
using System.Linq;
using System.Web;
using System.Security.Principal;
using System.Data.SqlClient;
using System.Transactions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System.Linq.Expressions;
using DradeZo.Foundation;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Foundation.History;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, Data.ContentManageDbContext>
    {
        /// <summary>
        /// 审核,同时审核身份相关设置
        /// </summary>
        /// <param name="id">内容ID</param>
        /// <param name="status">状态</param>
        /// <returns>操作结果提示信息</returns>
        [HttpPost, ValidateAntiForgeryToken, NodePermissionSetPermission("id", Purview = "Audit")]
        public ActionResult Audit(int id, Status status)
        {
            var model = Logic.GetEntity(id);
            // Captured before any change; later compared with the new status by
            // ContentManageNotify and IsApproveOrUnApprove, and used to skip rejecting an item
            // that is already rejected.
            var oldStatus = model.Status;
            // A separate service scope supplies its own BaseContentLogic instance, used here only
            // to add or delete audit records.
            var scope = serviceScopeFactory.CreateScope();
            var contentLogicInScope = scope.ServiceProvider.GetService<BaseContentLogic<TModel>>();

            // A list with no entries is set to null so that it travels as null, not as an empty
            // collection, when the model is saved through Logic.Modify.
            if (model.ContentNotApproveOpinionList != null && !model.ContentNotApproveOpinionList.Any())
            {
                model.ContentNotApproveOpinionList = null;
            }
            if (model.ContentCollectionTrackList != null && !model.ContentCollectionTrackList.Any())
            {
                model.ContentCollectionTrackList = null;
            }
            if (model.ContentAuditProcessNotApproveOpinionList != null && !model.ContentAuditProcessNotApproveOpinionList.Any())
            {
                model.ContentAuditProcessNotApproveOpinionList = null;
            }
            // Checked before anything else, so an admin outside the content range gets the node
            // permission error and nothing is changed.
            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // Taken before the status changes; each branch passes it with the updated model to
            // SendVirtualContent.
            var old = Logic.GetOldStatusByCurrentAdmin(model);
            var node = contentNodeLogic.GetEntity((int)model.NodeId);
            AuditProcess audit;
            // audit stays null when the node has no audit process, which disables both the
            // multi-step path and the step display text below.
            if (node.AuditProcessId.HasValue)
            {
                audit = auditProcessLogic.GetEntity(node.AuditProcessId.Value);
            }
            else
            {
                audit = null;
            }
            //审核流程
            if (!(siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员 || DradeZo.Foundation.Web.SiteContext.Current.Admin.IsSuperAdmin)
                && audit != null && audit.AuditProcessLevel > 1)
            {
                if (status == Status.Approve)
                {
                    if (model.Status == Status.Approve)
                    {
                        return ErrorMessage("当前审核状态为已发布，无法进行发布操作！");
                    }
                    else
                    {
                        // A true result returns success at once, so none of the publishing steps
                        // further down run for this request.
                        if (AuditProcessPermission(id, false))
                        {
                            return SuccessMessage("已审核通过！");
                        }
                        else
                        {
                            return WarningMessage("没有当前步骤审核权限！");
                        }
                    }
                }
                else if (status == Status.PendingAudit)
                {
                    if (model.Status == Status.Approve)
                    {
                        return ErrorMessage("当前审核状态为已发布，无法进行取消审核操作！");
                    }
                    else
                    {
                        // As with approval, a successful cancel returns here without the index,
                        // cache or notification steps below.
                        if (AuditProcessCancelPermission(id))
                        {
                            return SuccessMessage("已取消审核！");
                        }
                        else
                        {
                            return WarningMessage("没有当前步骤取消审核权限！");
                        }
                    }
                }
            }
            // Admins who are neither super admin nor site administrator also need audit permission
            // on the node; the range check repeats the one made above.
            if (!SiteContext.Current.Admin.IsSuperAdmin && SiteManager.SiteAuthorize() != SiteUserIdentity.网站管理员 && (contentNodeLogic.GetAuditPermission(node.NodeId) == false || !Logic.IsPermissionContentRange(model)))
            {
                return WarningMessage("没有当前步骤审核权限！");
            }

            // Cleared here and set again only in the Approve, ApproveWait and NotApprove branches,
            // so a move to PendingAudit is saved with no update time.
            model.StatusUpdateTime = null;
            model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
            model.AutoSync = Logic.SetAutoSync(model);
            // Cleared first so that the display text below is computed with IsNotApprove set to
            // false.
            model.IsNotApprove = false;
            if (audit != null && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员
                && !DradeZo.Foundation.Web.SiteContext.Current.Admin.IsSuperAdmin)
            {
                // Uses model.Status before the new status is assigned, so the text reflects the
                // item's current step, not the requested one.
                model.AuditProcessStepStatusDisplayText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText((int)node.AuditProcessId, model.Status, model.AuditProcessStepStatus, model.IsNotApprove);
            }
            var site = siteLogic.CurrentSite();

            //审核通过
            if (status == Status.Approve)
            {
                var message = "已将审核状态设置成终审通过并发布！";
                //当前节点是关闭的情况提醒发布
                if (!UpdateNodeStatus(model.NodeId))
                {
                    message += "当前节点为关闭状态，需要手工将节点开启后，再在此节点下添加并发布的信息才会在前台显示出来";
                }
                model.Status = Status.Approve;
                model.StatusUpdateTime = DateTime.Now;
                // Only content tied to an external site is synced here; the timed publish branch
                // calls the same sync without this check.
                if (model.ExternalSiteId > 0)
                {
                    Logic.SyncExternalSiteGroupApproveStatus(model);
                }

                // Runs while AuditProcessStepStatus still holds its previous value; the step
                // status is reset to 0 on the next line.
                contentLogicInScope.AddAuditRecord(model, model.NodeId);
                model.AuditProcessStepStatus = 0;

                //更新“节点运营汇总统计”
                nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(model.PublishTime, (int)model.NodeId);
                // Saves after every field is set; the virtual content, index and cache steps that
                // follow act on the saved state.
                Logic.Modify(model);
                baseContentLogicHelper.SendVirtualContent(model, old);
                // Only this branch queues an index update; the timed publish, pending and reject
                // branches queue a deletion, so the index tracks published content.
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);

                // GetAffectedNodes is passed as a delegate so the cache manager can clear views of
                // related nodes as well.
                contentManageViewCacheManager.ClearViewCachesByNodeId((int)model.NodeId, contentNodeLogic.GetAffectedNodes);
                ContentManageNotifySource(model);
                Logic.UpdateContentRouteUrl(model);
                // Cache deletion and static HTML output happen only when IsApproveOrUnApprove
                // judges the change from oldStatus to the new status significant; {MoldName} in
                // the text is a placeholder.
                if (Logic.IsApproveOrUnApprove(model, oldStatus))
                {
                    baseContentLogicHelper.DeleteContentCache(model);
                    if (Logic.IsContentAddStaticHtml(model))
                    {
                        staticHtmlContentHelper.Add(model, "终审通过并发布{MoldName}");
                    }
                }
                // Compares the site's threshold with the enum's numeric value; for example, if
                // AutoPushStatus equals (int)Status.Approve, approving pushes the content to
                // collecting nodes.
                if (site.AutoPushStatus <= (int)status && status != Status.Filing)
                {
                    nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, Url, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                }

                return this.SuccessMessage(message);
            }
            //定时发布
            else if (status == Status.ApproveWait)
            {
                model.Status = Status.ApproveWait;
                model.StatusUpdateTime = DateTime.Now;

                // TimedPublishHelper records the schedule through timedPublishCacheLogic; the
                // pending branch below deletes that cache entry.
                new TimedPublishHelper<TModel, TLogic>(HttpContext, timedPublishCacheLogic).ManageApproveAndTimedPublish(model);
                contentLogicInScope.AddAuditRecord(model, model.NodeId);
                model.AuditProcessStepStatus = 0;

                Logic.SyncExternalSiteGroupApproveStatus(model);
                // Here notification runs before Logic.Modify, unlike the Approve branch, which
                // calls only ContentManageNotifySource after saving.
                ContentManageNotify(model, oldStatus);
                Logic.Modify(model);
                baseContentLogicHelper.SendVirtualContent(model, old);
                //删除索引
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);

                contentManageViewCacheManager.ClearViewCachesByNodeId((int)model.NodeId, contentNodeLogic.GetAffectedNodes);
                ContentManageNotifySource(model);
                Logic.UpdateContentRouteUrl(model);
                if (Logic.IsApproveOrUnApprove(model, oldStatus))
                {
                    baseContentLogicHelper.DeleteContentCache(model);
                    if (Logic.IsContentAddStaticHtml(model))
                    {
                        staticHtmlContentHelper.Add(model, "终审通过{MoldName}");
                    }
                }
                if (site.AutoPushStatus <= (int)status && status != Status.Filing)
                {
                    nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, Url, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                }
                return this.SuccessMessage("已将审核状态设置成终审通过！");
            }
            //待审核
            else if (status == Status.PendingAudit)
            {
                // Same guard as in the multi-step block, for admins who reach the general
                // branches.
                if (model.Status == Status.Approve)
                {
                    return ErrorMessage("当前审核状态为已发布，无法进行取消审核操作！");
                }
                else
                {
                    model.Status = Status.PendingAudit;
                    model.AuditProcessStepStatus = 0;
                    // Both the stored publish time and the cached schedule entry are removed when
                    // content returns to pending.
                    model.TimedPublishTime = null;
                    timedPublishCacheLogic.DeleteCache(model);
                    Logic.SyncExternalSiteGroupPendingAuditStatus(model);

                    // All audit records are deleted rather than one added, so the item's review
                    // history starts again.
                    contentLogicInScope.DeleteAllAuditRecord(model, model.NodeId);
                    Logic.Modify(model);
                    Logic.UpdateLinkContentPendingAudit(model);
                    baseContentLogicHelper.SendVirtualContent(model, old);
                    //删除索引
                    indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);

                    contentManageViewCacheManager.ClearViewCachesByNodeId((int)model.NodeId, contentNodeLogic.GetAffectedNodes);
                    ContentManageNotify(model, oldStatus);
                    Logic.UpdateContentRouteUrl(model);
                    if (Logic.IsApproveOrUnApprove(model, oldStatus))
                    {
                        baseContentLogicHelper.DeleteContentCache(model);
                        if (Logic.IsContentAddStaticHtml(model))
                        {
                            staticHtmlContentHelper.Add(model, "取消审核{MoldName}");
                        }
                    }
                    return this.SuccessMessage("已将审核状态设置成待审核！");
                }
            }

            //未通过审核
            else if (status == Status.NotApprove)
            {
                // Returns success without saving; field changes made above, such as the cleared
                // update time, are discarded.
                if (oldStatus == Status.NotApprove)
                {
                    return this.SuccessMessage("已将审核状态设置成退稿！");
                }
                else
                {
                    // The mold type of the node's content model is needed to clear the relation
                    // counts for this content.
                    int moldType = (int)ContentMoldLogic.GetEntity(c => c.MoldId == node.MoldId).MoldType;
                    model.Status = Status.NotApprove;
                    model.AuditProcessStepStatus = 0;
                    //退稿，设置引用次数为0
                    model.RelationCount = 0;
                    model.StatusUpdateTime = DateTime.Now;
                    // Runs after RelationCount is set to 0 on the model itself and before the
                    // model is saved.
                    CleanRelationCount(model.ContentId, moldType);

                    Logic.Modify(model);
                    baseContentLogicHelper.SendVirtualContent(model, old);
                    indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);

                    contentManageViewCacheManager.ClearViewCachesByNodeId((int)model.NodeId, contentNodeLogic.GetAffectedNodes);
                    Logic.UpdateContentRouteUrl(model);
                    // Notifications are sent only when the inputter matches an administrator name
                    // or the content has a user id above 0.
                    if (administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter) != null || model.UserId > 0)
                    {
                        ContentManageNotify(model, oldStatus);
                        ContentManageNotifySource(model);
                    }
                    if (Logic.IsApproveOrUnApprove(model, oldStatus))
                    {
                        baseContentLogicHelper.DeleteContentCache(model);
                        if (Logic.IsContentAddStaticHtml(model))
                        {
                            staticHtmlContentHelper.Add(model, "{MoldName}退稿");
                        }
                    }
                    return this.SuccessMessage("已将审核状态设置成退稿！");
                }
            }
            // Reached only for a status none of the branches handle; nothing is saved in that
            // case.
            return new EmptyResult();
        }

    }

}
