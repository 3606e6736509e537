/*
 * Keeps content state in step for one content type T: it deletes audit records, works out which
 * content ids to sync, archives or restores items, and changes workflow status. The single-item
 * methods change the model passed in and save it with Modify. The node-based methods match rows by
 * NodeId through BatchUpdate. UpdateStatusByNodeIds saves the replaced status in LastStatus, and
 * RecoveryStatusByNodeIds reads it back, so a status change can be undone only if it went through
 * that method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 模型Logic基类
    /// </summary>
    public partial class BaseContentLogic<T> :
            BaseLogic<T, DradeZo.Foundation.Data.GenericRepository<T, ContentManageDbContext>>,
        IContentLogic
        where T : class, IContent, new()
    {

        /// <summary>
        ///     删除审核记录
        /// </summary>
        public void DeleteAuditRecord(int contentId, MoldType moldType)
        {
            // The mold type picks which audit-record logic to use, and each case deletes every
            // record for this content id; a mold type with no case deletes nothing.
            switch (moldType)
            {
                case MoldType.Article:
                    articleAuditRecordLogic.BatchDelete(n => n.ContentId == contentId);
                    break;
                case MoldType.Content:
                    contentAuditRecordLogic.BatchDelete(n => n.ContentId == contentId);
                    break;
                case MoldType.Photo:
                    photoAuditRecordLogic.BatchDelete(n => n.ContentId == contentId);
                    break;
                case MoldType.Video:
                    videoAuditRecordLogic.BatchDelete(n => n.ContentId == contentId);
                    break;
                case MoldType.PublicInformation:
                    publicInformationAuditRecordLogic.BatchDelete(n => n.ContentId == contentId);
                    break;
                case MoldType.Archive:
                    archiveAuditRecordLogic.BatchDelete(n => n.ContentId == contentId);
                    break;
            }
        }

        /// <summary>
        ///     删除审核记录
        /// </summary>
        public void DeleteAuditRecord(List<int> contentId, MoldType moldType)
        {
            // Same dispatch as the single-id overload, but a record matches if its ContentId is
            // anywhere in the list, so an empty list deletes nothing.
            switch (moldType)
            {
                case MoldType.Article:
                    articleAuditRecordLogic.BatchDelete(n => contentId.Contains(n.ContentId));
                    break;
                case MoldType.Content:
                    contentAuditRecordLogic.BatchDelete(n => contentId.Contains(n.ContentId));
                    break;
                case MoldType.Photo:
                    photoAuditRecordLogic.BatchDelete(n => contentId.Contains(n.ContentId));
                    break;
                case MoldType.Video:
                    videoAuditRecordLogic.BatchDelete(n => contentId.Contains(n.ContentId));
                    break;
                case MoldType.PublicInformation:
                    publicInformationAuditRecordLogic.BatchDelete(n => contentId.Contains(n.ContentId));
                    break;
                case MoldType.Archive:
                    archiveAuditRecordLogic.BatchDelete(n => contentId.Contains(n.ContentId));
                    break;
            }
        }

        /// <summary>
        ///     获取需要同步的Id
        /// </summary>
        public List<int> GetSyncContentIds(int contentId)
        {
            // The data-center ids come first, and a local item is added when its SourceId is one
            // of those ids and AutoSync is on.
            var dataCenterContentIds = GetDataCenterSyncContentIds(contentId);
            // 先检索数据中心符合条件的文档
            var ids = GetMany(x => dataCenterContentIds.Contains(x.SourceId) && x.AutoSync).Select(x => x.ContentId)
                .ToList();
            // Union drops duplicates and keeps the data-center ids first; for example, data-center
            // ids [5, 7] and a local item 12 with SourceId 7 give [5, 7, 12].
            return dataCenterContentIds.Union(ids).ToList();
        }

        /// <summary>
        ///     批量归档栏目下的内容
        /// </summary>
        public void ArchivedContentByNodeIds(IEnumerable<int> nodeIds)
        {
            // Each matching item gets Archived set to true and ArchivedTime set to the server's
            // local time.
            BatchUpdate(pi => nodeIds.Contains(pi.NodeId.Value),
                pi => new T {Archived = true, ArchivedTime = DateTime.Now});
        }

        /// <summary>
        ///     归档一条内容
        /// </summary>
        public void BatchArchiveContent(T model)
        {
            // This changes the caller's object itself, then Modify saves it.
            model.Archived = true;
            model.ArchivedTime = DateTime.Now;
            Modify(model);
        }

        /// <summary>
        ///     取消一条内容的归档，恢复正常
        /// </summary>
        public void Recovery(T model)
        {
            // The model that CancelFilingModel returns is what gets saved.
            Modify(CancelFilingModel(model));
        }

        /// <summary>
        ///     批量将栏目下的内容设置为待终审
        /// </summary>
        public void ApproveWaitByNodeIds(IEnumerable<int> nodeIds)
        {
            // Only items in Approve move to ApproveWait; LastStatus is not written, so
            // RecoveryStatusByNodeIds does not use this change.
            BatchUpdate(pi => nodeIds.Contains(pi.NodeId.Value) && pi.Status == Status.Approve,
                pi => new T {Status = Status.ApproveWait});
        }

        /// <summary>
        ///     批量更改内容的状态
        /// </summary>
        public void UpdateStatusByNodeIds(IEnumerable<int> nodeIds, Status oldStatus = Status.Approve,
            Status newStatus = Status.ApproveWait)
        {
            // Storing oldStatus in LastStatus lets RecoveryStatusByNodeIds undo the change. With
            // the defaults, an Approve item becomes ApproveWait with LastStatus set to Approve.
            BatchUpdate(pi => nodeIds.Contains(pi.NodeId.Value) && pi.Status == oldStatus,
                pi => new T {Status = newStatus, LastStatus = oldStatus});
        }

        /// <summary>
        ///     恢复栏目下的内容的状态
        /// </summary>
        public void RecoveryStatusByNodeIds(IEnumerable<int> nodeIds)
        {
            // Items with no LastStatus are left alone, and clearing LastStatus after the restore
            // means a second call changes nothing.
            BatchUpdate(pi => pi.LastStatus.HasValue && nodeIds.Contains(pi.NodeId.Value),
                pi => new T {Status = pi.LastStatus.Value, LastStatus = null});
        }
    }
}
