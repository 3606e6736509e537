/*
 * Rejects ("not approves") a content item within its node's audit process on behalf of the current
 * administrator, and returns whether the rejection happened. The method loads the item and checks
 * that it falls within the administrator's content range. It then confirms that the
 * administrator's audit steps on the node cover the item's current step. If so, it moves the
 * item's step and flags backwards according to the process mode, plain or step audit. When an
 * opinion is given, it stores a trimmed opinion record in the store that matches TModel's class
 * name. Finally it refreshes virtual nodes, notifies them with the pre-change status, saves the
 * item and updates linked content.
 */
using System;
using System.Linq;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> :
        AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {

        private bool AuditProcessNotApprovePermission(int id, int? auditProcessNotApproveStep = null,
            string notApproveOpinion = null)
        {
            var model = Logic.GetEntity(id);
            if (!Logic.IsPermissionContentRange(model))
                return false;
            // The status is captured before any field of the model is changed, because
            // SendVirtualContent receives it at the end alongside the modified model.
            var old = Logic.GetOldStatusByCurrentAdmin(model);
            var hasPermission = false;
            // These are the step numbers the current administrator may audit on this node. A null
            // or empty result means the administrator has no audit role here, so the method
            // returns false.
            var auditProcessStep = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);
            if (auditProcessStep == null || !auditProcessStep.Any())
                return false;

            if (model != null && !string.IsNullOrEmpty(notApproveOpinion))
            {
                var articleOpinion = articleAuditProcessNotApproveOpinionLogic.GetEntity(a =>
                    a.ContentId == model.ContentId && a.NotApproveOpinion == notApproveOpinion &&
                    a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                if (articleOpinion != null && articleOpinion.NotApproveTime == DateTime.Now)
                    return false;

                var photoOpinion = photoAuditProcessNotApproveOpinionLogic.GetEntity(a =>
                    a.ContentId == model.ContentId && a.NotApproveOpinion == notApproveOpinion &&
                    a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                if (photoOpinion != null && photoOpinion.NotApproveTime == DateTime.Now)
                    return false;

                var contentOpinion = contentAuditProcessNotApproveOpinionLogic.GetEntity(a =>
                    a.ContentId == model.ContentId && a.NotApproveOpinion == notApproveOpinion &&
                    a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                if (contentOpinion != null && contentOpinion.NotApproveTime == DateTime.Now)
                    return false;

                var videoOpinion = videoAuditProcessNotApproveOpinionLogic.GetEntity(a =>
                    a.ContentId == model.ContentId && a.NotApproveOpinion == notApproveOpinion &&
                    a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                if (videoOpinion != null && videoOpinion.NotApproveTime == DateTime.Now)
                    return false;

                var publicInformationOpinion = publicInformationAuditProcessNotApproveOpinionLogic.GetEntity(a =>
                    a.ContentId == model.ContentId && a.NotApproveOpinion == notApproveOpinion &&
                    a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                if (publicInformationOpinion != null && publicInformationOpinion.NotApproveTime == DateTime.Now)
                    return false;

                var archiveOpinion = archiveAuditProcessNotApproveOpinionLogic.GetEntity(a =>
                    a.ContentId == model.ContentId && a.NotApproveOpinion == notApproveOpinion &&
                    a.AdministratorId == SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
                if (archiveOpinion != null && archiveOpinion.NotApproveTime == DateTime.Now)
                    return false;
            }

            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var auditProcess = node.AuditProcessId.HasValue
                ? auditProcessLogic.GetEntity(node.AuditProcessId.Value)
                : null;

            // Permission is granted only for content that is not yet approved and whose node has
            // an audit process. Otherwise hasPermission stays false and the check at the
            // permission gate below returns false.
            if (!model.IsApprove() && auditProcess != null)
            {
                if (!auditProcess.IsStepAudit)
                {
                    // In plain (non-step) audit, the administrator must own exactly the current
                    // step. If the item is already rejected, they must own the step one below it.
                    // Example: status 3 and not rejected needs step 3; status 3 and already
                    // rejected needs step 2.
                    if ((auditProcessStep.Contains(model.AuditProcessStepStatus) && !model.IsNotApprove) ||
                        (auditProcessStep.Contains(model.AuditProcessStepStatus - 1) && model.IsNotApprove))
                        hasPermission = true;
                }
                else
                {
                    // In step audit, only the administrator's highest step matters. It must reach
                    // the current step, or one below it when already rejected. Example: steps
                    // {1,2} with status 2 not rejected gives 2>=2, allowed; status 3 already
                    // rejected gives 2>=2, allowed.
                    var maxStep = auditProcessStep.Max();
                    if ((maxStep >= model.AuditProcessStepStatus && !model.IsNotApprove) ||
                        (maxStep >= model.AuditProcessStepStatus - 1 && model.IsNotApprove))
                        hasPermission = true;
                    // When the caller names a target step, audit records are removed by step
                    // before the model is changed, passing the target step and the one below it.
                    if (hasPermission && auditProcessNotApproveStep.HasValue)
                    {
                        Logic.DeleteAuditRecordByStep(model, model.NodeId, auditProcessNotApproveStep.Value,
                            auditProcessNotApproveStep.Value - 1);
                    }
                }
            }

            // auditProcess is checked again because hasPermission is only set inside the block
            // that requires it. Either failure leaves the model untouched.
            if (!hasPermission || auditProcess == null)
                return false;

            // An item still at step 0 is put back to PendingAudit before the mode-specific step
            // changes below.
            if (model.AuditProcessStepStatus == 0) model.Status = Status.PendingAudit;
            if (!auditProcess.IsStepAudit)
            {
                // The first plain-mode rejection only raises the flag. A repeated rejection also
                // moves one step back. Example: status 3 first becomes 3 with the flag set; a
                // second rejection gives 2.
                if (model.IsNotApprove)
                    model.AuditProcessStepStatus--;
                else
                    model.IsNotApprove = true;
            }
            else
            {
                // In step audit the caller can send the item straight to an explicit step.
                if (auditProcessNotApproveStep.HasValue)
                    model.AuditProcessStepStatus = auditProcessNotApproveStep.Value;
                // A target of 0 restarts the audit: the item becomes PendingAudit with the
                // rejection flag cleared. A null target compares unequal to 0 in C#, so it takes
                // the else branch.
                if (auditProcessNotApproveStep == 0)
                {
                    model.Status = Status.PendingAudit;
                    model.IsNotApprove = false;
                }
                else
                {
                    // Without a target step, an item already rejected at step 2 drops to step 1
                    // before the flag is set again.
                    if (model.AuditProcessStepStatus == 2 && model.IsNotApprove &&
                        !auditProcessNotApproveStep.HasValue)
                        model.AuditProcessStepStatus--;
                    model.IsNotApprove = true;
                }
            }

            if (!string.IsNullOrEmpty(notApproveOpinion))
            {
                IContentAuditProcessNotApproveOpinion opinion = null;
                // The opinion store is chosen by matching TModel's class name to a MoldType
                // member. Enum.Parse throws ArgumentException if the name is not a member. A
                // member with no case below stores no opinion.
                var type =
                    (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
                switch (type)
                {
                    // Each case fills the same fields on a store-specific opinion type: the
                    // content id, the trimmed opinion text, the current administrator and the
                    // local time. It then adds the record through that type's logic.
                    case MoldType.Content:
                        opinion = new ContentAuditProcessNotApproveOpinion();
                        opinion.ContentId = model.ContentId;
                        opinion.NotApproveOpinion = notApproveOpinion.Trim();
                        opinion.AdministratorId =
                            SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                        opinion.NotApproveTime = DateTime.Now;
                        contentAuditProcessNotApproveOpinionLogic
                            .Add((ContentAuditProcessNotApproveOpinion) opinion);
                        break;
                    case MoldType.Article:
                        opinion = new ArticleAuditProcessNotApproveOpinion();
                        opinion.ContentId = model.ContentId;
                        opinion.NotApproveOpinion = notApproveOpinion.Trim();
                        opinion.AdministratorId =
                            SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                        opinion.NotApproveTime = DateTime.Now;
                        articleAuditProcessNotApproveOpinionLogic
                            .Add((ArticleAuditProcessNotApproveOpinion) opinion);
                        break;
                    case MoldType.Photo:
                        opinion = new PhotoAuditProcessNotApproveOpinion();
                        opinion.ContentId = model.ContentId;
                        opinion.NotApproveOpinion = notApproveOpinion.Trim();
                        opinion.AdministratorId =
                            SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                        opinion.NotApproveTime = DateTime.Now;
                        photoAuditProcessNotApproveOpinionLogic
                            .Add((PhotoAuditProcessNotApproveOpinion) opinion);
                        break;
                    case MoldType.Video:
                        opinion = new VideoAuditProcessNotApproveOpinion();
                        opinion.ContentId = model.ContentId;
                        opinion.NotApproveOpinion = notApproveOpinion.Trim();
                        opinion.AdministratorId =
                            SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                        opinion.NotApproveTime = DateTime.Now;
                        videoAuditProcessNotApproveOpinionLogic
                            .Add((VideoAuditProcessNotApproveOpinion) opinion);
                        break;
                    case MoldType.PublicInformation:
                        opinion = new PublicInformationAuditProcessNotApproveOpinion();
                        opinion.ContentId = model.ContentId;
                        opinion.NotApproveOpinion = notApproveOpinion.Trim();
                        opinion.AdministratorId =
                            SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                        opinion.NotApproveTime = DateTime.Now;
                        publicInformationAuditProcessNotApproveOpinionLogic
                            .Add((PublicInformationAuditProcessNotApproveOpinion) opinion);
                        break;
                    case MoldType.Archive:
                        opinion = new ArchiveAuditProcessNotApproveOpinion();
                        opinion.ContentId = model.ContentId;
                        opinion.NotApproveOpinion = notApproveOpinion.Trim();
                        opinion.AdministratorId =
                            SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                        opinion.NotApproveTime = DateTime.Now;
                        archiveAuditProcessNotApproveOpinionLogic
                            .Add((ArchiveAuditProcessNotApproveOpinion) opinion);
                        break;
                }
            }
            // Virtual node ids are reloaded by id so that SendVirtualContent and the save see the
            // current set.
            model.VirtualNodeIds = Logic.GetVirtualNodeId(id);
            // Virtual content is sent with the old status before Modify persists the model.
            baseContentLogicHelper.SendVirtualContent(model, old);
            Logic.Modify(model);
            // Linked content is updated only after the model itself has been saved.
            Logic.UpdateLinkContentPendingAudit(model);
            return true;
        }

    }
}
