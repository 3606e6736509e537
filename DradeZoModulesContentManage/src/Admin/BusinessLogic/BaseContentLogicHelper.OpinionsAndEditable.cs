/*
 * Gathers recent rejection opinions for a content item and decides whether the current
 * administrator may edit one. The opinion method maps the generic type's name to a MoldType, picks
 * the matching per-type opinion logic and hands the query to that type's base content logic to
 * build view models. Editable loads the item through the node permission helper, then applies a
 * fixed order of checks: missing node, content range, status-specific list purviews, then node
 * "Edit" permission or site manager. Only a failed content range check yields a non-empty message.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	public partial class BaseContentLogicHelper : IInjectedService
	{
		public List<ContentAuditProcessNotApproveOpinionViewModel> GetContentAuditProcessNotApproveOpinionList<T>(T model) where T : class, IContent, new()
		{
			List<ContentAuditProcessNotApproveOpinionViewModel> list = new List<ContentAuditProcessNotApproveOpinionViewModel>();
			// Enum.Parse throws if the type's name is not a MoldType member; a member with no case
			// below leaves the list empty.
			MoldType moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(T).Name);
			switch (moldType)
			{
				case MoldType.Article:
					// Keeps only the three newest opinions by NotApproveTime; each case below
					// repeats this with its own opinion logic.
					var caaop = articleAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
					list = GetBaseContentLogic<T>().GetContentAuditProcessNotApproveOpinionList(caaop);
					break;
				case MoldType.Content:
					var caop = contentAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
					list = GetBaseContentLogic<T>().GetContentAuditProcessNotApproveOpinionList(caop);
					break;
				case MoldType.Photo:
					var paop = photoAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
					list = GetBaseContentLogic<T>().GetContentAuditProcessNotApproveOpinionList(paop);
					break;
				case MoldType.Video:
					var vaop = videoAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
					list = GetBaseContentLogic<T>().GetContentAuditProcessNotApproveOpinionList(vaop);
					break;
				case MoldType.PublicInformation:
					var piaop = publicInformationAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
					list = GetBaseContentLogic<T>().GetContentAuditProcessNotApproveOpinionList(piaop);
					break;
				case MoldType.Archive:
					var aaop = archiveAuditProcessNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
					list = GetBaseContentLogic<T>().GetContentAuditProcessNotApproveOpinionList(aaop);
					break;
			}
			return list;
		}
		/// <summary>
		/// Same check as the overload below, for callers that do not need the message.
		/// </summary>
		public bool Editable<T>(int id) where T : class, IContent, new()
		{
			string resultMessage = string.Empty;
			return Editable<T>(id, out resultMessage);
		}

		/// <summary>
		/// 检查权限 是否具有编辑权限
		/// </summary>
		/// <param name="id"></param>
		/// <param name="message">输出权限提示信息</param>
		/// <returns>返回具有编辑权限 true 否则false</returns>
		public bool Editable<TModel>(int id, out string message) where TModel : class, IContent, new() {
			var baseContentLogic = nodeInformationPermissionHelper.GetBaseContentLogic<TModel>(null);
			var model = baseContentLogic.GetEntity(id);

			bool isSiteManager = SiteManager.SiteAuthorize() == SiteUserIdentity.网站管理员; //站点管理员

			// With no entity or no node (null or 0) there is nothing node-based to check, so only
			// site manager status decides.
			if (model == null || model.NodeId == null || model.NodeId == 0) {
				message = string.Empty;
				return isSiteManager;
			}

			int nodeId = model.NodeId.Value;
			bool editable = nodeInformationPermissionHelper.AuthorizeByNodeId(nodeId, "Edit");
			var node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
			var auditProcess = node.AuditProcessId != null
				? auditProcessLogic.GetEntity((int)node.AuditProcessId)
				: null;
			// This runs before site manager status is consulted, so a site manager outside the
			// content range still gets false and the message.
			if (model.NodeId > 0 && !baseContentLogic.IsPermissionContentRange(model, default(TModel))) {
				message = "当前管理员对此内容无编辑权限！";
				return false;
			}
			// Each flag needs both the status and the purview for the list showing that status; a
			// Deleted item without "DeletedList" purview falls through.
			var canEditNotApproved = (model.Status == Status.NotApprove && purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList"));
			var canEditDeleted = (model.Status == Status.Deleted && purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "DeletedList"));
			// These items are editable even without node "Edit" permission or site manager status.
			if (canEditNotApproved || canEditDeleted) {
				//如果 已被删除&有回收站查看权限  或者 待审核&有起草箱查看权限则可编辑
				message = string.Empty;
				return true;
			}

			// Otherwise the node's "Edit" authorization or site manager status decides.
			var canEdit = editable || isSiteManager;
			if (model.Status == Status.NotApprove && purviewHelper.SiteAuthorize("ContentManage", "BaseContent", "NotApproveList")) {
				canEdit = true;
			}
			message = string.Empty;
			return canEdit;
		}
	}
}
