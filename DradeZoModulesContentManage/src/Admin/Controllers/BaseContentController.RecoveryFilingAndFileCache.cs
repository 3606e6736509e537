/*
 * Admin actions that move content through its lifecycle: restoring deleted items, archiving with
 * optional unpublishing, undoing an archive one item at a time or in batch, clearing cached files
 * one at a time or in batch, and deleting behind a chain of permission checks. Most actions load
 * the entity through Logic, check node permission, change its flags and save them with
 * Logic.Modify. Only after saving do they update the side systems: virtual-node copies, the
 * content cache, the static HTML queue and fulltext index instructions. The status is read before
 * it is changed, because that earlier value decides which side effects run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>,ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : Foundation.History.BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult Recovery(int id, string redirectTo = null)
        {
            var model = Logic.GetEntity(id);
            // resultModel is built from the entity before its status changes below, and is later
            // passed to SetNodeExistsPendingAudit next to the changed model.
            var resultModel = model.AutoMapTo<TModel, TModel>();

            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // Only deleted content is changed, and it goes to PendingAudit rather than its earlier
            // status, so it must be reviewed again. Content in any other status gets the success
            // message with nothing saved.
            if (model.Status == Status.Deleted)
            {
                model.Status = Status.PendingAudit;
                Logic.Modify(model);
                
                // This compares the name of the runtime base type as a string, so only types
                // deriving directly from a class named Article update the pending-audit comment
                // flag.
                if (model.GetType().BaseType?.Name == "Article")
                {
                    articleLogic.UpdateArticleAnyPendingAuditComment(model.ContentId);
                }
                var node = contentNodeLogic.GetEntity(model.NodeId.Value);
                Logic.SetNodeExistsPendingAudit(model,node,resultModel);
            }
            var pageSourceTypeStr = Request.Get("pagesourcetype");
            // The redirect sets dataType to Deleted and passes the node's MoldId and the page
            // source, so the target list opens on the recycle view.
            if (!string.IsNullOrEmpty(redirectTo))
            {
                var node = contentNodeLogic.GetEntity(model.NodeId.Value);
                return SuccessMessage("还原" + GetModelDisplayName(model) + "成功！",
                    Url.AdminAction(redirectTo, new {dataType = Status.Deleted, moldId = node.MoldId, pagesource = pageSourceTypeStr,myworkbench="ContentRecycle"}.ToRouteValueDictionary()));
            }
            return SuccessMessage("还原" + GetModelDisplayName(model) + "成功！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Recycle")]
        public ActionResult Filing(int id, string redirectTo = null, bool isRelease = false)
        {
            var model = Logic.GetEntity(id);

            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            
            var moldId = GetMoldId(model);
            // Read before unpublishing sets ApproveWait, so a withdrawn content's cache and static
            // page are still handled below.
            var isApprove = model.IsApprove();
            // isRelease adds unpublishing to archiving. It is refused unless the content is
            // currently approved, and it changes the status to ApproveWait.
            if (isRelease)
            {
                if (!model.IsApprove())
                {
                    return WarningMessage("只有审核通过并发布的" + GetModelDisplayName(model) + "才能被取消发布！");
                }
                model.Status = Status.ApproveWait;
            }
            model.Archived = true;
            // Virtual node ids and AutoSync are set before Modify, so the saved row and the
            // SendVirtualContent call on the next step both see them.
            model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
            model.AutoSync = Logic.SetAutoSync(model);
            model.ArchivedTime = DateTime.Now;
            Logic.Modify(model);

            baseContentLogicHelper.SendVirtualContent(model, Status.Filing);

            // isApprove was captured before the unpublish step. Content that was just withdrawn
            // still has its cache removed and its static page queued again.
            if (isApprove)
            {
                baseContentLogicHelper.DeleteContentCache(model);
                if (Logic.IsContentAddStaticHtml(model))
                {
                    staticHtmlContentHelper.Add(model, "归档{MoldName}");
                }

            }
            // The index entry is removed only when unpublishing; a plain archive leaves the
            // content searchable.
            if (isRelease)
            {
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
            }
            var pageSourceTypeStr = Request.Query("pageSourceType")?.ToLower();
            var showPageSideStr = Request.Query("showPageSide");
            // showPageSide=true wins over pageSourceType. Otherwise the lowercased pageSourceType
            // picks the target, and an unmatched value keeps the caller's redirectTo. For example,
            // pageSourceType=MyWorkbench becomes "myworkbench" and redirects to ManageMywork.
            if (showPageSideStr?.ToLower() == "true")
            {
                redirectTo = Url.AdminAction("Details", new {id, pageSourceType = pageSourceTypeStr, showPageSide = showPageSideStr}.ToRouteValueDictionary(), true);

            }
            else
            {
                if (pageSourceTypeStr == "myworkbench")
                {
                    redirectTo = Url.AdminAction("ManageMywork", new { moldId, pageSourceType = pageSourceTypeStr }.ToRouteValueDictionary(), true);

                }
                else if (pageSourceTypeStr == "details")
                {
                    redirectTo = GenerateUrlToManage(moldId.Value);
                }
                else if (pageSourceTypeStr == "contentmanage")
                {
                    redirectTo = Url.AdminAction("Details", new { id,moldId, pageSourceType = pageSourceTypeStr }.ToRouteValueDictionary(), true);
                }
            }

            return SuccessMessage("归档" + GetModelDisplayName(model) + "成功！", redirectTo);
        }

        [NodePermissionSetPermission("id", Purview = "Recycle")]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult CancelFiling(int id, string redirectTo = null)
        {
            var model = Logic.GetEntity(id);

            if (!Logic.IsPermissionContentRange(model))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }

            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            // Content cannot be un-archived into a node that is itself archived.
            if (node.Archived)
            {
                return WarningMessage("无法将内容恢复到归档节点上！");
            }

            var moldId = GetMoldId(model);
            // Only archived content is changed; anything else returns success without being saved.
            if (model.Archived)
            {
                model.VirtualNodeIds = Logic.GetVirtualNodeId(model.ContentId);
                model.Archived = false;
                Logic.Modify(model);
                // An update instruction is queued so the restored content is indexed again.
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);
                baseContentLogicHelper.SendVirtualContent(model, Status.Filing);
                Logic.UpdateAuditRecord(model, model.NodeId);
                // Approval is checked after saving. Un-archiving does not touch Status, so
                // published content gets its cache cleared and its static page rebuilt.
                if (model.IsApprove())
                {
                    baseContentLogicHelper.DeleteContentCache<TModel>(id);
                    if (Logic.IsContentAddStaticHtml(model))
                    {
                        staticHtmlContentHelper.Add(model, "恢复正常{MoldName}");
                    }

                }
            }
            if (!string.IsNullOrEmpty(redirectTo))
            {
                // Here redirectTo is treated as an action name and resolved with the content's
                // moldId.
                redirectTo = Url.AdminAction(redirectTo, new {moldId});
            }
            return SuccessMessage(GetModelDisplayName(model) + "恢复正常成功！", redirectTo);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult BatchCancelFiling(ICollection<int> ids, string redirectTo = null)
        {
            // One query rejects the whole batch if any selected id sits in an archived node.
            if (Logic.Exists(c=>ids.Contains(c.ContentId)&&c.Node.Archived))
            {
                return WarningMessage("所选内容包含归档节点,无法将内容恢复到归档节点上！");
            }

            // Entities are read before BatchUnFiling so that their node ids can be collected. Only
            // archived items count here, but the full ids list is still passed to the unfiling,
            // cache and static steps.
            var entities = Logic.GetMany(c => ids.Contains(c.ContentId) && c.Archived);
            var updateNodeIds = entities.Select(x => x.NodeId.Value).Distinct().ToList();
            baseContentLogicHelper.BatchUnFiling<TModel>(ids);
            // View caches are cleared for the touched nodes. GetAffectedNodes is passed so related
            // nodes can be cleared too.
            contentManageViewCacheManager.ClearViewCachesByNodeIds(updateNodeIds, contentNodeLogic.GetAffectedNodes);
            baseContentLogicHelper.DeleteContentCache<TModel>(ids);
            staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, ids.ToList(), "批量恢复正常{MoldName}");
            return SuccessMessage("批量恢复正常成功！", redirectTo);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteFileCache(int id)
        {
            var model = Logic.GetEntity(id);
            baseContentLogicHelper.DeleteContentCache(model);
            // The cache is always deleted, but the static page is queued again only for approved
            // content whose node produces static HTML.
            if (model.IsApprove() && Logic.IsContentAddStaticHtml(model))
            {
                staticHtmlContentHelper.Add(model, "清理{MoldName}缓存文件");
            }
            return SuccessMessage("清理缓存文件成功！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult BatchDeleteFileCache(ICollection<int> ids)
        {
            // Only contents whose node has NodeStatus 1 are kept, and other ids are skipped
            // without notice. For example, ids {3,5,8} where the node of 5 fails the test give
            // actualIds {3,8}.
            var entities = Logic.GetMany(pi => ids.Contains(pi.ContentId) && (int)pi.Node.NodeStatus == 1).Select(c => c.ContentId); //批量操作权限
            var actualIds = entities.ToList();
            if (actualIds.Count() <= 0)
            {
                return ErrorMessage("您无权限执行此操作！");
            }
            foreach (var contentId in actualIds)
            {
                // Each remaining entity is loaded again one by one, because DeleteContentCache is
                // given the full model.
                var entity = Logic.GetEntity(contentId);
                baseContentLogicHelper.DeleteContentCache(entity);

            }
            // The static rebuild is queued for the filtered ids only, not for the ids that were
            // submitted.
            staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, actualIds, "批量清理{MoldName}缓存文件");
            return SuccessMessage("批量清理缓存文件成功！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult DeleteFileCacheBackToManage(int id)
        {
            // Same behaviour under another action name.
            return DeleteFileCache(id);
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Delete(int id)
        {

            // The requested status comes from the "status" request value. isDraft needs both the
            // requested status and the stored status to be Draft.
            var status = (Status)Convert.ToInt32(Request.Get("status"));
            var localModel = Logic.GetEntity(id);
            var isDraft = status == Status.Draft && localModel.Status == Status.Draft;

            // Content pushed or submitted from another site carries a SourceNodeDirectory and can
            // only be returned, never deleted.
            if (!string.IsNullOrEmpty(localModel.SourceNodeDirectory) && (localModel.SourceType == SourceType.Push || localModel.SourceType == SourceType.Submit))
            {
                return ErrorMessage("他站推送/报送过来的稿件,只能退稿！");
            }
            if (!(Deleteable(id)||isDraft))
            {
                return ErrorMessage(NodePermissionErrorMessage);
            }
            // The inputter deleting their own NotApprove content skips the node, recycle-list and
            // deleteable checks inside this block.
            if (!(localModel.Status == Status.NotApprove&&localModel.Inputter==SiteContext.Current.Admin.AdministratorName))
            {
                if (!isDraft)
                {
                    var boolDelete = nodeInformationPermissionHelper.AuthorizeByContentId<TModel>(id, "Delete");
                    if (!boolDelete)
                    {
                        return ErrorMessage(NodePermissionErrorMessage);
                    }
                }

                // Deleting from the recycle list also needs the DeletedList site permission.
                if (status == Status.Deleted)
                {
                    if (!purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "DeletedList"))
                    {
                        return ErrorMessage(NodePermissionErrorMessage);
                    }
                }
                if (status != Status.NotApprove && status != Status.Deleted && !isDraft && (localModel.ActualContentId == null || localModel.ActualContentId == 0))
                {
                    if (!Deleteable(id))
                    {
                        return ErrorMessage(NodePermissionErrorMessage);
                    }
                }
            }

            // This check sits outside the owner exemption, so even the inputter needs
            // NotApproveList permission to delete from that list.
            if (status == Status.NotApprove)
            {
                if (!purviewHelper.SiteAuthorize(ModuleName, "BaseContent", "NotApproveList"))
                {
                    return ErrorMessage(NodePermissionErrorMessage);
                }
            }

            // The model that was already loaded is passed on so CommonDelete does not load it
            // again.
            return CommonDelete(id, status, localModel);
        }
    }
}
