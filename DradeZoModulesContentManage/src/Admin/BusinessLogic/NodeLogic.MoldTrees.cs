/*
 * Builds the tree-shaped node lists that the admin pickers show for a single site. The lists can
 * be narrowed by content mold, mold type, department, permission and node status. Most methods
 * follow one path: start an expression predicate with site and node-type conditions, narrow it
 * with And, query through GetMany and/or GetFilterTreeList, then pass the rows to a tree builder.
 * Nodes carry nested-set bounds (Left, Right, Depth), so sorting by Left gives parent-before-child
 * order and ancestry is tested by range containment. The other logic objects used here (siteLogic,
 * contentMoldLogic, allowCrossMoldPushTargetContentMoldLogic) are members the class holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点相关逻辑
    /// </summary>
    public partial class NodeLogic : CachedTreeSubordinateLogic<Node, NodeRepository>
    {
        /// <summary>
        /// 获取节点树形列表
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <returns></returns>
        public IEnumerable<TreeMoldNode> GetTreeListItemsBySiteId(int siteId)
        {
            // Only non-archived nodes of the site are taken, and ordering by Left puts each node
            // after its ancestors before the list is built into a tree.
            var nodes = GetMany(m => m.SiteId == siteId && m.Archived == false).OrderBy(x => x.Left);
            return BuildTreeMoldNodesList(nodes);
        }

        /// <summary>
        /// 添加时获取可用的父节点树形列表
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="permissionNodeIds">权限ID</param>
        /// <returns></returns>
        public IEnumerable<TreeMoldNode> GetTreeListItemsBySiteId(int siteId, int[] permissionNodeIds)
        {
            //获取当前用户拥有权限的内容模型节点列表
            var nodes = GetMany(m => m.SiteId == siteId).OrderBy(x => x.Left);
            // Unlike the single-argument overload, archived nodes are not excluded here; the
            // permission ids go straight to the builder rather than into the query.
            return BuildTreeMoldNodesList(nodes, permissionNodeIds);
        }

        /// <summary>
        /// 依据内容模型和站点获取树形内容模型节点
        /// </summary>
        /// <param name="siteId">站点标识</param>
        /// <param name="moldId">模型ID</param>
        /// <param name="permissionLimit">是否需要权限限制</param>
        /// <param name="permission">权限编号</param>
        /// <param name="nodeTypes">如果为空则不限制节点类型</param>
        /// <param name="onlyShowKnowledgeRepositoryNodes">是否只显示知识库模型的节点</param>
        /// <returns>树形节点</returns>
        public IEnumerable<TreeMoldNode> GetTreeMoldNodesBySiteIdAndMoldId(int siteId, int moldId,
            bool permissionLimit = false, string permission = "", List<NodeType> nodeTypes = null, bool onlyShowKnowledgeRepositoryNodes = false)
        {
            //查询条件，筛选出发布节点栏目
            Expression<Func<Node, bool>> predicate = n =>
                n.SiteId == siteId && !n.IsParentAndContentChangeless && n.NodeType != NodeType.Link &&
                n.NodeType != NodeType.Single && n.Archived == false && n.NodeStatus == NodeStatus.Open;
            // A moldId of zero or less means no mold restriction, so nodes of every mold stay in
            // the result.
            if (moldId > 0)
            {
                //添加限制条件
                predicate = predicate.And(n => n.MoldId == moldId);
            }


            // The array stays null when no permission limit is requested, and that null is what
            // the builder receives.
            int[] permissionNodeIds = null;
            if (permissionLimit)
            {
                // The ids are computed before the predicate is extended. The lambda captures this
                // array, so the Contains check is translated against the final id set when the
                // query runs.
                permissionNodeIds = GetPermissionNodeIds(permission).ToArray();
                predicate = predicate.And(n => permissionNodeIds.Contains(n.NodeId));
            }

            // 获取完整节点树列表
            var nodes = GetMany(predicate).ToList();
            // 获取筛选后的节点树列表
            IList<Node> node = GetFilterTreeList(predicate, siteId);

            // With moldId of zero or less this flag changes nothing. Otherwise the mold filter is
            // applied again to the tree list itself, not just to the database query.
            if (onlyShowKnowledgeRepositoryNodes)
            {
                if (moldId > 0) //选择了内容模型之后再过滤，否则不需要过滤
                {
                    node = node.Where(x => x.MoldId == moldId).ToList();
                }
            }

            // Both lists are handed over: the tree list from GetFilterTreeList and the flat list
            // of rows that match the predicate directly.
            return BuildTreeMoldNodesList(node, permissionNodeIds, nodes, moldId, nodeTypes);
        }


        /// <summary>
        /// 树形内容模型节点
        /// </summary>
        /// <param name="siteId">站点标识</param>
        /// <param name="moldId">模型ID</param>
        /// <returns>树形节点</returns>
        public IEnumerable<ExternalTreeParentNode> GetTreeMoldNodesBySiteIdAndMoldId(int siteId, int moldId)
        {
            //查询条件，筛选出发布节点栏目
           Expression<Func<Node, bool>> predicate = n =>
                n.SiteId == siteId && !n.IsParentAndContentChangeless && n.NodeType != NodeType.Link &&
                n.NodeType != NodeType.Single && n.Archived == false && n.NodeStatus == NodeStatus.Open;
            // Same base predicate as the overload above, but with no permission or node-type
            // options.
            if (moldId > 0)
            {
                //添加限制条件
                predicate = predicate.And(n => n.MoldId == moldId);
            }

            // 获取筛选后的节点树列表
            IList<Node> nodes = GetFilterTreeList(predicate, siteId);

            // The mold filter is applied again to the tree list whenever a mold is chosen, with no
            // separate flag as in the other overload.
            if (moldId > 0)
            {
                nodes = nodes.Where(x => x.MoldId == moldId).ToList();
            }

            // The builder output is materialised once so the mapping loop below walks a fixed
            // list.
            var list = BuildTreeNodeNodesList(nodes, false, false).ToList();

            List<ExternalTreeParentNode> parentNodes = new List<ExternalTreeParentNode>();
            //转化为视图数据
            var config = new MapperConfiguration(cfg => cfg.CreateMap<TreeParentNode, ExternalTreeParentNode>());
            var mapper = config.CreateMapper();
            foreach (TreeParentNode treeParentNode in list)
            {
                var parentNode = mapper.Map<TreeParentNode, ExternalTreeParentNode>(treeParentNode);
                parentNode.Enable = true;
                parentNode.SiteId = siteId;

                // Top-level entries are re-parented under the synthetic site root added below. For
                // siteId 3, a node with ParentId 0 gets ParentId -3, which matches the root's
                // TreeParentNodeId of -3.
                if (parentNode.ParentId == 0)
                {
                    parentNode.ParentId = -siteId;
                }

                // Entries whose id is missing from the filtered node list stay in the tree but
                // cannot be selected.
                if (nodes.All(n => n.NodeId != parentNode.TreeParentNodeId))
                {
                    parentNode.Enable = false;
                }

                // Entries that are not of Content type, or that are flagged
                // IsParentAndContentChangeless, are also shown disabled.
                if (nodes.Any(n => n.NodeId == parentNode.TreeParentNodeId && n.NodeType!=NodeType.Content)
                    ||
                    nodes.Any(n => n.NodeId == parentNode.TreeParentNodeId && n.IsParentAndContentChangeless))
                {
                    parentNode.Enable = false;
                }

                parentNodes.Add(parentNode);
            }
            // The site root uses the negated site id so it can never clash with a real node id. It
            // is appended last, after all node entries.
            var siteRoots=new List<ExternalTreeParentNode>();
            //注意，先前选择所有站点，这里只选择了对应站点
            var siteModel = siteLogic.GetEntity(s=>s.SiteId==siteId);
            var model = new ExternalTreeParentNode()
            {
                TreeParentNodeId = -siteModel.SiteId,
                ParentId = 0,
                Name = siteModel.SiteName,
                IsLeaf = false,
                Enable = true,
                SiteId =siteModel.SiteId,
                DataExchangeInterfaceId = 0
            };
            siteRoots.Add(model);

            parentNodes.AddRange(siteRoots);
            return parentNodes;
        }

        /// <summary>
        /// 依据内容模型和站点获取树形内容模型节点
        /// </summary>
        /// <param name="siteId">站点标识</param>
        /// <param name="moldId">模型ID</param>
        /// <param name="specialParameter">特殊参数</param>
        /// <returns>树形节点</returns>
        /// <remarks>
        /// specialParameter：
        /// 部门Id(DepartmentId)
        /// </remarks>
        public IEnumerable<TreeMoldNode> GetTreeMoldNodesBySiteIdAndMoldId(int siteId, int moldId, object specialParameter = null)
        {
            // Stays 0 when no department is given, and 0 means no department filter.
            var departmentId = 0;
            if (specialParameter != null)
            {
                // TryParse writes 0 on failure. So "12" filters by department 12, while a
                // non-numeric value such as "abc" leaves the department filter off.
                int.TryParse(specialParameter.ToString(), out departmentId);
            }

            //查询条件，筛选出发布节点栏目
            Expression<Func<Node, bool>> predicate = n => n.SiteId == siteId
                && n.ContentChangeless == false
                && n.IsParentAndContentChangeless == false
                && n.NodeType != NodeType.Link
                && n.NodeType != NodeType.Single
                && n.NodeStatus == NodeStatus.Open
                && n.Archived == false;

            //添加限制条件
            predicate =predicate.And(n => n.MoldId.HasValue && n.MoldId == moldId);

            // Only positive department ids add a condition; zero and negative values are ignored.
            if (departmentId > 0)
            {
                predicate = predicate.And(n => n.DepartmentId == departmentId);
            }

            //暂时不限制权限
            int[] permissionNodeIds = null;

            var nodes = GetMany(predicate).ToList();
            // Both lists come from the same predicate. The builder gets the tree list, the flat
            // matches, a null permission array and the value 1.
            return BuildTreeMoldNodesList(GetFilterTreeList(predicate, siteId), permissionNodeIds, nodes, 1);
        }



        /// <summary>
        /// 依据内容模型类型和站点获取树形内容模型节点
        /// </summary>
        /// <param name="siteId">站点标识</param>
        /// <param name="permissionLimit">是否需要权限限制</param>
        /// <param name="permission">权限编号</param>
        /// <param name="nodeTypes">如果为空则不限制节点类型</param>
        /// <param name="moldTypes">如果为空则不限制模型类型</param>
        /// <param name="currentContentMold">当前内容模型,如果设置了该属性,则只显示和该模型 【相容的】 节点</param>
        /// <returns>树形节点</returns>
        public IEnumerable<TreeMoldNode> GetTreeMoldNodesBySiteIdAndMoldType(int siteId, bool permissionLimit = false, string permission = "",
            List<NodeType> nodeTypes = null, List<MoldType> moldTypes = null, ContentMold currentContentMold = null)
        {//查询条件，筛选出发布节点栏目
            // This base predicate does not test Archived or NodeStatus, unlike the mold-id
            // overloads.
            Expression<Func<Node, bool>> predicate = n =>
                n.SiteId == siteId && !n.IsParentAndContentChangeless && n.NodeType != NodeType.Link &&
                n.NodeType != NodeType.Single;
            // A current mold takes priority: when it is given, moldTypes is ignored entirely.
            if (currentContentMold == null)
            {
                //添加限制条件
                if (moldTypes != null && moldTypes.Any())
                {
                    // Mold types are first turned into mold ids with a separate query, because the
                    // node predicate can only compare against node columns.
                    var moldIds = contentMoldLogic.GetMany(x => moldTypes.Contains(x.MoldType)).Select(x => x.MoldId).ToList();
                    predicate = predicate.And(n => n.MoldId != null && moldIds.Contains(n.MoldId.Value));
                }
            }
            else
            {
                // Cross-mold push widens the allowed molds to the configured targets plus the
                // current mold itself.
                if (currentContentMold.AllowCrossMoldPush)
                {
                    var list = allowCrossMoldPushTargetContentMoldLogic
                        .GetMany(x => x.CurrentMoldId == currentContentMold.MoldId)?.ToList();
                    // A null or empty target list falls back to the current mold only, the same
                    // result as when cross-mold push is off.
                    if (list != null && list.Any())
                    {
                        var targetMoldIds = list.Select(x => x.MoldId)?.ToList();
                        targetMoldIds.Add(currentContentMold.MoldId);
                        // Nodes with no mold are compared as 0, so they match only if 0 is one of
                        // the target mold ids.
                        predicate = predicate.And(x => targetMoldIds.Contains(x.MoldId ?? 0));
                    }
                    else
                    {
                        predicate = predicate.And(x => x.MoldId == currentContentMold.MoldId);
                    }
                }
                else
                {
                    predicate = predicate.And(x => x.MoldId == currentContentMold.MoldId);

                }
            }

            //是否需要权限限制.添加条件后越来越慢
            int[] permissionNodeIds = null;
            // Each extra condition is ANDed into the same predicate, and the site-scoped
            // permission ids also go to the builder.
            if (permissionLimit)
            {
                permissionNodeIds = GetPermissionNodeIdsBySiteId(permission, siteId).ToArray();
                predicate = predicate.And(n => permissionNodeIds.Contains(n.NodeId));
            }

            var nodes = GetMany(predicate).ToList();
            // The site id and the optional nodeTypes list go to the builder as well; per the
            // parameter notes, a null nodeTypes leaves node types unrestricted.
            return BuildTreeMoldNodesList(GetFilterTreeList(predicate, siteId), permissionNodeIds, nodes, 1, nodeTypes,siteId);
        }


        /// <summary>
        /// 获取树形字典
        /// </summary>
        /// <param name="siteId">站点编号</param>
        /// <param name="moldId">模型编号</param>
        /// <returns>树形字典</returns>
        public IEnumerable<TreeIdentifierNode> GetTreeIdentifierNodes(int siteId, int moldId)
        {
            // Each tree entry is built by hand here instead of going through a builder, with the
            // node's Identifier carried along.
            var nodes = new List<TreeIdentifierNode>();
            //查询条件，筛选出发布节点栏目
            Expression<Func<Node, bool>> predicate = n =>
                n.SiteId == siteId && n.NodeStatus == NodeStatus.Open && n.NodeType != NodeType.Link &&
                n.NodeType != NodeType.Single;
            if (moldId > 0)
            {
                //添加限制条件
                predicate = predicate.And(n => n.MoldId == moldId);
            }

            // 获取完整节点树列表
            var list = GetFilterTreeList(predicate, siteId).ToList();


            // The parent search scans the whole list for every node, so the cost grows with the
            // square of the node count.
            foreach (var node in list)
            {
                // The parent is the node one level up whose Left/Right range strictly encloses
                // this one. For a node with Depth 2, Left 4, Right 5, the parent is the Depth 1
                // node with, for example, Left 1, Right 10.
                var parent = list.FirstOrDefault(m => m.Depth == node.Depth - 1 && m.Left < node.Left && m.Right > node.Right);
                // If the enclosing node was filtered out (for example, a different mold), the
                // entry becomes top-level with ParentId 0.
                var prentId = parent?.NodeId ?? 0;
                var model = new TreeIdentifierNode
                {
                    TreeParentNodeId = node.NodeId,
                    ParentId = prentId,
                    Name = node.NodeName,
                    Checked = false,
                    IsLeaf = node.IsLeaf,
                    Enable = true,
                    Visible = true,
                    Identifier = node.Identifier
                };
                // Every entry starts unchecked, enabled and visible, whatever its permissions.
                nodes.Add(model);

            }

            return nodes;
        }







        /// <summary>
        /// 下级节点用户组
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="moldId"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public IEnumerable<TreeSetNode> GetTreeListItemsBySiteIdAndMoldId(int siteId, int moldId, int? nodeId)
        {
            // Both branches keep only nodes of the given mold that have an associated Mold.
            IEnumerable<TreeSetNode> list;
            // A positive nodeId limits the result to that node's descendants. The strict
            // comparisons leave out the node itself.
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                // The node is loaded first because its Left and Right bounds are needed inside the
                // query.
                var node = GetEntity(nodeId.Value);
                list = GetMany(m => m.SiteId == siteId && m.Mold != null && m.MoldId == moldId && m.Left > node.Left && m.Right < node.Right)
                    .BuildTreeSetList(m => m.NodeName, m => m.NodeId).ToList();
            }
            else
            {
                // With no node id, or a zero or negative one, the whole site's nodes of this mold
                // are returned.
                list = GetMany(m => m.SiteId == siteId && m.Mold != null && m.MoldId == moldId).BuildTreeSetList(m => m.NodeName, m => m.NodeId).ToList();
            }
            // Both branches call ToList, so the result is already materialised when it is
            // returned.
            return list;

        }

    }
}
