/*
 * Sets the review status of a batch of content ids from the admin screen: BatchApprove marks them
 * approved and BatchNotApprove returns them to pending audit. Each action queues a search-index
 * instruction for the ids (add/update on approve, delete on unapprove). Each then updates two row
 * sets with AutoSync cleared: rows whose ActualContentId is in the list with SourceId 0 and a
 * NodeId, then the rows whose own ContentId is in the list. Both actions clear view caches for the
 * nodes of the matched content, approval after the updates and unapproval before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic; 
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Data;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Business;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 信息中心基类控制器
    /// </summary>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic> where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        #region 批量操作

        /// <summary>
        /// 批量审核
        /// </summary>
        /// <param name="ids">需要审核的内容Id列表</param>
        /// <returns>ActionResult.</returns>
        [AdminAuthorize("TController", "ManageContent")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchApprove(ICollection<int> ids)
        {
            //更新搜索引擎相关内容
            indexInstructionProvider.BatchAddUpdateInstruction(Logic.GetIndexContentProviderName(), ids);

            //从表修改数据
            Logic.BatchUpdate(x => ids.Contains(x.ActualContentId.Value) && x.SourceId == 0 && x.NodeId != null, m => new TModel { Status = Status.Approve, AutoSync = false });

            //主表修改数据
            BatchUpdate(x => ids.Contains(x.ContentId), m => new TModel { Status = Status.Approve, AutoSync = false }, null);

            //修改缓存
            var models = Logic.GetMany(x => ids.Contains(x.ContentId)).ToList();
            // The rows are read back after both updates, and their node ids go to the cache
            // manager together with nodeLogic.GetAffectedNodes.
            contentManageViewCacheManager.ClearViewCachesByNodeIds(models.Select(x => x.NodeId.Value), nodeLogic.GetAffectedNodes);
            // This message is returned whatever the updates matched, including an empty id list.
            return SuccessMessage("已批量将审核状态设置成审核通过！");
        }

        /// <summary>
        /// 批量取消审核
        /// </summary>
        /// <param name="ids">需要取消审核的内容Id列表</param>
        /// <returns>ActionResult.</returns>
        [AdminAuthorize("TController", "ManageContent")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchNotApprove(ICollection<int> ids)
        {
            // Unlike approval, the caches are cleared first, using a query on the rows before
            // their status changes.
            var cacheModels = Logic.GetMany(x => ids.Contains(x.ContentId));
            contentManageViewCacheManager.ClearViewCachesByNodeIds(cacheModels.Select(x => x.NodeId.Value), nodeLogic.GetAffectedNodes);


            //更新搜索引擎相关内容
            indexInstructionProvider.BatchAddDeleteInstruction(Logic.GetIndexContentProviderName(), ids);

            //从表修改数据
            Logic.BatchUpdate(x => ids.Contains(x.ActualContentId.Value) && x.SourceId == 0 && x.NodeId != null, m => new TModel { Status = Status.PendingAudit, AutoSync = false });

            //主表修改数据
            return BatchUpdate(x => ids.Contains(x.ContentId), m => new TModel { Status = Status.PendingAudit, AutoSync = false }, "已批量将审核状态设置成待审核！");
          
        }

        #endregion

    }
}
