/*
 * Creates, updates, archives, recovers or deletes the per-node copies of a content item so that
 * they match the node list submitted with it. Each copy is a mapped clone of the item placed under
 * another node, with ActualContentId pointing back to the source ContentId. The method first works
 * out which existing copies belong to nodes that were dropped. It then walks each target node,
 * creating a copy where none exists and otherwise moving the existing copy's status and audit step
 * in line with the source status, the previous status and the caller's permissions. Afterwards it
 * demotes approved copies the caller may not audit and deletes the dropped copies. It returns the
 * ContentIds of the copies created in this call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        public List<int> SendVirtualContent<T>(T model, Status oldStatus = Status.Audit) where T : class, IContent, new()
        {
            // Every query and write below goes through this one logic object for T, so the
            // existing copies, new copies and deletes all refer to the same content table.
            var baseLogic = GetBaseContentLogic<T>();
            var submitVirtualNodeIds = model.VirtualNodeIds;
            // These are the nodes that already hold a copy of this content, as opposed to the ones
            // submitted on the model.
            var currentVirtualNodeIds = baseLogic.GetVirtualNodeId(model.ContentId);
            var deleteVirtualNodeIds = new List<int>();
            // Outside Draft, only nodes missing from the submitted list are marked for removal; a
            // null submission marks every current node. For example, current [3,5,7] and submitted
            // [5,9] give [3,7]. When either the new or the old status is Draft, all current nodes
            // start as candidates and the filter just below narrows them.
            if (model.Status != Status.Draft && oldStatus != Status.Draft)
            {
                deleteVirtualNodeIds = currentVirtualNodeIds.Where(n => submitVirtualNodeIds == null || !submitVirtualNodeIds.Contains(n)).ToList();
            }
            else
            {
                deleteVirtualNodeIds = currentVirtualNodeIds;
            }
            // This list of existing copies is read once and reused for the node-to-copy lookups,
            // the bulk deletes and the demotion pass at the end.
            var virtualContents = baseLogic.GetVirtualContent(model.ContentId);
            var deleteVirtualContentIds = new List<int>();
            if (submitVirtualNodeIds != null)
            {
                // This removes any node that is still submitted, so in the Draft case a node the
                // user kept is not deleted.
                deleteVirtualNodeIds = deleteVirtualNodeIds.Where(n => !submitVirtualNodeIds.Contains(n)).ToList();
            }
            if (deleteVirtualNodeIds.Any())
            {
                // This turns the dropped node ids into the ContentIds of their copies. For
                // example, if node 3 is dropped and its copy has ContentId 41, then 41 is
                // scheduled for deletion. The deletion itself runs only after the per-node loop.
                deleteVirtualContentIds = virtualContents.Where(n => deleteVirtualNodeIds.Contains(n.NodeId.Value)).Select(n => n.ContentId).ToList();
            }
            var isSuperAdmin = false;
            // Either a super admin or a caller whose site role is SiteUserIdentity.网站管理员 takes the
            // isSuperAdmin paths. Those paths skip the audit-process status rules.
            if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                isSuperAdmin = true;
            }
            // For these callers, an archived model forces oldStatus to Filing. That sends each
            // node to the archive branch further down instead of the normal save.
            if (isSuperAdmin && model.Archived)
            {
                oldStatus = Status.Filing;
            }
            List<int> virtualNodeIds;
            // A null or empty submission falls back to the nodes that already have copies, so
            // those copies are still updated. For example, submitted [] with current [3,5]
            // processes nodes 3 and 5.
            if (model.VirtualNodeIds == null || model.VirtualNodeIds.Count == 0)
            {
                virtualNodeIds = currentVirtualNodeIds;
            }
            else
            {
                virtualNodeIds = model.VirtualNodeIds;
            }
            var deleteIds = new List<int>();
            if (virtualNodeIds != null && virtualNodeIds.Count > 0)
            {
                // The source ContentId is captured here because model is reassigned to a fresh
                // clone for each node.
                var updateActualContentId = model.ContentId;
                var sourceModel = model;
                var virtualList = virtualContents;
                // These are the ids of all existing copies. The NotApprove and Deleted branches
                // bulk-delete them.
                var virtualIds = virtualList.Select(c => c.ContentId).ToList();
                // BelongSiteId must have a value. The site's AutoPushStatus is the status
                // threshold for pushing and indexing.
                var site = siteLogic.GetEntity(x => x.SiteId == model.BelongSiteId.Value);
                foreach (var nodeId in virtualNodeIds)
                {
                    // Nodes the caller cannot edit are skipped entirely, so they get no new copy
                    // and their existing copy is not updated.
                    if (!contentNodeLogic.GetEditPermission(nodeId)) continue;

                    // The mapped copy replaces model, so each node starts from a fresh copy of
                    // the submitted article.
                    model = sourceModel.AutoMapTo<T, T>();
                    var userhavingAudit = contentNodeLogic.GetAuditPermission(nodeId);
                    // With no existing copy under this node, a new copy is built from the clone
                    // and the create branch ends with continue.
                    if (virtualList.All(c => c.NodeId != nodeId))
                    {
                        // The clone is reset into a fresh copy: it is linked to the source, moved
                        // to this node, and cleared of title styling, priority, hits, step,
                        // relation count and push attributes, and it is marked HomeStation.
                        model.ActualContentId = updateActualContentId;
                        model.NodeId = nodeId;
                        model.Node = null;
                        model.TitleFontStyle = FontStyle.Normal;
                        model.TitleColor = string.Empty;
                        model.Priority = 0;
                        model.Hits = 0;
                        model.AuditProcessStepStatus = 0;
                        model.RelationCount = 0;
                        model.SourceType = SourceType.HomeStation;
                        model = baseLogic.CleanPushAttribute(model);
                        var hasLastApprovePermission = auditProcessStepLogic.HasLastApprovePermission(nodeId);
                        var auditProcess = auditProcessStepLogic.GetAuditProcessStepStatus(nodeId);
                        var virtualNodeEntity = contentNodeLogic.GetEntity(nodeId);
                        // For non-super-admins with a nonzero status, the node's audit
                        // configuration may lower the copy's status. A negative status is always
                        // kept, and anything else is reset to 0 unless a rule below promotes it.
                        if (!isSuperAdmin && model.Status != 0)
                        {
                            if (virtualNodeEntity.AuditProcess == null)
                            {
                                // A node without an audit process leaves the status as is only
                                // when the caller holds audit permission there.
                                if (!userhavingAudit)
                                {
                                    model.Status = (int)model.Status < 0 ? model.Status : 0;
                                }
                            }
                            else
                            {
                                if (!virtualNodeEntity.AuditProcess.IsStepAudit)
                                {
                                    // For a non-step process, if step 0 is among the recorded step
                                    // statuses, the copy enters Audit at step 1. Otherwise it is
                                    // reset.
                                    if (auditProcess != null && auditProcess.Contains(0))
                                    {
                                        model.Status = Status.Audit;
                                        model.AuditProcessStepStatus = 1;
                                    }
                                    else
                                    {
                                        model.Status = (int)model.Status < 0 ? model.Status : 0;
                                    }
                                }
                                else
                                {
                                    if (!hasLastApprovePermission)
                                    {
                                        model.Status = (int)model.Status < 0 ? model.Status : 0;
                                        // For a step process, a caller without last-approval
                                        // rights resets the status and places the copy one step
                                        // past the highest recorded step. For example, steps
                                        // [0,1,2] give step 3, and a null list gives 0.
                                        model.AuditProcessStepStatus = (auditProcess == null ? 0 : (auditProcess.Max() + 1));
                                    }
                                }
                            }
                        }
                        model.GlobalDepartment = null;
                        // The identifier is applied before Add and again after the cache updates,
                        // and the second result is persisted by Update.
                        model = SetIdentifier(model, virtualNodeEntity);
                        model.SourceId = 0;
                        baseLogic.Add(model);
                        // Only newly created copies are collected here, and this list is what the
                        // method returns.
                        deleteIds.Add(model.ContentId);
                        // A copy with a timed publish or timed approve-wait time is registered in
                        // the matching cache. Without one it is removed from that cache.
                        if (model.TimedPublishTime.HasValue)
                            timedPublishCacheLogic.AddCache(model);
                        else
                            timedPublishCacheLogic.DeleteCache(model);
                        if (model.TimedApproveWaitTime.HasValue)
                            timedApproveWaitCacheLogic.AddCache(model);
                        else
                            timedApproveWaitCacheLogic.DeleteCache(model);
                        model = SetIdentifier(model, virtualNodeEntity);
                        baseLogic.Update(model);
                        // The condition is true when the status is Audit, when the copy
                        // IsApprove(), or when the status is ApproveWait. In those cases an audit
                        // record is written.
                        if (!(model.Status != Status.Audit && !model.IsApprove()) || model.Status == Status.ApproveWait)
                        {
                            baseLogic.AddAuditRecord(model, model.NodeId, false);
                            // A status whose integer value is at or above the site's
                            // AutoPushStatus queues an index update and an auto-push to collecting
                            // nodes. A lower status queues an index delete instead.
                            if (site.AutoPushStatus <= (int)model.Status)
                            {
                                indexInstructionProvider.AddUpdateInstruction(baseLogic.GetIndexContentProviderName(), model.ContentId);
                                nodeCollectRelationLogic.AutoPushContentOnContentReleased<T>(model, null, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                            }
                            else
                            {
                                indexInstructionProvider.AddDeleteInstruction(baseLogic.GetIndexContentProviderName(), model.ContentId);
                            }
                        }
                        baseLogic.UpdateContentRouteUrl(model);
                        // This continue skips the update path below, which applies only to copies
                        // that already existed.
                        continue;
                    }
                    // This is the existing copy under this node. Its node's audit process is
                    // loaded here and is null when the node has none.
                    var virtualModel = virtualList.First(c => c.NodeId == nodeId);
                    var virtualVodeOperateService = contentNodeLogic.GetEntity(x => x.NodeId == virtualModel.NodeId.Value);
                    var virtualVodeAuditProcessService = virtualVodeOperateService.AuditProcessId == null ? null : auditProcessLogic.GetEntity(virtualVodeOperateService.AuditProcessId.Value);
                    if (virtualModel == null)
                        continue;
                    if (isSuperAdmin)
                    {
                        // A super admin's nonnegative status is copied only when it differs from
                        // oldStatus, so saving with the same status does not overwrite the copy's
                        // own status.
                        if (model.Status >= 0 && model.Status != oldStatus)
                        {
                            virtualModel.Status = model.Status;
                        }
                        switch (model.Status)
                        {
                            case Status.PendingAudit:
                                virtualModel.IsNotApprove = false;
                                virtualModel.AuditProcessStepStatus = 0;
                                break;
                            case Status.ApproveWait:
                            case Status.Approve:
                                virtualModel.IsNotApprove = false;
                                virtualModel.AuditProcessStepStatus = 0;
                                virtualModel.TimedPublishTime = model.TimedPublishTime;
                                break;
                            // Rejecting or deleting the source bulk-deletes every existing copy
                            // and returns at once. The remaining nodes, the demotion pass and the
                            // dropped-node cleanup are then skipped, and the empty list means no
                            // new copies are reported.
                            case Status.NotApprove:
                            case Status.Deleted:
                                baseLogic.BatchDelete(virtualIds);
                                return new List<int>();
                        }
                    }
                    else
                    {
                        // Last-approval rights are checked against the loop's node, while the step
                        // statuses are read for the copy's own node.
                        var hasLastApprovePermission = auditProcessStepLogic.HasLastApprovePermission(nodeId);
                        var auditProcess = auditProcessStepLogic.GetAuditProcessStepStatus(virtualVodeOperateService.NodeId);
                        // A caller with audit permission on this node moves the copy according to
                        // the new source status. Without that permission, the copy falls back to
                        // PendingAudit further down.
                        if (userhavingAudit)
                        {
                            switch (model.Status)
                            {
                                case Status.PendingAudit:
                                    if (virtualVodeAuditProcessService != null)
                                    {
                                        // With an audit process and a positive oldStatus, a
                                        // pending copy under a step process restarts at step 0. An
                                        // approved copy either restarts at step 0 (step process)
                                        // or re-enters Audit at the highest recorded step.
                                        if (oldStatus > 0)
                                        {
                                            if (baseLogic.IsPendingAudit(virtualModel))
                                            {
                                                if (virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    virtualModel.AuditProcessStepStatus = 0;
                                                    virtualModel.Status = Status.PendingAudit;
                                                }
                                            }
                                            else if (baseLogic.IsApprove(virtualModel))
                                            {
                                                if (virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    virtualModel.AuditProcessStepStatus = 0;
                                                    virtualModel.Status = Status.PendingAudit;
                                                }
                                                else
                                                {
                                                    virtualModel.AuditProcessStepStatus = auditProcess.Max();
                                                    virtualModel.Status = Status.Audit;
                                                }
                                            }
                                        }
                                        else if (oldStatus != Status.Audit)
                                        {
                                            virtualModel.Status = Status.PendingAudit;
                                        }
                                    }
                                    else
                                    {
                                        // Without an audit process, both branches set
                                        // PendingAudit. Only a non-positive oldStatus equal to
                                        // Audit leaves the copy unchanged.
                                        if (oldStatus > 0)
                                        {
                                            virtualModel.Status = Status.PendingAudit;
                                        }
                                        else if (oldStatus != Status.Audit)
                                        {
                                            virtualModel.Status = Status.PendingAudit;
                                        }
                                    }
                                    break;
                                case Status.Audit:
                                    if (virtualVodeAuditProcessService != null)
                                    {
                                        // Moving a non-rejected source from ApproveWait or Approve
                                        // back to Audit reopens the copy's review.
                                        if ((oldStatus == Status.ApproveWait || oldStatus == Status.Approve) && !model.IsNotApprove)
                                        {
                                            if (baseLogic.IsPendingAudit(virtualModel))
                                            {
                                                if (virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    virtualModel.AuditProcessStepStatus = 0;
                                                    virtualModel.Status = Status.PendingAudit;
                                                }
                                            }
                                            else if (baseLogic.IsApprove(virtualModel))
                                            {
                                                if (virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    virtualModel.AuditProcessStepStatus = 0;
                                                    virtualModel.Status = Status.PendingAudit;
                                                }
                                                else
                                                {
                                                    // For a non-step process, the copy drops to the
                                                    // highest recorded step. Step 0 then means
                                                    // PendingAudit, and any higher step means Audit.
                                                    virtualModel.AuditProcessStepStatus = auditProcess.Max();
                                                    if (virtualModel.AuditProcessStepStatus == 0)
                                                    {
                                                        virtualModel.Status = Status.PendingAudit;
                                                    }
                                                    else
                                                    {
                                                        virtualModel.Status = Status.Audit;
                                                    }
                                                }
                                            }
                                            else if (baseLogic.IsApprove(virtualModel, false))
                                            {
                                                // For a copy that passes IsApprove(virtualModel,
                                                // false), the step advances past the highest
                                                // recorded one. For example, max 2 gives step 3 with
                                                // status Audit.
                                                virtualModel.AuditProcessStepStatus = auditProcess.Max() + 1;
                                                virtualModel.Status = Status.Audit;
                                            }
                                        }
                                        else if (oldStatus == 0 && !model.IsNotApprove)
                                        {
                                            if (baseLogic.IsPendingAudit(virtualModel) && !virtualModel.IsNotApprove)
                                            {
                                                if (hasLastApprovePermission)
                                                {
                                                    virtualModel.AuditProcessStepStatus = 0;
                                                    virtualModel.Status = Status.ApproveWait;
                                                }
                                                else
                                                {
                                                    virtualModel.AuditProcessStepStatus = auditProcess.Max() + 1;
                                                    virtualModel.Status = Status.Audit;
                                                }
                                            }
                                            virtualModel.IsNotApprove = false;
                                        }
                                        else if (model.IsNotApprove)
                                        {
                                            if (virtualVodeAuditProcessService != null && baseLogic.IsPendingAudit(virtualModel))
                                            {
                                                if (virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    virtualModel.AuditProcessStepStatus = 0;
                                                    virtualModel.Status = Status.PendingAudit;
                                                }
                                                else if (!virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    if (virtualModel.AuditProcessStepStatus > 1)
                                                    {
                                                        virtualModel.AuditProcessStepStatus = auditProcess.Max();
                                                        virtualModel.Status = Status.Audit;
                                                        virtualModel.IsNotApprove = model.IsNotApprove;
                                                    }
                                                    else
                                                    {
                                                        virtualModel.AuditProcessStepStatus = 0;
                                                        virtualModel.Status = Status.PendingAudit;
                                                        virtualModel.IsNotApprove = false;
                                                    }
                                                }
                                            }
                                            else if (baseLogic.IsApprove(virtualModel, false))
                                            {
                                                virtualModel.AuditProcessStepStatus = 0;
                                                virtualModel.Status = Status.PendingAudit;
                                                virtualModel.IsNotApprove = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if ((oldStatus == Status.ApproveWait || oldStatus == Status.Approve) && !model.IsNotApprove)
                                        {
                                            if (oldStatus > 0)
                                            {
                                                virtualModel.Status = Status.PendingAudit;
                                            }
                                            else if (oldStatus != Status.Audit)
                                            {
                                                virtualModel.Status = Status.PendingAudit;
                                            }
                                        }
                                        else if (oldStatus == 0 && !model.IsNotApprove)
                                        {
                                            if (baseLogic.IsPendingAudit(virtualModel) && !virtualModel.IsNotApprove)
                                            {
                                                virtualModel.AuditProcessStepStatus = 0;
                                                virtualModel.Status = Status.ApproveWait;
                                            }
                                            virtualModel.IsNotApprove = false;
                                        }
                                        else if (model.IsNotApprove)
                                        {
                                            if (virtualVodeAuditProcessService != null && baseLogic.IsPendingAudit(virtualModel))
                                            {
                                                if (virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    virtualModel.AuditProcessStepStatus = 0;
                                                    virtualModel.Status = Status.PendingAudit;
                                                }
                                                else if (!virtualVodeAuditProcessService.IsStepAudit)
                                                {
                                                    if (virtualModel.AuditProcessStepStatus > 1)
                                                    {
                                                        virtualModel.AuditProcessStepStatus = auditProcess.Max();
                                                        virtualModel.Status = Status.Audit;
                                                        virtualModel.IsNotApprove = model.IsNotApprove;
                                                    }
                                                    else
                                                    {
                                                        virtualModel.AuditProcessStepStatus = 0;
                                                        virtualModel.Status = Status.PendingAudit;
                                                        virtualModel.IsNotApprove = false;
                                                    }
                                                }
                                            }
                                            else if (baseLogic.IsApprove(virtualModel, false))
                                            {
                                                virtualModel.AuditProcessStepStatus = 0;
                                                virtualModel.Status = Status.PendingAudit;
                                                virtualModel.IsNotApprove = false;
                                            }
                                        }
                                    }
                                    break;
                                // Rejection by an auditor removes every copy, just as in the super
                                // admin branch, and ends the method.
                                case Status.NotApprove:
                                    baseLogic.BatchDelete(virtualIds);
                                    return new List<int>();
                                case Status.Approve:
                                case Status.ApproveWait:
                                    // Only a copy that is pending, or approved but not yet at
                                    // Approve, is moved. A copy already at Approve keeps its
                                    // status.
                                    if (baseLogic.IsPendingAudit(virtualModel) || (baseLogic.IsApprove(virtualModel, false) && virtualModel.Status != Status.Approve))
                                    {
                                        if (virtualVodeAuditProcessService != null)
                                        {
                                            // With an audit process, only a caller holding
                                            // last-approval rights can give the copy the source
                                            // status. Other callers advance it one step past the
                                            // highest recorded one, with status Audit.
                                            if (hasLastApprovePermission)
                                            {
                                                virtualModel.AuditProcessStepStatus = 0;
                                                virtualModel.Status = model.Status;
                                            }
                                            else
                                            {
                                                virtualModel.AuditProcessStepStatus = auditProcess.Max() + 1;
                                                virtualModel.Status = Status.Audit;
                                            }
                                        }
                                        else
                                        {
                                            virtualModel.AuditProcessStepStatus = 0;
                                            virtualModel.Status = model.Status;
                                        }
                                    }
                                    // A timed publish time is carried over only for ApproveWait
                                    // and is cleared for every other status.
                                    virtualModel.TimedPublishTime = model.Status == Status.ApproveWait ? model.TimedPublishTime : null;
                                    virtualModel.IsNotApprove = false;
                                    break;
                            }
                        }
                        else
                        {
                            // For a caller without audit permission, a positive oldStatus other
                            // than Filing sends the copy back to PendingAudit at step 0, so that
                            // the edit is reviewed again.
                            if (oldStatus > 0 && oldStatus != Status.Filing)
                            {
                                virtualModel.AuditProcessStepStatus = 0;
                                virtualModel.Status = Status.PendingAudit;
                            }
                        }
                        // Deletion by a non-super-admin also removes every copy and ends the
                        // method.
                        if (model.Status == Status.Deleted)
                        {
                            baseLogic.BatchDelete(virtualIds);
                            return new List<int>();
                        }
                    }
                    // When a nonnegative status leaves Draft, the copy is set to PendingAudit and
                    // its rejection flag is cleared, provided the caller can edit the node or is a
                    // super admin.
                    if (model.Status >= 0 && oldStatus == Status.Draft)
                    {
                        if (contentNodeLogic.GetEditPermission(nodeId) || isSuperAdmin)
                        {
                            virtualModel.IsNotApprove = false;
                            virtualModel.Status = Status.PendingAudit;
                        }
                    }

                    // Archived with a Filing old status archives this node's copies too and
                    // skips the normal save for them.
                    if (model.Archived && oldStatus == Status.Filing)
                    {
                        // Archiving requires recycle permission or super admin. Without it, the
                        // copy falls through to the normal save.
                        if (contentNodeLogic.GetRecyclePermission(nodeId) || isSuperAdmin)
                        {
                            virtualList.Where(c => c.NodeId == nodeId).ToList().ForEach(baseLogic.BatchArchiveContent);
                            continue;
                        }
                    }
                    // Not archived with a Filing old status recovers this node's copies instead
                    // and skips the normal save.
                    if (!model.Archived && oldStatus == Status.Filing)
                    {
                        // Recovery is likewise limited to callers with recycle permission or super
                        // admin, and the continue skips the save.
                        if (contentNodeLogic.GetRecyclePermission(nodeId) || isSuperAdmin)
                        {
                            virtualList.Where(c => c.NodeId == nodeId).ToList().ForEach(baseLogic.Recovery);
                            continue;
                        }
                    }
                    // As with new copies, only ApproveWait keeps a timed publish time. The
                    // approve-wait time is always taken from the source.
                    virtualModel.TimedPublishTime = virtualModel.Status == Status.ApproveWait ? virtualModel.TimedPublishTime : null;
                    if (virtualModel.TimedPublishTime.HasValue)
                        new TimedPublish.TimedPublishCacheLogic().AddCache(virtualModel);
                    else
                        new TimedPublish.TimedPublishCacheLogic().DeleteCache(virtualModel);
                    virtualModel.TimedApproveWaitTime = model.TimedApproveWaitTime;
                    if (virtualModel.TimedApproveWaitTime.HasValue)
                        new TimedApproveWait.TimedApproveWaitCacheLogic().AddCache(virtualModel);
                    else
                        new TimedApproveWait.TimedApproveWaitCacheLogic().DeleteCache(virtualModel);
                    virtualModel = SetIdentifier(virtualModel, virtualVodeOperateService);
                    // The copy is refreshed from the source clone before being saved. Its
                    // identifier was recomputed just above from its node.
                    baseLogic.ModifyVirtualContent(virtualModel, model);
                    baseLogic.Modify(virtualModel);
                    // A saved copy at or above the site's AutoPushStatus is auto-pushed, except
                    // when it is in Filing.
                    if (site.AutoPushStatus <= (int)virtualModel.Status)
                    {
                        if (virtualModel.Status != Status.Filing)
                        {
                            nodeCollectRelationLogic.AutoPushContentOnContentReleased<T>(virtualModel, null, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.Admin.AdministratorInfo.AdministratorName);
                        }
                    }
                }
                // This second pass looks at the copies as they were loaded. Entries with
                // ActualContentId set are skipped. For the rest, an approved or ApproveWait entry
                // whose node the caller cannot audit is pushed back to PendingAudit and saved.
                foreach (var c in virtualList)
                {
                    if (c.ActualContentId.HasValue)
                        continue;
                    if (contentNodeLogic.GetAuditPermission(c.NodeId.Value) || (!c.IsApprove() && c.Status != Status.ApproveWait))
                    {
                        continue;
                    }
                    else
                    {
                        c.Status = Status.PendingAudit;
                        baseLogic.ModifyVirtualContent(c, model);
                        baseLogic.Modify(c);
                    }
                }
                // Copies under dropped nodes are deleted only here, after the loop. Their timed
                // approve-wait and timed publish cache entries are cleared by ContentId and
                // content type name.
                if (deleteVirtualContentIds.Any())
                {
                    baseLogic.BatchDelete(n => deleteVirtualContentIds.Contains(n.ContentId));
                    var typeName = typeof(T).Name;
                    timedApproveWaitCacheLogic.BatchDeleteCache(deleteVirtualContentIds, typeName);
                    timedPublishCacheLogic.BatchDeleteCache(deleteVirtualContentIds, typeName);
                }
                // These are the ContentIds of the copies added in this call. An empty node list,
                // or an early bulk-delete return, yields an empty list.
                return deleteIds;
            }
            return new List<int>();
        }
    }
}
