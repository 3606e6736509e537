/*
 * Admin actions to delete, batch-delete, audit and un-audit shared platform data records. Each
 * action takes the id of a shared-data record, reads its DataId through SharedDataLogic, and then
 * works on the matching content entity through Logic. Deletion first unlinks any content copied
 * from the doomed content, then deletes the content, and then the shared record. Audit marks the
 * record audited, stamps the current administrator on the content, and pushes it to every
 * application that subscribes to the record's category. The InDetail variants do the same work but
 * also pass the Details page URL for the same id to the success message.
 */
using DradeZo.Foundation.Web;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System.Linq.Expressions;
using DradeZo.Foundation.Security;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 平台共享数据控制器基类，提供平台共享数据控制器基本功能
    /// </summary>
    /// <typeparam name="TModel">控制器对应的类型</typeparam>
    /// <typeparam name="TViewModel">控制器对应的视图模型类型</typeparam>
    /// <typeparam name="TLogic">控制器对应的业务逻辑类型</typeparam>
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic>  : BaseDataCenterController<TModel,TViewModel,TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IViewContent, new()
        where TLogic : BaseContentLogic<TModel>    
    {
        #region GridView删除/批量删除/审核/取消审核


        /// <summary>
        /// 删除共享数据
        /// </summary>
        /// <returns>删除结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(int id)
        {
            // The shared record id is not the content id. DataId is the key of the content entity
            // held by Logic.
            var dataId = SharedDataLogic.GetEntity(c => c.Id == id).DataId;
            // Content whose SourceId equals this DataId was copied from it. Their ContentIds are
            // gathered so those copies can be unlinked.
            var releaseSyncDataIds = Logic.GetMany(x => x.SourceId == dataId).Select(x => x.ContentId).ToList();
            if (releaseSyncDataIds.Any())
            {
                // SourceId 0 with AutoSync off turns each copy into standalone content. This way
                // no copy keeps pointing at content that is about to be deleted.
                Logic.BatchUpdate(x => releaseSyncDataIds.Contains(x.ContentId), x => new TModel
                {
                    SourceId = 0,
                    AutoSync = false
                });
            }

            // The content goes first, then the shared record that referenced it.
            Logic.Delete(dataId);
            SharedDataLogic.Delete(id);

            return DeleteSuccessMessage();
        }

        /// <summary>
        /// 批量删除共享数据
        /// </summary>
        /// <param name="ids">要删除的共享Id</param>
        /// <returns>删除结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchDelete(ICollection<int> ids)
        {
            // Shared ids are mapped to their content ids. For example, ids {3, 5} whose records
            // hold DataId 10 and 12 give dataIds {10, 12}. Ids with no record add nothing.
            var dataIds =
                SharedDataLogic.GetMany(c => ids.Contains(c.Id)).Select(c => c.DataId).ToList();

            // One query finds the copies of all the deleted contents at once, matching any
            // SourceId in dataIds.
            var releaseSyncDataIds = Logic.GetMany(x => dataIds.Contains(x.SourceId)).Select(x => x.ContentId).ToList();
            if (releaseSyncDataIds.Any())
            {
                Logic.BatchUpdate(x => releaseSyncDataIds.Contains(x.ContentId), x => new TModel
                {
                    SourceId = 0,
                    AutoSync = false
                });
            }

            // Deletes the content by DataId, and after that the shared records by their own ids.
            Logic.BatchDelete(dataIds);
            SharedDataLogic.BatchDelete(ids);
            return BatchDeleteSuccessMessage();
        }

        /// <summary>
        /// 审核共享数据
        /// </summary>
        /// <returns>审核结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Audit(int id)
        {
            // The shared record is saved as audited before the content is touched.
            var sharedData = SharedDataLogic.GetEntity(c => c.Id == id);
            sharedData.AuditStatus = AuditStatus.Audited;
            SharedDataLogic.Modify(sharedData);
            var model = Logic.GetEntity(sharedData.DataId);
            // The content records the auditing administrator's name as its submitting person.
            model.SubmittingPerson = SiteContext.Current.Admin.AdministratorName;
            Logic.Modify(model);

            // Each relation row for the record's category stands for one subscribing application.
            var subscribApplicationIdList = ExternalCategoryRelationLogic.GetMany(c => c.CategoryId == sharedData.CategoryId);
            foreach (var item in subscribApplicationIdList)
            {
                // Wait blocks until each push finishes, so pushes run one at a time in list order.
                // A failing push is rethrown by Wait and ends the action before any later push.
                Task.Run(async () =>
                {
                    await Logic.PushDataToTargetSite(model, item);
                }).Wait();
            }

            // Runs only after every explicit push has completed.
            AutomaticPushSubscription(model, sharedData.CategoryId);

            return SuccessMessage("审核通过，并自动推送各订阅站点！");
        }


        /// <summary>
        /// 取消审核
        /// </summary>
        /// <returns>取消审核结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CancelAudit(int id)
        {
            var sharedData = SharedDataLogic.GetEntity(c => c.Id == id);
            // Un-auditing also turns off AutoSync on the content itself.
            sharedData.AuditStatus = AuditStatus.Unaudited;
            SharedDataLogic.Modify(sharedData);
            var model = Logic.GetEntity(sharedData.DataId);
            model.AutoSync = false;
            Logic.Modify(model);
            return SuccessMessage("取消审核成功！");
        }

        /// <summary>
        /// 审核共享数据
        /// </summary>
        /// <returns>审核结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AuditInDetail(int id)
        {
            // Same steps as Audit.
            var sharedData = SharedDataLogic.GetEntity(c => c.Id == id);
            sharedData.AuditStatus = AuditStatus.Audited;
            SharedDataLogic.Modify(sharedData);
            var model = Logic.GetEntity(sharedData.DataId);
            model.SubmittingPerson = SiteContext.Current.Admin.AdministratorName;
            Logic.Modify(model);

            var subscribApplicationIdList = ExternalCategoryRelationLogic.GetMany(c => c.CategoryId == sharedData.CategoryId);
            foreach (var item in subscribApplicationIdList)
            {
                Task.Run(async () =>
                {
                    await Logic.PushDataToTargetSite(model, item);
                }).Wait();
            }

            AutomaticPushSubscription(model, sharedData.CategoryId);

            // Unlike Audit, this passes the Details URL for the same shared id.
            return SuccessMessage("审核通过，并自动推送各订阅站点！", Url.AdminAction("Details", new { id }));
        }


        /// <summary>
        /// 取消审核
        /// </summary>
        /// <returns>取消审核结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CancelAuditInDetail(int id)
        {
            // Same steps as CancelAudit, but it also passes the Details URL.
            var sharedData = SharedDataLogic.GetEntity(c => c.Id == id);
            sharedData.AuditStatus = AuditStatus.Unaudited;
            SharedDataLogic.Modify(sharedData);
            var model = Logic.GetEntity(sharedData.DataId);
            model.AutoSync = false;
            Logic.Modify(model);
            return SuccessMessage("取消审核成功！", Url.AdminAction("Details", new { id }));
        }


        #endregion

    }
}
