/*
 * Two POST grid endpoints build a LINQ filter for content of the controller's TModel type, run one
 * paged query with it and return a GridResult. Both first get the node IDs the signed-in admin may
 * manage. They then AND a status clause, a node-membership clause and any non-null rules from
 * helper methods onto one expression. The first endpoint passes the page through a chain of list
 * transforms and attaches per-row action permissions. The second serves related-content picking:
 * it skips rows with an ActualContentId and can hide one content ID named in the request.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
		where TModel : class, IContent, new()
		where TLogic : BaseContentLogic<TModel>
		where THistory : BaseHistory, new()
		where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
	{
		#region 内容管理统一方法(供内容管理下对应子类调用)

		/// <summary>
		/// 获取指定节点内所有允许当前登录管理员管理的指定类型的内容的分页列表
		/// </summary>
		[NotSiteConstraintDataPurview]
		[ValidateAntiForgeryToken]
		[HttpPost]
		public virtual ActionResult GetMoldContentList(PageSearchParameters searchParameters, int? moldId, int? nodeId, ICollection<string> gridActionPurviews)
		{
			//获取指定节点内所有允许当前登录管理员管理的节点ID集合
			int? parentNodeId = nodeId;
			// Runs before any rule builder reads searchParameters.
			FormatsearchParameters(searchParameters);
			List<int> permissionNodeIds = null;
			if (moldId != null)
			{
				if (parentNodeId != null && parentNodeId != 0)
				{
					// A concrete nonzero node overrides the requested mold: with moldId 3 and a
					// node whose MoldId is 5, the node lookup uses 5.
					moldId = contentNodeLogic.GetEntity(x => x.NodeId == parentNodeId).MoldId;
				}
				permissionNodeIds = contentNodeLogic.GetOpenNodeIds(parentNodeId, moldId).ToList();
			}
			else
			{
				// Without a moldId, the model class name must equal a MoldType member name, or
				// Enum.Parse throws ArgumentException.
				var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
				permissionNodeIds = contentNodeLogic.GetOpenNodeIds(parentNodeId, null, moldType).ToList();
			}

			//产生条件表达式
			//1、状态条件表达式：已采用，已通过，待采用，未采用
			Status[] includeStatus =
			{
				Status.Approve,
				Status.ApproveWait,
				Status.PendingAudit,
				Status.Audit
			};

			#region 状态条件表达式和允许管理的栏目的条件表达式

			// permissionNodeIds is captured by the lambda, so the list's contents are read only
			// when the query is evaluated.
			Expression<Func<TModel, bool>> funStatusAndPermissionNodeIds =
				m => includeStatus.Contains(m.Status) && permissionNodeIds.Contains(m.NodeId.Value);

			#endregion

			#region 允许管理的栏目的条件表达式

			// With no permitted nodes the range rule is skipped, and the Contains clause above
			// then matches no row.
			if (permissionNodeIds.Any())
			{
				// One node uses the single-ID overload of ContentRangeExpression, and several
				// nodes use the array overload.
				funStatusAndPermissionNodeIds = funStatusAndPermissionNodeIds.And(permissionNodeIds.Count == 1
					? Logic.ContentRangeExpression(permissionNodeIds.First())
					: Logic.ContentRangeExpression(permissionNodeIds.ToArray()));
			}

			#endregion

			#region 根据指定特殊的条件搜索按钮组设置不同的查询条件

			// Each optional rule below is ANDed on only when its builder returns non-null.
			Expression<Func<TModel, bool>> funSetMoldContentListRules = SetMoldContentListRules(searchParameters);
			if (funSetMoldContentListRules != null)
			{
				funStatusAndPermissionNodeIds = funStatusAndPermissionNodeIds.And(funSetMoldContentListRules);
			}

			#endregion

			#region 根据状态栏类型设置不同的字段查询条件

			Expression<Func<TModel, bool>> funStatusBarType = Logic.SetStatusBarTypeRule(searchParameters);

			if (funStatusBarType != null)
			{
				funStatusAndPermissionNodeIds = funStatusAndPermissionNodeIds.And(funStatusBarType);
			}

			#endregion

			#region 查询管理员权限限制

			// searchParameters is passed by ref, so the timeout, paging and NotPage steps after it
			// read whatever object this call leaves there.
			Expression<Func<TModel, bool>> funSetInputterRule = Logic.SetInputterRule(ref searchParameters);
			if (funSetInputterRule != null)
			{
				funStatusAndPermissionNodeIds = funStatusAndPermissionNodeIds.And(funSetInputterRule);
			}

			#endregion


			#region [1]查询统计时间（发布时间）超过一定的时间

			// Returns nothing and acts on searchParameters, so it must run after the rule builders
			// and before the query.
			Logic.SetTimeoutForSearchContent(searchParameters);

			#endregion

			//获取分页列表
			IPagedList<TModel> pagedList = Logic.GetPagedListByComplexFilter(searchParameters, funStatusAndPermissionNodeIds);
			// Each transform receives the page returned by the previous one, so they run in this
			// order.
			pagedList = Logic.ModifyInputterOfList(pagedList); //替换特殊字符判断标志
			pagedList = SubstringInputterOfTitle(pagedList); //处理标题特殊字符，根据规则截取内容
			pagedList = GetActualContentOfList(pagedList);
			pagedList = Logic.SetUserNickNameOfList(pagedList); //替换投稿人昵称
			pagedList = SetNodeData(pagedList);
			pagedList = SetGlobalDepartmentData(pagedList);
			// Action permissions are worked out from the fully transformed page.
			IList<PageGridActionPurview> otherGridActionPurviews = GetOperateColumnPurviews(pagedList, gridActionPurviews);
			//返回GridResult对象
			GridResult result = GridResult.Create(pagedList, otherGridActionPurviews);
			// For an unpaged request the grid gets PageCount 0 and PageIndex 1.
			if (searchParameters.NotPage)
			{
				result.PageCount = 0;
				result.PageIndex = 1;
			}
			return result;
		}

		/// <summary>
		/// 获取指定节点内所有允许当前登录管理员管理的指定类型的内容的分页列表
		/// </summary>
		[NotSiteConstraintDataPurview]
		[ValidateAntiForgeryToken]
		[HttpPost]
		public virtual ActionResult GetMoldContentListForRelatedContent(PageSearchParameters searchParameters, int? nodeId)
		{
			//获取指定节点内所有允许当前登录管理员管理的节点ID集合
			int? parentNodeId = nodeId;
			var moldType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
			FormatsearchParameters(searchParameters);
			// Mold ID 0 is passed here, unlike the null passed in GetMoldContentList.
			List<int> permissionNodeIds = contentNodeLogic.GetOpenNodeIds(parentNodeId, 0, moldType).ToList();

			//产生条件表达式
			Expression<Func<TModel, bool>> funStatus = m => (Convert.ToInt32(m.Status) == 99
											|| Convert.ToInt32(m.Status) == 98
											|| Convert.ToInt32(m.Status) == 0
											|| Convert.ToInt32(m.Status) == 1) && (m.ActualContentId.HasValue == false);

			// A missing value becomes -1, and a non-numeric value makes Convert.ToInt32 throw
			// FormatException.
			var noDisplayBaseMoldId = Convert.ToInt32(string.IsNullOrEmpty(Request.Get("noDisplayBaseMoldId")) ? "-1" : Request.Get("noDisplayBaseMoldId"));
			//取得栏目的类型
			Node node = contentNodeLogic.GetEntity(x => x.NodeId == parentNodeId.Value);
			// baseMoldType is null when the node has no MoldId or when no mold entity is found for
			// it.
			var baseMoldType = node.MoldId != null ? ContentMoldLogic.GetEntity(node.MoldId.Value)?.MoldType : null;
			var noDisplayContentId = Convert.ToInt32(string.IsNullOrEmpty(Request.Get("noDisplayContentId")) ? "-1" : Request.Get("noDisplayContentId"));
			// The content ID is excluded when the node has no mold type or its numeric mold type
			// equals noDisplayBaseMoldId. For example, with noDisplayBaseMoldId 4 and a node of
			// mold type 4, the row with ID noDisplayContentId is left out.
			if (baseMoldType == null || (int)baseMoldType == noDisplayBaseMoldId)
				funStatus = funStatus.And(m => m.ContentId != noDisplayContentId);
			// Unlike GetMoldContentList, membership is ANDed onto the status clause after the
			// exclusion, so both are kept.
			Expression<Func<TModel, bool>> funStatusAndPermissionNodeIds = funStatus.And(m => permissionNodeIds.Contains(m.NodeId.Value));
			//允许管理的栏目
			if (permissionNodeIds.Any())
			{
				funStatusAndPermissionNodeIds = funStatusAndPermissionNodeIds.And(permissionNodeIds.Count == 1
					? Logic.ContentRangeExpression(permissionNodeIds.First())
					: Logic.ContentRangeExpression(permissionNodeIds.ToArray()));
			}

			//根据指定特殊的条件搜索按钮组设置不同的查询条件
			Expression<Func<TModel, bool>> funSetMoldContentListRules = SetMoldContentListRules(searchParameters);
			if (funSetMoldContentListRules != null)
			{
				funStatusAndPermissionNodeIds = funStatusAndPermissionNodeIds.And(funSetMoldContentListRules);
			}

			//获取分页列表
			IPagedList<TModel> pagedList = Logic.GetPagedListByComplexFilter(searchParameters, funStatusAndPermissionNodeIds);
			pagedList = Logic.ModifyInputterOfList(pagedList); //替换特殊字符判断标志
			pagedList = SubstringInputterOfTitle(pagedList); //处理标题特殊字符，根据规则截取内容

			//返回GridResult对象
			GridResult result = GridResult.Create(pagedList);
			if (searchParameters.NotPage)
			{
				result.PageCount = 0;
				result.PageIndex = 1;
			}
			return result;
		}
        #endregion
    }
}
