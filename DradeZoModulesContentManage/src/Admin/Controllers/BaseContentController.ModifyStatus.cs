/*
 * Changes a content item's review status from an admin post, and provides two GET actions that
 * redirect to the create or manage page for a node's mold type. ModifyStatus loads the item,
 * refuses edits on a subsite to items whose copy on site 1 is approved when configuration forbids
 * it, checks node permissions, then sets status, audit flags, timestamps and the timed-publish
 * cache before a single Logic.Modify save. After saving it updates links, virtual pushes, route
 * URL, static HTML, audit records, search index instructions and notifications. It then picks a
 * message and redirect from the list status posted and the resulting status.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Principal;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基本模型栏目
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
            where TModel : class, IContent, new()
            where TLogic : BaseContentLogic<TModel>
            where THistory : BaseHistory, new()
            where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="pageSourceType"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ModifyStatus(int id, PageSourceType? pageSourceType)
        {
            // All later changes are made on this instance and persisted together by Logic.Modify
            // further down.
            var model = Logic.GetEntity(id);

            //判断是否为主站管理员
            if (SiteContext.Current.SiteId != 1 && !ContentManageConfig.Instance.PushToMainSiteApproveAllowModify)
            {
                // The cast is only there to reach Exists; if TLogic does not derive from this
                // BaseLogic type the cast throws InvalidCastException.
                var cmsLogic = (BaseLogic<TModel, GenericRepository<TModel, ContentManageDbContext>>)Logic;
                // Any site 1 record whose SourceId equals this ContentId and is Approve or
                // ApproveWait ends the request here, before any field is changed.
                if (cmsLogic.Exists(m =>
                    m.SourceId == model.ContentId    //是主站传过来的
                     && m.BelongSiteId == 1
                     && (m.Status == Status.Approve || m.Status == Status.ApproveWait) //并且主站已经审核
                     ))
                {
                    var node = contentNodeLogic.GetEntity(model.NodeId.Value);
                    string editUrl = GenerateUrlToManage(node.MoldId.Value, node.NodeId);
                    // Falls back to the generic word 信息 when the node has no mold or mold type;
                    // otherwise the MoldType member's display name is used in the message.
                    string moldName = node.Mold?.MoldType == null ? "信息" : typeof(MoldType).GetDisplayName(node.Mold?.MoldType.ToString());
                    return Error("抱歉，已经推送到主站且被主站采用的" + moldName + "，暂不支持修改！如需修改请联系主站退回。", editUrl);
                }
            }

            //当前状态
            Status oldStatus = Logic.GetOldStatusByCurrentAdmin(model);

            //栏目
            var contentNode = contentNodeLogic.GetEntity(model.NodeId.Value);
            //栏目模型
            ContentMold contentMold = contentNode.MoldId == null ? null : ContentMoldLogic.GetEntity(contentNode.MoldId.Value);

            //如果原状态不是退稿、审核通过待发布和审核通过，那么将修改时间清空
            if (model.Status != Status.NotApprove && model.Status != Status.ApproveWait && model.Status != Status.Approve)
                model.StatusUpdateTime = null;

            // Virtual node ids are loaded onto the model before the status change so the save and
            // the later push steps work with them.
            model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);

            // The node id is captured for the permission check below.
            int nodeId = model.NodeId.Value;
            //提交的状态
            var modifiedStatus = (Status)Convert.ToInt32(Request.Get("modifiedStatus"));
            //目标状态
            var status = (Status)Convert.ToInt32(Request.Get("status"));
            string timedpublishtime = Request.Get("timedpublishtime");
            string manageListType = Request.Get("manageListType");
            // Any non-null value is parsed. An empty or malformed string makes Convert.ToDateTime
            // throw. The timed-publish cache entry is written once permissions pass and is removed
            // again below if the status becomes 0 or NotApprove.
            if (timedpublishtime != null)
            {
                model.TimedPublishTime = Convert.ToDateTime(timedpublishtime);
            }

            //验证操作权限状态
            if (!AuthorizeStateByNodeId(nodeId, status, modifiedStatus) || !Logic.IsPermissionContentRange(model))
            {
                // Returning here saves nothing; the TimedPublishTime set above exists only on the
                // in-memory model.
                return ErrorMessage(NodePermissionErrorMessage);//没有相关的操作权限
            }

            if (timedpublishtime != null)
            {
                // The cache entry is added only after permissions pass, so a refused request
                // leaves the cache untouched.
                timedPublishCacheLogic.AddCache<TModel>(model);
            }

            // The stored status before this change, used for notifications and the
            // approve/unapprove statistics check; it differs from oldStatus, which Logic derives
            // for the current admin.
            var oldModifyStatus = model.Status;
            var contentId = model.ContentId;

            model.Status = modifiedStatus;//修改的状态

            // AutoSync is recomputed after the new status is assigned, so it reflects that status.
            model.AutoSync = Logic.SetAutoSync(model);

            baseContentLogicHelper.DeleteContentCache(model);

            // Status 0 or NotApprove resets the item: no timed publish, audit step back to 0,
            // rejection flag cleared and the posted rejection opinion stored.
            if (((model.Status == 0) || (model.Status == Status.NotApprove)))
            {
                model.TimedPublishTime = null;
                //删除redis中保存
                timedPublishCacheLogic.DeleteCache<TModel>(model);

                //还原为初始状态
                model.AuditProcessStepStatus = 0;

                model.IsNotApprove = false;
                //退稿原因
                model.NotApproveOpinion = Request.Get("notApproveOpinion");

                // Only a rejection gets a status update time; status 0 clears it.
                model.StatusUpdateTime = model.Status == Status.NotApprove ? DateTime.Now : (DateTime?)null;
            }

            // Read without tracking so the stored NodeId is compared; a difference from
            // model.NodeId is handled as a submission to another node.
            int? selfNodeId = Logic.GetEntityAsNoTracking(model.ContentId).NodeId;

            //如果是投稿，则要删除原来的审核信息
            if (model.NodeId != selfNodeId)
            {
                // With approval permission on the node and an approved or approve-wait status,
                // only audit records of other nodes are removed; otherwise the item falls back to
                // PendingAudit and every audit record for the node is deleted.
                bool hasApprovePermission = (model.IsApprove() || model.Status == Status.ApproveWait)
                    && contentNodeLogic.HasNodeApprovePermission(model.NodeId.Value);
                if (hasApprovePermission)
                {
                    Logic.DeleteOtherAuditRecord(model, model.NodeId, selfNodeId);
                }
                else
                {
                    model.Status = Status.PendingAudit;

                    //还原为初始状态
                    model.AuditProcessStepStatus = 0;

                    model.IsNotApprove = false;
                    Logic.DeleteAllAuditRecord(model, model.NodeId);
                }
                // Static HTML is deleted in both branches of the submission case.
                staticHtmlContentHelper.Delete(model, "修改{MoldName}状态");
            }

            //如果是待审核状态，则要给审核人发提示消息

            if (model.Status == Status.PendingAudit)
            {
                // Reached both when PendingAudit was posted and when the submission branch forced
                // it.
                int administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                ContentManageNotify(model, oldModifyStatus, true);

                Logic.SendNoticeRemindActualAndVirtual(model, administratorId);
            }

            //当被审核为通过时，更新该节点下的所有内容的状态
            if (Logic.IsApproveOrUnApprove(model, oldModifyStatus))
            {
                // Node statistics are updated from PublishTime when Logic judges the move from
                // oldModifyStatus to be an approval or an un-approval.
                nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(model.PublishTime, model.NodeId.Value);
            }

            //更新稿件状态
            if (model.IsApprove() || model.Status == Status.ApproveWait)
            {
                // Approved and approve-wait items always end with the current time, overriding any
                // clearing done earlier.
                model.StatusUpdateTime = DateTime.Now;
            }

            //更新稿件审核显示文字
            if (contentNode.AuditProcessId.HasValue && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员 && !SiteContext.Current.Admin.IsSuperAdmin)
            {
                // Display text is only recomputed when the node has an audit process and the admin
                // is neither a site administrator nor a super admin; otherwise the stored text is
                // kept.
                model.AuditProcessStepStatusDisplayText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(contentNode.AuditProcessId.Value, model.Status, model.AuditProcessStepStatus, model.IsNotApprove);
            }

            // The single save; every step below works on the saved model.
            Logic.Modify(model);

            //更新链接审核状态
            Logic.UpdateLinkContentPendingAudit(model);

            //推送到分站
            baseContentLogicHelper.SendVirtualContent(model, oldStatus);

            //修改时更新routeurl
            Logic.UpdateContentRouteUrl(model);

            //是否需要生产静态
            if (model.IsApprove() && Logic.IsContentAddStaticHtml(model))
            {
                // Static HTML is regenerated only for approved items that Logic says need it.
                staticHtmlContentHelper.Add<TModel>(model, "修改{MoldName}状态");
            }

            //是否需要添加审核消息
            if (model.IsApprove() || model.Status == Status.ApproveWait)
            {
                Logic.AddAuditRecord(model, model.NodeId, false);
            }

            // Missing showPageSide defaults to the string false; comparisons below lower-case it,
            // so True and TRUE also match.
            string showPageSide = HttpRequestBaseExtension.Query(Request, "showPageSide") ?? "false";
            //从已删除、草稿或退稿列表修改状态时，返回对应的状态列表
            if (status == Status.Deleted || status == Status.Draft || status == Status.NotApprove)
            {
                // Requests from the deleted, draft or rejected lists return here, skipping
                // external sync, auto push and index instructions below.
                if (pageSourceType == PageSourceType.ContentManage)
                {
                    if (showPageSide?.ToLower() == "true")
                    {
                        return SuccessMessage("取消" + contentMold.MoldName + "退稿成功！", Url.AdminAction("Details", new
                        {
                            id,
                            pageSourceType,
                            showPageSide
                        }), true);
                    }
                    else
                    {
                        return SuccessMessage("取消" + contentMold.MoldName + "退稿成功！", Url.AdminAction("ManageStatusList", new
                        {
                            status,
                            moldId = contentNode.MoldId,
                            pageSourceType,
                            manageListType
                        }), false);
                    }

                }
                else if (status == Status.NotApprove && model.Status == Status.PendingAudit)
                {
                    // Outside the content-manage page, a rejected item that ends as PendingAudit
                    // is reported as a submission.
                    return SuccessMessage("投稿成功！", Url.AdminAction("ManageStatusList", new
                    {
                        status,
                        moldId = contentNode.MoldId,
                        pageSourceType,
                        manageListType
                    }), false);
                }

                return SuccessMessage("修改" + contentMold.MoldName + "成功！", Url.AdminAction("ManageStatusList", new
                {
                    status,
                    moldId = contentNode.MoldId,
                    pageSourceType,
                    manageListType
                }), false);
            }
            //本地、转换、申稿的在修改状态后，直接推送到对应的平台和采集到对应的栏目中
            if (model.Status == Status.ApproveWait)
            {
                //同步外网群发状态
                if (model.ExternalSiteId > 0)
                {
                    // An ApproveWait item that also meets the auto-push threshold below is synced
                    // a second time there.
                    Logic.SyncExternalSiteGroupApproveStatus(model);
                }
            }

            #region 发布状态后，自动推送实现的功能

            //是否发布状态
            Site currentSite = siteLogic.CurrentSite();
            // AutoPushStatus is compared with the enum's integer value, so every status at or
            // above it except Filing is pushed and reindexed; lower ones get an index delete
            // instead.
            if (currentSite.AutoPushStatus <= (int)model.Status && model.Status != Status.Filing)
            {
                //同步外网群发状态
                if (model.ExternalSiteId > 0)
                {
                    Logic.SyncExternalSiteGroupApproveStatus(model);
                }
                //自动推送采集到节点
                nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, Url, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), contentId);
            }
            else
            {
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), contentId);
            }

            //如果是待审状态，那么就同步一下状态
            if (model.Status == Status.PendingAudit)
            {
                // Pending items are synced to the external site group whatever the auto-push
                // outcome.
                Logic.SyncExternalSiteGroupPendingAuditStatus(model);
            }

            #endregion

            string message;
            // Switches on the final status, which can differ from modifiedStatus when the
            // submission branch forced PendingAudit.
            switch (model.Status)
            {
                case Status.NotApprove:
                    message = "退稿成功！";
                    ContentManageNotifySource(model, false);
                    ContentManageNotify(model, oldModifyStatus);
                    if (showPageSide?.ToLower() == "true")
                    {
                        // A non-numeric prevId or nextId makes Convert.ToInt32 throw
                        // FormatException.
                        int prevId = Convert.ToInt32(HttpRequestBaseExtension.Query(Request, "prevId") ?? "0");
                        int nextId = Convert.ToInt32(HttpRequestBaseExtension.Query(Request, "nextId") ?? "0");
                        // Prefers the previous item, then the next: prevId 0 and nextId 57 opens
                        // item 57; both 0 keeps the current id.
                        int adjacentId = prevId > 0 ? prevId : (nextId > 0 ? nextId : 0);
                        if (adjacentId > 0)
                        {
                            return SuccessMessage(message, Url.AdminAction("Details", new { id = adjacentId, pageSourceType, showPageSide }), true);
                        }
                        else
                        {
                            return SuccessMessage(message, Url.AdminAction("Details", new { id, pageSourceType, showPageSide }), true);
                        }
                    }
                    else
                    {
                        return SuccessMessage(message, Url.AdminAction("Manage", new
                        {
                            moldId = contentNode.MoldId,
                            pageSourceType,
                            showPageSide,
                        }), false);
                    }
                case Status.PendingAudit:
                    message = "投稿成功,等待审核！";
                    // Moving an approved or approve-wait item back to pending gets its own message
                    // and a notification without the true flag used for new submissions.
                    if (oldModifyStatus == Status.Approve || oldModifyStatus == Status.ApproveWait)
                    {
                        message = "已将审核状态设置为待审核！";
                        ContentManageNotify(model, oldModifyStatus);
                    }
                    else
                    {
                        ContentManageNotify(model, oldModifyStatus, true);
                    }
                    return SuccessMessage(message, Url.AdminAction("Details", new
                    {
                        id,
                        pageSourceType,
                        showPageSide
                    }), true);
                case Status.Approve:
                    message = "已将审核状态设置为审核通过并发布！";
                    // A false result means the node is closed, so the message tells the admin the
                    // published item will not show until the node is opened.
                    if (!UpdateNodeStatus(model.NodeId))
                    {
                        message += "当前节点为关闭状态，需要手工将节点开启后，再在此节点下添加并发布的信息才会在前台显示出来";
                    }
                    ContentManageNotifySource(model, false);
                    return SuccessMessage(message, Url.AdminAction("Details", new
                    {
                        id,
                        pageSourceType,
                        showPageSide
                    }), true);
                case Status.ApproveWait:

                    // The message depends only on whether a timed publish time was posted.
                    message = timedpublishtime != null ? "已将审核状态设置为审核通过并定时发布！" : "已将审核状态设置为审核通过待发布！";

                    ContentManageNotify(model, oldModifyStatus);
                    ContentManageNotifySource(model, false);
                    return SuccessMessage(message, Url.AdminAction("Details", new
                    {
                        id,
                        pageSourceType,
                        showPageSide
                    }), true);
            }

            // Any other status returns an empty message, going to Details when the side panel is
            // shown and to Manage otherwise.
            message = string.Empty;
            if (showPageSide?.ToLower() == "true")
            {
                return SuccessMessage(message, Url.AdminAction("Details", new
                {
                    id,
                    pageSourceType,
                    showPageSide
                }), true);
            }
            return SuccessMessage(message, Url.AdminAction("Manage", new
            {
                pageSourceType
            }), false);
        }

        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult RedirectToCreate(int superordinateId)
        {
            string pageSourceType = Request.Get("pagesourcetype");
            string isfriendlylink = Request.Get("isfriendlylink");

            // The mold type found for the node picks which controller's Create action receives the
            // redirect, along with the forwarded query values.
            var moldType = GetMoldTypeByNodeId(superordinateId);
            return RedirectToAdminAction("Create", moldType, new { id = superordinateId, isLink = Request.Get("isLink"), pagesourcetype = pageSourceType, isfriendlylink = isfriendlylink });
        }

        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult RedirectToManage(int superordinateId)
        {
            string pageSourceType = Request.Get("pagesourcetype");
            var moldType = GetMoldTypeByNodeId(superordinateId);
            // The mold type is sent both as the redirect target and as a route value, next to the
            // node id and page source type.
            return RedirectToAdminAction("Manage", moldType, new { id = superordinateId, moldType, pagesourcetype = pageSourceType });
        }
    }
}
