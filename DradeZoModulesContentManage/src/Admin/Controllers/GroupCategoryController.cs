/*
 * Administers a nested-set tree of group categories. Deletes are refused while public information
 * references the node or any descendant. A batch form turns hyphen-indented text lines into new
 * nodes: BatchCreate builds them in memory with provisional Left and Right values, repairs the
 * nesting, shifts existing nodes to open a gap, then adds the batch.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	/// <summary>
	/// 组配分类控制器
	/// </summary>
	[LicensedModule("ContentManage")]
	[Area("ContentManage")]
	public class GroupCategoryController : AdminTreeController<GroupCategory, GroupCategoryLogic>
	{
		private readonly GroupCategoryService groupCategoryService;
		/// <summary>
		/// Used only by the two delete actions, to check the category subtree for public
		/// information.
		/// </summary>
		private readonly PublicInformationLogic publicInformationLogic;
		public GroupCategoryController(GroupCategoryLogic logic, GroupCategoryService groupCategoryService, 
			PublicInformationLogic publicInformationLogic, ILogger<GroupCategoryController> logger) : base(logic,logger)
		{
			this.groupCategoryService = groupCategoryService;
			this.publicInformationLogic = publicInformationLogic;
		}

		[ValidateAntiForgeryToken]
		[HttpPost]
		public override ActionResult Delete(int id)
		{
			// The descendants plus the node itself form the set that must be free of public
			// information before deleting.
			var ids = Logic.GetChildrenNodes(id).Select(x => x.GroupCategoryId).ToList();
			ids.Add(id);
			if (publicInformationLogic.Exists(pi => ids.Contains(pi.GroupCategoryId ?? 0)))
			{
				return ErrorMessage("删除失败，所选组配分类或其子分类下存在公开信息，请先处理！", "", "", false);
			}

			return base.Delete(id);
		}

		[ValidateAntiForgeryToken]
		[HttpPost]
		public override ActionResult DeleteAndBackToManage(int id)
		{
			// Same guard as Delete, applied before the base DeleteAndBackToManage runs.
			var ids = Logic.GetChildrenNodes(id).Select(x => x.GroupCategoryId).ToList();
			ids.Add(id);
			if (publicInformationLogic.Exists(pi => ids.Contains(pi.GroupCategoryId ?? 0)))
			{
				return ErrorMessage("删除失败，所选组配分类或其子分类下存在公开信息，请先处理！", "", "", false);
			}

			return base.DeleteAndBackToManage(id);
		}

		/// <summary>
		/// 组配分类批量添加
		/// </summary>
		/// <returns></returns>
		[AdminAuthorize("Edit")]
		[HttpGet]
		public ActionResult BatchCreate()
		{
			ViewBag.PageTitle = "批量添加组配分类";

			InjectDataSource(u => u.ParentId, Logic.GetTreeListItems(null));

			return View(new BatchCreateGroupViewModel());
		}

		/// <summary>
		/// 组配分类批量添加(POST)
		/// </summary>
		/// <returns></returns>
		[ValidateAntiForgeryToken]
		[HttpPost, DataChanged, AdminAuthorize("Edit"), NotSiteConstraintDataPurview]
		public ActionResult BatchCreate(BatchCreateGroupViewModel model)
		{
			ViewBag.EditState = EditState.Create;
			// Set when any category exists; it selects the starting Left value and whether
			// existing nodes are shifted.
			bool dataLess = false;//是否已有记录
			var allNodes = Logic.GetMany(n => true);//全部数据
			var parentNode = model.ParentId.HasValue ? Logic.GetEntity(model.ParentId.Value) : null;//父节点
			if (allNodes.Any())
			{
				dataLess = true;
			}
			const string separator = "-"; //层级分隔符
			// Each non-blank line becomes one node; a null NodeNames makes the StringReader
			// constructor throw.
			StringReader rdr = new StringReader(model.NodeNames); //读取录入文本
			int id = 1; //组配ID从1开始依次递增 
			var leftStartNum = 0;//左值开始数字

			if (parentNode != null)//追加操作
			{
				// Under a parent, the new nodes start at the parent's current Right, which the
				// shift below pushes past them.
				leftStartNum = parentNode.Right;
			}
			else
			{
				if (dataLess)//已存在数据
				{
					// Without a parent, the batch goes after the largest existing Right, so the
					// shift touches no existing node.
					leftStartNum = allNodes.OrderBy(n => n.Right).Last().Right + 1;
				}
			}

			//存储组配分类的列表
			List<GroupCategory> groupCategoryList = new List<GroupCategory>();
			while (rdr.Peek() > 0)
			{
				var lineText = rdr.ReadLine();  //读取一行
				if (string.IsNullOrWhiteSpace(lineText.Trim()))
				{
					continue;
				}

				var depth = parentNode != null ? (parentNode.Depth + 1) : 0; //层级，从0级开始
				// Each leading "-" adds one level, but every hyphen splits, so "a-b" becomes depth
				// 1 named "b".
				var labels = lineText.TrimEnd().Split(new[] { separator }, StringSplitOptions.None);
				var indent = labels.Length - 1;

				//每一行，加一个层级深度
				depth = depth + indent;

				// Provisional values treat each node as a leaf: lines A, -B, --C, -D starting at 0
				// give A 0-1, B 1-2, C 2-3, D 5-6.
				var newNode = new GroupCategory()
				{
					GroupCategoryId = id,
					Depth = depth,
					GroupCategoryName = labels.Last().Trim(),
					Left = leftStartNum + ((id * 2) - 2) - indent,
					Right = leftStartNum + ((id * 2) - 1) - indent
				};
				groupCategoryList.Add(newNode);
				id++;
			}
			//最后重排顺序,ParentId不变，Depth不变，只重排Left与Right

			foreach (var node in groupCategoryList)
			{
				// In id order, each earlier node whose Right reaches this node's Left grows by 2;
				// the example ends as A 0-7, B 1-4, C 2-3, D 5-6.
				var nodes = groupCategoryList.FindAll(n => n.GroupCategoryId < node.GroupCategoryId && n.Right >= node.Left);
				foreach (GroupCategory n in nodes)
				{
					n.Right = n.Right + 2;
				}
			}

			foreach (GroupCategory node in groupCategoryList)
			{
				// The sequential ids only ordered the batch and are reset to 0 before the nodes
				// are added.
				node.GroupCategoryId = 0;
			}

			if (dataLess)//已存在数据,执行批量更新
			{
				// Opens two slots per new node: with a parent at Right 10 and 3 new nodes, its
				// Right becomes 16 and every later Left and Right moves by 6.
				var nodesCount = 2 * groupCategoryList.Count;
				Logic.BatchUpdate(n => n.Right >= leftStartNum,
					n => new GroupCategory()
					{
						Right = n.Right + nodesCount
					});
				Logic.BatchUpdate(n => n.Left >= leftStartNum && n.Right >= leftStartNum,
					n => new GroupCategory()
					{
						Left = n.Left + nodesCount
					});
			}
			Logic.BatchAdd(groupCategoryList);
			AfterModelSaved();
			return CreateSuccessMessage();
		}


		protected override void OnEditExecuting(GroupCategory model)
		{
			InjectDataSource(u => u.ParentId, Logic.GetTreeListItems(null));
		}

		protected override void OnDataChangedActionExecuted(ActionExecutedContext filterContext)
		{
			// Unlike FileCategoryController, this override skips the base call and only clears the
			// cache.
			Logic.ClearCache();
		}
	}
}
