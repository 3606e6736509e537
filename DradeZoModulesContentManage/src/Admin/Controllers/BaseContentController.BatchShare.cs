/*
 * Shares selected content items to data center categories and then onward to external sites and
 * subscribing nodes. The selected ids are first narrowed to those under an active node. The target
 * categories are those of this module that the current site may submit to and that the node is
 * also linked to. For each category and id pair not already shared, it adds a copy of the content
 * and a SharedData record. When the category audits automatically, it also pushes the copy to
 * linked external sites and adds copies under subscribed nodes of other sites.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using AuditStatus = DradeZo.Modules.DataCenter.Models.AuditStatus;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, Data.ContentManageDbContext>
    {
        [NodePermissionSetPermission("Ids", Purview = "Manage")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult BatchShare(Node node, [SiteConstraintDataPurview] ICollection<int> ids)
        {
            // Keeps only ids whose content's node has NodeStatus 1. Ids dropped by the
            // SiteConstraintDataPurview binding never reach this query.
            ids = Logic.GetMany(c => (int)c.Node.NodeStatus == 1 && ids.Contains(c.ContentId)).Select(m => m.ContentId).ToList();
            if (!ids.Any())
            {
                return ErrorMessage("节点未开启，无权执行此操作");
            }

            var isError = false;
            var messages = new List<int>();
            //当前站点Id
            var currentSiteId = SiteContext.Current.SiteId;
            // Sorting makes the first id the smallest; that entity is loaded only to get the
            // display name used in the success messages.
            ids = ids.OrderBy(x => x).ToList();
            var model = Logic.GetEntity(ids.First());
            var modelDisplayName = GetModelDisplayName(model);

            var categoryIds = categoryLogic.GetMany(c => c.ModuleName == ModuleName).Select(e => e.CategoryId).ToList();
            // Keeps categories where the current site may submit and that are not external sites.
            var categorySites = categorySiteLogic.GetMany(c => categoryIds.Contains(c.CategoryId) && c.SiteId == currentSiteId && c.AllowSubmit && !c.IsExternalSite).ToList();

            var nodeIds = node.Categories.Select(c => c.CategoryId);
            var categoryIds2 = categorySites.Select(x => x.CategoryId).ToList();
            // Restricts sharing to categories the node is also linked to, e.g. node categories
            // {3,5,8} and allowed {5,8,9} give {5,8}.
            var shardCategoryIds = nodeIds.Intersect(categoryIds2).ToList();
            categorySites = categorySites.Where(c => shardCategoryIds.Contains(c.CategoryId)).ToList();

            foreach (var category in categorySites)
            {
                foreach (var id in ids)
                {
                    //判断是否已推送该栏目或节点
                    var shareContentIds = Logic.GetMany(c => c.SourceId == id).Select(c => c.ContentId).ToList();
                    // An id is skipped for this category when any copy made from it (SourceId ==
                    // id) already has a SharedData row there, so repeated calls add no duplicates.
                    if (sharedDataLogic.GetMany(c => c.CategoryId == category.CategoryId && shareContentIds.Contains(c.DataId)).Any())
                    {
                        continue;
                    }
                    // Set once any pair is actually shared; if it stays false, the batch ends with
                    // the 'already exists' warning.
                    isError = true;

                    // Reloaded on every pass because the previous pass changed the fields of the
                    // same model object.
                    model = Logic.GetEntity(id);
                    if (!model.IsApprove())
                    {
                        // Returning here ends the whole batch, so pairs handled earlier stay
                        // added.
                        return WarningMessage("未审核通过的文章不能共享到数据中心。");
                    }

                    // These assignments turn the loaded entity into a data center copy: it has no
                    // node and no owning site, and it points back to the original id and site.
                    model.NodeId = null;
                    model.SourceId = id;
                    model.SourceSiteId = currentSiteId;
                    model.BelongSiteId = null;
                    model.CreateTime = DateTime.Now;
                    model.AutoSync = true;
                    //清空冗余字段
                    model.ContentViewPath = null;
                    model.ContentRouteUrl = null;
                    model.Hits = 0;
                    model.Priority = 0;
                    model.AuditProcessStepStatus = 0;
                    model.IsNotApprove = false;
                    model.DepartmentId = null;
                    model.GlobalDepartment = null;
                    model.SubmittingPerson = SiteContext.Current.Admin.AdministratorName;
                    // The SharedData row is built after Add so that its DataId takes the copy's
                    // ContentId.
                    Logic.Add(model);
                    var sharedData = new SharedData
                    {
                        CategoryId = category.CategoryId,
                        DataId = model.ContentId,
                        SiteId = currentSiteId,
                        AuditStatus = category.AutoAudit ? AuditStatus.Audited : AuditStatus.Unaudited,
                        SyncTime = DateTime.Now,
                        SubmittingPerson = SiteContext.Current.Admin.AdministratorName
                    };
                    // The category's AutoAudit setting decides the audit status, and only an
                    // Audited status triggers the external push and the subscription copies below.
                    sharedDataLogic.Add(sharedData);

                    //共享到外部站群
                    if (sharedData.AuditStatus == AuditStatus.Audited)
                    {
                        var relations = externalCategoryRelationLogic.GetMany(c => c.CategoryId == category.CategoryId);
                        foreach (var item in relations)
                        {
                            try
                            {
                                // Blocks the request until the push finishes. A failure surfaces
                                // through Wait and is caught below, so one unreachable interface
                                // does not stop the others or the remaining ids.
                                Task.Run(async () =>
                                {
                                    await Logic.PushDataToTargetSite(model, item);
                                }).Wait();
                            }
                            catch (Exception s)
                            {
                                logger.AddFileLogByAsync("共享到外部站群出现异常：" + s);
                                // Records the failing interface id, or 0 when it has none, so the
                                // success message can list the external sites that were not
                                // reached.
                                messages.Add(item.SiteInterfaceId.GetValueOrDefault());
                            }
                        }
                    }
                    
                    //共享到订阅该分类的其他站点节点，并自动生成新的Url
                    if (sharedData.AuditStatus == AuditStatus.Audited)
                    {
                        var siteNodeIds = contentNodeLogic.GetMany(c => c.SiteId == currentSiteId).Select(c => c.NodeId).ToList();
                        // Only subscriptions from nodes outside the current site are used, so the
                        // sharing site gets no copy back.
                        var subscribedRelations = categoryRelationLogic.GetMany(c => c.CategoryId == category.CategoryId && c.Subscription && !siteNodeIds.Contains(c.NodeId));
                        // Captured before the loop because model is reused and added again for
                        // each relation, so every subscribed copy points to the data center copy.
                        var sourceId = model.ContentId;
                        foreach (var relation in subscribedRelations)
                        {
                            model.ExternalSiteId = null;
                            model.NodeId = relation.NodeId;
                            model.SourceId = sourceId;
                            // The owning site is the site of the subscribing node.
                            model.BelongSiteId = contentNodeLogic.GetEntity(relation.NodeId).SiteId;
                            // Each subscribing relation's own AutoAudit decides whether its copy
                            // starts approved or pending audit.
                            model.Status = relation.AutoAudit ? DradeZo.Modules.ContentManage.Models.Status.Approve : DradeZo.Modules.ContentManage.Models.Status.PendingAudit;
                            Logic.Add(model);

                            //清除目标新闻节点缓存
                            baseContentLogicHelper.DeleteContentCache(model);

                            //ContentManage模块删除文章Url缓存
                            Logic.UpdateContentRouteUrl(model);
                        }
                    }
                }
            }

            if (!isError)
            {
                return WarningMessage("数据中心分类中已存在此数据！");
            }

            // Sharing still counts as a success when only external pushes failed; the failed
            // interface ids are joined into the message.
            if (messages.Count > 0)
            {
                return SuccessMessage("共享" + modelDisplayName + "到数据中心成功！站群Id为：" + string.Join(",", messages) + "的外部站群因无法访问或者被禁止访问，导致数据无法共享到外部站群。");
            }
            return SuccessMessage("共享" + modelDisplayName + "到数据中心成功！");
        }

    }
}
