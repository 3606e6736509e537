/*
 * Batch approval, batch cancellation of approval and timed publishing for the generic admin
 * content controller. Both batch actions first narrow the requested ids: they drop contents
 * outside the admin's content range, and for non-super-admins on nodes with an audit process they
 * call the audit-process permission method and drop the id from the direct batch. The remaining
 * ids then go through full-text index instructions, a BatchUpdate of Status, clearing of view
 * caches for affected nodes, propagation to virtual nodes through SendVirtualContent, and
 * notification. PublishOnTime sets a timed publish time on one content, registers it with the
 * timed-publish cache, and applies timed publishing to its virtual copies where the admin may
 * approve.
 */
using DradeZo.Foundation.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 后台内容控制器
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 批量审核
        /// </summary>
        /// <returns></returns>
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        [HttpPost, ValidateAntiForgeryToken]
        public virtual ActionResult BatchApprove(ICollection<int> ids)
        {
            // 移除没有权限审核的数据
            var auditIds = ids.ToList();
            // The loop walks the original ids and removes from the copy auditIds, so removals
            // never disturb the enumeration. For example, with ids {3,5,8} where 5 is out of
            // range, auditIds ends as {3,8}.
            foreach (int id in ids)
            {
                var content = Logic.GetEntity(id);
                // 执行范围权限判定
                if (!Logic.IsPermissionContentRange(content))
                {
                    auditIds.Remove(id);
                }
                // 审核流权限
                var node = contentNodeLogic.GetEntity(content.NodeId.Value);
                // On a node with an audit process, only a super admin approves directly. Anyone
                // else goes through AuditProcessPermission(id, false), and the id leaves the
                // direct batch whatever that call does.
                if (node.AuditProcessId.HasValue && !SiteContext.Current.Admin.IsSuperAdmin)
                {
                    AuditProcessPermission(id, false);
                    auditIds.Remove(id);
                }
            }
            // If ids is empty or every id was filtered out, the success message is returned with
            // nothing updated. A batch made only of audit-process items therefore also reports
            // success.
            if (!auditIds.Any())
            {
                return SuccessMessage("已批量审核通过！");
            }
            // 更新索引，目前是先插入指令信息，然后由windows服务器端统一获取修改，否则会阻塞操作。
            indexInstructionProvider.BatchAddUpdateInstruction(Logic.GetIndexContentProviderName(), auditIds);
            // 修改状态
            var items = Logic.GetMany(m => auditIds.Contains(m.ContentId) && m.Status != Status.Approve).ToList();
            //写记录
            foreach (var content in items)
            {
                // The history type is chosen by the name of the runtime type's base class, not by
                // TModel. A base class named anything other than the six cases falls to default
                // and gets no history entry. Because items excludes contents already in Approve,
                // those get no entry either.
                var moldname = content.GetType().BaseType?.Name;

                switch (moldname)
                {
                    case "Article":
                        // Details is a hand-built JSON string holding the integer values of the
                        // enum. NewData is Approve and OldData is the stored status that content
                        // had before BatchUpdate runs.
                        var articleHistory = new ArticleHistory
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":" + (((int)Status.Approve).ToString()) + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        // Each history kind is written through its own typed logic property rather
                        // than through THistoryLogic.
                        ArticleHistoryLogic.Add(articleHistory);
                        break;
                    case "Photo":
                        var photoHistory = new PhotoHistory
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":" + (((int)Status.Approve).ToString()) + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        PhotoHistoryLogic.Add(photoHistory);
                        break;
                    case "Video":
                        var videoHistory = new VideoHistory
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":" + (((int)Status.Approve).ToString()) + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        VideoHistoryLogic.Add(videoHistory);
                        break;
                    case "Content":
                        var contentHistory = new ContentHistory
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":" + (((int)Status.Approve).ToString()) + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        ContentHistoryLogic.Add(contentHistory);
                        break;
                    case "PublicInformation":
                        var publicInformationHistory = new PublicInformationHistory
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":" + (((int)Status.Approve).ToString()) + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        PublicInformationHistoryLogic.Add(publicInformationHistory);
                        break;
                    case "Archive":
                        var archiveHistory = new ArchiveHistory
                        {
                            SourceId = content.ContentId,
                            Details = "{\"NewData\":{\"Status\":" + (((int)Status.Approve).ToString()) + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                            UserName = SiteContext.Current.Admin.AdministratorName,
                            IpAddress = IPHelper.GetClientIP(),
                            SubmitTime = DateTime.Now
                        };
                        ArchiveHistoryLogic.Add(archiveHistory);
                        break;
                    default:
                        break;
                }
            }

            // The history entries are built before this update on purpose. Each one records
            // content.Status as the old value, so running the update first would log the new
            // status as the old one. The previous statuses for SendVirtualContent are read from the
            // same items.
            var oldStatuses = items.ToDictionary(m => m.ContentId, m => Logic.GetOldStatusByCurrentAdmin(m));
            // The update covers all of auditIds, including contents that were already approved,
            // and also sets AutoSync to false.
            BatchUpdate(m => auditIds.Contains(m.ContentId), m => new TModel
            {
                Status = Status.Approve,
                AutoSync = false,

            });
            // The contents are reloaded after the update, so this list also holds the
            // already-approved contents that items left out.
            var contents = Logic.GetMany(m => auditIds.Contains(m.ContentId)).ToList();
            // View caches are cleared for each content's node plus whatever nodes GetAffectedNodes
            // returns for them.
            contentManageViewCacheManager.ClearViewCachesByNodeIds(contents.Select(x => x.NodeId.Value),
                contentNodeLogic.GetAffectedNodes);
            contents.ForEach(id =>
            {
                // The old status was read before the update above; a content that was approved
                // already is unchanged by it. SendVirtualContent needs both the previous status
                // and the approved one.
                var oldStatus = oldStatuses.TryGetValue(id.ContentId, out var itemStatus) ? itemStatus : Logic.GetOldStatusByCurrentAdmin(id);
                id.Status = Status.Approve;
                // VirtualNodeIds is looked up per content and set on the entity just before it is
                // handed to SendVirtualContent.
                id.VirtualNodeIds = Logic.GetVirtualNodeId(id.ContentId);
                baseContentLogicHelper.SendVirtualContent(id, oldStatus);
                // An audit record is added for every reloaded content, under its own node id.
                Logic.AddAuditRecord(id, id.NodeId);
            });

            // 通知
            ContentManageNotify(contents, false);

            //清除对应的"purge/contentcache/contentid"文件
            baseContentLogicHelper.DeleteContentCache<TModel>(ids);
            // 静态化
            staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, ids?.ToList(), "批量审核通过{MoldName}");
            return SuccessMessage("已批量将审核状态设置成审核通过！");
        }

        /// <summary>
        /// 批量取消审核
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        [HttpPost, ValidateAntiForgeryToken]
        public virtual ActionResult BatchNotApprove(ICollection<int> ids)
        {
            // 移除没有权限取消的
            var auditIds = ids.ToList();
            // The filtering matches BatchApprove, except that non-super-admins on audit-process
            // nodes go through AuditProcessCancelPermission instead.
            foreach (int id in ids)
            {
                var content = Logic.GetEntity(id);
                // 执行范围权限判定
                if (!Logic.IsPermissionContentRange(content))
                {
                    auditIds.Remove(id);
                }
                // 审核流权限
                var node = contentNodeLogic.GetEntity(content.NodeId.Value);
                if (node.AuditProcessId.HasValue && !SiteContext.Current.Admin.IsSuperAdmin)
                {
                    AuditProcessCancelPermission(id);
                    auditIds.Remove(id);
                }
            }
            // When no id remains, success is returned without touching the index, caches or
            // statuses.
            if (!auditIds.Any())
            {
                return SuccessMessage("已批量取消审核！");
            }
            // The contents are loaded before any change, so the old status read in the loop below
            // reflects the state before cancellation.
            var contents = Logic.GetMany(m => auditIds.Contains(m.ContentId)).ToList();
            contentManageViewCacheManager.ClearViewCachesByNodeIds(contents.Select(x => x.NodeId.Value),
                contentNodeLogic.GetAffectedNodes);
            // 更新索引，目前是先插入指令信息，然后由windows服务器端统一获取修改，否则会阻塞操作。
            indexInstructionProvider.BatchAddDeleteInstruction(Logic.GetIndexContentProviderName(), auditIds);
            // IsNotApprove and AuditProcessStepStatus are changed only on these in-memory
            // entities, which go to SendVirtualContent, ContentManageNotify and
            // UpdateLinkContentPendingAudit. The BatchUpdate below writes only Status and
            // AutoSync.
            contents.ForEach(id =>
            {
                // The old status must be read before the next line overwrites Status in memory.
                var oldStatus = Logic.GetOldStatusByCurrentAdmin(id);
                id.Status = Status.PendingAudit;
                id.IsNotApprove = false;
                id.AuditProcessStepStatus = 0;
                id.VirtualNodeIds = Logic.GetVirtualNodeId(id.ContentId);
                baseContentLogicHelper.SendVirtualContent(id, oldStatus);
            });

            // 通知
            ContentManageNotify(contents, false);
            // Here the stored update runs after virtual propagation and notification, the reverse
            // of BatchApprove. Its result carries the success message and is returned only after
            // the linked contents are updated.
            var result = BatchUpdate(m => auditIds.Contains(m.ContentId), m => new TModel
            {
                Status = Status.PendingAudit,
                AutoSync = false,

            }, "已批量将审核状态设置成待审核！");

            //修改相关内容页状态
            Logic.UpdateLinkContentPendingAudit(contents);
            return result;
        }

        /// <summary>
        /// 定时发布
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="timedPublishTime"></param>
        /// <param name="pageSourceType"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken, HttpPost]
        public ActionResult PublishOnTime(int contentId, string timedPublishTime, PageSourceType? pageSourceType)
        {
            // The entity is loaded and checked against the admin's content range before any field
            // is changed.
            var entity = Logic.GetEntity(contentId);
            if (!Logic.IsPermissionContentRange(entity))
            {
                // Contents out of range get the node-permission error, and nothing is saved or
                // cached.
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // Convert.ToDateTime parses with the current culture. An unparsable string throws
            // FormatException, and a null string yields DateTime.MinValue.
            entity.TimedPublishTime = Convert.ToDateTime(timedPublishTime);
            // The entity is registered with the timed-publish cache before Modify saves the new
            // time.
            timedPublishCacheLogic.AddCache(entity);
            Logic.Modify(entity);
            // 虚拟节点
            var contents = Logic.GetVirtualContent(entity.ContentId);
            // Virtual copies are processed only when the lookup returns a non-empty list. A null
            // result skips this step.
            if (contents != null && contents.Any())
            {
                contents.ForEach(x =>
                {
                    // 管理员或者是有审核权限的才更新
                    if (SiteContext.Current.Admin.IsSuperAdmin || SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员 ||
                        contentNodeLogic.HasNodeApprovePermission(x.NodeId.Value))
                    {
                        // A qualifying copy needs a super admin, the site-administrator identity,
                        // or approve permission on the copy's node. Each one gets a fresh
                        // TimedPublishHelper bound to the current HttpContext and is then saved.
                        // Copies without permission are left unchanged.
                        new TimedPublishHelper<TModel, TLogic>(HttpContext, timedPublishCacheLogic).ManageTimedPublish(x);
                        Logic.Modify(x);
                    }
                });
            }
            // showPageSide defaults to "false" when the query lacks it. It is passed into the
            // Details URL together with contentId and pageSourceType.
            var showPageSide = Request.Query("showPageSide") ?? "false";
            return SuccessMessage("设置定时发布成功！", Url.AdminAction("Details", new { contentId, pageSourceType, showPageSide }));
        }

    }
}
