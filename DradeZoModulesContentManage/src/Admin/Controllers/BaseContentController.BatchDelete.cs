/*
 * Handles batch deletion of content items for the admin content controllers. BatchDelete reads a
 * status from the request, narrows the ids to items the current admin may delete, runs the
 * permission checks that status calls for, clears caches and static labels for actual contents,
 * and then hands off to CommonBatchDelete. CommonBatchDelete is also reached through
 * BatchDeleteNoAuthorize, which skips all of those checks. It clears caches, static labels and
 * node view caches, then either marks actual items Deleted and removes their virtual copies, or
 * removes every id, depending on the status. Actual contents have a null or zero ActualContentId,
 * and virtual ones have a value above zero.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using static DradeZo.Foundation.Compatible.HttpRequestBaseExtension;
using Microsoft.EntityFrameworkCore;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using MediatR;
using DradeZo.Foundation.MediatR;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Administration.Business;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new() where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region 批量删除内容

        /// <summary>
        ///     批量删除
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // The status names the list the request came from. It picks the permission checks
            // below and decides whether CommonBatchDelete marks items Deleted or removes them.
            int status = Convert.ToInt32(Request.Get("status"));

            //管理我的稿件，只能删除待审核的状态的内容
            if (!SiteContext.Current.Admin.IsSuperAdmin && siteProvider.SiteAuthorize() != 0)
            {
                // For an admin who is not super admin and for whom SiteAuthorize is non-zero, a
                // request from the my-work list keeps only ids still in PendingAudit. For example,
                // ids {4,5} where 5 is already approved become {4}.
                if (Convert.ToBoolean(Request.Get("manageMywork")))
                {
                    ids =
                        Logic.GetMany(pi => ids.Contains(pi.ContentId) && pi.Status == Status.PendingAudit)
                            .Select(c => c.ContentId)
                            .ToList();
                    // If no pending item remains, the request is refused instead of going on with
                    // an empty list.
                    if (!ids.Any())
                    {
                        return ErrorMessage("您无权限执行此操作！我添加的内容功能中只能删除待审核状态的内容。", "", "", false);
                    }
                }
            }
            // Loaded before the filter loop, so list still holds items whose ids get removed
            // below; later steps re-check ids against it.
            var list = Logic.GetMany(pi => ids.Contains(pi.ContentId)).ToList();

            foreach (var item in list)
            {
                // Items with a source node directory that arrived by Push or Submit, and items
                // outside the admin's content range, are dropped from ids. For example, ids
                // {1,2,3} with 2 pushed leave {1,3}.
                if ((!item.SourceNodeDirectory.IsNullOrEmpty() //是推送的
                    && (item.SourceType == SourceType.Push || item.SourceType == SourceType.Submit))
                    || !Logic.IsPermissionContentRange(item))
                {
                    ids.Remove(item.ContentId);
                }
            }

            // Only set for Filing. It records whether any remaining item was entered by someone
            // other than the current admin, and the loop stops at the first such item.
            bool isNotApproveData = false;
            if (status == (int)Status.Filing)
            {
                foreach (int id in ids)
                {
                    var entity = Logic.GetEntity(id);
                    if (entity.Inputter != SiteContext.Current.Admin.AdministratorName)
                    {
                        isNotApproveData = true;
                        break;
                    }
                }
            }

            // NotApprove skips these checks. Every other status except Filing and Deleted needs
            // Delete permission on the nodes of all remaining ids.
            if (status != (int)Status.NotApprove)
            {
                if (status != (int)Status.Filing && status != (int)Status.Deleted)
                {
                    if (!nodeInformationPermissionHelper.AuthorizeByContentIds<TModel>(ids, "Delete"))
                    {
                        return ErrorMessage(NodePermissionErrorMessage);
                    }
                }
                else
                {
                    // Deleting other people's Filing items needs the NotApproveList right. For
                    // Deleted the flag is still false here, so only the DeletedList check below
                    // applies.
                    if (isNotApproveData)//批量删除其他人添加的稿件 则验证能否删除其他人添加的待审内容
                    {
                        if (!purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList"))
                        {
                            return ErrorMessage(NodePermissionErrorMessage);
                        }
                    }
                }
            }

            // Clearing items from the recycle bin also needs the DeletedList right.
            if (status == (int)Status.Deleted)
            {
                if (!purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "DeletedList"))
                {
                    return ErrorMessage(NodePermissionErrorMessage);
                }
            }

            // An empty list can result from the filtering above, but the warning shown only
            // mentions pushed or submitted items.
            if (ids.Count == 0)
            {
                return WarningMessage("推送/报送过来的稿件，不允许删除，只能退稿。");
            }


            #region 清空静态标签

            //获取实际内容，调用清空静态标签
            List<int> actualIds =
                list.Where(x => ids.Contains(x.ContentId) && (x.ActualContentId == null || x.ActualContentId == 0)) //ActualContentId为空或0，即为实际内容，否则为虚拟内容
                    .Select(x => x.ContentId)
                    .ToList(); //actualIds参数为实际内容有效ID集合

            // Only actual contents still in ids get their cache and static labels cleared here.
            // Virtual copies are found and handled in CommonBatchDelete.
            if (actualIds?.Count > 0)
            {
                //清除实际内容的缓存
                baseContentLogicHelper.DeleteContentCache<TModel>(actualIds);
                //清空静态标签
                staticHtmlContentHelper.BatchDelete<TModel>(SiteContext.Current.SiteId,
                    SiteContext.Current.Admin.AdministratorName, actualIds, "批量删除{MoldName}", true);
            }
            #endregion

            // The filtered ids and the same status go to the shared deletion.
            return CommonBatchDelete(ids, status);
        }

        #endregion

        /// <summary>
        ///     批量删除，无权限校验
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [NonAction]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchDeleteNoAuthorize(ICollection<int> ids)
        {
            // NonAction keeps this from being routed as a request. Callers use it to run the
            // shared deletion without any of BatchDelete's filtering or permission checks.
            int status = Convert.ToInt32(Request.Get("status"));

            return CommonBatchDelete(ids, status);
        }

        /// <summary>
        ///     公用批量删除方法
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="status">待删除稿件需要参数</param>
        /// <returns></returns>
        [NonAction]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CommonBatchDelete(ICollection<int> ids, int status)
        {
            // The node and content mold come from the first id's item only. They are then used for
            // audit records, special-section entries and the node's pending-audit count for all
            // ids.
            TModel entity = Logic.GetEntity(ids.FirstOrDefault());
            Node node = contentNodeLogic.GetEntity((int)entity.NodeId);

            ContentMold contentMold = node.MoldId == null ? null : ContentMoldLogic.GetEntity((int)node.MoldId);
            #region 删除缓存
            List<TModel> list = Logic.GetMany(pi => ids.Contains(pi.ContentId)).ToList();
            foreach (TModel deletedEntity in list)
            {
                baseContentLogicHelper.DeleteContentCache(deletedEntity);
            }
            #endregion
            #region 删除静态化文件、标签

            // Actual contents are the selected items with ActualContentId null or 0. Only they get
            // static labels, index instructions and the soft delete below.
            List<TModel> realContentIds =
                list.Where(c => c.ActualContentId == null || c.ActualContentId == 0).ToList();

            List<int> contentIds =
                realContentIds
                    .Select(c => c.ContentId).ToList();

            //静态标签
            staticHtmlContentHelper.BatchDelete<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, contentIds, "批量删除{MoldName}", true);
            #endregion

            // Starts with virtual items selected directly, then adds virtual copies of the actual
            // items without duplicates. For example, selecting actual 5 and virtual 7, with
            // GetVirtualContentIdByIds([5]) returning {7,9}, yields {7,9}.
            List<int> virtualIds = list.Where(c => c.ActualContentId > 0).Select(c => c.ContentId).ToList(); //virtualIds为当前删除的虚拟内容集合
            if (contentIds.Count > 0)
            {
                List<int> virtualContentIds = Logic.GetVirtualContentIdByIds(contentIds);
                //根据ids获取virtualIds集合
                foreach (int virtualContentId in virtualContentIds)
                {
                    if (!virtualIds.Contains(virtualContentId)) //排除已有的virtualId
                    {
                        virtualIds.Add(virtualContentId); //添加virtualId至集合
                    }
                }
            }

            #region 更新目录缓存
            // Each distinct node of the selected items has its view cache cleared, with
            // GetAffectedNodes passed in for the cache manager to use.
            IEnumerable<int> nodeIds = list.Select(x => (int)x.NodeId).Distinct();

            contentManageViewCacheManager.ClearViewCachesByNodeIds(nodeIds, contentNodeLogic.GetAffectedNodes);
            #endregion

            #region 从回收站物理删除（DeletedList.cshtml）

            // For statuses other than Deleted, NotApprove, Approve and Filing, actual items are
            // marked Deleted instead of removed, and their virtual copies are removed. deleteAbles
            // is a subset of realContentIds, so the three checks at the end of this branch cover
            // every case and it always returns. The removal further down therefore runs only for
            // those four statuses.
            if (status != (int)Status.Deleted && status != (int)Status.NotApprove &&
                status != (int)Status.Approve &&
                status != (int)Status.Filing)
            {
                var deleteAbles = new List<int>();
                bool isArticle = false;
                // Article handling is decided by the runtime base type name of the first actual
                // item.
                if (realContentIds.Any())
                    isArticle = (realContentIds.FirstOrDefault())?.GetType().BaseType?.Name == "Article";
                foreach (TModel item in realContentIds)
                {
                    //需要判断干流程的稿件，不能彻底删除
                    if (Deleteable(item.ContentId))
                    {
                        // Status is changed before SetAutoSync runs, so the auto-sync value is
                        // computed from the Deleted state before Modify saves it.
                        deleteAbles.Add(item.ContentId);
                        item.Status = Status.Deleted;
                        item.UpdateTime = DateTime.Now;
                        item.AutoSync = Logic.SetAutoSync(item);
                        Logic.Modify(item);
                        if (isArticle)
                        {
                            //清除历史记录
                            collectionHistoryProvider.Delete("Article", item.ContentId);
                            articleLogic.UpdateNodeAnyPendingAuditCommentByDelete(item.ContentId);
                        }
                    }
                }

                // Index delete instructions go out for all actual ids, including those Deleteable
                // rejected.
                indexInstructionProvider.BatchAddDeleteInstruction(Logic.GetIndexContentProviderName(), contentIds);

                if (virtualIds.Count > 0)
                {
                    if (contentMold != null)
                    {
                        // Audit records and special-section entries are removed only for the
                        // node's mold type, and are skipped when the node has no mold.
                        Logic.DeleteAuditRecord(virtualIds, contentMold.MoldType);//删除内容审核记录
                        specialSectionContentLogic.BatchDelete(c => virtualIds.Contains(c.ContentId) && c.SpecialSection.ContentMold.MoldType == contentMold.MoldType);// 删除专题下内容
                    }
                    if (isArticle)
                    {
                        foreach (int virtualId in virtualIds)
                        {
                            articleLogic.UpdateNodeAnyPendingAuditCommentByDelete(virtualId);
                        }
                    }
                    // Virtual items are removed for good, then the pending-audit count of the
                    // first item's node is refreshed.
                    Logic.BatchDelete(virtualIds); //根据virtualId批量删除
                    Logic.DeleteNodeUpdateAnyPendingAudit(node.NodeId); //删除内容后更新目录信息的审核数量
                }

                // All deletable gives success, none gives an error, and some gives success with a
                // partial warning. With no actual items, 0 equals 0 and success is returned.
                if (realContentIds.Count == deleteAbles.Count)
                {
                    return BatchDeleteSuccessMessage();
                }

                if (deleteAbles.Count == 0)
                {
                    return ErrorMessage($"批量删除{GetModelDisplayName(typeof(TModel))}失败！数据因权限不足无法删除。");
                }

                if (realContentIds.Count > deleteAbles.Count)
                {
                    return SuccessMessage($"批量删除{GetModelDisplayName(typeof(TModel))}成功！但存在部分数据因权限不足无法删除。");
                }
            }
            #endregion

            #region 批量删除
            if (contentMold != null)
            {
                // Reached only for Deleted, NotApprove, Approve or Filing, where every id is
                // removed outright.
                Logic.DeleteAuditRecord((List<int>)ids, contentMold.MoldType); //删除内容审核记录
                specialSectionContentLogic.BatchDelete(c => ids.Contains(c.ContentId) && c.SpecialSection.ContentMold.MoldType == contentMold.MoldType);

                #region 发事件
                var moldType = contentMold.MoldType.ToString();
                foreach (int contentId in ids)
                {
                    // Each notification is published and waited on synchronously before the next
                    // id is handled.
                    mediator.Publish(new ContentRelationsNotification(contentId, moldType)).ConfigureAwait(true).GetAwaiter().GetResult();
                }
                #endregion
            }

            #region 更新目录信息待审核数量
            // Whether an item is an Article is judged by the first item's base type, and the
            // pending-audit update is then applied to every id.
            if (entity.GetType().BaseType?.Name == "Article")
            {
                foreach (int id in ids)
                {
                    articleLogic.UpdateNodeAnyPendingAuditCommentByDelete(id);
                }
            }
            #endregion

            // Items are removed before the node's pending-audit count is refreshed, so the count
            // reflects the deletion.
            Logic.BatchDelete(ids);
            Logic.DeleteNodeUpdateAnyPendingAudit(node.NodeId);
            #endregion

            return BatchDeleteSuccessMessage();
        }
    }
}
