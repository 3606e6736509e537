/*
 * Admin actions for content items: pushing approved items into special sections, exporting a paged
 * list, building the node tree for move/copy targets, clearing priorities, and granting or
 * withdrawing final approval. Every action reads and saves entities through Logic and resolves
 * nodes and molds through contentNodeLogic and ContentMoldLogic. Actions that change content
 * status or priority also update side data after the save: view caches, search index instructions
 * and static HTML jobs. In CancelApprove, the check on the old approval state must run before
 * Status is overwritten, or the index delete is never queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Compatible;
using DradeZo.Infrastructure;
using Microsoft.Extensions.Caching.Memory;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 信息管理控制器
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    /// <typeparam name="THistory"></typeparam>
    /// <typeparam name="THistoryLogic"></typeparam>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>,
          ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : Foundation.History.BaseHistory, new()
        where THistoryLogic : Foundation.Web.BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 批量推送专题
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("Ids", Purview = "Manage")]
        public ActionResult BatchPushToSpecial(ICollection<int> sectionIds, [SiteConstraintDataPurview] ICollection<int> ids)
        {
            // Loads every selected item up front so the whole batch can be checked for approval
            // before any relation is written.
            var contentList = Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();

            var nodeId = Convert.ToInt32(Request.Get("nodeId"));
            // The request key is "moldId" while the variable is named molId.
            var molId = Convert.ToInt32(Request.Get("moldId"));
            var node = contentNodeLogic.GetEntity(nodeId);
            // A positive mold id from the request wins. Otherwise the node's own mold is used, and
            // MoldId.Value throws if that node has no mold.
            var contentMold = molId > 0 ? ContentMoldLogic.GetEntity(molId) : ContentMoldLogic.GetEntity(node.MoldId.Value);
            var contentName = contentMold.MoldName;
            // One unapproved item rejects the whole batch, and nothing is saved.
            if (contentList.Any(c => c.Status != Status.Approve))
            {
                return ErrorMessage($"未通过终审的内容不能推送到专题栏目中！", "");
            }
            // The relations are stored under the resolved mold's id, so a request mold id
            // overrides the node's mold here.
            specialSectionContentLogic.SaveSpecialSectionContentRelate(contentMold.MoldId, sectionIds, contentList);
            return SuccessMessage($"推送{contentName}到专题栏目成功！", "");
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NotSiteConstraintDataPurview]
        public ActionResult GetExportExcelList(PageSearchParameters searchParameters)
        {
            IEnumerable<TModel> dataSource = GetDataSourceExportExcelList();
            // The full data source passes through GetTooLongPropertyList before paging, so that
            // step runs on every row, not just the requested page.
            List<TModel> dataSourceList = Logic.GetTooLongPropertyList(dataSource);
            // Paging happens in memory on the prepared list, using PageIndex and PageSize from the
            // grid request.
            var pagedList = dataSourceList.ToPagedList(searchParameters.PageIndex, searchParameters.PageSize);
            return GridResult.Create(pagedList);
        }

        /// <summary>
        /// 根据模型类型获得栏目ZTree数据
        /// </summary>
        /// <param name="moldType">模型类型</param>
        /// <param name="ids">内容IDs</param>
        /// <param name="permissionLimit">性能开关</param>
        /// <param name="permission">权限</param>
        /// <param name="includeVirtual">是否包含虚拟栏目</param>
        /// <param name="isCopyToNode"></param>
        /// <returns></returns>
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public ActionResult GetNodeListByMoldType(MoldType moldType, ICollection<int> ids, bool permissionLimit = false, string permission = "", bool includeVirtual = true,
            bool isCopyToNode = false)
        {
            //批量推送专题专用
            ContentMold contentMold = null;
            int nodeId = 0;
            // With exactly one id, the current node and mold come from that content item. With
            // zero or several ids, the node comes from the query string and contentMold stays
            // null.
            if (ids.Count == 1)
            {
                nodeId = Logic.GetEntity(ids.FirstOrDefault()).NodeId.GetValueOrDefault();
                var moldId = contentNodeLogic.GetEntity(nodeId).MoldId.GetValueOrDefault();
                contentMold = ContentMoldLogic.GetEntity(moldId);
            }
            else
            {
                // int.Parse throws if "superordinateid" is missing or not numeric.
                nodeId = int.Parse(HttpContextTemp.Current.Request.Query["superordinateid"].ToString());
            }
            // The node id is passed as a string and the mold only in the single-item case.
            var model = nodeLogicHelper.GetTreeMoldNodesForContentAddMoveCopyToNode(SiteContext.Current.SiteId, moldType, permissionLimit, permission, currentManageNodeId: nodeId.ToString(), isCopyToNode: isCopyToNode, currentContentMold: contentMold);
            return JsonNet(model);
        }

        /// <summary>
        /// 管理权限或生成权限或创建权限
        /// </summary>
        /// <returns></returns>
        [NodePermissionSetPermission("SuperordinateId", Purview = "Manage", IsCategoryId = true)]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult ResetPriority()
        {
            // Zero means no node was chosen, so there is no subtree to reset.
            if (SuperordinateId == 0)
            {
                return ErrorMessage("只能重置节点下的内容优先级！", "");
            }
            var hasAuditPermission = nodeInformationPermissionHelper.AuthorizeByNodeId(this.SuperordinateId, "Audit"); //审核权限
            var hasEditPermission = nodeInformationPermissionHelper.AuthorizeByNodeId(this.SuperordinateId, "Edit");//编辑权限
            // Either Audit or Edit permission on the node is enough; the request is refused only
            // when both are missing.
            if (!hasAuditPermission && !hasEditPermission)
            {
                return ErrorMessage(NodePermissionErrorMessage, "");
            }

            var nodeIds = contentNodeLogic.GetChildNodeList(SuperordinateId).Select(u => u.NodeId).ToList();

            // Only items with a positive priority are loaded, so items already at zero are never
            // touched.
            var contents = Logic.GetMany(pi => nodeIds.Contains(pi.NodeId.Value) && pi.Priority > 0).ToList();

            // An item outside the module's content range is skipped on its own without stopping
            // the loop.
            foreach (var node in contents)
            {
                // 根据信息模块的内容范围验证操作是否有效
                if (!Logic.IsPermissionContentRange(node))
                    continue;
                node.Priority = 0;
                // The item's cache is dropped before the reset priority is saved.
                baseContentLogicHelper.DeleteContentCache(node);
                Logic.Modify(node);
            }
            // The ids come from every loaded item, including any skipped by the range check.
            // "{MoldName}" is a plain string, not interpolated, so the braces are passed on as
            // literal text.
            staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, contents.Select(x => x.ContentId).ToList(), "重置{MoldName}优先级");

            return SuccessMessage("重置优先级成功！", "");
        }

        /// <summary>
        /// 重置选中内容的优先级
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("SuperordinateId", Purview = "Manage", IsCategoryId = true)]
        public ActionResult ResetPortionPriority(ICollection<int> ids)
        {
            // Unlike ResetPriority, this acts only on the posted ids; the permission attribute
            // still checks SuperordinateId.
            var contents = Logic.GetMany(pi => pi.Priority > 0 && ids.Contains(pi.ContentId)).ToList();
            foreach (var node in contents)
            {
                // 根据信息模块的内容范围验证操作是否有效
                if (!Logic.IsPermissionContentRange(node))
                    continue;
                node.Priority = 0;
                baseContentLogicHelper.DeleteContentCache(node);
                Logic.Modify(node);
            }
            staticHtmlContentHelper.BatchAdd<TModel>(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorName, contents.Select(x => x.ContentId).ToList(), "重置{MoldName}优先级");
            // For ids {3, 7} this builds "&ids=3&ids=7". An empty collection gives just "&ids=".
            var idParamList = "&ids=" + string.Join("&ids=", ids);
            string returnUrl = Url.AdminAction("ManuallyAdjustPriorities", true) + idParamList;
            // If the action URL has no query string, the first '&' becomes '?'. For example,
            // ".../ManuallyAdjustPriorities&ids=3&ids=7" turns into
            // ".../ManuallyAdjustPriorities?ids=3&ids=7".
            if (returnUrl.IndexOf("?") == -1)
            {
                var urlChars = returnUrl.ToCharArray();
                urlChars[returnUrl.IndexOf("&")] = '?';
                returnUrl = new string(urlChars);
            }
            return SuccessMessage("重置成功", returnUrl);
        }

        /// <summary>
        /// 批准终审
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [NodePermissionSetPermission("id", Purview = "Audit")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult Approve(int id)
        {
            var node = Logic.GetEntity(id);
            // The previous status is kept so ContentManageNotify can compare it with the new one.
            var oldStatus = node.Status;
            // Both node audit permission and content range must pass; otherwise a warning is
            // returned and nothing changes.
            if (!contentNodeLogic.GetAuditPermission(node.NodeId.Value) || !Logic.IsPermissionContentRange(node))
            {
                return WarningMessage("没有审核权限！", "");
            }
            node.Status = Status.Approve;
            // AutoSync is recomputed after the status change, so SetAutoSync sees the approved
            // state.
            node.AutoSync = Logic.SetAutoSync(node);
            // Items linked to an external site have their group's approval status synced before
            // this item is saved.
            if (node.ExternalSiteId > 0)
            {
                Logic.SyncExternalSiteGroupApproveStatus(node);
            }
            Logic.Modify(node);

            // The index update is queued only after the approved item is saved.
            this.indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);

            // Clears the view caches of the item's node and of the nodes GetAffectedNodes reports
            // for it.
            contentManageViewCacheManager.ClearViewCachesByNodeId(node.NodeId.Value, contentNodeLogic.GetAffectedNodes);
            ContentManageNotify(node, oldStatus);

            // Returns to the item's Details page instead of a message result.
            return RedirectToAdminAction("Details", new { id = id });
        }

        /// <summary>
        /// 取消终审
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [NodePermissionSetPermission("id", Purview = "Audit")]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public virtual ActionResult CancelApprove(int id)
        {
            var node = Logic.GetEntity(id);
            //根据信息模块的内容范围验证操作是否有效
            if (!Logic.IsPermissionContentRange(node))
                return ErrorMessage(NodePermissionErrorMessage, "");

            //先删除索引
            if (node.IsApprove())
            {
                // A delete instruction is queued only if the item was approved before this call.
                this.indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
            }

            // 取消信息同组本站审核状态不一致的信息
            if (node.ExternalSiteId > 0)
            {
                // Group items on external sites are updated before this item's own status changes.
                Logic.SyncExternalSiteGroupNotApproveStatus(node);
            }

            node.Status = Status.NotApprove;
            // As in Approve, AutoSync is recalculated from the new, unapproved status before
            // saving.
            node.AutoSync = Logic.SetAutoSync(node);
            Logic.Modify(node);
            //先更新数据库，再清缓存
            contentManageViewCacheManager.ClearViewCachesByNodeId(node.NodeId.Value, contentNodeLogic.GetAffectedNodes);

            return RedirectToAdminAction("Details", new { id = id });
        }
    }
}
