/*
 * Runs the node admin actions that change where a node sits and how it behaves: moving it under a
 * new parent, switching comments on or off for one node or its whole subtree, rebuilding route
 * URLs for a site, checking identifier clashes, and preparing the user-group permission view.
 * Subtrees are selected with the nested-set Left/Right values, where a node's descendants have
 * Left and Right inside its own range. Most write actions end with DeleteNodeCacheAlsoAddAgain for
 * the node's site so cached node data matches the database. Every comment action first requires
 * the current site's content-manage config to have comments enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    ///     栏目控制器
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        #region 移动节点

        /// <summary>
        ///     移动节点
        /// </summary>
        /// <param name="oldNodeId">要移动的节点Id</param>
        /// <param name="targetNodeId">目标节点Id</param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Edit")]
        public ActionResult MoveToNode(int oldNodeId, int targetNodeId)
        {
            // The untracked copy is edited in memory and handed to Modify, which does the actual
            // save.
            var node = Logic.GetEntityAsNoTracking(oldNodeId);

            node.ParentId = targetNodeId;

            var adminName = SiteContext.Current.Admin.AdministratorName;
            // The old parent is fetched before Modify is called, so IsParentIdChange can compare
            // it with the new ParentId set just above.
            var oldParentNode = Logic.GetParentNode(node.NodeId);

            var updateChildNodeLeftRight = false;

            var IsParentIdUpdate = IsParentIdChange(node, oldParentNode);
            // updateChildNodeLeftRight only becomes true here, so it always ends up equal to
            // IsParentIdUpdate.
            if (IsParentIdUpdate) updateChildNodeLeftRight = true;

            var actionResult = Modify(node);

            if (updateChildNodeLeftRight)
            {
                // The node is read again after Modify so the route URL and Left/Right updates work
                // from the saved values, not from the copy edited above.
                var newModifyNode = Logic.GetEntityAsNoTracking(node.NodeId);

                Logic.UpdateNodeRouteUrl(newModifyNode);

                //如果一个节点移动到顶级节点的话，需要更新子节点的LFT和RGT
                if (IsParentIdUpdate && oldParentNode != null && node.ParentId == -1)
                    UpdateNodeLeftRight(newModifyNode);
            }

            // The node cache for the site is rebuilt only after the move and any route or
            // Left/Right updates, so it holds the final tree.
            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);

            siteLogic.ClearSiteViewCache(SiteContext.Current.SiteId);

            // Queues static HTML regeneration for the moved node under the current admin's name.
            staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, node.NodeId, adminName, "修改节点", true, true);
            // The site-wide static task runs on a thread-pool task that is not awaited, so the
            // response is returned without waiting for it.
            Task.Run(() =>
            {
                staticHtmlProvider.AddSiteTask(node.SiteId, adminName, 300, true, isSuperAdmin, administratorId);
            });

            // Permission, template-relation and view caches are cleared or rebuilt after the move,
            // because they depend on the node's place in the tree.
            nodePermissionSetRelationLogic.ClearCache();
            Logic.UpdateNodeTemplatePartialRelations(node.NodeId);
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();
            nodeLogicHelper.UpdateNodeInstruction(node);

            // The result comes from Modify alone; the steps after it do not change what the caller
            // sees.
            return actionResult;
        }

        #endregion

        #region 开启和禁用评论部分

        /// <summary>
        ///     启用评论
        /// </summary>
        /// <param name="id">节点编号</param>
        /// <param name="isReturnDetails">是否返回明细界面</param>
        /// <returns>操作结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult EnableComment(int id, bool isReturnDetails = false)
        {
            // Comment settings for a node can only change when the current site's config exists
            // and has comments enabled.
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);

            // A missing config counts the same as comments being disabled.
            var enableComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            if (!enableComment)
                return ErrorMessage("启用评论失败，站点评论功能不可使用，请联系管理员！");

            var node = Logic.GetEntity(id);

            node.EnabledComment = true;

            Logic.Update(node);

            // Only the single node's flag changed, but the whole site's node cache is rebuilt.
            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);

            // When isReturnDetails is true, the success message carries a link back to this node's
            // Details page, with the id passed as data.
            return isReturnDetails
                ? SuccessMessage("启用评论成功！", Url.AdminAction(nameof(Details), new {data = id}))
                : SuccessMessage("启用评论成功！");
        }

        /// <summary>
        ///     禁用评论
        /// </summary>
        /// <param name="id">节点编号</param>
        /// <param name="isReturnDetails">是否返回明细界面</param>
        /// <returns>操作结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DisableComment(int id, bool isReturnDetails = false)
        {
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);

            var enableComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            // Disabling is also refused while site comments are off, so node flags cannot be
            // changed in either direction until the site allows comments.
            if (!enableComment)
                return ErrorMessage("禁用评论失败，当前站点评论未启用！");

            var node = Logic.GetEntity(id);

            node.EnabledComment = false;

            Logic.Update(node);

            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);

            return isReturnDetails
                ? SuccessMessage("禁用评论成功！", Url.AdminAction(nameof(Details), new {data = id}))
                : SuccessMessage("禁用评论成功！");
        }

        /// <summary>
        ///     级联启用评论
        /// </summary>
        /// <param name="id">节点编号</param>
        /// <param name="isReturnDetails">是否返回明细界面</param>
        /// <returns>操作结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CascadeEnableComment(int id, bool isReturnDetails = false)
        {
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);

            var enableComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            if (!enableComment)
                return ErrorMessage("级联启用评论失败，站点评论功能不可使用，请联系管理员！");

            var node = Logic.GetEntity(id);
            // Left >= and Right <= include the node itself as well as all its descendants; the
            // SiteId filter limits the range to the node's own site.
            var nodeIds = Logic.GetMany(pi => pi.Left >= node.Left && pi.Right <= node.Right && pi.SiteId == node.SiteId).Select(pi => pi.NodeId).ToArray();

            // Large subtrees are updated in batches so each Contains list holds at most 2000 ids.
            // For example, 4500 ids give Ceiling(4500 / 2000.0) = 3 passes, of 2000, 2000 and 500
            // ids.
            if (nodeIds.Count() > 2000)
            {
                var subNodeIds = new List<int>();

                for (var i = 0; i < Math.Ceiling(nodeIds.Count() / (double)2000); i++)
                {
                    subNodeIds = nodeIds.Skip(i * 2000).Take(2000).ToList();
                    // BatchUpdate runs inside each pass, so the lambda uses that pass's subNodeIds
                    // before the next reassignment.
                    Logic.BatchUpdate(pi => subNodeIds.Contains(pi.NodeId), category => new Node {EnabledComment = true});
                }
            }
            else
            {
                // With 2000 ids or fewer, one BatchUpdate covers the whole subtree.
                Logic.BatchUpdate(pi => nodeIds.Contains(pi.NodeId), category => new Node {EnabledComment = true});
            }

            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);

            return isReturnDetails
                ? SuccessMessage("级联启用评论成功！", Url.AdminAction(nameof(Details), new {data = id}))
                : SuccessMessage("级联启用评论成功！");
        }

        /// <summary>
        ///     级联禁用评论
        /// </summary>
        /// <param name="id">节点编号</param>
        /// <param name="isReturnDetails">是否返回明细界面</param>
        /// <returns>操作结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CascadeDisableComment(int id, bool isReturnDetails = false)
        {
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);

            var enableComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            if (!enableComment)
                return ErrorMessage("级联禁用评论失败，当前站点评论未启用！");

            var node = Logic.GetEntity(id);
            // The same subtree selection as the cascade enable, including the node itself.
            var nodeIds = Logic.GetMany(pi => pi.Left >= node.Left && pi.Right <= node.Right && pi.SiteId == node.SiteId).Select(pi => pi.NodeId);

            if (nodeIds.Count() > 2000)
            {
                var subNodeIds = new List<int>();

                for (var i = 0; i < Math.Ceiling(nodeIds.Count() / (double)2000); i++)
                {
                    subNodeIds = nodeIds.Skip(i * 2000).Take(2000).ToList();
                    Logic.BatchUpdate(pi => subNodeIds.Contains(pi.NodeId), category => new Node {EnabledComment = false});
                }
            }
            else
            {
                // Sets EnabledComment to false for every selected node in a single batch update.
                Logic.BatchUpdate(pi => nodeIds.Contains(pi.NodeId), category => new Node {EnabledComment = false});
            }

            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);

            return isReturnDetails
                ? SuccessMessage("级联禁用评论成功！", Url.AdminAction(nameof(Details), new {data = id}))
                : SuccessMessage("级联禁用评论成功！");
        }

        #endregion

        #region 更新节点的RouteUrl

        /// <summary>
        ///     更新所有节点的RouteUrl
        /// </summary>
        /// <returns>操作结果</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult UpdateAllNodeRouteUrl()
        {
            // Recomputes the route URLs of every node in the current site, not just one subtree.
            Logic.UpdateSiteNodeRouteUrl(SiteContext.Current.SiteId);

            // Returns plain text rather than the SuccessMessage result used by the other actions.
            return new ContentResult {Content = "更新所有节点前台路径成功！"};
        }

        #endregion

        #region 判断是否存在

        /// <summary>
        ///     重写判断是否存在Action，主要用于Ajax验证实体Identifier是否重复
        /// </summary>
        /// <param name="node">待验证的实体，Ajax提交表单过来的是Json格式，MVC的绑定器负责把数据解析成实体</param>
        /// <param name="propertyName">Json数据中的属性名</param>
        /// <returns>数据验证结果</returns>
        [HttpGet]
        public override ActionResult Exists(Node node, string propertyName)
        {
            #region 首先判断节点标识符是否系统关键词

            // A non-empty result is the system keyword that the identifier matches.
            var containsKeyword = routeHelper.CheckKeywordOfIdentifier(node.Identifier);
            if (!string.IsNullOrEmpty(containsKeyword))
                return Json("不能设为系统关键词： “" + containsKeyword + "”");

            #endregion

            //判断发文部门是否已存在
            if (dispatchDepartmentLogic.Repository.Any(p => p.Identifier == node.Identifier && p.SiteId == node.SiteId)
            )
                return Json("节点标识符" + node.Identifier + "与发文部门标识符重复");

            //判断是否与站点标识符重复
            if (siteLogic.Exists(x => x.Identifier == node.Identifier))
                return Json("节点标识符" + node.Identifier + "与站点标识符重复");

            if (siteLogic.Exists(x => x.Subdomain == node.Identifier))
                return Json("节点标识符" + node.Identifier + "与站点子域名重复");

            // Only when no other clash is found does the base class check the identifier against
            // other nodes.
            return base.Exists(node, propertyName);
        }

        #endregion

        #region 节点权限管理

        /// <summary>
        ///     设置节点的用户组权限
        /// </summary>
        /// <param name="id">节点编号</param>
        /// <param name="viewName">视图名称</param>
        /// <returns>节点的用户组权限界面</returns>
        [AdminAuthorize("Node", "NodePurviewManage")]
        [HttpGet]
        public ActionResult SetNodeUserGroup(int id, string viewName)
        {
            // NodeId and NodeName are put into ViewBag for the permission view, and the node
            // itself is the view model.
            ViewBag.NodeId = id;
            var node = Logic.GetEntity(id);
            ViewBag.NodeName = node.NodeName;

            ViewBag.EditState = EditState.Modify;
            SetNodeUserGroupPurviewDynamicMetadata(node);
            ViewBag.viewName = viewName;

            // A node without a MoldId gives a null mold, so ViewBag.MoldType is null in that case.
            var moldType = node.MoldId == null ? null : contentMoldLogic.GetEntity(node.MoldId.Value);
            ViewBag.MoldType = moldType?.MoldType;

            return View(node);
        }

        #endregion
    }
}
