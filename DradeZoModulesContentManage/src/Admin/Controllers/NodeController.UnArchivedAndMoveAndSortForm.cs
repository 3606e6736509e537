/*
 * Manages the admin node tree, whose rows carry nested-set Left/Right bounds. UnArchived clears
 * the archived flag on a node and every ancestor within the current site, optionally un-files
 * several kinds of content under that node, then refreshes caches and queues a static HTML entry.
 * MoveAndSort loads the tree items under the current superordinate id and marks archived ones in
 * their displayed name before rendering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    ///     节点控制器类。
    /// </summary>
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        /// <summary>
        ///     节点取消归档。
        /// </summary>
        /// <param name="id">节点ID。</param>
        /// <param name="serviceScopeFactory">对象作用域创建服务。</param>
        /// <param name="recoverContent">是否恢复内容。</param>
        /// <returns>视图。</returns>
        [HttpPost]
        [AdminAuthorize("Edit")]
        [ValidateAntiForgeryToken]
        public ActionResult UnArchived(int id, [FromServices] IServiceScopeFactory serviceScopeFactory, bool recoverContent = false)
        {
            // The node's cache entry is dropped before the entity is read.
            nodeLogicHelper.DeleteNodeCache(id);
            var node = Logic.GetEntity(pi => pi.NodeId == id);

            // A row encloses the node when its Left is at most the node's Left and its Right at
            // least the node's Right, so this yields the node itself plus all its ancestors,
            // limited to the current site.
            List<Node> parentNodes =
                Logic.GetMany(pi => pi.SiteId == SiteContext.Current.SiteId && pi.Left <= node.Left && pi.Right >= node.Right).ToList();

            IEnumerable<int> nodeIds = parentNodes.Select(pi => pi.NodeId);
            // Ids are updated in slices of at most 2000; for 4500 ids, Ceiling(4500 / 2000d) = 3
            // passes of 2000, 2000 and 500.
            if (nodeIds.Count() > 2000)
            {
                var subNodeIds = new List<int>();
                for (int i = 0; i < Math.Ceiling(nodeIds.Count() / 2000d); i++)
                {
                    subNodeIds = nodeIds.Skip(i * 2000).Take(2000).ToList();
                    // The predicate captures subNodeIds, which is reassigned on each pass, so each
                    // update sees only its own slice.
                    Logic.BatchUpdate(pi => subNodeIds.Contains(pi.NodeId), pi => new Node { Archived = false });
                }
            }
            else
            {
                Logic.BatchUpdate(pi => nodeIds.Contains(pi.NodeId), pi => new Node { Archived = false });
            }

            // Content is restored only on request; each logic un-files its own content kind for
            // this node id.
            if (recoverContent)
            {
                articleLogic.BatchUnFiling(id, serviceScopeFactory);
                contentLogic.BatchUnFiling(id, serviceScopeFactory);
                videoLogic.BatchUnFiling(id, serviceScopeFactory);
                photoLogic.BatchUnFiling(id, serviceScopeFactory);
                publicInformationLogic.BatchUnFiling(id, serviceScopeFactory);
                archiveLogic.BatchUnFiling(id, serviceScopeFactory);
            }

            // Caches are rebuilt after every flag change so they reflect the restored state.
            Logic.DeleteNodeCacheAlsoAddAgain(node.SiteId);
            contentManageViewCacheManager.ClearAllCache();
            nodePermissionSetAllRelationLogic.ClearCache();

            staticHtmlNodeHelper.Add(SiteContext.Current.SiteId, id, SiteContext.Current.Admin.AdministratorName, "恢复正常节点", true, true);

            return SuccessMessage("恢复正常节点成功！");
        }

        /// <summary>
        ///     显示树形列表（移动、排序节点）。
        /// </summary>
        /// <returns>视图。</returns>
        [HttpGet]
        public override ActionResult MoveAndSort()
        {
            ViewBag.PageTitle = "节点移动和排序";
            ViewBag.PrimaryKeyName = ModelTypeData.GetIdName();
            ViewBag.SuperordinateId = SuperordinateId;
            IEnumerable<TreeParentNode> treeParentNodes = Logic.GetTreeListItems(SearchParameters.CreateByRule(ModelTypeData.GetSuperordinateIdName(), SuperordinateId, ConditionalOperator.Equal));
            List<int> nodeIds = treeParentNodes.Select(n => n.TreeParentNodeId).ToList();
            // A single query finds which listed nodes are archived, instead of one lookup per
            // node.
            List<int> archivedNodeIds = Logic.GetMany(n => n.Archived && nodeIds.Contains(n.NodeId)).Select(n => n.NodeId).ToList();
            foreach (TreeParentNode node in treeParentNodes)
            {
                if (archivedNodeIds.Contains(node.TreeParentNodeId))
                {
                    // The suffix changes only the displayed name on the items passed to the view.
                    node.Name = node.Name + "（归档节点）";
                }
            }
            return View(treeParentNodes);
        }
    }
}
