/*
 * Approves, unapproves or deletes shared data-center entries and keeps the linked content records
 * in step with them. Batch approval reads the entries before marking them audited, so it can tell
 * which were previously unaudited and push only those entries' content to each subscribed
 * category. Every approved entry is then also auto-pushed. Unapproval turns off AutoSync on the
 * linked content. Deletion first detaches content that was synced from the deleted record, then
 * removes the content and its shared entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

/// <summary>
/// 标准数据中心后台控制器
/// </summary>
/// <typeparam name="TModel"></typeparam>
/// <typeparam name="TViewModel"></typeparam>
/// <typeparam name="TLogic"></typeparam>
public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel,
    TViewModel, TLogic> where TModel : class, IContent, new() where TViewModel : class, IViewContent, new()
    where TLogic : BaseContentLogic<TModel>
{
    /// <summary>
    /// 公共数据批量审核通过
    /// </summary>
    /// <param name="ids">公共数据中心ID集合</param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public ActionResult BatchAudit(ICollection<int> ids)
    {
        // Loaded before the status update, so AuditStatus in this list still holds each entry's
        // previous value, which the check below depends on.
        var sharedDataList = SharedDataLogic.GetMany(c => ids.Contains(c.Id)).ToList();
        var dataIds = sharedDataList.Select(x => x.DataId).ToList();

        SharedDataLogic.BatchUpdate(c => ids.Contains(c.Id), x => new SharedData
        {
            AuditStatus = AuditStatus.Audited
        });

        var contents = Logic.GetMany(x => dataIds.Contains(x.ContentId)).ToList();
        foreach (var data in sharedDataList)
        {
            var content = contents.FirstOrDefault(x => x.ContentId == data.DataId);
            // Only entries that were unaudited before this request are distributed; entries that
            // were already audited skip this block but still reach the automatic push below.
            if (data.AuditStatus == AuditStatus.Unaudited)
            {
                //分发到订阅栏目
                var dist = ExternalCategoryRelationLogic.GetMany(c => c.CategoryId == data.CategoryId);
                //设置投稿人用户名
                content.SubmittingPerson = SiteContext.Current.Admin.AdministratorName;
                // Each push is waited on before the next one starts, so the pushes to the
                // subscribed categories run one after another.
                foreach (var item in dist)
                {
                    Task.Run(() => Logic.PushDataToTargetSite(content, item)).Wait();
                }
            }

            //自动推送
            AutomaticPushSubscription(content, data.CategoryId);
        }

        return SuccessMessage("批量审核通过成功，并自动推送各订阅站点！");
    }

    /// <summary>
    /// 批量取消审核
    /// </summary>
    /// <param name="ids">公共数据中心ID集合</param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public ActionResult BatchNotAudit(ICollection<int> ids)
    {
        SharedDataLogic.BatchUpdate(c => ids.Contains(c.Id), x => new SharedData
        {
            AuditStatus = AuditStatus.Unaudited
        });
        // Reading after the update still finds the same entries, because the filter is on Id and
        // not on status.
        var dataIds = SharedDataLogic.GetMany(c => ids.Contains(c.Id)).Select(x => x.DataId).ToList();
        Logic.BatchUpdate(c => dataIds.Contains(c.ContentId), x => new TModel
        {
            AutoSync = false
        });
        return SuccessMessage("批量取消审核成功！");
    }

    /// <summary>
    /// 删除并返回管理页
    /// </summary>
    /// <param name="id">公共数据中心数据ID</param>
    /// <returns></returns>
    [HttpPost]
    [ValidateAntiForgeryToken]
    public ActionResult DeleteAndBackToManage(int id)
    {
        var model = SharedDataLogic.GetEntity(c => c.Id == id);
        // DataId and CategoryId are captured before any delete, because the redirect to the
        // management page needs the category.
        var dataId = model.DataId;
        var categoryId = model.CategoryId;

        //如果被归档了，则同步解除归档
        var releaseSyncDataIds = Logic.GetMany(x => x.SourceId == dataId).Select(x => x.ContentId).ToList();
        if (releaseSyncDataIds.Any())
        {
            // Content that used the deleted record as its source gets SourceId reset to 0 and
            // AutoSync turned off, so it no longer follows the removed record.
            Logic.BatchUpdate(x => releaseSyncDataIds.Contains(x.ContentId), x => new TModel
            {
                SourceId = 0,
                AutoSync = false
            });
        }

        // The content is deleted first and its shared data-center entry second.
        Logic.Delete(dataId);
        SharedDataLogic.Delete(id);

        return SuccessMessage("删除成功！", Url.AdminAction("Manage", new PageParamCategoryId(categoryId)));
    }
}
