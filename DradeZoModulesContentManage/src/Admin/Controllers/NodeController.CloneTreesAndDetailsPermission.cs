/*
 * Copies one site's node tree into another site, and serves node-tree JSON and node-permission
 * views to administrators. CloneNode copies each source node and moves its Left/Right values past
 * the target's current largest Right. It gives each copy a new identifier, clears site-bound
 * settings, runs three reset passes, saves in one batch, clears the cache and starts a background
 * route-URL update. With copyTemplateType 2 it also rewrites view paths and copies six per-site
 * folders. The tree endpoints wrap logic calls and add a disabled placeholder when the list is
 * empty; the permission endpoints check rights before showing another administrator's data.
 */
using AutoMapper;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.IO;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Infrastructure;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	/// <summary>
	/// 节点管理控制器
	/// </summary>
	public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
	{
		/// <summary>
		/// 克隆节点结构
		/// </summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		[NotSiteConstraintDataPurview]
		public ActionResult CloneNode(int sourceSiteId, int targetSiteId, int copyTemplateType)
		{
			// Both ids must be positive and must differ; if any of the three tests fails, the else
			// branch returns the same-site error.
			if (sourceSiteId > 0 && targetSiteId > 0 && sourceSiteId != targetSiteId)
			{
				siteLogicHelper.ClearSiteViewCache(targetSiteId);
				//取源站点下的节点，为空表示无法克隆
				List<Node> sourceNodes = Logic.GetMany(c => c.SiteId == sourceSiteId).ToList();
				// An empty source stops the clone before any node is written, though the target's
				// view cache has already been cleared.
				if (sourceNodes.Count() == 0)
				{
					return ErrorMessage("源站点下没有任何节点。");
				}
				//找出现有站点下的所有节点，执行克隆操作
				List<Node> targetNodes = Logic.GetMany(c => c.SiteId == targetSiteId).ToList();
				// Holds every identifier in use in the target; each new one is added at once, so
				// later copies in this loop cannot reuse it.
				List<string> nodeIdentifier = targetNodes.Select(c => c.Identifier).ToList();
				// Offset for the copied Left/Right values. For example, if the target's largest
				// Right is 20, a source node with Left 1 and Right 6 becomes 21 and 26. An empty
				// target uses 0, so the source numbers are kept.
				int siteIndex = targetNodes.Count > 0 ? targetNodes.Max(c => c.Right) : 0;
				List<Node> addNodes = new List<Node>();
				Site targetSite = null, sourceSite = null;
				var siteLogic = this.siteLogic;
				// Maps Node onto a fresh Node with IgnoreAllVirtual applied, so each copy is a new
				// object and the source entity is not changed.
				var mapper = new MapperConfiguration(cfg => cfg.CreateMap<Node, Node>().IgnoreAllVirtual()).CreateMapper();
				foreach (Node sCNode in sourceNodes)
				{
					Node tCNode = mapper.Map<Node, Node>(sCNode, new Node());
					tCNode.Identifier = Logic.GetNewIdentifier(sCNode.Identifier, nodeIdentifier);
					nodeIdentifier.Add(tCNode.Identifier);
					tCNode.Left = sCNode.Left + siteIndex;
					tCNode.Right = sCNode.Right + siteIndex;
					tCNode.SiteId = targetSiteId;
					// The copy starts with no send permission, designated-site relations, audit
					// process or reference list of its own.
					tCNode.SendPermissionType = SendPermissionType.NotAllowSend;
					tCNode.NodeAllowDesignatedSiteRelations = null;
					tCNode.AuditProcessId = null;
					tCNode.NodeReferenceRelation = string.Empty;
					// Rebuilds the reference list from the source node's relation rows as
					// comma-joined ReferenceNodeId values, such as "5,9". The ids are copied as
					// stored.
					var nodeReferenceRelation = nodeReferenceRelationLogic.GetMany(x => x.NodeId == sCNode.NodeId);
					if (sCNode.NodeReferenceCount > 0 && nodeReferenceRelation.Count() > 0)
					{
						foreach (var item in nodeReferenceRelation)
						{
							tCNode.NodeReferenceRelation += item.ReferenceNodeId.ToString() + ",";
						}
						// Removes the trailing comma left by the loop above.
						if (tCNode.NodeReferenceRelation.EndsWith(","))
						{
							tCNode.NodeReferenceRelation = tCNode.NodeReferenceRelation.Substring(0, tCNode.NodeReferenceRelation.Length - 1);
						}
					}
					//对页面文件进行拷贝操作
					if (copyTemplateType == 1)
					{//不拷贝
						// Type 1 clears all five view paths; any value other than 1 or 2 keeps the
						// paths copied from the source unchanged.
						tCNode.ContentViewPath = null;
						tCNode.ListHomeViewPath = null;
						tCNode.ListViewPath = null;
						tCNode.SearchListViewPath = null;
						tCNode.SingleViewPath = null;
					}
					else if (copyTemplateType == 2)
					{//拷贝
						// Each site is loaded once and reused for every node; targetSite also acts
						// as a flag for the folder copy below.
						targetSite = targetSite ?? siteLogic.GetEntity(targetSiteId);
						sourceSite = sourceSite ?? siteLogic.GetEntity(sourceSiteId);
						// ChangePath receives the target and source identifiers for each of the
						// five view paths.
						tCNode.ContentViewPath = Logic.ChangePath(tCNode.ContentViewPath, targetSite.Identifier, sourceSite.Identifier);
						tCNode.ListHomeViewPath = Logic.ChangePath(tCNode.ListHomeViewPath, targetSite.Identifier, sourceSite.Identifier);
						tCNode.ListViewPath = Logic.ChangePath(tCNode.ListViewPath, targetSite.Identifier, sourceSite.Identifier);
						tCNode.SearchListViewPath = Logic.ChangePath(tCNode.SearchListViewPath, targetSite.Identifier, sourceSite.Identifier);
						tCNode.SingleViewPath = Logic.ChangePath(tCNode.SingleViewPath, targetSite.Identifier, sourceSite.Identifier);
					}
					// Department links are not carried into the target site.
					tCNode.DepartmentId = null;
					tCNode.Department = null;
					addNodes.Add(tCNode);
				}
				//重置信息
				addNodes = nodeLogicHelper.ResetNodesAuditProcess(addNodes);
				addNodes = nodeCollectRelationLogic.ResetNodesRelations(addNodes, true, true);
				addNodes = nodeLogicHelper.ResetNodesStatus(addNodes);
				// Saves all copies in one batch, then clears the target site's cache so it picks
				// up the new nodes.
				Logic.BatchAdd(addNodes, true);
				Logic.ClearCache(targetSiteId);
				// The route-URL update runs in the background and the response does not wait for
				// it.
				asyncHelper.RunAsync<NodeLogic>(async logic => await logic.AsyncUpdateNodeRouteUrl(addNodes));
				// Because the source has at least one node, targetSite is set whenever type 2 was
				// chosen.
				if (copyTemplateType == 2 && targetSite != null)
				{
					// Copies the source site's subfolder into the target site's subfolder under
					// six roots. content, content.phone and content.pad use HttpContextMapPath;
					// Views, Views.Phone and Views.Pad use the content root. Each CopyFolder
					// result is appended to message.
					var oldPath = ServerHelper.HttpContextMapPath("~/content");
					var olaViewPath1 = PathWrapper.Combine(oldPath, sourceSite.Identifier);
					var newViewPath1 = PathWrapper.Combine(oldPath, targetSite.Identifier);
					var message = DirectoryWrapper.CopyFolder(olaViewPath1, newViewPath1, "content");

					oldPath = ServerHelper.HttpContextMapContentRootPath("~/Views");
					var olaViewPath2 = PathWrapper.Combine(oldPath, sourceSite.Identifier);
					var newViewPath2 = PathWrapper.Combine(oldPath, targetSite.Identifier);
					message += DirectoryWrapper.CopyFolder(olaViewPath2, newViewPath2, "Views");

					oldPath = ServerHelper.HttpContextMapPath("~/content.phone");
					var olaViewPath3 = PathWrapper.Combine(oldPath, sourceSite.Identifier);
					var newViewPath3 = PathWrapper.Combine(oldPath, targetSite.Identifier);
					message += DirectoryWrapper.CopyFolder(olaViewPath3, newViewPath3, "content.phone");

					oldPath = ServerHelper.HttpContextMapContentRootPath("~/Views.Phone");
					var olaViewPath4 = PathWrapper.Combine(oldPath, sourceSite.Identifier);
					var newViewPath4 = PathWrapper.Combine(oldPath, targetSite.Identifier);
					message += DirectoryWrapper.CopyFolder(olaViewPath4, newViewPath4, "Views.Phone");

					oldPath = ServerHelper.HttpContextMapPath("~/content.pad");
					var olaViewPath5 = PathWrapper.Combine(oldPath, sourceSite.Identifier);
					var newViewPath5 = PathWrapper.Combine(oldPath, targetSite.Identifier);
					message += DirectoryWrapper.CopyFolder(olaViewPath5, newViewPath5, "content.pad");

					oldPath = ServerHelper.HttpContextMapContentRootPath("~/Views.Pad");
					var olaViewPath6 = PathWrapper.Combine(oldPath, sourceSite.Identifier);
					var newViewPath6 = PathWrapper.Combine(oldPath, targetSite.Identifier);
					message += DirectoryWrapper.CopyFolder(olaViewPath6, newViewPath6, "Views.Pad");

					// Any collected text is logged, and the clone still reports success with a
					// note about existing files.
					if (!string.IsNullOrEmpty(message))
					{
						logProvider.AddLog(LogType.Operate, "克隆站点节点结构", message, User.Identity.Name);
						return SuccessMessage("克隆成功，但部分模板和资源文件已存在，详情请查看日志文件。", "");
					}
				}
				return SuccessMessage("克隆站点节点结构成功!");
			}
			else
			{
				return ErrorMessage("克隆失败，源站点和目标站点不可以相同！");
			}
		}

		/// <summary>
		/// 根据站点ID获取节点，仅用于克隆节点功能
		/// </summary>
		[AdminAuthorize("CloneNode")]
		[HttpPost]
		[ValidateAntiForgeryToken]
		[NotSiteConstraintDataPurview]
		public JsonResult GetNodesBySite(int siteId)
		{
			// Uses an empty filter string for the given site and returns only the id, parent and
			// name of each item.
			var allnodes = Logic.GetFilterTreeListItems(string.Empty, siteId).ToList();
			return Json(allnodes.Select(c => new { c.TreeParentNodeId, c.ParentId, c.Name }));
		}

		/// <summary>
		/// 根据传入的节点树形id获取节点（传入GetTreeParentNodeId获取的值）
		/// </summary>
		[AllowAnyRole]
		[HttpPost]
		[ValidateAntiForgeryToken]
		[NotSiteConstraintDataPurview]
		public JsonResult GetNodesTree(int nodeId)
		{
			// Takes the whole subtree of nodeId in the current site, including the node itself:
			// every node whose Left/Right lie inside the parent's. For a parent with Left 3 and
			// Right 10, a node with Left 4 and Right 5 is included.
			var siteId = SiteContext.Current.SiteId;
			var parentNode = Logic.GetEntity(nodeId);
			var allNodeList = Logic.BuildTreeNodeNodesList(Logic.GetMany(n => n.Left >= parentNode.Left && n.Right <= parentNode.Right && n.SiteId == siteId), false, false).ToList();
			return Json(allNodeList.Select(c => new { c.TreeParentNodeId, c.ParentId, c.Name }));
		}

		/// <summary>
		/// 根据转入的模型ID获取节点树(包括栏目的转入和信息的转入)
		/// </summary>
		[AllowAnyRole]
		[NotSiteConstraintDataPurview]
		[DisableValidateAntiForgeryToken]
		public JsonResult GetReferenceNodeTree(string moldType)
		{
			var result = Logic.GetReferenceNodeTreeByMoldId(moldType)?.ToList();

			// An empty result gets one disabled item with id -1, so the tree still shows "no
			// available nodes".
			if (!result.Any())
			{
				result.Add(new ExternalTreeParentNode
				{
					Enable = false,
					Name = "无可用节点",
					ParentId = null,
					TreeParentNodeId = -1,
				});
			}

			return Json(result);
		}

		/// <summary>
		/// 信息/栏目收集时，获取外部节点可选择的节点(根据传入的节点ID)
		/// </summary>
		/// <param name="moldId">模型ID</param>
		/// <param name="nodeId">点击的节点ID</param>
		/// <param name="getType">获取类型 1.发送给内部节点的外部节点树/2.收集内部节点的外部节点树</param>
		[AllowAnyRole]
		[HttpPost]
		[NotSiteConstraintDataPurview]
		[DisableValidateAntiForgeryToken]
		public JsonResult GetCollectNodeTree(int moldId, int nodeId, int getType)
		{
			var result = nodeCollectRelationLogic.GetCollectNodeTree(moldId, nodeId, getType).ToList();

			// Same disabled placeholder with id -1 as GetReferenceNodeTree.
			if (!result.Any())
			{
				result.Add(new ExternalTreeParentNode
				{
					Enable = false,
					Name = "无可用节点",
					ParentId = null,
					TreeParentNodeId = -1,
				});
			}
			return Json(result);
		}

		/// <summary>
		/// 获取信息自动推送的 站点列表
		/// </summary>
		[HttpPost]
		[AllowAnyRole]
		[NotSiteConstraintDataPurview]
		[ValidateAntiForgeryToken]
		public JsonResult GetAutoPushSiteGroupList()
		{
			// Passes the logic result straight back as JSON.
			var result = nodeCollectRelationLogic.GetAutoPushSiteGroupList();
			return Json(result);
		}

		/// <summary>
		/// 获取信息自动推送时的 外部接口节点 列表
		/// </summary>
		/// <param name="moldType">信息/栏目类型</param>
		/// <param name="dataExchangeInterfaceId">数据交换接口Id</param>
		[HttpPost]
		[AllowAnyRole]
		[NotSiteConstraintDataPurview]
		[DisableValidateAntiForgeryToken]
		public async Task<JsonResult> GetAutoPushExternalNodeTree(string moldType, int dataExchangeInterfaceId)
		{
			var result = await nodeCollectRelationLogic.GetAutoPushExternalNodeTree(moldType, dataExchangeInterfaceId);
			var externalNodeTree = result.ToList();
			// The placeholder here uses -9999 as its TreeParentNodeId instead of -1.
			if (!externalNodeTree.Any())
			{
				externalNodeTree.Add(new ExternalTreeParentNode
				{
					Enable = false,
					Name = "无可用节点",
					ParentId = null,
					TreeParentNodeId = -9999,
				});
			}
			return Json(externalNodeTree);
		}

		/// <summary>
		/// 节点权限菜单
		/// </summary>
		[AllowAnyRole]
		[HttpGet]
		[NotSiteConstraintDataPurview]
		public ActionResult DetailsPermission(int id, int administratorId)
		{
			// Viewing your own permissions skips the checks below. A caller with no SiteId needs
			// the platform Administration/Administrator/Manage right. A site caller needs the site
			// Permission/SiteAdministrator/Manage right, and the viewed administrator must belong
			// to the current site.
			if (administratorId != SiteContext.Current.Admin.AdministratorInfo.AdministratorId)
			{
				//非自己的情况下，判断是不是平台员
				var administrator = administratorLogic.GetEntity(SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
				//查询站点员，平台可看可配置所有。站点只能配置自己站点的管理员。
				var eAdministrator = administratorLogic.GetEntity(administratorId);
				if (!administrator.SiteId.HasValue)
				{
					if (!purviewHelper.PlatformAuthorize("Administration", "Administrator", "Manage"))
					{
						return Error("权限不足！");
					}
				}
				else
				{
					if (!purviewHelper.SiteAuthorize("Permission", "SiteAdministrator", "Manage") || eAdministrator.SiteId != SiteContext.Current.SiteId)
					{
						return Error("权限不足，或只能查看本站管理员的权限！");
					}
				}
			}

			// The page gets both ids through ViewBag; the view model starts empty.
			ViewBag.Id = id;
			ViewBag.AdministratorId = administratorId;
			return View(new DetailsPermissionViewModel());
		}

		/// <summary>
		/// 节点权限列表
		/// </summary>
		[AllowAnyRole]
		[HttpPost]
		[ValidateAntiForgeryToken]
		[NotSiteConstraintDataPurview]
		public ActionResult GetDetailsPermissionData(int id, int administratorId)
		{
			// Same rights check as DetailsPermission, but it returns an ErrorMessage result for
			// the grid request instead of an error view.
			if (administratorId != SiteContext.Current.Admin.AdministratorInfo.AdministratorId)
			{
				//非自己的情况下，判断是不是平台员
				var administrator = administratorLogic.GetEntity(SiteContext.Current.Admin.AdministratorInfo.AdministratorId);
				//查询站点员，平台可看可配置所有。站点只能配置自己站点的管理员。
				var eAdministrator = administratorLogic.GetEntity(administratorId);
				if (!administrator.SiteId.HasValue)
				{
					if (!purviewHelper.PlatformAuthorize("Administration", "Administrator", "Manage"))
					{
						return ErrorMessage("权限不足！");
					}
				}
				else
				{
					if (!purviewHelper.SiteAuthorize("Permission", "SiteAdministrator", "Manage") || eAdministrator.SiteId != SiteContext.Current.SiteId)
					{
						return ErrorMessage("权限不足，或只能查看本站管理员的权限！");
					}
				}
			}

			var gridResult = new GridResult();
			var data = Logic.GetNodesPermissionList(id, administratorId);
			gridResult.SetDataSource(data);
			// The total is the full row count, because the whole list is set as the grid's data
			// source.
			gridResult.TotalItemCount = data.Count();
			return gridResult;
		}

		/// <summary>
		/// 节点权限菜单
		/// </summary>
		[HttpGet]
		[NotSiteConstraintDataPurview]
		[AdminAuthorize("Permission", "SiteAdministrator", "Manage")]
		public ActionResult SetAdministratorNodePermission(int administratorId)
		{
			var administrator = administratorLogic.GetEntity(administratorId);
			// The site comes from the webSiteId query value, not from the current site context.
			var siteId = Convert.ToInt32(Request.Query("webSiteId"));

			//要修改的管理员不是本站的管理员
			var notSiteUser = administratorSiteRelationLogic.Exists(x => x.AdministratorId == administratorId && x.SiteId == siteId);
			// The edit goes ahead if the administrator belongs to the current site or has a
			// relation row to the requested site.
			if (administrator.SiteId != SiteContext.Current.SiteId && !notSiteUser)
			{
				return ErrorMessage("只能修改本站管理员！");
			}
			// The relation editing itself is done by SetAdministratorNodePermissionRelations,
			// using the requested site id.
			return SetAdministratorNodePermissionRelations(administratorId, siteId);
		}
	}
}
