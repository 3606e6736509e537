/*
 * Administrative node actions for cascading the sensitive-information filter toggle over a subtree
 * and for bulk-setting which sites a node may push content to, plus the hooks the base import flow
 * calls. Subtrees are found through nested-set Left/Right bounds within one site. Bulk updates on
 * more than 2000 ids are split into chunks of 2000. The import path runs in this order:
 * identifiers are checked, imported nodes are appended after the site's existing tree, and then
 * route URLs, caches and a queued static-page task are refreshed.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.CSharp.RuntimeBinder;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	/// <summary>
	/// 【内容管理系统】栏目管理控制器。
	/// </summary>
	public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
	{
		/// <summary>
		/// 级联关闭或开启敏感信息过滤，先判断是否打开敏感信息过滤功能
		/// </summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		[NotSiteConstraintDataPurview]
		public virtual ActionResult CascadeCloseSensitiveInformationFiltering(int id)
		{
			if (!SecurityConfig.Instance.SensitiveInformationFiltering) return WarningMessage("平台敏感信息过滤设置已关闭，此处设置无效！", "", "", false);
			if (id < 0) return WarningMessage("参数不正确！", "", "", false);

			var node = Logic.GetEntity(id);
			if (node == null) return WarningMessage("该节点不存在！", "", "", false);

			// The new flag value is the inverse of the clicked node's current value, and every
			// descendant is set to that same value whatever its own setting was.
			var isCloseSensitiveInformationFiltering = !node.IsCloseSensitiveInformationFiltering;
			// The nested-set bounds select the node itself and all its descendants in the same
			// site.
			var nodeIds = Logic.GetMany(pi => pi.Left >= node.Left && pi.Right <= node.Right && pi.SiteId == node.SiteId).Select(pi => pi.NodeId);

			if (nodeIds.Count() > 2000)//sqlparameter 有最大限制。
			{
				List<int> subNodeIds = new List<int>();
				// Ceiling gives the batch count, so 4500 ids run 3 batches of 2000, 2000 and 500.
				for (var i = 0; i < Math.Ceiling(nodeIds.Count() / 2000.0); i++)
				{
					subNodeIds = nodeIds.Skip(i * 2000).Take(2000).ToList();

					Logic.BatchUpdate(category => subNodeIds.Contains(category.NodeId),
						category => new Node { IsCloseSensitiveInformationFiltering = isCloseSensitiveInformationFiltering });
				}
			}
			else
			{
				Logic.BatchUpdate(category => nodeIds.Contains(category.NodeId),
					category => new Node { IsCloseSensitiveInformationFiltering = isCloseSensitiveInformationFiltering });
			}

			// Each affected node's cache entry is dropped because the batch update changes the
			// stored rows directly.
			foreach (var nodeId in nodeIds)
			{
				nodeLogicHelper.DeleteNodeCache(nodeId);
			}

			//重新生成toot节点的位置
			Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);

			// Queues static page regeneration for the clicked node under the current
			// administrator.
			staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "平台敏感信息过滤设置", true, true);

			var tipMessage = isCloseSensitiveInformationFiltering ? "已强制关闭该节点及其子节点的敏感信息过滤功能" : "已开启该节点及其子节点的敏感信息过滤功能";
			return SuccessMessage(tipMessage, "", false);
		}

		/// <summary>
		/// 批量配置节点报送权限（有权限报送的站点）
		/// </summary>
		/// <returns></returns>
		[HttpGet]
		[AdminAuthorize("Node", "NodePurviewManage")]
		public ActionResult BatchNodeAllowDesignatedSiteRelation()
		{
			if (ViewBag.PageTitle == null) ViewBag.PageTitle = "配置报送权限";
			var allowPushSiteSelectList = dataExchangeInterfaceLogic.GetNodePushSitesSelectListItems();
			ViewData["NodeAllowDesignatedSiteRelationPurview"] = allowPushSiteSelectList;
			return View(new Node());
		}

		/// <summary>
		/// 设置节点报送权限后台处理方法
		/// </summary>
		/// <returns></returns>
		[HttpPost]
		[AdminAuthorize("Node", "NodePurviewManage")]
		[ValidateAntiForgeryToken]
		[NotSiteConstraintDataPurview]
		[DataChanged]
		public ActionResult BatchNodeAllowDesignatedSiteRelation(NodeAllowDesignatedSiteRelationViewModel model, string ids = null)
		{
			if (ids.IsEmpty())
			{
				return WarningMessage("请选择需要进行批量设置的节点。");
			}

			// Each comma-separated part must parse as an integer, so an empty part or non-numeric
			// text makes Convert.ToInt32 throw.
			var nodeIds = ids.Split(',').Select(c => Convert.ToInt32(c)).ToArray();
			var ls = Logic.GetMany(x => nodeIds.Contains(x.NodeId)).ToList();
			foreach (var item in ls)
			{
				// This entity carries the submitted relations and permission type; item carries
				// the stored state, so UpdateNodeInterfaceRealtons receives both the new and the
				// old values.
				var node = new Node
				{
					NodeId = item.NodeId,
					NodeAllowDesignatedSiteRelations = model.NodeAllowDesignatedSiteRelations?.ToList(),
					SendPermissionType = model.SendPermissionType,
				};

				//将筛选出来的 合作机构接口 赋值给实体
				var storedRelations = nodeAllowDesignatedSiteRelationLogic.GetMany(x => x.NodeId == node.NodeId).ToList();
				item.NodeAllowDesignatedSiteRelations = storedRelations;

				Logic.UpdateNodeInterfaceRealtons(node, node.NodeAllowDesignatedSiteRelations, item);
			}

			// Ids that matched no node were skipped in the loop above, but they are still included
			// in this update, where they match no rows.
			if (nodeIds.Count() > 2000)//sqlparameter 有最大限制。
			{
				List<int> subNodeIds = new List<int>();
				for (var i = 0; i < Math.Ceiling(nodeIds.Count() / 2000.0); i++)
				{
					subNodeIds = nodeIds.Skip(i * 2000).Take(2000).ToList();

					nodeLogic.BatchUpdate(x => subNodeIds.Contains(x.NodeId),
						x => new Node { SendPermissionType = model.SendPermissionType });
				}
			}
			else
			{
				nodeLogic.BatchUpdate(x => nodeIds.Contains(x.NodeId),
					x => new Node { SendPermissionType = model.SendPermissionType });
			}

			var siteId = SiteContext.Current.SiteId;
			var creator = SiteContext.Current.Admin.AdministratorName;
			asyncHelper.RunAsync<NodeLogic>(nodeLogic => nodeLogic.AddBatchNodeAllowDesignatedSiteRelationTask(siteId, creator));
			Logic.ClearCache();
			return SaveSuccessMessage("节点配置报送权限", Url.AdminAction("BatchNodeAllowDesignatedSiteRelation", "Node"));
		}

		protected override void OnManageExecuting(int superordinateId)
		{
			ViewBag.PlatformSensitiveInformationFiltering = SecurityConfig.Instance.SensitiveInformationFiltering;
			// The platform-wide filter setting is put in ViewBag before the base manage logic
			// runs.
			base.OnManageExecuting(superordinateId);
		}

		protected override void OnImportExecuting(IEnumerable<Node> models)
		{
			AllSiteImport(models, SiteContext.Current.SiteId);
		}

		protected void AllSiteImport(IEnumerable<Node> models, int siteId)
		{
			// This fetches the site's node with the largest Right value, and imported nodes are
			// placed after it.
			var lastCategory = Logic.FirstOrDefault(x => x.SiteId == siteId, "right desc");

			var left = 1;
			var right = 2;
			if (lastCategory != null)
			{
				left = lastCategory.Right + 1;
				right = lastCategory.Right + 2;
			}

			var moldIds = contentMoldLogic.GetAll().ToList();

			foreach (var model in models)
			{
				// A model with Left or Right at 0 has no position of its own and takes the next
				// free pair.
				var isBottom = model.Left == 0 || model.Right == 0;
				model.SiteId = siteId;
				model.NodeMoldId = model.NodeMoldId ?? 1;
				// When no content molds exist, MoldId stays null.
				model.MoldId = model.MoldId ?? moldIds.FirstOrDefault()?.MoldId;

				// Positioned models are shifted by right - 2. For example, with an existing max
				// Right of 10, left=11 and right=12, so Left 1 and Right 4 become 11 and 14. Each
				// unpositioned node placed before a model raises that shift by 2.
				model.Left = model.Left > 0 ? model.Left + right - 2 : left;
				model.Right = model.Right > 0 ? model.Right + right - 2 : right;

				if (isBottom)
				{
					left += 2;
					right += 2;
				}
			}
		}

		protected override void OnImportExecuted()
		{
			var modelSiteId = SiteContext.Current.SiteId;
			var creator = SiteContext.Current.Admin.AdministratorName;

			Logic.UpdateSiteNodeRouteUrl(modelSiteId);

			siteLogicHelper.ClearSiteViewCache(SiteContext.Current.SiteId);

			// The admin flags must be set first, because the static task below passes isSuperAdmin
			// and administratorId.
			SetIsSuperAdminAndAdministratorId();
			asyncHelper.RunAsync<IStaticHtmlProvider>(staticHtmlProvider => staticHtmlProvider.AddSiteTask(modelSiteId, creator, 300, true, isSuperAdmin, administratorId));
		}

		protected override List<object> ImportIsValid(IEnumerable<Node> models)
		{
			return IsValid(models, SiteContext.Current.SiteId);
		}

		protected List<object> IsValid(IEnumerable<Node> models, int siteId)
		{
			//获取数据库中所有节点标识符
			var ls = Logic.GetMany(x => x.SiteId == siteId).Select(x => x.Identifier).ToList();

			//记数
			int i = 1;
			List<object> errorMsgAndRow = new List<object>();
			if (ls.Count > 0)
			{
				foreach (var model in models)
				{
					List<string> nodeImportValidErrorMsg = new List<string>();

					//直接从数据库中查询出重复的标识符可能在导入的数据中与当前导入的数据产生自身密
					while (ls.Contains(model.Identifier))
					{
						model.Identifier = model.Identifier + "1";
					}

					// Earlier models have already been renamed at this point and later ones have
					// not, so this count compares a mix of adjusted and original identifiers.
					if (models.Count(m => m.Identifier == model.Identifier) > 1)
					{
						nodeImportValidErrorMsg.Add("导入的节点列表中标识符" + model.Identifier + "在导入列表中有重复");
					}

					if (nodeImportValidErrorMsg.Count > 0)
					{
						// Row numbers start at 1 in the order of the models. Only models that have
						// errors get an entry.
						errorMsgAndRow.Add(new
						{
							row = i,
							ErrorMessage = nodeImportValidErrorMsg
						});
					}
					i++;
				}
			}
			return errorMsgAndRow;
		}

		protected void InitContentNodeValue()
		{
			var selectListItems = contentMoldLogic.GetSelectListItems();
			InjectDataSource<int?>(t => t.MoldId, selectListItems);
			// Audit process options are limited to the current site, while mold options are not
			// filtered.
			InjectDataSource<int?>(x => x.AuditProcessId, auditProcessLogic.GetSelectListItems(s => s.SiteId == SiteContext.Current.SiteId));
		}
	}
}
