/*
 * Automatically shares a content item into the categories its node is set to auto-share into, then
 * passes approved shares on to external sites and to subscribing nodes on other sites. The chosen
 * categories are those the node relates to with AutoShare, that allow submission on the resolved
 * site and are not external, minus any category the item already reached. Each category gets a
 * node-less copy and a SharedData record. When that record is approved, an AutoShareCommand goes
 * out for each linked external category, and one more copy is added for each subscribing node on
 * another site. The same model instance is changed and passed to Add for every copy.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.ContentManage.Common;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DataCenter.Mvc.Models;
using MediatR;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Web.Caching;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic
        where T : class, IContent, new()
    {
        #region 自动推送内容
        /// <summary>
        /// Returns true when at least one target category is found. With no siteId, the current
        /// site is used.
        /// </summary>
        public bool AutomaticPushBatchShare(T model, int? siteId = null)
        {
            var result = false;

            // The node and id are captured before the loop because the loop overwrites NodeId and
            // SourceId on the model.
            var currentNodeId = model.NodeId;
            var _currectContentId = model.ContentId;
            int? currentSiteId = siteId ?? SiteContext.Current.SiteId;

            // Earlier shared copies have SourceId set to this content and a null NodeId. The
            // categories they were shared into are removed, so calling this again does not share
            // into the same category twice.
            var excludeContentIds = GetMany(c => c.SourceId == model.ContentId && c.NodeId == null).Select(s => s.ContentId).ToList();
            var excludeCategoryIds = sharedDataLogic.GetMany(s => excludeContentIds.Contains(s.DataId)).Select(c => c.CategoryId).ToList();
            var categoryIds = categoryLogic.GetMany(c => c.ModuleName == ModuleName && !excludeCategoryIds.Contains(c.CategoryId)).Select(e => e.CategoryId).ToList();
            var categoryRelationIds = categoryRelationLogic.GetMany(c => c.NodeId == model.NodeId && c.AutoShare && categoryIds.Contains(c.CategoryId)).Select(x => x.CategoryId).ToList();
            var pushCategorys = categorySiteLogic.GetMany(c => categoryRelationIds.Contains(c.CategoryId) && c.SiteId == currentSiteId && c.AllowSubmit && !c.IsExternalSite).ToList();

            foreach (var pushCategory in pushCategorys)
            {
                result = true;
                // The copy is detached from any node and department, and its counters are reset,
                // so it starts fresh in the shared pool.
                model.NodeId = null;
                model.SourceId = _currectContentId;
                model.SourceSiteId = currentSiteId;
                model.BelongSiteId = null;
                model.CreateTime = DateTime.Now;
                model.AutoSync = true;
                model.ContentViewPath = null;
                model.ContentRouteUrl = null;
                model.Hits = 0;
                model.Priority = 0;
                model.AuditProcessStepStatus = 0;
                model.IsNotApprove = false;
                model.SubmittingPerson = SiteContext.Current.Admin.AdministratorName;
                model.DepartmentId = null;
                model.GlobalDepartment = null;
                // The share record reads model.ContentId right after this Add.
                Add(model);
                // AutoAudit on the category decides whether the share starts approved or pending.
                var sharedData = new SharedData
                {
                    CategoryId = pushCategory.CategoryId,
                    DataId = model.ContentId,
                    SiteId = currentSiteId.Value,
                    AuditStatus = pushCategory.AutoAudit ? AuditStatus.Approve : AuditStatus.Pending,
                    SyncTime = DateTime.Now,
                    SubmittingPerson = SiteContext.Current.Admin.AdministratorName
                };
                sharedDataLogic.Add(sharedData);

                //获取对外发布分类下级
                var jointCategory = externalCategoryRelationLogic.GetMany(c => c.CategoryId == pushCategory.CategoryId);
                // Only approved shares are pushed on to external sites.
                if (sharedData.AuditStatus == AuditStatus.Approve)
                {
                    foreach (var item in jointCategory)
                    {
                        // Each command runs on the thread pool and is waited on before the next
                        // one, so the sends happen one at a time. A failure reported through
                        // AsyncExchange is only logged and does not stop the loop.
                        var task = Task.Run(async () =>
                        {
                            var mgs = new AutoShareCommand
                            {
                                Category = pushCategory.CategoryId,
                                IsDelete = false,
                                ModuleName = ModuleName,
                                ModelId = model.ContentId,
                                SharedDatum = sharedData.SharedDataId,
                                SiteId = sharedData.SiteId,
                                ExternalSiteId = item.ExternalSiteId.Value
                            };
                            await _mediator.Send(mgs);
                            var exchange = _mediator.AsyncExchange;
                            if (!exchange.IsSuccess(out var message))
                            {
                                _logger.LogError(Convert.ToString(message));
                            }
                        });
                        task.Wait();
                    }
                }
                if (sharedData.AuditStatus == AuditStatus.Approve && !pushCategory.IsExternalSite)
                {
                    // Subscribers are nodes linked to this category with Subscription set,
                    // excluding the node the content came from.
                    var pushNodes = categoryRelationLogic.GetMany(c => c.CategoryId == sharedData.CategoryId && c.Subscription && c.NodeId != currentNodeId).ToList();
                    // Captured once so that every subscriber copy points back to the shared copy
                    // rather than to the copy added before it.
                    var sourceContentId = model.ContentId;
                    foreach (var pushNode in pushNodes)
                    {
                        var sourceSiteId = contentNodeLogic.GetEntity(pushNode.NodeId).SiteId;
                        // Nodes on the current site are skipped, so copies only go to other sites.
                        if (sourceSiteId == SiteContext.Current.SiteId)
                        {
                            continue;
                        }

                        model.ExternalSiteId = null;
                        model.BelongSiteId = sourceSiteId;
                        model.NodeId = pushNode.NodeId;
                        model.SourceId = sourceContentId;
                        model.Status = pushNode.AutoAudit ? Status.Approve : Status.Pending;
                        model.ContentViewPath = null;
                        Add(model);
                        UpdateContentRouteUrl(model);
                        // Only approved copies are queued for search-index update. Pending ones
                        // are left out.
                        if (model.Status == Status.Approve)
                        {
                            indexInstructionProvider.AddUpdateInstruction(GetIndexContentProviderName(), model.ContentId);
                        }
                    }
                }
            }
            return result;
        }
        #endregion

    }
}
