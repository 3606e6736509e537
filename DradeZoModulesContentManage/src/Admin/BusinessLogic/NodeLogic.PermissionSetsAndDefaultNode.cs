/*
 * Reads a site's content tree, which is stored as nested sets: a node's descendants have a Left
 * greater than its Left and a Right smaller than its Right. The permission list either walks one
 * subtree or, for a whole site, takes the top two levels and expands only the top nodes that hold
 * permission-bearing nodes below them. The ID-list methods build a filter expression step by step
 * with And, then run it once through GetMany. The default-node lookups take the first Depth 0 node
 * with a positive MoldId, in Left order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点类
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// 节点权限设置列表
        /// </summary>
        public IEnumerable<NodePermissionSetViewModel> GetNodesPermissionSetList(int siteId, int nodeId = -1)
        {
            // The three lists start empty and are filled by whichever branch runs below; the loop
            // after the branches reads list and treeList.
            List<Node> list = new List<Node>();
            List<TreeParentNode> treeList = new List<TreeParentNode>();
            List<NodePermissionSetViewModel> nodes = new List<NodePermissionSetViewModel>();
            // A positive nodeId selects subtree mode, and any other value selects whole-site mode.
            if (nodeId > 0)
            {
                Node currentNode = GetEntity(nodeId);

                // The strict comparisons leave the node itself out and keep only its descendants,
                // sorted by Left so the output follows the tree's order.
                list = GetMany(n => n.SiteId == siteId && n.Left > currentNode.Left && n.Right < currentNode.Right, "Left").ToList();

                treeList = GetTreeListItems(n => n.SiteId == siteId && n.Left > currentNode.Left && n.Right < currentNode.Right, null).ToList();
            }
            else
            {
                //查询当前站点存在的权限
                var siteNodePermissionSets = nodePermissionSetLogic.GetMany(n => n.SiteId == siteId).Select(n => n.NodePermissionSetId)
                .ToArray();

                //查询该站点的所有权限应用节点
                var hasPermissionNodeIds = nodePermissionSetRelationLogic.GetMany(n => siteNodePermissionSets.Contains(n.NodePermissionSetId))
                    .Select(n => n.NodeId);

                //查询权限树间节点
                var middleNodes =
                    GetMany(n => hasPermissionNodeIds.Contains(n.NodeId) && n.Depth > 1 && n.SiteId == siteId).ToList();

                //查询树顶节点
                list = GetMany(n => n.SiteId == siteId && n.Depth < 2, "Left").ToList();

                // The ID set starts with the nodes at Depth 0 and 1 and grows in the loop below.
                var treeNodeIds = list.Select(n => n.NodeId).ToList();

                //查询树间节点
                foreach (Node node in list)
                {
                    // A top node is expanded only when a permission-bearing node deeper than level
                    // 1 lies inside it. For example, a top node with Left 1 and Right 10 that
                    // encloses a middle node with Left 4 and Right 5 adds every node strictly
                    // between 1 and 10.
                    if (middleNodes.Exists(n => n.Left > node.Left && n.Right < node.Right && n.SiteId == siteId))
                    {
                        var ids = GetMany(n => n.Left > node.Left && n.Right < node.Right && n.SiteId == siteId).Select(n => n.NodeId).ToList();
                        // A node under a Depth 1 node also lies inside that node's Depth 0 parent,
                        // so its ID can be added twice; the Contains-based reload that follows
                        // still returns each node once.
                        treeNodeIds.AddRange(ids);
                    }
                }

                //重排输出
                list = GetMany(n => treeNodeIds.Contains(n.NodeId), "Left").ToList();

                // treeList supplies the parent of each node in the loop after the branches.
                treeList =
                    GetTreeListItems(n => n.SiteId == siteId && treeNodeIds.Distinct().Contains(n.NodeId), null).ToList();

                // In site mode a pseudo-entry for all nodes, with NodeId -1, is added before the
                // real nodes.
                nodes.Add(new NodePermissionSetViewModel
                {
                    NodeId = -1,
                    NodeName = "所有节点",
                    Left = -2,
                    Right = -1,
                    Depth = 0,
                    ParentId = 0
                });
            }


            // The molds are loaded once and matched in memory for each node; Mold is null when no
            // mold has the node's MoldId.
            var models = contentMoldLogic.GetAll().ToList();
            foreach (Node node in list)
            {

                // ParentId is read from the treeList entry whose TreeParentNodeId equals this
                // node's ID.
                var treeNode = new NodePermissionSetViewModel
                {
                    NodeId = node.NodeId,
                    SiteId = node.SiteId,
                    PurviewType = node.PurviewType,
                    NodeType = node.NodeType,
                    MoldId = node.MoldId,
                    Mold = models.FirstOrDefault(x => x.MoldId == node.MoldId),
                    NodeStatus = node.NodeStatus,
                    Archived = node.Archived,
                    NodeName = node.NodeName,
                    ParentId = treeList.Find(n => n.TreeParentNodeId == node.NodeId).ParentId,
                    Left = node.Left,
                    Right = node.Right,
                    Depth = node.Depth
                };
                nodes.Add(treeNode);
            }

            return nodes;
        }
        /// <summary>
        /// 获取子节点ID列表
        /// </summary>
        /// <param name="nodeId">父节点ID</param>
        /// <param name="moldId">模型ID</param>
        public int[] GetChildNodeList(int nodeId, int? moldId, MoldType? moldType, bool isKnowledgeRepository = false)
        {
            // currentNode can be null when no node has this ID; the site filter then uses the
            // current site from SiteContext.
            var currentNode = GetEntity(n => n.NodeId == nodeId);
            Expression<Func<Node, bool>> where = null;
            // In knowledge-repository mode the only base filter is the repository's mold ID, so
            // nodes from any site can match.
            if (isKnowledgeRepository)
            {
                where = n => n.MoldId == knowledgeRepositoryHelper.GetKnowledgeRepositoryMoldId();
            }
            else
            {
                where = n => n.SiteId == (currentNode == null ? SiteContext.Current.SiteId : currentNode.SiteId);
            }

            // When the start node is open, only open nodes are returned; for a closed or missing
            // start node, status is not filtered.
            if ((currentNode?.NodeStatus == NodeStatus.Open))
            {
                where = where.And(n => n.NodeStatus == NodeStatus.Open);
            }
            // The inclusive bounds keep the start node itself in the result, unlike the strict
            // bounds in the permission list.
            if (nodeId > 0 && currentNode != null)
            {
                where = where.And(n => n.Left >= currentNode.Left && n.Right <= currentNode.Right);
            }
            // An explicit positive mold ID takes precedence, and moldType is used only when no
            // such ID is given.
            if (moldId.HasValue && moldId > 0)
            {
                where = where.And(n => n.MoldId == moldId);
            }
            else if (moldType.HasValue)
            {
                // A node with a null MoldId is compared as 0.
                var moldIds = contentMoldLogic.GetMany(m => m.MoldType == moldType).Select(m => m.MoldId);
                where = where.And(n => moldIds.Contains(n.MoldId ?? 0));
            }

            return GetMany(where).Select(n => n.NodeId).ToArray();
        }

        /// <summary>
        /// 获取指定站点的子节点ID列表
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="nodeId">父节点ID</param>
        /// <param name="moldId">模型ID</param>
        public int[] GetSiteChildNodeList(int siteId, int nodeId, int moldId, MoldType? moldType)
        {
            // The site is fixed by the caller rather than taken from the start node or
            // SiteContext.
            Expression<Func<Node, bool>> where = n => n.SiteId == siteId;
            var currentNode = GetEntity(n => n.NodeId == nodeId);
            if ((currentNode?.NodeStatus == NodeStatus.Open))
            {
                where = where.And(n => n.NodeStatus == NodeStatus.Open);
            }
            if (nodeId > 0 && currentNode != null)
            {
                where = where.And(n => n.Left >= currentNode.Left && n.Right <= currentNode.Right);
            }
            // A moldId of 0 or less falls through to the moldType filter, and with neither filter
            // nodes of every mold match.
            if (moldId > 0)
            {
                where = where.And(n => n.MoldId == moldId);
            }
            else if (moldType.HasValue)
            {
                var moldIds = contentMoldLogic.GetMany(m => m.MoldType == moldType).Select(m => m.MoldId);
                where = where.And(n => moldIds.Contains(n.MoldId ?? 0));
            }

            return GetMany(where).Select(n => n.NodeId).ToArray();
        }

        /// <summary>
        /// 获取指定类型的所有站点节点ID列表
        /// </summary>
        /// <param name="moldId">模型ID</param>
        public int[] GetAllSitesNodeList(int moldId, MoldType? moldType = null)
        {
            // The filter starts as always-true so that And can extend it; with no mold filters
            // every node of every site is returned.
            Expression<Func<Node, bool>> where = c => true;
            if (moldId > 0)
            {
                where = where.And(n => n.MoldId == moldId);
            }
            else if (moldType.HasValue)
            {
                var moldIds = contentMoldLogic.GetMany(m => m.MoldType == moldType).Select(m => m.MoldId);
                where = where.And(n => moldIds.Contains(n.MoldId ?? 0));
            }

            return GetMany(where).Select(n => n.NodeId).ToArray();
        }

        /// <summary>
        /// 获取默认内容节点
        /// </summary>
        public Node GetDefaultNode()
        {
            // Gives the first root-level node with a positive mold ID, in Left order, from any
            // site.
            return FirstOrDefault(n => n.Depth == 0 && n.MoldId.Value > 0, "Left");
        }

        /// <summary>
        /// 获取默认内容节点
        /// </summary>
        public Node GetDefaultNode(int? nodeId, int? siteId)
        {
            // A given nodeId wins outright; siteId is checked only when nodeId is null.
            if (nodeId != null)
            {
                return GetEntity(nodeId.Value);
            }
            if (siteId != null)
            {
                return FirstOrDefault(n => n.SiteId == siteId && n.Depth == 0 && (n.MoldId != null && n.MoldId > 0), "Left");
            }
            // With neither argument, the search covers all sites, as the parameterless overload
            // does.
            return FirstOrDefault(n => n.Depth == 0 && (n.MoldId != null && n.MoldId > 0), "Left");
        }


        /// <summary>
        /// 获取子节点的根节点
        /// </summary>
        /// <param name="nodeId">子节点ID</param>
        public Node GetFirstRootNode(int nodeId)
        {
            var node = GetEntity(x => x.NodeId == nodeId);
            // The root is the Depth 0 node whose Left/Right interval strictly encloses the given
            // node's interval.
            return GetEntity(n => n.Left < node.Left && n.Right > node.Right && n.Depth == 0);
        }
    }
}
