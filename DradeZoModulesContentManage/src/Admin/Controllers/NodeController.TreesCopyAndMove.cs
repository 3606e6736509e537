/*
 * Serves the admin node trees and runs node copy and cross-site move. Each tree endpoint reads the
 * current site from SiteContext, filters nodes to those the administrator may use, and returns
 * anonymous JSON objects for a client tree. The first-level and sub-node endpoints set IsParent,
 * so a client can load children on demand by calling GetSubPermissionNodes with a node id.
 * CopySubTree copies through the logic layer, then finds the new copy by its nested-set Left/Right
 * values, refreshes its route URL and caches, and queues static page generation. MoveNode hands
 * the move to a helper, clears caches for both sites and starts an asynchronous route refresh.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Security;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    ///     节点管理
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        #region 获取相关节点数据


        /// <summary>
        ///     获取摸板关联节点树
        /// </summary>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult NodeTree(ICollection<int> ids, int moldId, int? siteId)
        {
            // Only passes the request values to the view through ViewBag; no nodes are loaded
            // here.
            ViewBag.MoldId = moldId;
            ViewBag.ids = ids;
            ViewBag.siteId = siteId;
            return View();
        }


        #region 权限分配界面使用


        /// <summary>
        ///     获取节点树，用于管理员分配权限，设置该管理员的权限节点
        ///     可根据节点名称搜索节点，以便快速定位
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult GetPermissionNodesByKeyValue(int moldId, string keyValue)
        {
            var siteId = SiteContext.Current.SiteId;

            // A moldId of 0 turns off the mold filter by passing null instead of a one-item list.
            // The predicate keeps nodes of the current site that are not links, appear in the
            // permission id list and are not flagged IsParentAndContentChangeless.
            var permissionNodeIds = nodeLogic.GetNodeIds();
            var nodes =
                nodeLogic.GetFilterTreeListItems(keyValue, siteId, moldId == 0 ? null : new List<int> { moldId },
                    n => n.SiteId == siteId && n.NodeType != NodeType.Link &&
                         permissionNodeIds.Contains(n.NodeId) && !n.IsParentAndContentChangeless).ToList();
            return
            Json(
                nodes.Select(
                    c =>
                        new
                        {
                            c.TreeParentNodeId,
                            c.ParentId,
                            text = c.Name,
                            c.Enable,
                            c.Visible,
                            c.Checked,
                            c.IndexUrl,
                            c.IconSkin,
                            c.MoldName,
                            ContentChangeless = c.ContentChangeless
                        }));

        }
        /// <summary>
        ///     获取第一级栏目数据
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult GetFirstPermissionNodes(int moldId)
        {
            var siteId = SiteContext.Current.SiteId;
            var permissionNodeIds = nodeLogic.GetNodeIds();
            // Depth == 0 limits the result to top-level nodes. Unlike the keyword search, this
            // filter does not exclude IsParentAndContentChangeless nodes.
            var nodes = nodeLogic.GetFilterTreeListItems(null, siteId, moldId == 0 ? null : new List<int> { moldId },
                        n => n.SiteId == siteId && n.NodeType != NodeType.Link && n.Depth == 0 && permissionNodeIds.Contains(n.NodeId),
                        isAllNode: true).ToList();
            return Json(nodes.Select(c =>
                    new
                    {
                        c.TreeParentNodeId,
                        c.ParentId,
                        text = c.Name,
                        c.Enable,
                        c.Visible,
                        c.Checked,
                        c.IndexUrl,
                        c.IconSkin,
                        c.MoldName,
                        ContentChangeless = c.ContentChangeless,
                        IsParent = !c.IsLeaf
                    })
                    );
        }
        /// <summary>
        ///       获取子分类
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public JsonResult GetSubPermissionNodes(int moldId, int nodeId)
        {
            var siteId = SiteContext.Current.SiteId;
            var node = nodeLogic.GetEntity(nodeId);
            var permissionNodeIds = nodeLogic.GetNodeIds();
            // Children are found by nested-set containment plus depth. For example, with a parent
            // at Left 4, Right 11, Depth 1, a node at Left 5, Right 6, Depth 2 is returned. A
            // grandchild at Depth 3 lies inside the same range but is dropped by the depth test.
            var nodes =
                nodeLogic.GetFilterSubNodeListItems(siteId,
                    moldId == 0 ? null : new List<int> { moldId}
                    , n => n.SiteId == siteId && n.NodeType != NodeType.Link && n.Left > node.Left && n.Right < node.Right
                    && n.Depth == node.Depth + 1 && permissionNodeIds.Contains(n.NodeId)
                    , true).ToList();
            return
            Json(nodes.Select(c =>
                    new
                    {
                        c.TreeParentNodeId,
                        c.ParentId,
                        text = c.Name,
                        c.Enable,
                        c.Visible,
                        c.Checked,
                        c.IndexUrl,
                        c.IconSkin,
                        c.MoldName,
                        ContentChangeless = c.ContentChangeless,
                        IsParent = !c.IsLeaf
                    })
                    );
        }

        #endregion


        /// <summary>
        ///     获取节点树，可操作的节点树
        ///     注：因为站点切换操作，需要加上站点ID过滤条件
        /// </summary>
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [DisableValidateAntiForgeryToken]
        public JsonResult GetSendPermissionMenuNodes(int moldType)
        {
            var siteId = SiteContext.Current.SiteId;
            // Starts from an always-true expression and ANDs on the conditions. Only open,
            // unarchived nodes of the current site qualify, excluding link and single-page nodes,
            // and each node must also be in the "Edit" permission list.
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(n => n.SiteId == siteId && n.NodeType != NodeType.Link
                                           && n.IsParentAndContentChangeless == false && n.NodeType != NodeType.Single && n.Archived == false && n.NodeStatus == NodeStatus.Open);

            var permissionNodeIds = nodeLogic.GetPermissionNodeIds("Edit");
            predicate = predicate.And(n => permissionNodeIds.Contains(n.NodeId) && !n.IsParentAndContentChangeless);

            //只获取文章类型模型绑定的节点
            var moldIds = new List<int>();
            // Only moldType 1 fills the list, with all Article molds. Any other value leaves an
            // empty list rather than the null that the permission endpoints pass for "no mold
            // filter".
            if (moldType == 1)
            {
                moldIds = contentMoldLogic.GetMany(x => x.MoldType == MoldType.Article).Select(x => x.MoldId).ToList();
            }

            var nodes = Logic.GetFilterTreeListItems(null, siteId, moldIds, predicate).ToList();
            // This JSON uses lowercase id/parentId keys and exposes Checked under "node", a
            // different shape from the permission endpoints.
            return
                Json(
                    nodes.Select(
                        c =>
                            new
                            {
                                id = c.TreeParentNodeId,
                                parentId = c.ParentId,
                                text = c.Name,
                                enable = c.Enable,
                                visible = c.Visible,
                                node = c.Checked,
                                IndexUrl = c.IndexUrl,
                                IconSkin = c.IconSkin,
                                MoldName = c.MoldName,
                                c.ContentChangeless
                            }));
        }

        /// <summary>
        ///     获取节点树，管理连接跳转到的链接
        ///     注：因为站点切换操作，需要加上站点ID过滤条件
        /// </summary>
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetNodeTreeList(bool isShowAll = true)
        {
            var knowledgeRepositoryMoldId = knowledgeRepositoryHelper.GetKnowledgeRepositoryMoldId();
            // The tree covers the current site and the mold id returned by
            // knowledgeRepositoryHelper, and is serialized with JsonNet rather than Json.
            var list = Logic.GetTreeMoldNodesBySiteIdAndMoldId(SiteContext.Current.SiteId, knowledgeRepositoryMoldId).ToList();
            return JsonNet(list);
        }

        #endregion

        #region 复制节点
        /// <summary>
        ///     复制节点
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult CopySubTree(int id)
        {
            // Reads the parent's Right before the copy changes the tree. For a node with a real
            // parent, the copy is later found as the node whose Left equals this old value. For
            // example, a parent with Right 10 leads to a lookup of Left == 10.
            var parentNode = Logic.GetParentNode(id);
            int maxRight = 0;
            if (parentNode != null && parentNode.NodeId != id)
            {
                maxRight = parentNode.Right;
            }

            Logic.CopySubTree(id);
            var siteId = SiteContext.Current.SiteId;
            var administratorName = SiteContext.Current.Admin.AdministratorName;

            Node node = null;
            // With no distinct parent, the copy is taken to be the node that has the largest Right
            // in the site. For example, if the site maximum is 40, the node with Right 40 is used.
            if (parentNode == null || parentNode.NodeId == id)
            {
                maxRight =
                    Logic.Repository
                        .DbSet
                        .AsNoTracking()
                        .Where(x => x.SiteId == siteId).Max(x => x.Right);
                node =
                    Logic.Repository
                        .DbSet
                        .AsNoTracking()
                        .FirstOrDefault(x => x.SiteId == siteId && x.Right == maxRight);
            }
            else
            {
                // Both lookups use AsNoTracking, so the node passed on below is a detached entity
                // read after the copy. If no node matches, node stays null.
                node =
                    Logic.Repository
                        .DbSet
                        .AsNoTracking()
                        .FirstOrDefault(x => x.SiteId == siteId && x.Left == maxRight);
            }

            // The route URL is updated first, then that node's cache entry is removed and a static
            // HTML job is queued under the administrator's name.
            Logic.UpdateNodeRouteUrl(node);
            nodeLogicHelper.DeleteNodeCache(node.NodeId);
            staticHtmlNodeHelper.Add(siteId, node.NodeId, administratorName, "复制节点", true, true);

            // Copying can change site-wide menus and permissions, so the site notice, the dynamic
            // content cache and the permission relation cache are all reset. The result is plain
            // text, not the SuccessMessage used by MoveNode.
            Logic.AddFromSiteAlsoNoticeMQ(siteId);
            //清除动态内容缓存
            contentManageViewCacheManager.ClearAllCache();

            //节点权限设置缓存
            nodePermissionSetAllRelationLogic.ClearCache();

            return new ContentResult { Content = "复制节点成功！" };
        }
        #endregion

        #region 节点克隆


        /// <summary>
        ///     克隆节点
        /// </summary>
        [HttpGet]
        public ActionResult CloneNode()
        {
            ViewBag.PageTitle = "克隆站点节点结构";
            // The clone form receives every site, sorted by Order.
            return View(siteLogic.GetAll().OrderBy(pi => pi.Order).ToList());
        }

        #endregion

        #region 节点移动


        /// <summary>
        ///     移动节点
        /// </summary>
        [HttpGet]
        public ActionResult MoveNode()
        {
            ViewBag.PageTitle = "跨站点移动节点";
            return View(siteLogic.GetAll().OrderBy(pi => pi.Order).ToList());
        }
        /// <summary>
        ///     移动节点
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult MoveNode(int sourceSiteId, int targetSiteId, int sourceNodeId, int? targetNodeId)
        {
            // The move runs only when both site ids are positive and different. In every other
            // case, including zero or negative ids, the same error text is returned.
            if (sourceSiteId > 0 && targetSiteId > 0 && sourceSiteId != targetSiteId)
            {
                ViewBag.EditState = EditState.Modify;
                nodeLogicHelper.MoveNode(sourceSiteId, targetSiteId, sourceNodeId, targetNodeId);

                // The node caches of both sites are cleared. The target site's view cache is
                // cleared only when a target node id was given.
                Logic.ClearCache(sourceSiteId);
                Logic.ClearCache(targetSiteId);

                siteLogicHelper.ClearSiteViewCache(sourceSiteId);
                if (targetNodeId.HasValue)
                    siteLogicHelper.ClearSiteViewCache(targetSiteId);

                // The route URL refresh for the target site is started through asyncHelper, and
                // the success message is returned without waiting for it to finish.
                asyncHelper.RunAsync<NodeLogic>(async logic => await logic.AsyncUpdateSiteNodeRouteUrl(targetSiteId));
                return SuccessMessage("跨站点移动节点成功！");
            }
            return ErrorMessage("移动失败，源站点和目标站点不可以相同！");
        }

        #endregion

    }
}
