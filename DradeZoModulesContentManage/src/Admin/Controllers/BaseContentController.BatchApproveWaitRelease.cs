/*
 * Withdraws published content in bulk and sets it back to ApproveWait. The requested ids are
 * narrowed in three stages, and each stage returns an error if nothing is left. Content caches,
 * static HTML, history, node view caches and index entries are then cleared for the remaining
 * items. Linked copies are reset before the items themselves.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{

    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
    {
        /// <summary>
        /// 已发布的内容，批量取消发布并设置为待发布
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public ActionResult BatchApproveWaitRelease(ICollection<int> ids)
        {
            // Starts empty. FilterReleaseIds adds only those ids that fall inside the admin's node
            // content range.
            var releaseIds = new List<int>();
            //根据节点内容范围处理数据
            FilterReleaseIds(releaseIds, ids);
            //如果没有可操作的数据则警告提示
            if (!releaseIds.Any())
                return ErrorMessage("您无权限执行此操作！");
            //未开启节点的，无权发布
            var openids = Logic
                    .GetMany(m => releaseIds.Contains(m.ContentId) && ((int)m.Node!.NodeStatus) == 1)

                    .Select(m => m.ContentId).ToList();
            // Example: for ids {1,2,3}, if 2 is out of range and 3 sits in a node whose NodeStatus
            // is not 1, only 1 continues.
            if (!openids.Any())
                return ErrorMessage("节点未开启，无权执行此操作");
            List<TModel> originalModels = Logic.GetMany(m => openids.Contains(m.ContentId) && ((int)m.Status) == 99).ToList();
            if (!originalModels.Any())
                return ErrorMessage("只有终审通过并发布的内容才能批量取消发布！");
            // A deferred query over originalModels. Each ToArray or Contains below enumerates it
            // again.
            var contentids = originalModels.Select(m => m.ContentId);
            //删除缓存
            baseContentLogicHelper.DeleteContentCache<TModel>(contentids.ToArray());
            staticHtmlContentHelper.BatchDelete<TModel>(
                SiteContext.Current.SiteId,
                SiteContext.Current.Admin.AdministratorName,
                contentids?.ToList(),
                "批量取消发布{MoldName}",
                false);
            // History is written from the loaded models before any status update overwrites them.
            UpdateHistory(originalModels, 98);
            //更新所属节点的栏目缓存
            contentManageViewCacheManager.ClearViewCachesByNodeIds(originalModels.Select(x => x.NodeId!.Value), contentNodeLogic.GetAffectedNodes);
            //更新检索信息
            indexInstructionProvider.BatchAddDeleteInstruction(Logic.GetIndexContentProviderName(), contentids.ToArray());

            // Updates records whose ActualContentId points at an affected item, whose SourceId is
            // 0 and whose NodeId is set. Their TimedPublishTime is left unchanged.
            Logic.BatchUpdate(m => contentids.Contains(m.ActualContentId!.Value) && m.SourceId == 0 && m.NodeId != null, m => new TModel() { Status = Status.ApproveWait, AutoSync = false, ExternalSyncStatus = 0 });

            timedPublishCacheLogic.BatchDeleteCache(contentids, typeof(TModel).Name);

            // The last update targets the items themselves, also clears TimedPublishTime, and its
            // result is the response.
            return BatchUpdate(m => contentids.Contains(m.ContentId), m => new TModel() { Status = Status.ApproveWait, TimedPublishTime = null, ExternalSyncStatus = 0, AutoSync = false }, "已批量将发布状态设置成待发布！");
        }
    }
}
