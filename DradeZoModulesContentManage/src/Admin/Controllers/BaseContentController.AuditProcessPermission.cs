/*
 * Moves one content item forward in its node's audit process when the current admin holds
 * permission for one of the item's pending steps. It loads the entity, checks the step
 * permissions, works out the new step number and status, saves the item, and then handles the
 * follow-up work. That work covers virtual nodes, fulltext index instructions, audit records,
 * auto-push, a background notification, and cache and static-page updates. It returns false with
 * nothing saved when no step matches. It reads Request, Url and SiteContext, so it must run inside
 * an admin request.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.MediatR;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TLogic : BaseContentLogic<TModel>
        where TModel : class, IContent, new()
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, Data.ContentManageDbContext>
    {

        /// <summary>
        /// 内容审核进度
        /// </summary>
        private bool AuditProcessPermission(int id, bool isRelease = false)
        {
            // The status a finished audit ends in: Approve when releasing, otherwise ApproveWait.
            var releaseStatus = isRelease ? Status.Approve : Status.ApproveWait;

            var model = Logic.GetEntity(id);
            // The status before any change, compared at the end by IsKeepApprove and
            // IsApproveOrUnApprove to decide on cache and static-page work.
            var status = model.Status;
            // Taken before the item is changed and later passed to SendVirtualContent.
            // (Status)(-99) is used when the item is outside the admin's content range.
            var oldstatus = Logic.IsPermissionContentRange(model, null) ? Logic.GetOldStatusByCurrentAdmin(model) : (Status)(-99);
            bool permission = false;
            // A timed publish time posted with the request overrides the stored one. Text that
            // Convert.ToDateTime cannot parse throws.
            string timedpublishtime = Request.Get("timedpublishtime");
            if (timedpublishtime != null)
                model.TimedPublishTime = Convert.ToDateTime(timedpublishtime);

            //为了兼容以前审核流程分步审核是多级审核的代码
            List<int> stepList = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId!.Value);
            // With no audit steps the method returns false, and the timed publish time set above
            // is not saved.
            if (stepList == null || stepList.Count == 0)
            {
                return false;
            }

            // Permission on any single listed step is enough.
            foreach (int step in stepList)
            {
                if (Logic.CheckAuditProcessPermission(model, step))
                {
                    permission = true;
                    break;
                }
            }
            if (permission)
            {
                //判断当前步骤需要进入下一步审核还是直接发布通过.
                Node node = contentNodeLogic.GetEntity(model.NodeId!.Value);
                AuditProcess? auditProcess = node.AuditProcessId == null ? null : auditProcessLogic.GetEntity(node.AuditProcessId!.Value);
                if (auditProcess != null)
                {
                    int auditProcessLevel = auditProcess.AuditProcessLevel;
                    bool isStepAudit = auditProcess.IsStepAudit;

                    if (isStepAudit)
                    {
                        // Step audit jumps past the highest listed step. For steps [1,2] at level
                        // 3, the step becomes 3, which equals the level, so the item gets
                        // releaseStatus; at level 4 it stays in Audit. A step above the level
                        // leaves Status unchanged.
                        model.AuditProcessStepStatus = stepList.Max() + 1;

                        if (model.AuditProcessStepStatus < auditProcessLevel)
                        {
                            //进入下一步审核
                            model.Status = Status.Audit;
                        }
                        else if (model.AuditProcessStepStatus == auditProcessLevel)
                        {
                            model.Status = releaseStatus;
                        }
                    }
                    else
                    {
                        // Non-step audit advances one step at a time. For step 1 at level 3, 2 < 3
                        // gives Audit and the step becomes 2; on the next pass 3 == 3 releases.
                        // While IsNotApprove is set, the step does not advance.
                        if ((model.AuditProcessStepStatus + 1) < auditProcessLevel)
                        {
                            model.Status = Status.Audit;
                        }
                        else if ((model.AuditProcessStepStatus + 1) == auditProcessLevel && !model.IsNotApprove)
                        {
                            model.Status = releaseStatus;
                        }

                        if (!model.IsNotApprove)
                        {
                            ++model.AuditProcessStepStatus;
                        }
                    }
                }

                // IsNotApprove only affects this pass and is cleared before the display text and
                // saving.
                model.IsNotApprove = false;
                if (model.IsApprove() || model.Status == Status.ApproveWait)
                {
                    if (model.IsApprove())
                    {
                        nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(model.PublishTime, model.NodeId!.Value);
                    }
                    Logic.SyncExternalSiteGroupApproveStatus(model);
                    // A finished audit resets the step counter so a later re-audit starts from
                    // zero.
                    model.AuditProcessStepStatus = 0;
                    model.StatusUpdateTime = DateTime.Now;
                }

                if (node?.AuditProcessId != null && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员 && !SiteContext.Current.Admin.IsSuperAdmin)
                {
                    // Only admins who are neither site administrator nor super admin get the step
                    // display text refreshed.
                    model.AuditProcessStepStatusDisplayText = auditProcessStepLogic.GetAuditProcessStepStatusDisplayText(node.AuditProcessId.Value, model.Status, model.AuditProcessStepStatus, model.IsNotApprove);
                }   
                
                if (model.TimedPublishTime != null)
                    timedPublishCacheLogic.AddCache(model);

                // The item is saved before the side effects below, which read its new status.
                Logic.Modify(model);

                model.VirtualNodeIds = Logic.GetVirtualNodeId(id);
                baseContentLogicHelper.SendVirtualContent(model, oldstatus);

                // An approved item is indexed. An ApproveWait item, or one Logic.IsApprove accepts
                // without being approved, is removed from the index.
                if ((model.IsApprove() || model.Status == Status.ApproveWait) ||
                                    Logic.IsApprove(model))
                {
                    if (model.IsApprove())
                    {
                        indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);
                    }
                    else
                    {
                        indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
                    }
                }

                Logic.AddAuditRecord(model, model.NodeId!.Value, false);
                Site site = siteLogic.CurrentSite();
                // Auto-push runs when the status value is at or above the site's threshold, except
                // for Filing.
                if (site.AutoPushStatus <= (int)model.Status &&
                    model.Status != Status.Filing)
                {
                    nodeCollectRelationLogic.AutoPushContentOnContentReleased(model, Url, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                }

                // These values are read here so the background task below does not need the
                // request context.
                var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                var url = Url.AdminAction("Details", model.GetType().Name, ModuleName, new { id = model.ContentId, moduleName = ModuleName }, true);
                var dataMenuUrl = Url.AdminAction("navigation", "contenthome",
                                        "contentmanage",
                                        new { ischange = false }, true);
                var siteId = SiteContext.Current.SiteId;

                // The notification is fire-and-forget: the request does not wait for it, and its
                // exceptions are not observed.
                System.Threading.Tasks.Task.Factory.StartNew(() =>
                {
                    NotificationMessageHelper.SendNotificationMessage(administratorId,
                        url, model,
                        NotificationMessageHelper.AdminNotificationType.ReviseContentRelease,
                        siteId, dataMenuUrl);
                });

                // Cache clearing and static page generation happen only when the status moved
                // between approved and unapproved relative to the status read at the start.
                if (!Logic.IsKeepApprove(model, status) && Logic.IsApproveOrUnApprove(model, status))
                {
                    //审核完成清空整站缓存
                    baseContentLogicHelper.DeleteContentCache(model);

                    if (Logic.IsContentAddStaticHtml(model))
                    {
                        staticHtmlContentHelper.Add(model, "审核通过并发布{MoldName}");
                    }
                }

                return true;
            }
            return false;
        }
    }
}
