/*
 * Automatically pushes a newly saved content item into the shared categories that its node
 * auto-shares into. It collects those categories, drops any that already hold a node-less copy of
 * this content, and keeps only those the current site may submit to. For each one it adds a
 * node-less copy with a SharedData record. If that share is auto-audited, it then adds a copy to
 * every other node subscribed to the category. The same model instance is reused for every Add, so
 * its fields are rewritten before each call.
 */
using System.Linq;
using DradeZo.Foundation.Mvc;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Security;
using System;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 信息中心控制器基类
    /// </summary>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>

    {
        /// <summary>
        /// 自动推送
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool AutomaticPushBatchShare(TModel model)
        {
            // Becomes true once any target category is found, and is returned to report whether a
            // push happened.
            var isPushType = false;

            // Captured before the loop because NodeId and Status on model are overwritten on every
            // pass.
            var currentNodeId = model.NodeId;
            var contentId = model.ContentId;
            var contentStatus = model.Status;

            var currentSiteId = SiteContext.Current.SiteId;


            //构建共享关系
            var excludeContentIds = Logic.GetMany(c => c.SourceId == model.ContentId && c.NodeId == null).Select(c => c.ContentId).ToList();
            // Node-less copies whose SourceId is this content are earlier share copies, so their
            // categories are excluded to avoid sharing the same content twice into one category.
            var excludeCategoryIds =
                sharedDataLogic.GetMany(s => excludeContentIds.Contains(s.DataId)).Select(c => c.CategoryId).ToList();

            var categoryIds =
                categoryLogic.GetMany(c => c.ModuleName == "ContentManage" && !excludeCategoryIds.Contains(c.CategoryId))
                    .Select(e => e.CategoryId).ToList();

            // Keeps only categories that this node is linked to with AutoShare on.
            var categoryRelationIds =
                categoryRelationLogic.GetMany(
                    c =>
                        c.NodeId == model.NodeId && c.AutoShare &&
                        categoryIds.Contains(c.CategoryId))
                .Select(x => x.CategoryId).ToList();


            // Narrowed to categories where the current site has AllowSubmit set.
            var plan_Categorys = categorySiteLogic.GetMany(
                c => categoryRelationIds.Contains(c.CategoryId)
                     && c.SiteId == currentSiteId
                     && c.AllowSubmit).ToList();

            foreach (var plan_Category in plan_Categorys)
            {
                isPushType = true;
                #region 新增留用信息

                // These resets undo values left by the subscriber loop of the previous category,
                // such as BelongSiteId and Status.
                model.NodeId = null;
                model.SourceId = contentId;
                model.SourceSiteId = currentSiteId;
                model.BelongSiteId = null;
                model.CreateTime = DateTime.Now;
                model.AutoSync = true;
                model.ContentViewPath = null;
                model.Status = contentStatus;

                Logic.Add(model);

                #endregion

                #region 新增共享信息


                // DataId reads model.ContentId after Add, so the share points at the copy just
                // added.
                var currentSharedData = new SharedData()
                {
                    CategoryId = plan_Category.CategoryId,
                    DataId = model.ContentId,
                    SiteId = currentSiteId,
                    AuditStatus =
                        plan_Category.AutoAudit ? AuditStatus.Audited : AuditStatus.Unaudited,
                    SyncTime = DateTime.Now,
                    SubmittingPerson = SiteContext.Current.Admin.AdministratorName
                };
                sharedDataLogic.Add(currentSharedData);

                #endregion

                #region 新增加栏目内容

                // Unaudited shares stop here and are not delivered to subscribers.
                if (currentSharedData.AuditStatus == AuditStatus.Audited)
                {
                    // The source node is excluded so it does not receive its own content back.
                    var nextCategoryRelations = categoryRelationLogic.GetMany(c => c.CategoryId == currentSharedData.CategoryId && c.Subscription && c.NodeId != currentNodeId).ToList();


                    // Captured once so that every subscriber copy's SourceId names the share copy,
                    // whatever later Add calls do to model.ContentId.
                    var targetDataId = model.ContentId;
                    foreach (var categoryRelation in nextCategoryRelations)
                    {
                           
                        model.BelongSiteId = nodeLogic.GetEntity(categoryRelation.NodeId).SiteId;
                        model.NodeId = categoryRelation.NodeId;
                        model.SourceId = targetDataId;
                        // The subscription's AutoAudit flag decides whether the copy is approved
                        // or left as a draft.
                        model.Status = categoryRelation.AutoAudit ? Status.Approve : Status.Draft;
                        model.ContentViewPath = null;

                        Logic.Add(model);

                        // Only approved copies are queued for a full-text index update.
                        if (model.IsApprove())
                        {
                            indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
                        }
                    }
                }

                #endregion
            }
            // This is false when no category matched and nothing was added.
            return isPushType;
        }

    }
}
