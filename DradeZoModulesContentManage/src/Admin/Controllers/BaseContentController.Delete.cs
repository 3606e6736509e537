/*
 * Deletes content items from the admin area in two ways, chosen by status. A live item (anything
 * but deleted, draft or not-approved) with no ActualContentId is soft-deleted into the recycle
 * bin: it is saved with Deleted status, and its cache, index entry and static page are cleaned up.
 * Anything else is hard-deleted along with its audit record. DeleteAndBackToManage checks
 * permissions before calling CommonDeleteAndBackToManage, which deletes and then picks the
 * redirect. DeleteAndBackToManageNoAuthorize goes straight there. SelectContent renders an empty
 * model for a picker view.
 */
using System;
using System.Linq.Expressions;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Business;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容基础控制器。
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        #region Action Methods


        /// <summary>
        /// 通用内容删除。
        /// </summary>
        /// <param name="id">当前待删除内容内容 ID。</param>
        /// <param name="status">待删除内容状态。</param>
        /// <param name="model">待删内容实体（对应错误页 ErrorPage/Edit/{model.Id}）。</param>
        /// <returns>成功提醒页面。</returns>
        [NonAction]
        public ActionResult CommonDelete(int id, Status status, TModel model)
        {
            // Throws if the item has no NodeId; the node and its mold are looked up once here and
            // reused by both branches below.
            var nodeId = model.NodeId.Value;
            var node = contentNodeLogic.GetEntity(nodeId);
            var contentMold = node.MoldId.HasValue ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
            var moldName = contentMold?.MoldName;
            // Unlike contentMold above, this lookup is by predicate and its MoldType is read
            // without a null check; the int value keys the relation-count cleanup.
            var moldType = (int)ContentMoldLogic.GetEntity(c => c.MoldId == node.MoldId).MoldType;
            var moldTableName = "";
            CleanRelationCount(model.ContentId, moldType);

            //删除内容其他客户端缓存
            baseContentLogicHelper.DeleteContentCache(model);
            // Soft-delete test: the status is not Deleted, Draft or NotApprove, and
            // ActualContentId is null or 0. Example: an item with status Audit and ActualContentId
            // 0 goes to the recycle bin, while one with ActualContentId 7 falls through to a hard
            // delete.
            if (status != Status.Deleted && status != Status.Draft && status != Status.NotApprove && (!model.ActualContentId.HasValue || model.ActualContentId == 0))
            {
                // AutoSync is computed before Status is overwritten, so SetAutoSync sees the
                // item's previous status.
                model.AutoSync = Logic.SetAutoSync(model);
                model.Status = Status.Deleted;
                model.UpdateTime = DateTime.Now;
                model.RelationCount = 0;
                Logic.Modify(model);

                // Uses the base type's name, so this matches only model classes that derive
                // directly from Article. Article itself has base type object and does not match.
                moldTableName = model.GetType().BaseType?.Name;
                if (moldTableName == nameof(DradeZo.Modules.ContentManage.Models.Article))
                {
                    //删除文章收藏
                    collectionHistoryProvider.Delete("Article", id);
                    //更新审核状态
                    Logic.Modify(model);
                    //更新栏目审核备注 是否进入待审核
                    articleLogic.UpdateNodeAnyPendingAuditCommentByDelete(model.ContentId);
                }

                //生成审核记录
                baseContentLogicHelper.SendVirtualContent(model, Status.Audit);
                //添加删除索引记录
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
                //删除内容静态页面
                staticHtmlContentHelper.Delete(model, "删除{MoldName}", true);

                //更新栏目待审核状态
                Logic.DeleteNodeUpdateAnyPendingAudit(nodeId);
                // The recycle-bin branch ends here, and the message uses the model display name
                // rather than the mold name.
                return SuccessMessage($"删除{GetModelDisplayName(model)}成功！");
            }

            // From here on the row is removed for good, so its audit record and special-section
            // links are cleared first, while the ids can still be resolved.
            var mold = ContentMoldLogic.GetEntity(n => n.MoldId == node.MoldId);
            Logic.DeleteAuditRecord(model.ContentId, mold.MoldType);//删除审核记录

            //删除专题相关数据
            specialSectionContentLogic.BatchDelete(c => c.ContentId == id && c.SpecialSection.ContentMold.MoldType == contentMold.MoldType);

            // Clears the view caches of the item's node and of every node that GetAffectedNodes
            // reports.
            contentManageViewCacheManager.ClearViewCachesByNodeId(model.NodeId.Value, contentNodeLogic.GetAffectedNodes);

            //删除内容静态页面
            staticHtmlContentHelper.Delete(model, "删除{MoldName}", false);

            //删除相关文章（删除独立内容主体）  
            if (contentMold != null)
            {
                // Blocks on the MediatR publish until every relation handler has finished, so
                // related records are gone before the row itself is deleted.
                mediator.Publish(new Common.Business.ContentRelationsNotification(id, contentMold.MoldType.ToString())).ConfigureAwait(true).GetAwaiter().GetResult();
            }

            // Only copies that point to an actual item get an index delete instruction here; the
            // soft-delete branch adds its own.
            if (model.ActualContentId != null && model.ActualContentId > 0)
            {
                //添加删除索引记录
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
            }
            //删除文章相关逻辑（删除副本本体）
            moldTableName = model.GetType().BaseType?.Name;
            if (moldTableName == nameof(DradeZo.Modules.ContentManage.Models.Article))
            {
                //更新栏目审核备注 是否进入待审核
                articleLogic.UpdateNodeAnyPendingAuditCommentByDelete(model.ContentId);
            }

            // Physically deletes the row. The pending-audit flag of the node is refreshed
            // afterwards so that it reflects the node's remaining items.
            Logic.Delete(id);

            //更新栏目待审核状态
            Logic.DeleteNodeUpdateAnyPendingAudit(nodeId);
            return SuccessMessage($"删除{moldName}成功！");
        }


        /// <summary>
        /// 删除内容（带权限）。
        /// </summary>
        /// <param name="id">当前对象 ID。</param>
        /// <returns>成功删除后，返回管理视图。</returns>
        [HttpPost, ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Delete")]
        public override ActionResult DeleteAndBackToManage(int id)
        {
             //空对象下不需要重新获取Model，执行删除操作
             var model = Logic.GetEntity(id);
             // Status comes from the stored entity here, not from the request as in
             // DeleteAndBackToManageNoAuthorize.
             var status = model.Status;
             // Only the text "true", in any letter case, turns on paging; a missing field gives
             // false.
             var showPageSide = string.Equals((string) Request.Form["showPageSide"], "true", StringComparison.OrdinalIgnoreCase);
             // A missing form field converts to 0, meaning no neighbour; non-numeric text throws a
             // FormatException.
             var prevId = Convert.ToInt32((string) Request.Form["prevId"]);
             var nextId = Convert.ToInt32((string) Request.Form["nextId"]);
            // Deleting from the recycle bin needs the site-level DeletedList right and the user's
            // content-range permission; either failing returns the permission error.
            if (status == Status.Deleted && (!purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "DeletedList") || !Logic.IsPermissionContentRange(model)))//回收站 跳过权限
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // Live items need the node's Delete right through Deleteable. Drafts, not-approved
            // items and copies with an ActualContentId skip this check.
            if (status != Status.Deleted && status != Status.Draft && status != Status.NotApprove && (!model.ActualContentId.HasValue || model.ActualContentId == 0))
            {
                //栏目删除权限点为数据删除
                if (!Deleteable(id))
                {
                    return ErrorMessage(NodePermissionErrorMessage);
                }
            }

            // Form values default to false and 0 when absent, so an ordinary manage-list post
            // returns to the list rather than a details page.
            return CommonDeleteAndBackToManage(id, status, model, showPageSide, prevId, nextId);
        }

        /// <summary>
        /// 删除内容（无权限）。
        /// </summary>
        /// <param name="id">当前对象 ID。</param>
        /// <returns>成功删除后，返回管理视图。</returns>
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteAndBackToManageNoAuthorize(int id)
        {
            //没有用到独立权限验证
            var model = Logic.GetEntity(id);
            // Status is taken from the "status" request value, so the branch chosen in
            // CommonDeleteAndBackToManage depends on the caller, not on the stored item.
            var status = (Status) Convert.ToInt32(Request.Get("status"));
            // Paging arguments keep their defaults, so the redirect always goes to a list.
            return CommonDeleteAndBackToManage(id, status, model);
        }

        /// <summary>
        /// 删除成功后跳转。
        /// </summary>
        /// <param name="id">待删除内容的副本 ID。</param>
        /// <param name="status">副本所在栏目的状态。</param>
        /// <param name="model">待删内容实体。</param>
        /// <param name="showPageSide">表示是否显示左右翻页按钮。</param>
        /// <param name="prevId"></param>
        /// <param name="nextId"></param>
        /// <returns></returns>
        [NonAction]
        public ActionResult CommonDeleteAndBackToManage(int id, Status status, TModel model, bool showPageSide = false, int prevId = 0, int nextId = 0)
        {
             //暂时没有用到独立权限验证
             if (!Logic.IsPermissionContentRange(model))
             {
                 // Every caller passes through this content-range check, including the
                 // no-authorize action.
                 return ErrorMessage(NodePermissionErrorMessage);
             }
            // Throws if the item has no NodeId, so the NodeId test further down only reaches its
            // else branch.
            var nodeId = model.NodeId.Value;
            //非草稿或待审则为副本, 副本存在关联稿件时：由关联稿件执行状态回收站. 副本无关联稿件：执行状态回收站=删除操作
            if (status != Status.Deleted && status != Status.Draft && status != Status.NotApprove && (!model.ActualContentId.HasValue || model.ActualContentId == 0) || (status == Status.NotApprove && model.SourceId == 0))
            {
                // Here Status is set before SetAutoSync runs, the reverse of the order in
                // CommonDelete.
                model.Status = Status.Deleted;
                model.AutoSync = Logic.SetAutoSync(model);
                baseContentLogicHelper.DeleteContentCache(model);

                //删除文章收藏
                Logic.Modify(model);
                var moldTableName = model.GetType().BaseType?.Name;
                if (moldTableName == nameof(DradeZo.Modules.ContentManage.Models.Article))
                {
                    // Favourites are removed only for Article-derived models, judged by the base
                    // type's name.
                    collectionHistoryProvider.Delete("Article", id);
                }

                //生成审核记录
                baseContentLogicHelper.SendVirtualContent(model, Status.Audit);
                //添加删除索引记录
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
                //删除内容静态页面
                staticHtmlContentHelper.Delete(model, "删除{MoldName}", true);
            }
            else
            {
                // Drafts, deleted items and copies linked to an actual item are removed for good:
                // their audit record and static page go first, then the row.
                var node = contentNodeLogic.GetEntity(nodeId);
                var mold = ContentMoldLogic.GetEntity(n => n.MoldId == node.MoldId);
                Logic.DeleteAuditRecord(model.ContentId, mold.MoldType);//删除审核记录
                //删除内容静态页面
                staticHtmlContentHelper.Delete(model, "删除{MoldName}", false);

                //执行稿件真正删除
                Logic.Delete(id);
            }
            // Caches are cleared on both branches, before the mold name is looked up for the
            // message.
            contentManageViewCacheManager.ClearViewCachesByNodeId(nodeId, contentNodeLogic.GetAffectedNodes);

            string moldName;
            int moldId;
            if (!model.NodeId.HasValue || model.NodeId <= 0)
            {
                // Looks up the node again only to get the mold name and id for the message and the
                // redirect.
                var node = contentNodeLogic.GetEntity(nodeId);
                var mold = node.MoldId.HasValue ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
                moldName = mold?.MoldName;
                moldId = node.MoldId.Value;
            }
            else
            {
                // The mold is used without a null check, so a node with no MoldId fails here.
                var node = contentNodeLogic.GetEntity(model.NodeId.Value);
                var mold = node.MoldId.HasValue ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;
                moldName = mold.MoldName;
                moldId = mold.MoldId;
            }

            var pagesrcType = Request.Get("pagesourcetype");
            var manageListType = Request.Get("manageListType");
            // An empty or missing manageListType falls back to the recycle-bin list name.
            manageListType = string.IsNullOrEmpty(manageListType) ? "ContentRecycle" : manageListType;
            // With paging on, the user is sent to a neighbouring item's details page, preferring
            // prevId. Example: prevId 0 and nextId 15 give sideId 15.
            if (showPageSide)
            {

                //目前只有Details，检查ids的包含
                var sideId = prevId > 0 ? prevId : (nextId > 0 ? nextId : 0);
                if (sideId > 0)
                {
                    return SuccessMessage($"删除{moldName}成功！", Url.AdminAction("Details", new { id = sideId, nodeId, modelId = moldId, pagesrcType = pagesrcType, manageListType = manageListType, showPageSide = showPageSide }));
                }
                else
                {
                    // With no neighbour left, the details page of the deleted id is opened with
                    // dataIsEmptyCheckBackUrl set, so that page can handle the missing item.
                    return SuccessMessage($"删除{moldName}成功！没有其他数据了！", Url.AdminAction("Details", new { id, nodeId, modelId = moldId, pagesrcType = pagesrcType, manageListType = manageListType, showPageSide = showPageSide, dataIsEmptyCheckBackUrl = true }));
                }
            }
            else if (status == Status.Deleted || status == Status.Draft || status == Status.NotApprove)
            {
                // Items removed from a status list return to that list, filtered by the same
                // status.
                return SuccessMessage($"删除{moldName}成功！", Url.AdminAction("ManageStatusList", new { moldId, status, pagesrcType= pagesrcType, manageListType = manageListType }));
            }
            // Items recycled from the live list go back to that mold's manage page.
            return SuccessMessage($"删除{moldName}成功！", GenerateUrlToManage(moldId));
        }

        /// <summary>
        /// 选择内容。
        /// </summary>
        [HttpGet]
        public virtual ActionResult SelectContent()
        {
            var superordinateId = SuperordinateId;
            // A page title already set by a derived controller is kept, along with its display
            // name.
            if (ViewBag.PageTitle == null)
            {
                string modelDisplayName = GetModelDisplayName();
                ViewBag.ModelDisplayName = modelDisplayName;
                ViewBag.PageTitle = modelDisplayName + "选择";
            }

            ViewData["Page::SuperordinateName"] = ModelTypeData.GetSuperordinateIdName();
            OnManageExecuting(superordinateId);
            // An empty TModel is passed only so the view has a typed model; no entity is loaded.
            return View(new TModel());
        }

        #endregion
    }
}
