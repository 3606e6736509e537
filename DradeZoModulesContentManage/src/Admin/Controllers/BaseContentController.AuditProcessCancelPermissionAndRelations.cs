/*
 * Rolls a content item back one audit step, checks whether virtual content may be audited,
 * prepares site and category data for views, records history for timed publishing, and keeps
 * related-content relations and their counts in step in both directions.
 * AuditProcessCancelPermission reads the item, its node and that node's audit process, then
 * changes Status and AuditProcessStepStatus together, clearing the timed publish cache and
 * sometimes queuing index deletion before saving. SaveRelatedContent rebuilds an item's relations
 * from a posted JSON array, adds a mirror row for each internal entry, and recounts both sides.
 * CleanRelationCount removes both directions for one item and recounts every counterpart that
 * pointed at it.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 取消审核权限
        /// </summary>
        private bool AuditProcessCancelPermission(int id)
        {
            // The range check runs before anything is changed, so an item outside the admin's
            // range returns false untouched.
            var model = Logic.GetEntity(id);
            if (!Logic.IsPermissionContentRange(model))      //不在负责范围内的内容，一律禁止审核。
            {
                return false;
            }
            // Captured before Status is changed so SendVirtualContent can compare the old status
            // with the new one.
            var oldStatus = Logic.GetOldStatusByCurrentAdmin(model);
            model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
            var statusList = auditProcessStepLogic.GetAuditProcessStepStatus(model.NodeId.Value);
            model.TimedPublishTime = null;
            // A null step list for the node means no step can be cancelled to, so false is
            // returned.
            if (statusList == null)
            {
                return false;
            }
            //当前内容的节点
            var viewNode = contentNodeLogic.GetEntity(model.NodeId.Value);
            // currentAuditProcess is null when the node has no audit process, which skips the
            // first branch below.
            var currentAuditProcess = viewNode.AuditProcessId.HasValue ? auditProcessLogic.GetEntity(viewNode.AuditProcessId.Value) : null;

            //当前步骤为未审核驳回时，退回到等待审核步骤
            if (currentAuditProcess != null && model.AuditProcessStepStatus == 0 && !model.IsNotApprove && (model.IsApprove() || model.Status == Status.ApproveWait) && statusList.Contains(currentAuditProcess.AuditProcessLevel - 1))
            {
                // This branch covers an approved or ApproveWait item with step status 0 that is
                // not rejected, whose previous level is in the list; e.g. with a level 3 process
                // and 2 in statusList, it becomes Audit at step 2.
                model.Status = Status.Audit; //改变状态，生成对应的索引
                model.AuditProcessStepStatus = currentAuditProcess.AuditProcessLevel - 1;
                // The item is no longer published, so its old index entry is queued for deletion.
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);//增量更新删除旧索引
                timedPublishCacheLogic.DeleteCache(model);
                Logic.Modify(model);
                baseContentLogicHelper.SendVirtualContent(model, oldStatus);
                return true;
            }
            bool hasCancelPermission = false;
            // The loop stops at the first step the admin may cancel to; only whether one exists
            // matters, not which.
            foreach (var idx in statusList)
            {
                bool cancelPermission = CheckAuditProcessCancelPermission(model, idx);
                if (cancelPermission)
                {
                    hasCancelPermission = true;
                    break;
                }
            }
            //如果发现在步骤服务范围内，则允许取消到该层级
            if (hasCancelPermission)
            {
                // Reads the same node again by predicate and takes its audit process level, or 0
                // when there is none.
                var viewNode2 = contentNodeLogic.GetEntity(p => p.NodeId == model.NodeId);
                var auditProcess = viewNode2.AuditProcessId.HasValue ? auditProcessLogic.GetEntity(viewNode2.AuditProcessId.Value) : null;
                var value = auditProcess?.AuditProcessLevel ?? 0;
                // At the final level (e.g. level 3, step 3) the item goes back to Audit and its
                // index entry is queued for deletion; the step then drops to 2.
                if (model.AuditProcessStepStatus == value) //终审通过
                {
                    model.Status = Status.Audit;
                    indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id); //增量更新删除旧索引
                }
                // At step 1 the item goes back to PendingAudit and the step drops to 0; with a
                // one-level process both checks match and PendingAudit is the status kept.
                if (model.AuditProcessStepStatus == 1)//初审通过
                {
                    model.Status = Status.PendingAudit;
                }
                model.VirtualNodeIds = Logic.GetVirtualNodeId(id);
                // SendVirtualContent runs after Status changes but before AuditProcessStepStatus
                // is decremented, so it sees the new status with the old step value.
                baseContentLogicHelper.SendVirtualContent(model, oldStatus);
                model.AuditProcessStepStatus -= 1;
                timedPublishCacheLogic.DeleteCache(model);
                Logic.Modify(model);
                // Linked content is updated only after the item itself has been modified.
                Logic.UpdateLinkContentPendingAudit(model);
                return true;
            }
            else
            {
                return false;
            }
        }

        #region 访问权限判断

        /// <summary>
        /// 站点存在判断
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        private bool CheckSiteExist(TModel model)
        {
            return Logic.CheckSiteExist(model);
        }

        /// <summary>
        /// 虚拟类型内容被审核验证
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool AuditVirtualContentCheck(int id)
        {
            // ActualContentId above zero marks a virtual item copied from an actual item; any
            // other item passes the check.
            var model = Logic.GetEntityAsNoTracking(id);
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                var actualContent = Logic.GetEntity(model.ActualContentId.Value);
                var node = contentNodeLogic.GetEntity(c => c.NodeId == model.NodeId);
                // Where the node has an audit process and the admin is neither a super admin nor a
                // site admin, the item is blocked only at its last step; otherwise it is blocked
                // whenever the actual item is neither approved nor ApproveWait.
                if (node.AuditProcessId.HasValue && (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员))
                {
                    int level = node.AuditProcess.AuditProcessLevel;
                    // With level 3, step status 2 plus one equals 3, so a non-rejected item is
                    // refused unless its actual item is approved or ApproveWait.
                    if (model.AuditProcessStepStatus + 1 == level && !model.IsNotApprove && !actualContent.IsApprove() && actualContent.Status != Status.ApproveWait)
                    {
                        return false;
                    }
                }
                else
                {
                    if (!actualContent.IsApprove() && actualContent.Status != Status.ApproveWait)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        #endregion

        /// <summary>
        /// 创建站点JSON字符串
        /// </summary>
        /// <returns></returns>
        private string BuildSiteList()
        {
            // Every site goes into a dictionary keyed by SiteId; ToDictionary throws if a key
            // repeats.
            IQueryable<Site> sites = siteLogic.GetMany(c => (true));
            var dict = sites.ToDictionary(x => x.SiteId, x => x.SiteName);
            return JsonConvert.SerializeObject(dict);
        }

        /// <summary>
        /// 注入数据中心栏目列表
        /// </summary>
        /// <returns></returns>
        private void InjectDataCenterCategoryList(int moldId)
        {
            // Categories of this mold and module are kept only where the current site allows
            // submission to them and marks them as not external.
            IQueryable<Category> categories = categoryLogic.GetMany(x => x.ModuleMoldId == moldId && x.ModuleName == ModuleName);
            var enableSiteCategory = categorySiteLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId && c.AllowSubmit && c.IsExternalSite == false);
            var result =
                from category in categories
                join categorySite in enableSiteCategory
                    on category.CategoryId equals categorySite.CategoryId
                select category;
            // Any runs the joined query once; categoryList is given the query itself, which runs
            // again when the view enumerates it.
            ViewBag.hasCategoryList = result.Any();
            ViewBag.categoryList = result;
        }

        #region 定时发布有关

        /// <summary>
        /// 定时发布记录历史记录
        /// </summary>
        private void TimedPublishHistory(List<TModel> models)
        {
            // Only models with a timed publish time are recorded, and that time is cleared before
            // each history entry is created.
            List<TModel> timeList = models.FindAll(m => m.TimedPublishTime.HasValue);
            foreach (var item in timeList)
            {
                item.TimedPublishTime = null;
                HistoryLogic.Create(item);
            }
        }

        #endregion

        #region 关联内容

        /// <summary>
        /// 保存关联内容
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="contentId"></param>
        /// <param name="model"></param>
        private void SaveRelatedContent(int nodeId, int contentId, TModel model)
        {
            var contentNode = contentNodeLogic.GetEntity(nodeId);
            // The node's mold type, not its mold id, is the value stored as MoldId on relation
            // rows.
            var moldId = ContentMoldLogic.GetEntity(c => c.MoldId == contentNode.MoldId).MoldType;
            var relatedContentJson = (string)Request.Form["relatedContentJson"];

            List<RelatedContentRelation> relationResult = new();
            List<RelatedContentRelation> reverseResult = new();
            // When the form field is blank, stored relations are kept, and RelationCount is set
            // from the stored rows below.
            if (!string.IsNullOrWhiteSpace(relatedContentJson))
            {
                // The item's own forward relations are all deleted and then rebuilt from the
                // posted array.
                relatedContentRelationLogic.BatchDelete(n => n.ContentId == contentId && n.MoldId == (int)moldId);

                // Rows in which other items point at this item are deleted one by one, and each of
                // those items has its relation count recomputed.
                var existRelatedContents = relatedContentRelationLogic.GetMany(n => n.RelateMoldId.Value == (int)moldId && n.RelateContentId.Value == contentId).ToList();
                foreach (var item in existRelatedContents)
                {
                    var relate = relatedContentRelationLogic.GetEntity(n => n.ContentId == item.ContentId && n.MoldId == item.MoldId && n.RelateMoldId.Value == (int)moldId && n.RelateContentId.Value == contentId);
                    relatedContentRelationLogic.Delete(relate.RelatedContentRelationId);
                    var count = relatedContentRelationLogic.Count(n => n.MoldId == item.MoldId && n.ContentId == item.ContentId);
                    ModifyReverseListRelationCount(item, count);
                }
                // Each array element is read for relateLink, relateTitle, relateMoldId,
                // relateContentId and order.
                var jsonObj = JsonConvert.DeserializeObject<JArray>(relatedContentJson);
                int relateMoldId = 0;
                int relateContentId = 0;
                string title = null;
                string link = null;
                bool hasLink = false;

                foreach (var item in jsonObj)
                {
                    link = item["relateLink"].ToString();
                    // A link that is empty or the text "null" marks an internal relation, which
                    // uses the mold and content ids instead.
                    if (link != "null" && !string.IsNullOrEmpty(link))
                    {
                        hasLink = true;
                        title = item["relateTitle"].ToString();
                        // Keeps the text after the last 】; when there is none, LastIndexOf gives
                        // -1, plus 1 is 0, so the whole title is kept.
                        title = title.Substring(title.LastIndexOf('】') + 1);//去除表签项之后的文本

                    }
                    else
                    {
                        title = null;
                        link = null;
                        relateMoldId = Convert.ToInt32(item["relateMoldId"].ToString());
                        relateContentId = Convert.ToInt32(item["relateContentId"].ToString());
                    }
                    // Link entries store null ids, since the mold and content id variables may
                    // still hold values from an earlier element.
                    int? nullMoldId = relateMoldId;
                    int? nullContentId = relateContentId;
                    if (hasLink)
                    {
                        nullMoldId = null;
                        nullContentId = null;
                    }
                    RelatedContentRelation relatedContent = new RelatedContentRelation()
                    {
                        MoldId = (int)moldId,
                        ContentId = contentId,
                        RelateMoldId = nullMoldId,
                        RelateContentId = nullContentId,
                        Order = Convert.ToInt32(item["order"].ToString()),
                        Title = title,
                        Link = link
                    };

                    // Only internal relations get a mirror row, with the same order, that points
                    // from the related item back to this one.
                    if (!hasLink)
                    {
                        //生成逆序关系
                        RelatedContentRelation reverseContent = new RelatedContentRelation()
                        {
                            MoldId = relateMoldId,
                            ContentId = relateContentId,
                            RelateMoldId = (int)moldId,
                            RelateContentId = contentId,
                            Order = Convert.ToInt32(item["order"].ToString()),
                            Title = title,
                            Link = link
                        };
                        reverseResult.Add(reverseContent);
                    }
                    relationResult.Add(relatedContent);
                    // hasLink is reset so the next element starts as internal unless it has a
                    // link.
                    hasLink = false;
                };
                // All new rows are added and then written with one Save.
                relatedContentRelationLogic.Repository.AddRange(relationResult);
                if (reverseResult.Any())
                {
                    relatedContentRelationLogic.Repository.AddRange(reverseResult);
                }
                relatedContentRelationLogic.Save();
            }
            // With no posted JSON, the count comes from the stored rows; otherwise it is the
            // number of rows just built.
            model.RelationCount = string.IsNullOrWhiteSpace(relatedContentJson)
                ? relatedContentRelationLogic.Count(n => n.ContentId == contentId && n.MoldId == (int)moldId)
                : relationResult.Count;
            Logic.Modify(model);
            if (reverseResult.Any())   //自身有关联，那么去更新逆向关系数量
            {
                // Each mirrored item is recounted after the save, so its count includes the row
                // just added.
                foreach (var items in reverseResult)
                {
                    var count = relatedContentRelationLogic.Count(n => n.MoldId == items.MoldId && n.ContentId == items.ContentId);
                    ModifyReverseListRelationCount(items, count);
                }
            }
        }

        /// <summary>
        /// 修改逆向列表关联数量
        /// </summary>
        /// <param name="model"></param>
        /// <param name="relationCount"></param>
        private void ModifyReverseListRelationCount(RelatedContentRelation model, int relationCount)
        {
            baseContentLogicHelper.ModifyReverseListRelationCount(model, relationCount);
        }

        /// <summary>
        /// 清除被删除内容的关联
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="moldId"></param>
        private void CleanRelationCount(int contentId, int moldId)
        {
            var logic = relatedContentRelationLogic;
            logic.BatchDelete(n => n.ContentId == contentId && n.MoldId == moldId);
            // Rows pointing at the deleted item are read before they are deleted, so their owners
            // can be recounted afterwards.
            var existRelatedContents = logic.GetMany(n => n.RelateMoldId.Value == moldId && n.RelateContentId.Value == contentId).ToList();
            logic.BatchDelete(n => n.RelateMoldId.Value == moldId && n.RelateContentId.Value == contentId);
            foreach (var items in existRelatedContents)
            {
                // The count is taken after both deletes, so it no longer includes the removed
                // item.
                var count = logic.Count(n => n.MoldId == items.MoldId && n.ContentId == items.ContentId);
                ModifyReverseListRelationCount(items, count);
            }
        }

        #endregion
    }
}
