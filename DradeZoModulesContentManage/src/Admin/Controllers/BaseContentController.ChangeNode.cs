/*
 * Three admin actions of the generic content controller. ChangeNode does not save anything. It
 * stores the posted content as JSON in the session under a generated key and returns a Create or
 * Modify URL carrying that key and isChangeNode. AuditProcessModify saves an edit made during
 * auditing. It checks range permission and handles a move to another node. Approved or ApproveWait
 * content is saved at once. Otherwise the audit step is advanced and the content is saved in the
 * later block. Content with virtual nodes is then pushed on to them. HasNodeApprovePermission
 * reports approve permission for a node, falling back to the content's own node.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	/// <summary>
	/// 内容管理控制器
	/// </summary>
	public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
		where TModel : class, IContent, new()
		where TLogic : BaseContentLogic<TModel>
		where THistory : BaseHistory, new()
		where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
	{
		/// <summary>
		/// 内容管理提交修改
		/// </summary>
		/// <returns>页面视图</returns>
		[HttpPost]
		[ExcludeActionLog]
		[ValidateAntiForgeryToken]
		[NotSiteConstraintDataPurview]
		[NodePermissionSetPermission("newNodeId", Purview = "Edit", IsCategoryId = true)]
		public ActionResult ChangeNode(TModel model, int newNodeId = 0)
		{
			var content = model;

			string pageType = Request.Get("pagetype");
			string jsonKey = string.Empty;
			string url = string.Empty;
			// A newNodeId of 0 keeps the posted node. Node is cleared so the stored content holds
			// no node object that disagrees with the new NodeId.
			if (newNodeId > 0)
			{
				content.NodeId = newNodeId;
				content.Node = null;
			}

			// Only existing content (ContentId > 0) is checked against the admin's content range,
			// so new content skips this check.
			if (content.ContentId > 0 && !Logic.IsPermissionContentRange(content))
			{
				return ErrorMessage(NodePermissionErrorMessage);
			}

			if (pageType == "create")
			{
				// The key joins the type name, type GUID, node id and current time, so moves at
				// different times get separate session entries.
				jsonKey = $"Power::{typeof(TModel).Name}::{typeof(TModel).GUID}::{content.NodeId}::{DateTime.Now}";
				url = Url.AdminAction("Create", new { jsonKey, isChangeNode = true, moduleName = ModuleName, nodeId = content.NodeId });
			}
			else
			{
				// Fields not posted by the form are copied back from the stored row. Department is
				// a fixed name for site 1 and the current site's name for every other site.
				var oldContent = Logic.GetEntityAsNoTracking(c => c.ContentId == content.ContentId);
				content.Department = SiteContext.Current.SiteId == 1 ? "电子政务办" : siteLogic.CurrentSite().SiteName;
				content.PublishTime = oldContent.PublishTime;
				content.WordQuantity = oldContent.WordQuantity;
				content.ExtendContent = oldContent.ExtendContent;
				var showPageSide = Request.Query("showPageSide");
				jsonKey = $"Power::{typeof(TModel).Name}::{typeof(TModel).GUID}::{content.ContentId}::{DateTime.Now}";
				url = Url.AdminAction("Modify", new { id = content.ContentId, jsonKey, isChangeNode = true, moduleName = ModuleName, nodeId = content.NodeId, showPageSide });
			}

			//存到session中
			HttpContext.Session.SetString(jsonKey, JsonConvert.SerializeObject(content));

			// The returned URL carries jsonKey, the only handle to the session entry written just
			// before.
			return SuccessMessage(string.Empty, url);
		}
		/// <summary>
		/// 审核提交修改
		/// </summary>
		/// <param name="model">内容实体</param>
		/// <returns>页面视图</returns>
		[ModifyAction]
		[HttpPost]
		[ValidateAntiForgeryToken]
		[NodePermissionSetPermission("ContentId", Purview = "Edit")]
		public ActionResult AuditProcessModify(TModel model, bool isRelease = false)
		{
			var content = model;
			if (!Logic.IsPermissionContentRange(content))
			{
				return ErrorMessage(NodePermissionErrorMessage);
			}

			var oldArticle = Logic.GetEntityAsNoTracking(content.ContentId);
			// Taken before any change to content, because SendVirtualContent at the end needs the
			// status as it was.
			var oldStatus = Logic.GetOldStatusByCurrentAdmin(oldArticle);
			// The final status once the last audit level passes: Approve, or ApproveWait (approved,
			// not yet published) when isRelease is false.
			var status = isRelease ? Status.Approve : Status.ApproveWait;
			// This value may be replaced in the later save block, which recomputes AutoSync from
			// the stored row.
			content.AutoSync = Logic.SetAutoSync(content);
			var result = (ActionResult)null;
			ComputeElementQuantity(content);

            #region 更换节点
            // Runs only for content that is not a reference (no ActualContentId) and whose node
            // changed. Unless the admin has the all-relation Manage right, both the old and the
            // new node must be in the admin's Manage list. Then the target node's cache and the
            // old static page are removed.
            if ((!oldArticle.ActualContentId.HasValue) && oldArticle.NodeId != content.NodeId)
            {
                var oldNode = contentNodeLogic.GetEntity(oldArticle.NodeId.Value);
                var newNode = contentNodeLogic.GetEntity(content.NodeId.Value);

                var hasCheckNodePermissionSetAllRelation = nodePermissionSetAllRelationLogic.CheckNodePermissionSetAllRelation(SiteContext.Current.SiteId, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, "Manage");
                if (!hasCheckNodePermissionSetAllRelation)
                {
                    var permissionIds = contentNodeLogic.GetPermissionNodeIds("Manage")?.ToList();
                    if (!permissionIds.Contains(oldArticle.NodeId.Value))
                    {
                        return WarningMessage($"当前管理员在内容所属的节点：{oldNode.NodeName} 无管理权限，无法更换所属节点。");
                    }

                    if (!permissionIds.Contains(content.NodeId.Value))
                    {
                        return WarningMessage($"当前管理员在目标节点：{newNode.NodeName} 无管理权限，无法更换所属节点。");
                    }
                }

                nodeLogicHelper.DeleteNodeCache(content.NodeId);
                staticHtmlContentHelper.Delete(oldArticle, "改变{MoldName}所属节点");
            }
            #endregion

            // Content posted as approved or ApproveWait is saved here, which sets result and so
            // skips the later save block.
            if (content.IsApprove() || content.Status == Status.ApproveWait)
			{
				baseContentLogicHelper.DeleteContentCache(content);
				result = base.Modify(content);
                Logic.AddAuditRecord(content, content.NodeId);
				var nodeId = content.NodeId.Value;
				contentManageViewCacheManager.ClearViewCachesByNodeId(nodeId, contentNodeLogic.GetAffectedNodes);
				if (Logic.IsContentAddStaticHtml(content))
				{
					staticHtmlContentHelper.Add(content, "审核通过并发布{MoldName}");
				}
			}
			// The admin must be allowed to act on at least one step of the node's audit process.
			// If not, the status is taken to have changed elsewhere and a warning is returned.
			if (content.Status == Status.Audit)
			{
				var isHavePermission = false;
				var stepStatuses = auditProcessStepLogic.GetAuditProcessStepStatus(content.NodeId.Value);
				foreach (var item in stepStatuses)
				{
					var checkResult = Logic.CheckAuditProcessPermission(content, item);
					if (checkResult)
					{
						isHavePermission = true;
						break;
					}
				}

				if (isHavePermission)
				{
					var node = contentNodeLogic.GetEntity(c => c.NodeId == content.NodeId);
					var auditProcess = auditProcessLogic.GetEntity(x => x.AuditProcessId == node.AuditProcessId);
					int auditProcessLevel = auditProcess.AuditProcessLevel;

					// Worked example with level 3: step 1 gives 1+1=2<3, so status stays Audit and
					// the step becomes 2. Step 2 gives 3==3, so status becomes final, and the step
					// is raised to 3 then reset to 0. With IsNotApprove set, only the flag is
					// cleared and the step does not move.
					if (!auditProcess.IsStepAudit)
					{
						if ((content.AuditProcessStepStatus + 1) < auditProcessLevel)
							content.Status = Status.Audit;
						else if (((content.AuditProcessStepStatus + 1) == auditProcessLevel) && !content.IsNotApprove)
							content.Status = status;

						if (content.IsNotApprove)
							content.IsNotApprove = false;
						else
							content.AuditProcessStepStatus += 1;
						if (content.Status == status)
							content.AuditProcessStepStatus = 0;
					}
					else
					{
						// Step audit uses the highest step the admin may act on. With level 3, a
						// max of 1 gives Audit at step 2, and a max of 2 gives the final status at
						// step 0.
						var maxStepStatus = stepStatuses.Max();
						if ((maxStepStatus + 1) < auditProcessLevel)
						{
							content.Status = Status.Audit;
							content.AuditProcessStepStatus = maxStepStatus + 1;
						}
						else if ((maxStepStatus + 1) == auditProcessLevel)
						{
							content.Status = status;
							content.AuditProcessStepStatus = 0;
						}

						if (content.IsNotApprove)
							content.IsNotApprove = false;
					}
				}
				else
				{
					return WarningMessage("审核状态已发生改变，请刷新页面后重试！");
				}
			}

			// Reached when nothing was saved above, which is the audit path or any other status.
			if (result == null)
			{

                #region 自动同步
                // Pushed or submitted content keeps auto-sync only if it was already on and the
                // content is unchanged. All other content turns it off.
                if (oldArticle.SourceType == SourceType.Push || oldArticle.SourceType == SourceType.Submit)
				{
					content.AutoSync = oldArticle.AutoSync && Logic.IsSameContent(content, oldArticle);
				}
				else
				{
					content.AutoSync = false;
				}
				// The original inputter is kept, whatever the form posted.
				content.Inputter = oldArticle.Inputter;
				result = base.Modify(content);
				if (content.IsApprove())
				{
					if (Logic.IsContentAddStaticHtml(content))
					{
						//此处表示审核通过
						staticHtmlContentHelper.Add(content, "审核通过并发布{MoldName}");
					}
				}

				baseContentLogicHelper.AutoSyncPushContent(content, oldArticle);

                // The success message is pointed at the manage list of the content's node, built
                // from the node's mold id and node id.
                var messageResult = (MessageResult)result;
                var node = contentNodeLogic.GetEntity(x => x.NodeId == content.NodeId);
                messageResult.Url = GenerateUrlToManage(node.MoldId.Value, node.NodeId);
                #endregion

                // The audit record and route URL are written only after the save above.
                Logic.AddAuditRecord(content, content.NodeId);
                Logic.UpdateContentRouteUrl(content);
			}

			// This runs on both save paths, passing the status from before this edit.
			if (content.VirtualNodeIds?.Count > 0)
			{
				baseContentLogicHelper.SendVirtualContent(content, oldStatus);
			}

			return result;
		}

		/// <summary>
		/// 给外部接口提供判断操作权限
		/// </summary>
		/// <param name="nodeId">指定节点ID</param>
		/// <param name="contentId">档案ID</param>
		/// <returns>是否拥有权限</returns>
		[AllowAnyRole]
		[NotSiteConstraintDataPurview]
		[DisableValidateAntiForgeryToken]
		public JsonResult HasNodeApprovePermission(int nodeId, int contentId = 0)
		{
			// Returns false at once when neither id is positive.
			if (nodeId <= 0 && !(contentId > 0))
			{
				return Json(false);
			}

			var node = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);
			var entity = Logic.GetEntity(contentId);

			// Both lookups can miss, for example a contentId of 0. Only when both miss is the
			// answer false.
			if (node == null && entity == null)
			{
				return Json(false);
			}

			// The given node decides the answer; otherwise the content's own node is used.
			if (node != null)
			{
				return Json(contentNodeLogic.HasNodeApprovePermission(node.NodeId));
			}

			// Content that has no node yields false.
			if (entity.NodeId.HasValue)
			{
				return Json(contentNodeLogic.HasNodeApprovePermission(entity.NodeId.Value));
			}

			return Json(false);
		}
	}
}
