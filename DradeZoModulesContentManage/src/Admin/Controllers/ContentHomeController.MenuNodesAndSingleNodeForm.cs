/*
 * Serves the admin content tree as JSON and opens the edit page for a single-page node. Nodes are
 * stored as a nested set, so each menu action picks a node's direct children by requiring its Left
 * and Right to fall inside the parent's bounds and its Depth to be one greater. The LINQ
 * predicates are built with PredicateBuilder and handed to nodeLogic, which turns the matching
 * nodes into MenuNodeViewModel items. Each action then projects those items to anonymous objects,
 * so only the listed fields reach the client.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class ContentHomeController : AdminBaseController
    {
        /// <summary>
        /// Unlike GetPermissionMenuNodes, this action filters by no per-node permission list, and
        /// its attributes let any role call it without an anti-forgery token.
        /// </summary>
        [DisableValidateAntiForgeryToken()]
        [AllowAnyRole()]
        public JsonResult GetMenuNodesNoPermission(string keyValue, int moldId, int? nodeId, bool includeArchivedNode = true)
        {
            int siteId = SiteContext.Current.SiteId;
            List<MenuNodeViewModel> result;
            // The predicate starts as always-true so that the optional conditions below can each
            // be added with And.
            Expression<Func<Node, bool>> expression = PredicateBuilder.True<Node>();
            if (!includeArchivedNode)
            {
                expression = expression.And(pi =>  pi.Archived == false);
            }
            // This selects only direct children. For a parent with Left=2, Right=9 and Depth=1, a
            // child with Left=3, Right=4 and Depth=2 matches, but a grandchild at Depth 3 does
            // not. The site condition is applied only in this branch.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                var node = nodeLogic.GetEntity(nodeId.Value);
                expression = expression.And(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1 && n.SiteId == siteId);
                result = nodeLogic.BuildTreeNodeNodesList(nodeLogic.GetMany(expression), false,false).ToList();
            }
            else
            {
                // A moldId of 0 passes null, which means no restriction by mold.
                result = nodeLogic.GetFilterTreeListItems(keyValue, siteId, moldId == 0 ? null:new List<int>() { moldId } , expression, false).ToList();
            }

            return Json(result.Select(c => new { c.TreeParentNodeId, c.ParentId,c.Name, c.Checked, c.IsLeaf,c.IndexUrl, c.IconSkin, c.MoldName,c.MoldID }));
        }


        [DisableValidateAntiForgeryToken()]
        public JsonResult GetPermissionMenuNodes(string keyValue, int moldId, int? nodeId, int? moldTypeId, int? showNodeId)
        {
            // A nonzero siteId query value overrides the current site. int.Parse throws on a value
            // that is not numeric.
            int tempSiteId = int.Parse(Request.Get("siteId", "0"));
            var currentSiteId = tempSiteId == 0 ? SiteContext.Current.SiteId : tempSiteId;
            Expression<Func<Node, bool>> expression = n => n.SiteId == currentSiteId && n.NodeType !=NodeType.Link && n.IsParentAndContentChangeless==false;//新建和编辑节点时不能包含外部链接节点

            if (nodeId.HasValue && nodeId.Value > 0)
            {
                var node = nodeLogic.GetEntity(nodeId.Value);
                expression = expression.And(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1 );
            }

            // Super administrators and site administrators see every node. Anyone else is limited
            // to the ids returned by GetSiteNodeIds for the chosen site.
            if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)//当前站点或当前管理员是超级管理员不进行管控
            {

            }
            else
            {
                var permissionNodeIds = nodeLogic.GetSiteNodeIds(currentSiteId);
                expression = expression.And(n => permissionNodeIds.Contains(n.NodeId));
            }

            List<MenuNodeViewModel> items = new List<MenuNodeViewModel>();
            // A positive moldTypeId takes precedence, and moldId is ignored in that case.
            if (moldTypeId != null && moldTypeId.Value > 0)
            {
                items = nodeLogic.GetFilterTreeListItems(keyValue, currentSiteId, null, expression, false, moldTypeId).ToList();
            }
            else
            {
                items = nodeLogic.GetFilterTreeListItems(keyValue, currentSiteId, moldId == 0 ? null : new List<int>() { moldId },
                    expression, false,null).ToList();
            }

            // A synthetic site root is put first, with TreeParentNodeId 0, no click and MoldID -1.
            // When no items match, no root is added and an empty array is returned.
            if (items.Count > 0)
            {
                List<MenuNodeViewModel> root = new List<MenuNodeViewModel>();
                root.Add(new MenuNodeViewModel()
                {
                    TreeParentNodeId = 0,
                    ParentId =0,
                    Name =siteProvider.GetSiteName(currentSiteId), 
                    NodeStatus = NodeStatus.Open, 
                    DisabledClick = true, 
                    Enable = false,
                    IconSkin = "site",
                    MoldID = -1,
                    MoldTypeId = -1
                });
                root.AddRange(items);
                items = root;
            }



            // showNodeId expands the tree down to that node. The query gets the node and all of
            // its ancestors that are not closed, ordered by Left from the top down. For each of
            // them, its direct children are added so that every level along the path can be shown.
            if (showNodeId.HasValue && showNodeId.Value > 0)
            {
                var node = nodeLogic.GetEntity(showNodeId.Value);
                List<Node> nodes = new List<Node>();
                var parentNode = nodeLogic.GetMany(x => x.NodeStatus != NodeStatus.Close && x.Left <= node.Left && x.Right >= node.Right && x.SiteId == node.SiteId).OrderBy(o => o.Left).ToList();
                foreach (var item in parentNode)
                {
                    nodes.Add(item);
                    var tempNodes = new List<Node>();
                    if (moldTypeId != null && moldTypeId.HasValue && moldTypeId.Value > 0)
                    {
                        // When a mold type is given, only children whose mold has that type are
                        // kept. Children with no MoldId are dropped.
                        var moldIds = contentMoldLogic.GetMany(x => x.MoldType == (MoldType)moldTypeId.Value).Select(x => x.MoldId).ToList();
                        tempNodes = nodeLogic.GetMany(n => n.Left >= item.Left && n.Right <= item.Right && n.Depth == item.Depth + 1 && n.SiteId == node.SiteId && n.MoldId!=null && moldIds.Contains(n.MoldId.Value)).ToList();
                  
                    }
                    else
                    {
                        tempNodes = nodeLogic.GetMany(n => n.Left >= item.Left && n.Right <= item.Right && n.Depth == item.Depth + 1 && n.SiteId == node.SiteId).ToList();
                    }
                    nodes.AddRange(tempNodes);
                }
                var currentNodes = nodeLogic.BuildFirstDepthTreeNodeNodesList(nodes, false).ToList();
                items.AddRange(currentNodes);

                // Nodes can now appear twice. Grouping on TreeParentNodeId keeps the first copy,
                // so the root and the entries already listed win over duplicates added by the
                // expansion.
                items = items.GroupBy(x => x.TreeParentNodeId).Select(x => x.FirstOrDefault()).ToList();
            }

            return Json(items.Select(c => new { c.TreeParentNodeId, c.ParentId,c.DisabledClick, c.Name, c.Enable, c.Visible,c.Checked, c.IndexUrl, c.IconSkin, c.MoldName, c.ContentChangeless, c.PurviewType,c.NodeStatus,c.Archived,c.MoldID,c.MoldTypeId,c.IsParent,c.IsParentAndContentChangeless,c.AnyPendingAuditComment,c.ExistsPendingAudit }));
        }


        /// <summary>
        /// 获取新建模型下拉选择项
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public JsonResult GetMolds(int? nodeId, bool isIncludeChildNode = true)
        {
            int tempSiteId = int.Parse(Request.Get("siteId", "0"));
            var currentSiteId = tempSiteId == 0 ? SiteContext.Current.SiteId : tempSiteId;

            // The base predicate keeps only this site's nodes that are not links.
            Expression<Func<Node, bool>> expression = n => n.SiteId == currentSiteId && n.NodeType != NodeType.Link; //下属节点可以建其它任意模型的内容;
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                var node = nodeLogic.GetEntity(nodeId.Value);
                if (node != null)
                {
                    // The distinct molds of the node's direct children are returned. A node with
                    // no children gives an empty list here, not the fallback below.
                    if (isIncludeChildNode)
                    {
                        expression = expression.And(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1);
                        var data = nodeLogic.GetMany(expression)?.Select(n => n.Mold)?.Distinct();
                        if (data!=null)
                        {
                            return Json(data);
                        }
                    }

                    // Otherwise the node's own mold is returned as a single object, not as a list.
                    if (node.MoldId.HasValue)
                    {
                        var nodeMold = contentMoldLogic.GetEntity(node.MoldId.Value);
                        return Json(nodeMold);
                    }
                }
            }

            // If there is no nodeId, no node is found, or the node has no mold, every mold is
            // returned.
            return Json(contentMoldLogic.GetAll());
        }

        #region 知识库相关
        /// <summary>
        /// 获取可展示知识库菜单。
        /// </summary>
        /// <param name="keyValue"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken()]
        [AllowAnyRole()]
        [NotSiteConstraintDataPurview]
        public JsonResult GetKnowledgeRepositoryMenuNodes(string keyValue, int? nodeId)
        {
            // The predicate has no site condition, and siteId is passed to
            // GetKnowledgeRepositoryTreeListItems separately. A mold id of 0 becomes an empty list
            // rather than null.
            int moldId = knowledgeRepositoryHelper.GetKnowledgeRepositoryMoldId();
            int siteId = SiteContext.Current.SiteId;
            Expression<Func<Node, bool>> expression = n => n.NodeType != NodeType.Link;

            if (nodeId.HasValue && nodeId.Value > 0)
            {
                var node = nodeLogic.GetEntity(nodeId.Value);
                expression = expression.And(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1);
            }

            var items = nodeLogic.GetKnowledgeRepositoryTreeListItems(keyValue, siteId, moldId == 0 ? new List<int>() : new List<int>() { moldId }, expression,false).ToList();
            return Json(items.Select(c => new { c.TreeParentNodeId, c.ParentId, c.DisabledClick, c.Name, c.Enable, c.Visible, c.Checked, c.IndexUrl, c.IconSkin, c.MoldName, c.ContentChangeless, c.PurviewType,c.NodeStatus,c.Archived }));
        }
        #endregion

        #region 单页节点
        /// <summary>
        /// The attribute checks the Edit permission on the nodeId argument. Single nodes get the
        /// base editor toolbar, and every other node type gets the simple one.
        /// </summary>
        [HttpGet]
        [NodePermissionSetPermission("nodeId", Purview = "Edit")]
        public ActionResult ModifySingleNode(int nodeId)
        {
            var node = nodeLogic.GetEntity(n => n.NodeId == nodeId);
            //常规管理视图编辑页的导航按钮，我们应该显示为：后退、保存、取消。 
            ViewBag.EditState = EditState.Modify;

            ViewBag.MultimodeUEditorToolBar = node.NodeType == NodeType.Single ? ToolBar.BaseToolBar : ToolBar.SimpleToolBar;

            ViewBag.PageTitle = "修改单页节点";
            return View("~/Admin/Views/ContentManage/Node/ModifySingleNode.cshtml", node);
        }
       
        #endregion
    }
}
