/*
 * Moves a batch of approved content back to the wait-release status from the admin panel. It first
 * keeps the ids the current administrator may act on, judged by the node's audit process and step
 * permissions. It then narrows them to contents in nodes with NodeStatus 1 and to contents whose
 * status is Approve, returning an error message as soon as a stage leaves nothing. For each
 * remaining item it writes a history record, then clears view caches, queues search index
 * deletions, updates statuses and deletes static pages per site. The history records read the
 * status loaded before the updates run, so that order matters.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System;
using DradeZo.Foundation.IPLimit;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic> where TModel : class, IContent, new() where TViewModel : class, IInformationCenter, new() where TLogic : BaseContentLogic<TModel>
    {

        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("TController", "ManageContent")]
        public ActionResult BatchApproveWaitRelease(ICollection<int> ids)
        {
            // Collects ids that pass the permission check; ids that fail it are dropped silently
            // rather than failing the whole request.
            var releaseIds = new List<int>();
            foreach (var id in ids)
            {
                // The content and its NodeId are used without a null check, so each id is expected
                // to exist and belong to a node. Each id costs separate lookups for content, node
                // and audit process.
                var content = Logic.GetEntityAsNoTracking(id);
                var node = nodeLogic.GetEntity(content.NodeId.Value);
                var auditProcess = node.AuditProcessId != null ? auditProcessLogic.GetEntity(node.AuditProcessId.Value) : null;
                // The condition reduces to: the node has no audit process, or the admin is a super
                // admin. Either case accepts the id without looking at step permissions.
                if ((auditProcess == null && !SiteContext.Current.Admin.IsSuperAdmin) || SiteContext.Current.Admin.IsSuperAdmin)
                {
                    releaseIds.Add(id);
                    continue;
                }
                // Past this point the node has an audit process and the admin is not a super
                // admin, so the super admin test below never holds here. The id is accepted if the
                // step list holds the content's current step minus one or the process level minus
                // one, and a null list skips it. For example, a content at step 3 passes when the
                // list holds 2.
                var permission = auditProcessStepLogic.GetAuditProcessStepStatus(content.NodeId.Value);
                if (permission == null || SiteContext.Current.Admin.IsSuperAdmin ||
                    !(permission.Contains(content.AuditProcessStepStatus - 1) ||
                      (auditProcess != null && permission.Contains(auditProcess.AuditProcessLevel - 1)))) continue;
                releaseIds.Add(id);
            }
            // Reached only when every id failed the permission check.
            if (!releaseIds.Any()) return ErrorMessage("您无权限执行此操作！");
            // Keeps only ids whose node has NodeStatus 1. The Select is deferred, so it is
            // evaluated again by Any and by the query below.
            var opennodecontentiss = Logic.GetMany(m => releaseIds.Contains(m.ContentId) && (int)m.Node.NodeStatus == 1).Select(m => m.ContentId);
            if (!opennodecontentiss.Any()) return ErrorMessage("节点已关闭，无法执行此操作！");
            // ToList loads the contents once, so their Status values stay the old ones for the
            // history records even after the batch updates run.
            var contents =
                Logic.GetMany(
                    m =>
                        opennodecontentiss.Contains(m.ContentId) && m.Status == Status.Approve).ToList();
            if (!contents.Any()) return ErrorMessage("只有终审通过并发布的内容才能批量取消发布！");
            // A deferred projection over the in-memory list, reused by the index instruction and
            // by both updates.
            var contentids = contents.Select(m => m.ContentId);
            foreach (var content in contents)
            {
                // Chooses the history store by the name of the runtime type's base class. A
                // content whose base class name matches no case gets no history record but is
                // still updated below.
                switch (content.GetType().BaseType?.Name)
                {
                    case "Article":
                        // Details is a JSON text that pairs the new wait-release status with the
                        // old status, both as integers.
                        ArticleHistoryLogic.Add(new ArticleHistory()
                        {
                            SourceId = content.ContentId,
                            Details =
                                "{\"NewData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Status\":" +
                                ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        });
                        break;
                    case "Photo":
                        PhotoHistoryLogic.Add(new PhotoHistory()
                        {
                            SourceId = content.ContentId,
                            Details =
                                "{\"NewData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Status\":" +
                                ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        });
                        break;
                    case "Video":
                        VideoHistoryLogic.Add(new VideoHistory()
                        {
                            SourceId = content.ContentId,
                            Details =
                                "{\"NewData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Status\":" +
                                ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        });
                        break;
                    case "Content":
                        ContentHistoryLogic.Add(new ContentHistory()
                        {
                            SourceId = content.ContentId,
                            Details =
                                "{\"NewData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Status\":" +
                                ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        });
                        break;
                    case "PublicInformation":
                        PublicInformationHistoryLogic.Add(new PublicInformationHistory()
                        {
                            SourceId = content.ContentId,
                            Details =
                                "{\"NewData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Status\":" +
                                ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        });
                        break;
                    case "Archive":
                        ArchiveHistoryLogic.Add(new ArchiveHistory()
                        {
                            SourceId = content.ContentId,
                            Details =
                                "{\"NewData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Status\":" +
                                ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        });
                        break;
                }
            }
            // Clears caches for each content's node plus the nodes that GetAffectedNodes reports
            // for them.
            contentManageViewCacheManager.ClearViewCachesByNodeIds(contents.Select(x => x.NodeId.Value), nodeLogic.GetAffectedNodes);
            // Queues removal of these contents from the full-text index under the provider name
            // that Logic supplies.
            indexInstructionProvider.BatchAddDeleteInstruction(Logic.GetIndexContentProviderName(), contentids.ToArray());
            // Also resets rows whose ActualContentId is one of these contents, with SourceId 0 and
            // a node set, to wait-release with AutoSync off.
            Logic.BatchUpdate(m => contentids.Contains(m.ActualContentId.Value) && m.SourceId == 0 && m.NodeId != null, m => new TModel { Status = Status.ApproveWait, AutoSync = false });
            // Updates the contents themselves. Its result carries the success message and is what
            // the action returns.
            var result = BatchUpdate(m => contentids.Contains(m.ContentId), m => new TModel { Status = Status.ApproveWait, AutoSync = false }, "已批量将发布状态设置成待发布！");
            // Groups content ids by BelongSiteId so that static pages are deleted once per site.
            // BelongSiteId must be set, since its Value is read.
            var groups = contents.GroupBy(entity => entity.BelongSiteId).Select(modelGroup => new { SiteId = modelGroup.Key, ContentIds = modelGroup.Select(m=>m.ContentId).ToList() });
            foreach (var it in groups)
            {
                staticHtmlContentHelper.BatchDelete<TModel>(it.SiteId.Value, SiteContext.Current.Admin.AdministratorName, it.ContentIds, "批量取消发布{MoldName}", true);
            }
            return result;
        }

    }
}
