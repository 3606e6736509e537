/*
 * Handles three kinds of removal of information-center content: rejection (NotApprove), single
 * deletion (Delete) and batch deletion (BatchDelete through CommonBatchDelete). Content whose
 * ActualContentId is null or 0 is soft-deleted: its status changes and it is saved with
 * Logic.Modify. Copies with a positive ActualContentId, and rows already marked deleted, are
 * removed outright along with their audit and special-section records. Each path clears
 * per-content caches, node view caches, static HTML pages and full-text index entries.
 * DeleteAndBackToManage reuses Delete, and BatchDelete filters the ids before handing them to
 * CommonBatchDelete.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.AspNetCore.Mvc;
    using Modules.ContentManage.Business;
    using Modules.ContentManage.Admin.BusinessLogic;
    using Modules.ContentManage.Models;
    using DradeZo.Foundation.Data;
    using DradeZo.Foundation.Mvc;
    using DradeZo.Foundation.Web;
    using Foundation.Provider;
    using DradeZo.Infrastructure.FulltextSearch.IndexManage;
    using DradeZo.Modules.ContentManage.Data;


    /// <summary>
    /// 信息中心内容控制器基类
    /// </summary>
    /// <typeparam name="TModel">模型类型。</typeparam>
    /// <typeparam name="TViewModel">视图模型类型。</typeparam>
    /// <typeparam name="TLogic">逻辑模型类型。</typeparam>
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> : AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 未通过
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("TController", "ManageContent")]
        public ActionResult NotApprove(int id, bool redirectToManage = false)
        {
            var entity = Logic.GetEntity(id);
            // The status is read before it is changed, so SendVirtualContent below is given the
            // state the content had before rejection.
            Status oldStatus = Logic.GetOldStatusByCurrentAdmin(entity);
            // Rejecting content that is already rejected changes nothing, but the same success
            // message is still returned.
            if (entity.Status != Status.NotApprove)
            {
                entity.Status = Status.NotApprove;
                entity.AutoSync = Logic.SetAutoSync(entity);
                Logic.Modify(entity);
                entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);
                this.baseContentLogicHelper.SendVirtualContent(entity, oldStatus);

                //更新全文搜索
                this.indexInstructionProvider.AddDeleteInstruction(this.Logic.GetIndexContentProviderName(), id);

                //清除试图缓存
                this.contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, nodeLogic.GetAffectedNodes);

            }
            // With redirectToManage the message carries the admin Manage URL; otherwise it carries
            // an empty URL.
            return SuccessMessage("已将审核状态设置成退稿！", redirectToManage ? Url.AdminAction("Manage", true) : string.Empty);
        }
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("TController", "ManageContent")]
        public override ActionResult Delete(int id)
        {
            var entity = Logic.GetEntity(id);
            // The content cache is cleared on both branches, before the status is checked.
            this.baseContentLogicHelper.DeleteContentCache(entity);
            // First branch: a live, non-copy item is soft-deleted and the method returns early.
            // Items already marked Deleted, and copies with a positive ActualContentId, fall
            // through to the permanent removal below.
            if (entity.Status != Status.Deleted && (entity.ActualContentId == null || entity.ActualContentId == 0))
            {
                entity.Status = Status.Deleted;
                entity.AutoSync = Logic.SetAutoSync(entity);
                Logic.Modify(entity);

                Logic.UpdateContentRouteUrl(entity);

                //删除收藏
                var detailMold = entity.GetType().BaseType?.Name;
                // Favourites are removed only when the runtime type's direct base class is named
                // "Article".
                if (detailMold == "Article")
                {
                    this.collectionHistoryProvider.Delete("Article", id);
                }

                //发送报送或被推送得稿件
                baseContentLogicHelper.SendVirtualContent(entity, Status.Audit);

                // The true argument is used on this soft-delete branch, while the permanent path
                // below passes false.
                staticHtmlContentHelper.Delete(entity, "删除{MoldName}", true, entity.BelongSiteId);

                //更新全文搜索
                this.indexInstructionProvider.AddDeleteInstruction(this.Logic.GetIndexContentProviderName(), id);

                //清除试图缓存
                this.contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, nodeLogic.GetAffectedNodes);

                return DeleteSuccessMessage();
            }

            // Permanent removal: the node's mold is looked up, and its audit records are removed
            // before the row itself is deleted.
            Node node = nodeLogic.GetEntity(entity.NodeId.Value);
            ContentMold contentMold = contentMoldLogic.GetEntity(n => n.MoldId == node.MoldId);
            if (contentMold != null)
            {
                Logic.DeleteAuditRecord(entity.ContentId, contentMold.MoldType);
            }

            // The mold is loaded again by id so that special-section links with this content id
            // and the same mold type can be removed.
            var contentMoldModel = node.MoldId.HasValue ? contentMoldLogic.GetEntity(node.MoldId.Value) : null;
            if (contentMoldModel != null)
            {
                this.specialSectionContentLogic.BatchDelete(c => c.ContentId == id && c.SpecialSection.ContentMold.MoldType == contentMoldModel.MoldType);
            }

            this.contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, nodeLogic.GetAffectedNodes);

            staticHtmlContentHelper.Delete(entity, "删除{MoldName}", false, entity.BelongSiteId);

            // Only a copy gets an index removal here; a real item already marked deleted got its
            // instruction when it was soft-deleted.
            if (entity.ActualContentId != null && entity.ActualContentId != 0)
            {
                //更新全文搜索
                this.indexInstructionProvider.AddDeleteInstruction(this.Logic.GetIndexContentProviderName(), id);
            }

            // The row is deleted only after its dependent records, caches and static pages have
            // been handled.
            this.Logic.Delete(id);

            // Called with the node id after the content is removed.
            this.Logic.DeleteNodeUpdateAnyPendingAudit(entity.NodeId.Value);

            return DeleteSuccessMessage();
        }

        /// <summary>
        /// 删除后返回至管理页面。
        /// </summary>
        /// <param name="id">主键。</param>
        /// <returns>操作结果，消息。</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("TController", "ManageContent")]
        public override ActionResult DeleteAndBackToManage(int id)
        {
            // Delete's own result is discarded, so the reply is always this success message with a
            // redirect to Manage.
            Delete(id);
            return SuccessMessage("删除" + GetModelDisplayName(typeof(TModel)) + "成功！", Url.AdminAction("Manage", true));
        }

        /// <summary>
        /// 批量删除指定编号的操作记录，完成后跳转到已存在或指定的Url地址。
        /// </summary>
        /// <param name="ids">指定编号集合。</param>
        /// <returns>操作结果，消息。</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("TController", "ManageContent")]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            //判断是否推送的稿件
            var entitys = Logic.GetMany(m => ids.Contains(m.ContentId)).ToList();
            // Items that were pushed or submitted, or that came from another node directory, are
            // kept out of deletion only when IsPermissionContentRange also returns true for them.
            foreach (var item in entitys)
            {
                //是推送得稿件,而且局域了权限不允许删除
                if ((!string.IsNullOrEmpty(item.SourceNodeDirectory) || item.SourceType == SourceType.Push ||
                    item.SourceType == SourceType.Submit) && Logic.IsPermissionContentRange(item))
                {
                    // This changes the caller's ids collection in place. Ids that match no loaded
                    // entity stay in it.
                    ids.Remove(item.ContentId); //那就从删除的列表中去掉
                }
            }
            // Example: ids {3,4}, both pushed and both in the permission range, leaves 0 ids, so a
            // warning is returned and nothing is deleted.
            if (ids.Count == 0)
            {
                return WarningMessage("推送/报送过来的稿件，不允许删除，只能退稿。");
            }
            CommonBatchDelete(ids);

            return BatchDeleteSuccessMessage();

        }

        /// <summary>
        /// 批量删除指定编号的操作记录(末尾步)，完成后跳转到已存在或指定的Url地址。
        /// </summary>
        /// <param name="ids">指定编号集合。</param>
        /// <returns>操作结果，消息。</returns>
        [NonAction]
        public ActionResult CommonBatchDelete(ICollection<int> ids)
        {
            // The node and mold come from the first id alone, so the mold type used for the audit
            // and special-section cleanup below applies to the whole batch.
            var entity = Logic.GetEntity(ids.FirstOrDefault());
            var node = nodeLogic.GetEntity(entity.NodeId.Value);
            var contentMold = !node.MoldId.HasValue ? null : contentMoldLogic.GetEntity(node.MoldId.Value);

            var entities = this.Logic.GetMany(m => ids.Contains(m.ContentId)).ToList();
            foreach (var item in entities)
            {
                baseContentLogicHelper.DeleteContentCache(item);
            }

            // Real items are those with no ActualContentId. Only they are used to look up further
            // copies.
            var realEntities = entities.Where(c => c.ActualContentId == null || c.ActualContentId == 0).ToList();
            var realIds = realEntities.Select(c => c.ContentId).ToList();

            //批量删除静态页面    -- 信息中心 --
            entities.GroupBy(entity => entity.BelongSiteId).Select(modelGroup => new { SiteId = modelGroup.Key, ContentIds = modelGroup.Select(m => m.ContentId).ToList() }).ToList()
                .ForEach(s => staticHtmlContentHelper.BatchDelete<TModel>(s.SiteId.Value, SiteContext.Current.Admin.AdministratorName, s.ContentIds, "批量删除{MoldName}"));

            // Copies named directly in the batch are collected first. Copies of the real items are
            // added to them next, without duplicates.
            var virtualIds = entities.Where(c => c.ActualContentId != null && c.ActualContentId > 0).Select(c => c.ContentId).ToList();

            if (realIds.Count > 0)
            {
                // Example: ids {5,6}, where 5 is real and 6 is a copy, and the lookup for 5
                // returns 9. That gives virtualIds {6,9}, and the index then removes {5,6,9}.
                var virtualContentIds = Logic.GetVirtualContentIdByIds(realIds);
                foreach (int virtualContentId in virtualContentIds)
                {
                    if (!virtualIds.Contains(virtualContentId))
                    {
                        virtualIds.Add(virtualContentId);
                    }
                }
            }

            //更新栏目缓存
            var nodeIds = entities.Select(x => x.NodeId.Value).Distinct();
            // Caches are cleared once for each distinct node in the batch.
            contentManageViewCacheManager.ClearViewCachesByNodeIds(nodeIds, nodeLogic.GetAffectedNodes);

            //删除收藏
            bool isArticle = false;
            if (entities.Any())
            {
                // Whether favourites are removed is decided from the first entity's base type
                // only.
                isArticle = entities.FirstOrDefault().GetType().BaseType?.Name == "Article";
            }

            // Every loaded entity is soft-deleted, copies included. Copies added through the
            // lookup are not loaded, so they only get the permanent removal below.
            foreach (var item in entities)
            {
                item.Status = Status.Deleted;
                item.UpdateTime = DateTime.Now;
                item.AutoSync = Logic.SetAutoSync(item);
                Logic.Modify(item);
                if (isArticle)
                {
                    this.collectionHistoryProvider.Delete("Article", item.ContentId);
                }
            }

            // Copies lose their audit and special-section records, and only if the node has a
            // mold, and are then removed permanently. After that, the union of real and copy ids,
            // with duplicates dropped, is queued for removal from the full-text index.
            if (virtualIds.Count > 0)
            {
                if (contentMold != null)
                {
                    Logic.DeleteAuditRecord(virtualIds, contentMold.MoldType);

                    this.specialSectionContentLogic.BatchDelete(c => virtualIds.Contains(c.ContentId) && c.SpecialSection.ContentMold.MoldType == contentMold.MoldType);
                }

                this.Logic.BatchDelete(virtualIds);
            }

            //更新全文搜索
            this.indexInstructionProvider.BatchAddDeleteInstruction(this.Logic.GetIndexContentProviderName(), realIds.Union(virtualIds).ToList());

            return BatchDeleteSuccessMessage();
        }
    }
}
