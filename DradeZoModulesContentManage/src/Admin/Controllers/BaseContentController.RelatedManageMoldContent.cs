/*
 * Part of the generic content controller that serves the admin page for content tied to a related
 * content mold, and the paged grid data behind it. RelatedManageMoldContent loads the mold and,
 * when given, the node, puts their names, mold type and two hidden-content query values into
 * ViewBag, adds audit step data, and renders the RelatedContentManage view. GetList starts with a
 * status filter and ANDs on node-range, status-bar and inputter rules. It then pages the matching
 * content through Logic, fills in each row's related data in a fixed sequence, and wraps the rows
 * with the allowed actions in a grid result.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理控制器基类
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic>
        : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>管理相关模型的内容/如直播的互动消息,如视频的点播记录. <param name="moldId">相关内容模型 Id</param><param name="nodeId">栏目 Id</param></summary>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public virtual ActionResult RelatedManageMoldContent(int moldId, int? nodeId)
        {
            var contentMold = ContentMoldLogic.GetEntity(moldId);
            // The display name and manage title are set only when no title was supplied earlier,
            // but the node name below replaces PageTitle whenever a node id is given.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.ModelDisplayName = contentMold.MoldName;
                ViewBag.PageTitle = GetManagePageTitle();
            }

            // The view gets the mold type both as its integer value and as the enum itself.
            ViewBag.BaseMoldId = (int)contentMold.MoldType;

            ViewBag.CurrentMoldType = contentMold.MoldType;
            // nodeId is declared optional; the node name and title are read only when it is given.
            ViewBag.NodeId = nodeId;
            if (nodeId.HasValue)
            {
                ViewBag.NodeName = contentNodeLogic.GetEntity(x => x.NodeId == nodeId.Value).NodeName;
                var node = contentNodeLogic.GetEntity(nodeId.Value);
                ViewBag.PageTitle = node.NodeName;
            }

            // These two request values are handed to the view unchanged; this action does not
            // check or parse them.
            ViewBag.NoDisplayContentId = Request.Get("noDisplayContentId");
            ViewBag.NoDisplayBaseMoldId = Request.Get("noDisplayBaseMoldId");


            // Audit step data is added before the view is returned, so the page can use it when it
            // renders.
            InjectAuditProcessStepDataToManage();
            return View("RelatedContentManage", new Admin.ViewModels.RelatedContentManageViewModel());
        }

        /// <summary>获得内容列表 <param name="searchParameters">分页、排序、搜索参数集</param><param name="gridActionPurviews">可执行操作</param><strong>路由:</strong>BaseContent/GetList</summary>
        [NotSiteConstraintDataPurview]
        [AdminAuthorize("BaseContent", "Manage")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult GetList(PageSearchParameters searchParameters, ICollection<string> gridActionPurviews)
        {
            FormatsearchParameters(searchParameters);
            // The MoldId rule is taken out of the rules, so the generic list query never filters
            // on it directly.
            searchParameters.Where.Rules.Remove(searchParameters.ShiftQueryRule("MoldId"));
            var nodeIdRule = searchParameters.ShiftQueryRule("NodeId");
            // Int32.Parse throws when the rule's text is not an integer, so a request without a
            // numeric NodeId fails here.
            int nodeId = Int32.Parse(nodeIdRule.Data);
            // Only draft, pending-audit and audited content is kept; every later condition is
            // ANDed on, so it can only narrow this set.
            Expression<Func<TModel, bool>> exp = x => x.Status == Status.Draft ||
                                                      x.Status == Status.PendingAudit ||
                                                      x.Status == Status.Audit;

            // A node id of zero or less skips node scoping, and the NodeId rule is not removed in
            // that case.
            if (nodeId > 0)
            {
                searchParameters.Where.Rules.Remove(nodeIdRule);
                var openNodes = new
                {
                    permissionNodeIds = contentNodeLogic.GetOpenNodeIds(nodeId)
                };
                // When GetOpenNodeIds returns no ids, no node condition is added at all rather
                // than one that matches nothing.
                if (openNodes.permissionNodeIds.Length > 0)
                {
                    exp = exp.And(x => openNodes.permissionNodeIds.Contains(x.NodeId.Value));

					// The overload is picked by count: for open ids [5] the call is
					// ContentRangeExpression(5), and for [5, 8] the array overload gets both ids.
					exp = exp.And(openNodes.permissionNodeIds.Length == 1?Logic.ContentRangeExpression(openNodes.permissionNodeIds.First()): Logic.ContentRangeExpression(openNodes.permissionNodeIds));
                }
            }

            var statusBarRule = Logic.SetStatusBarTypeRule(searchParameters);
            if (statusBarRule != null)
            {
                exp = exp.And(statusBarRule);
            }

            //特殊的查询规则,针对内容录入员自己录入的内容
            Expression<Func<TModel, bool>> inputterExpression = Logic.SetInputterRule(ref searchParameters);
            if (inputterExpression != null)
            {
                exp = exp.And(inputterExpression);
            }
            SetListRules(searchParameters);
            Logic.SetTimeoutForSearchContent(searchParameters);
            var pageData = Logic.GetPagedListByComplexFilter(searchParameters, exp);
            // Each row pass takes the list returned by the previous one, so the order in which
            // these passes run is kept.
            pageData = Logic.ModifyInputterOfList(pageData);
            pageData = GetActualContentOfList(pageData);
            pageData = Logic.SetUserNickNameOfList(pageData);

            pageData = SetNodeData(pageData);
            pageData = SetGlobalDepartmentData(pageData);
            var columnCollection = GetOperateColumnPurviews(pageData, gridActionPurviews);
            var gridData = GridResult.Create(pageData, columnCollection);
            // For unpaged requests the grid reports zero pages with index 1, so it shows the whole
            // result as one page.
            if (searchParameters.NotPage)
            {
                gridData.PageCount = 0;
                gridData.PageIndex = 1;
            }
            return gridData;
        }
    }
}
