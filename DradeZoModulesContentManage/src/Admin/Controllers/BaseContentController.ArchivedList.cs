/*
 * Builds the admin page that lists archived content for one content mold, optionally limited to
 * one node. It first settles the node id: a "superordinateid" query value overrides the argument,
 * and 0 means no node. It then resolves the current site and the mold and fills ViewBag with the
 * molds in use, the node tree, the selected node's ancestor chain, permissions, audit steps and a
 * department tree. It then renders the view with an empty model. All data is read through the
 * logic objects held by the controller, and nothing is written back.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 共用行为内容管理控制器
    /// </summary>
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>
        where TModel : class,IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 已归档内容列表
        /// </summary>
        /// <param name="moldId">内容类型</param>
        /// <param name="nodeId">节点ID</param>
        /// <param name="pageSourceType">分页跳转类型</param>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult ArchivedList(int moldId, int? nodeId, PageSourceType? pageSourceType)
        {
            // Defaults used when no page source type is given: an empty name and 0.
            var pageSourceTypeStr = string.Empty;
            var pageSourceTypeInt = 0;
            if (pageSourceType != null)
            {
                pageSourceTypeStr = pageSourceType.ToString();
                // Convert.ToInt32 on the boxed enum yields its underlying numeric value.
                pageSourceTypeInt = Convert.ToInt32(pageSourceType);
            }

            ViewBag.PageSourceType = pageSourceTypeStr;
            ViewBag.pageSourceTypeInt = pageSourceTypeInt;

            // A non-empty superordinateid query value replaces the nodeId argument; int.Parse
            // throws on non-numeric text.
            var superordinateId = Request.Query("superordinateid");
            if (!string.IsNullOrEmpty(superordinateId))
            {
                nodeId = int.Parse(superordinateId);
            }

            // Node 0 is treated as no node, so the later branches take the all-nodes paths.
            if (nodeId == 0)
            {
                nodeId = null;
            }

            var site = siteLogic.GetEntity(s => s.SiteId == SiteContext.Current.SiteId);

            // moldId is first matched against the numeric value of the mold type, and only if
            // nothing matches is it looked up as a mold key.
            var mold = ContentMoldLogic.GetEntity(c => (int)c.MoldType == moldId);
            if (mold == null)
            {
                mold = ContentMoldLogic.GetEntity(moldId);
            }

            ViewBag.SiteName = site.SiteName;

            ViewBag.MoldId = moldId;
            // Starts at 0 and is overwritten below when a node is selected.
            ViewBag.NodeId = 0;
            ViewBag.MoldType = ControllerContext.RouteData.Values["controller"];

            // With no node, every node is scanned; otherwise only the children of the given node.
            var nodeList = !nodeId.HasValue ? contentNodeLogic.GetAllNodeList() : contentNodeLogic.GetChildNodeList(nodeId.Value);

            // Only non-archived nodes that carry a mold contribute, and duplicate mold types are
            // removed when the mold list is built.
            var moldIds = from n in nodeList where n.MoldId.HasValue && n.Archived == false select n.MoldId;
            var moldList = (from c in ContentMoldLogic.GetMany(x => moldIds.Contains(x.MoldId)) select c).ToList();
            ViewBag.MoldList = (from c in moldList select c.MoldType).Distinct();

            //展开当前栏目树
            var nodes = contentNodeLogic.GetTreeListItemsBySiteIdAndMoldType(SiteContext.Current.SiteId, mold.MoldType, nodeId);

            //替换Items数据源
            InjectDataSource(s => s.NodeId, nodes);

            //得到拥有权限的栏目
            var permissionNodeIds = contentNodeLogic.GetNodeIds();

            ViewBag.PageTitle = ViewBag.StatusName = "已归档内容管理";
            if (nodeId != null && nodeId > 0)
            {
                ViewBag.NodeId = nodeId;
                var currentNode = contentNodeLogic.GetEntity(nodeId.Value);
                ViewBag.NodeName = currentNode.NodeName;

                // Left and Right are nested-set bounds, so this keeps the current node and its
                // ancestors. For example, with a current node of 5..6, the ranges 1..10 and 4..7
                // match but 8..9 does not. Only permitted nodes are kept, ordered from the root
                // down.
                ViewBag.NodeList = contentNodeLogic.GetMany(x => x.Left <= currentNode.Left && x.Right >= currentNode.Right && permissionNodeIds.Contains(x.NodeId)).OrderBy(o => o.Left).ToList();

                InjectNodePermission(nodeId.Value);
            }
            else
            {
                // With no node selected, permissions come from the controller's SuperordinateId.
                InjectNodePermission(this.SuperordinateId);
            }

            ViewBag.NodePurviewList = contentNodeLogic.GetChildNodePurviewList(nodeId);

            ViewBag.Status = Status.Filing;
            InjectAuditProcessStepDataToManage();
            ViewBag.ModelDisplayName = mold.MoldName;

            //为列表注入部门树
            InjectDataSource<int?>(s => s.DepartmentId, dispatchDepartmentLogic.GetCurrentSiteGlobalDepartment(null).BuildTreeSetList(pi => pi.DepartmentName, v => v.DepartmentId, null, null));

            // The blank model only gives the view its type; this action loads no content rows
            // itself.
            return View(new TModel());
        }
    }
}
