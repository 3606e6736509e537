/*
 * Answers queries on a per-site tree of content nodes, where each node's Left/Right bounds enclose
 * those of its descendants and Depth counts levels from 0. Most lookups build a predicate starting
 * from PredicateBuilder.True, often add NodeStatusHelper's front-visibility expression, and pass
 * it to the inherited GetEntity or GetMany. Many overloads fall back to
 * SiteContext.Current.SiteId, and a siteId of 0 usually means the current site. Tree-shaped
 * results are built by loading a flat set of nodes and filling each node's Children in memory
 * through RecurseChildren. The remaining methods resolve reference relations between nodes, check
 * access through user-group purview rows, and merge approved content from five content sets into
 * per-node recent-update counts and last-update times.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 节点业务逻辑处理类
    /// </summary>
    public partial class NodeService : CachedTreeService<Node, ContentManageDbContext>
    {
        /// <summary>
        /// Collaborators injected by the constructor: nodeRepository, nodeMoldService and
        /// nodeExtendFieldService feed GetNodeWithExtendContent, nodeUserGroupPurviewLogic supplies
        /// the per-group ListPurview and ContentPurview rows read by the access checks, and
        /// nodeExistsPendingAuditCommentLogic stores one pending-comment flag row per node.
        /// </summary>
        private readonly NodeMoldService nodeMoldService;
        private readonly PathHelper pathHelper;
        private readonly IUserProvider userProvider;
        private readonly NodeRepository nodeRepository;
        private readonly NodeExtendFieldService nodeExtendFieldService;
        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;
        private readonly NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic;

        /// <summary>
        /// The tree repository and the power cache go to the CachedTreeService base, whose
        /// Repository.DbContext is used below for raw queries on articles, sites and reference
        /// relations; the other services are stored in fields.
        /// </summary>
        public NodeService(
            GenericTreeRepository<Node, ContentManageDbContext> repository,
            NodeRepository nodeRepository,
            NodeMoldService nodeMoldService,
            PathHelper pathHelper,
            IUserProvider userProvider,
            IPowerCache powerCache,
            NodeExtendFieldService nodeExtendFieldService,
            NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic,
            NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic)
            : base(repository, powerCache)
        {
            this.nodeRepository = nodeRepository;
            this.nodeMoldService = nodeMoldService;
            this.pathHelper = pathHelper;
            this.userProvider = userProvider;
            this.nodeExtendFieldService = nodeExtendFieldService;
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
            this.nodeExistsPendingAuditCommentLogic = nodeExistsPendingAuditCommentLogic;
        }

        /// <summary>
        /// 创建路径
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public IList<string> CreateNodePath(Node node)
        {
            // GetParentNodes uses inclusive bounds, so the list holds the node itself plus its
            // visible ancestors in the current site; sorting by Left puts the root first, e.g.
            // root (1,10), child (2,7), node (3,4) gives [root, child, node] identifiers.
            var parentNodes = GetParentNodes(node);
            return parentNodes.OrderBy(x => x.Left).Select(x => x.Identifier).ToList();
        }

        /// <summary>
        /// 根据Identifier和当前站点获取一个Node
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Node GetEntity(string identifier)
        {
            // An empty identifier returns null before SiteContext.Current is read.
            if (string.IsNullOrEmpty(identifier)) return null;
            return GetEntity(identifier, SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 根据Identifier和站点ID获取一个Node
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public Node GetEntity(string identifier, int siteId)
        {
            if (string.IsNullOrEmpty(identifier)) return null;
            // Identifier alone is not enough: the same identifier can occur once per site, so the
            // site is always part of the match.
            return GetEntity(n => n.Identifier == identifier && n.SiteId == siteId);
        }

        /// <summary>
        /// 获取顶级菜单列表
        /// </summary>
        /// <param name="siteId"></param>
        /// <param name="outputCount"></param>
        /// <returns></returns>
        public List<Node> GetFirstNodeList(int siteId, int outputCount)
        {
            // Top-level nodes (Depth 0) that are shown on the menu and visible on the front end; a
            // siteId of 0 or below skips the site filter, so menu roots of every site are mixed
            // into one list ordered by Left and cut to outputCount.
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(x => x.ShowOnMenu && x.Depth == 0);
            if (siteId > 0) predicate = predicate.And(x => x.SiteId == siteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());

            return GetMany(predicate).OrderBy(o => o.Left).Take(outputCount).ToList();
        }

        /// <summary>
        /// 获取顶级菜单列表
        /// </summary>
        /// <param name="outputCount"></param>
        /// <returns></returns>
        public List<Node> GetFirstNodeList(int outputCount)
        {
            var predicate = PredicateBuilder.True<Node>();
            // Same as the overload above, but always limited to the current site.
            predicate = predicate.And(x => x.ShowOnMenu && x.Depth == 0 && x.SiteId == SiteContext.Current.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).Take(outputCount).ToList();
        }

        /// <summary>
        /// 根据节点Identifier和站点ID获取一个节点
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public Node GetNodeByIdentifier(string identifier, int siteId)
        {
            // Unlike GetEntity(string, int) there is no empty-identifier check here, so a null
            // identifier is passed into the query as it is.
            return GetEntity(n => n.Identifier == identifier && n.SiteId == siteId);
        }

        /// <summary>
        /// 根据发布的父节点获取同一站点下的父节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public Node GetParentNodeBySiteId(Node node, int siteId)
        {
            if (node == null) return null;
            // The parent is the node one level higher whose bounds enclose this node's bounds; the
            // bounds are inclusive, so the node itself is excluded only by the Depth condition,
            // and the match is made in siteId rather than the node's own site.
            return GetEntity(n => n.Left <= node.Left && n.Right >= node.Right && n.Depth == node.Depth - 1 && n.SiteId == siteId);
        }

        /// <summary>
        /// 通过obj对象得到节点Identifier
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string GetNodeIdentifierByObj(object obj)
        {
            // A Node gives its identifier directly; any other object is serialized to JSON and
            // parsed into a dynamic tree, and if the JSON text contains "Identifier" anywhere,
            // that property is read, otherwise obj.ToString() is used as the identifier.
            if (obj is Node node)
                return node.Identifier;
            else
            {
                var jsonStr = JsonHelper.SerializeObject(obj, false);
                dynamic objModel = JsonConvert.DeserializeObject(jsonStr);
                return jsonStr.Contains("Identifier") ? objModel["Identifier"] : obj.ToString();
            }
        }
        /// <summary>
        /// 通过obj对象得到节点对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public Node GetNodeByObj(object obj)
        {
            #region 通过参数中的节点获取当前节点
            // A null argument yields null, a Node is returned unchanged, and anything else is
            // turned into a string and looked up as an identifier in the current site.
            if (obj == null)
            {
                return null;
            }

            if (obj is Node Node)
            {
                return Node;
            }
            #endregion 通过参数中的节点获取当前节点

            string paramStr = obj.ToString();

            return GetNodeByIdentifier(paramStr);
        }

        /// <summary>
        /// 根据节点唯一标识获取节点 
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public List<Node> GetAllNodeByIdentifier(string identifier)
        {
            // There is no site filter, so a shared identifier returns one node per site that uses
            // it.
            return GetMany(n => n.Identifier == identifier).ToList();
        }

        /// <summary>
        /// 根据节点唯一标识获取节点 
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Node GetNodeByIdentifier(string identifier)
        {
            return GetEntity(n => n.Identifier == identifier && n.SiteId == SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 根据节点唯一标识获取节点的子节点集合（id为节点的唯一标识）
        /// </summary>
        /// <param name="nodeIdentifier"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public List<Node> GetChildNodeList(string nodeIdentifier, int siteId = 0)
        {
            // A siteId of 0 is replaced by the current site; if no node matches the identifier,
            // the overload below receives null and returns an empty list.
            if (siteId == 0)
            {
                siteId = SiteContext.Current.SiteId;
            }
            var parentNode = GetEntity(x => x.Identifier == nodeIdentifier && x.SiteId == siteId);
            return GetChildNodeList(parentNode);
        }

        /// <summary>
        /// 根据父节点获取其子节点集合
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public List<Node> GetChildNodeList(Node parentNode)
        {
            // Direct children only: bounds strictly inside the parent, Depth exactly one more,
            // same site as the parent, shown on the menu and visible on the front end, in Left
            // order.
            var predicate = PredicateBuilder.True<Node>();
            if (parentNode == null) return new List<Node>();
            predicate = predicate.And(x => x.ShowOnMenu && x.Left > parentNode.Left && x.Right < parentNode.Right && x.Depth == parentNode.Depth + 1 && x.SiteId == parentNode.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 根据父节点获取其指定深度的子节点集合
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="depth">子节点深度</param>
        /// <returns></returns>
        public List<Node> GetChildByDepth(Node parentNode, int depth = 1)
        {
            var predicate = PredicateBuilder.True<Node>();
            if (parentNode == null) return new List<Node>();
            // Returns descendants up to depth levels below the parent as one flat list in Left
            // order (pre-order); depth 1 gives children only, depth 2 adds grandchildren.
            predicate = predicate.And(x => x.ShowOnMenu && x.Left > parentNode.Left && x.Right < parentNode.Right && x.Depth <= parentNode.Depth + depth && x.SiteId == parentNode.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 获取根节点指定深度的子节点集合
        /// </summary>
        /// <param name="depth">自定义子节点深度，0表示一级</param>
        /// <returns></returns>
        public List<Node> GetChildNodeListByDepth(int depth = 1)
        {
            var predicate = PredicateBuilder.True<Node>();
            // Depth is absolute here: 0 returns top-level menu nodes only, and the default of 1
            // adds their direct children, across the whole current site.
            predicate = predicate.And(x => x.ShowOnMenu && x.Depth <= depth && x.SiteId == SiteContext.Current.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 判断某个节点下是否有没隐藏的子节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public bool IsOpenChildNode(Node parentNode)
        {
            if (parentNode == null) return false;
            // No front-visibility filter here, so hidden menu children are loaded as well; the
            // result is true when at least one direct menu child has NodeStatus.Open, because
            // !All(x != Open) is the same as Any(x == Open).
            var list = GetMany(x => x.ShowOnMenu && x.Left > parentNode.Left && x.Right < parentNode.Right && x.Depth == parentNode.Depth + 1 && x.SiteId == parentNode.SiteId);
            return list.Any() && !list.All(x => x.NodeStatus != NodeStatus.Open);
        }

        /// <summary>
        /// 根据父节点获取一级没隐藏的子节点集合
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public List<Node> GetNodesShowOnList(Node parentNode)
        {
            var predicate = PredicateBuilder.True<Node>();
            // Uses ShowOnParentNodeList instead of ShowOnMenu to pick direct children for a
            // parent's list view; parentNode must not be null, since there is no guard here as
            // there is in GetChildNodeList.
            predicate = predicate.And(
                x => x.ShowOnParentNodeList && x.Left > parentNode.Left && x.Right < parentNode.Right && x.SiteId == parentNode.SiteId && x.Depth == parentNode.Depth + 1);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 根据父节点获取其下所有子内容节点集合
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public List<Node> GetAllChildContentNodeList(Node parentNode)
        {
            var predicate = PredicateBuilder.True<Node>();
            // Searches every depth below the parent and keeps only NodeType.Content nodes; menu
            // visibility is not checked.
            predicate = predicate.And(x => x.Left > parentNode.Left && x.Right < parentNode.Right && x.SiteId == parentNode.SiteId && x.NodeType == NodeType.Content);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 获取其下所有子节点集合
        /// </summary>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public List<Node> GetAllChildNodeList(Node parentNode)
        {
            var predicate = PredicateBuilder.True<Node>();
            // All descendants at any depth that are shown on the menu and visible on the front
            // end; GetReferenceNodeIds uses this list when child nodes are included.
            predicate = predicate.And(
                x => x.ShowOnMenu && x.Left > parentNode.Left && x.Right < parentNode.Right && x.SiteId == parentNode.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 获取节点对应模型的路径
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public List<Node> GetNodeLevelDirectory(Node node)
        {
            var predicate = PredicateBuilder.True<Node>();
            // Inclusive bounds make this the node plus its ancestors in the current site, dropping
            // closed nodes and nodes with ShowOnPath false; BatchUpdateAnyPendingAuditComment
            // walks this path to flag each level.
            predicate = predicate.And(x => x.NodeStatus != NodeStatus.Close && x.Left <= node.Left && x.Right >= node.Right && x.ShowOnPath && x.SiteId == SiteContext.Current.SiteId);
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 根据当前节点获取根节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public Node GetRootNode(Node node)
        {
            // The Depth 0 node whose bounds enclose this node; a top-level node returns itself.
            return GetEntity(n => n.Left <= node.Left && n.Right >= node.Right && n.Depth == 0
                                  && n.SiteId == SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 根据当前节点获取其父节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public Node GetParentNode(Node node)
        {
            if (node == null) return null;
            // Returns null for a null node; the inclusive bounds still leave out the node itself
            // because Depth must be exactly one less.
            return GetEntity(n => n.Left <= node.Left && n.Right >= node.Right && n.Depth == node.Depth - 1
                                  && n.SiteId == SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 根据当前节点获取其所有父节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetParentNodes(Node node, int siteId = 0)
        {
            // A siteId of 0 means the current site; the result includes the node itself, is not
            // sorted, and only holds nodes that pass the front-visibility filter.
            if (siteId == 0)
            {
                siteId = SiteContext.Current.SiteId;
            }
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(n => n.Left <= node.Left && n.Right >= node.Right && n.SiteId == siteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate);
        }

        /// <summary>
        /// 获取指定层级的祖节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="depth"></param>
        /// <returns></returns>
        public Node GetAncestorNode(Node node, int depth)
        {
            if (node == null) return null;
            // Returns the ancestor at an absolute depth; asking for the node's own depth returns
            // the node, and a depth below it (larger number) finds nothing.
            return GetEntity(n => n.Left <= node.Left && n.Right >= node.Right && n.Depth == depth
                                  && n.SiteId == SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 根据当前节点字符串获取子节点集合下的各节点内容数量
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Dictionary<int, int> GetNodeDictionary(string identifier)
        {
            // For each visible direct child of the identified node, sums the approved articles of
            // that child's own direct children; articles attached to the child itself are not
            // counted, e.g. grandchildren with 3 and 5 articles give the child a value of 8.
            Dictionary<int, int> results = new Dictionary<int, int>();
            var childNode = GetChildNodeList(identifier, 0);
            foreach (var cNode in childNode)
            {
                List<Node> nodes = GetChildNodeList(cNode);
                var nodeCount = 0;
                foreach (var node in nodes)
                {
                    // One count query runs per grandchild node.
                    int articleCount = Repository.DbContext.Articles.Count(x => x.NodeId == node.NodeId && x.Status == Status.Approve);
                    nodeCount += articleCount;
                }
                results.Add(cNode.NodeId, nodeCount);
            }
            // Keeps the twelve children with the highest counts; an unknown identifier yields an
            // empty dictionary.
            return results.OrderByDescending(d => d.Value).Take(12).ToDictionary(o => o.Key, p => p.Value);
        }

        /// <summary>
        /// 修改节点是否有待审批评论
        /// </summary>
        public void BatchUpdateAnyPendingAuditComment(int nodeId)
        {
            // Marks every node on the path from the root down to this node (as chosen by
            // GetNodeLevelDirectory) as having a pending comment, updating an existing flag row or
            // adding a new one for the current site.
            var node = GetEntity(nodeId);
            foreach (var item in GetNodeLevelDirectory(node).OrderByDescending(x => x.NodeId))
            {
                // Exists followed by GetEntity makes two lookups per path node when a flag row is
                // already there.
                if (nodeExistsPendingAuditCommentLogic.Exists(x => x.NodeId == item.NodeId))
                {
                    var nodeExistsPendingAuditComment = nodeExistsPendingAuditCommentLogic.GetEntity(x => x.NodeId == item.NodeId);
                    nodeExistsPendingAuditComment.ExistsPendingAuditComment = true;
                    nodeExistsPendingAuditCommentLogic.Update(nodeExistsPendingAuditComment);
                }
                else
                {
                    var nodeExistsPendingAuditComment = new NodeExistsPendingAuditComment();
                    nodeExistsPendingAuditComment.SiteId = SiteContext.Current.SiteId;
                    nodeExistsPendingAuditComment.NodeId = item.NodeId;
                    nodeExistsPendingAuditComment.ExistsPendingAuditComment = true;
                    nodeExistsPendingAuditCommentLogic.Add(nodeExistsPendingAuditComment);
                }
            }
            //1.更改节点是否有待审评论缓存
            nodeExistsPendingAuditCommentLogic.ClearCache();
        }

        /// <summary>
        /// 获取节点引用的节点ID集合
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public List<int> GetReferenceNodeIds(Node node)
        {
            // NodeReferenceCount gates the query: when it is 0 no relation rows are read, and the
            // list is empty even if rows exist; the node's own id is not included.
            List<int> nodeIds = new List<int>();
            if (node.NodeReferenceCount > 0)
            {
                var referenceNodes = Repository.DbContext.NodeReferenceRelations.Where(x => x.NodeId == node.NodeId).ToList();
                nodeIds.AddRange(referenceNodes.Select(pi => pi.ReferenceNodeId));
            }
            return nodeIds;
        }

        /// <summary>
        /// 获取节点引用的节点集合
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public List<Node> GetReferenceNodeList(Node node)
        {
            var nodes = new List<Node>();
            if (node.NodeReferenceCount > 0)
            {
                // The referenced ids are read first and then loaded as nodes with no site or
                // status filter.
                var referenceNodeIdList = Repository.DbContext.NodeReferenceRelations.Where(x => x.NodeId == node.NodeId).Select(pi => pi.ReferenceNodeId).ToList();
                nodes = GetMany(x => referenceNodeIdList.Contains(x.NodeId)).ToList();
            }
            return nodes;
        }

        /// <summary>
        /// 根据字符串获得节点数组
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public List<int> GetReferenceNodeIds(string identifier, bool isIncludeChildNode)
        {
            // Resolves the identifier in the current site; if nothing matches, the overload
            // returns an empty list because of its null check.
            var node = GetNodeByIdentifier(identifier);
            return GetReferenceNodeIds(node, isIncludeChildNode);
        }

        /// <summary>
        /// 根据字符串获得节点数组
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public List<int> GetReferenceNodeIds(string identifier, bool isIncludeChildNode, int siteId)
        {
            var nodes = new List<Node>();
            List<int> nodeIds = new List<int>();
            // Here a siteId of 0 means every site: each node sharing the identifier contributes
            // its ids, and duplicates between them are kept.
            if (siteId == 0)
            {
                nodes = GetAllNodeByIdentifier(identifier);
            }
            else
            {
                var node = GetNodeByIdentifier(identifier, siteId);
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
            foreach (var node in nodes)
            {
                var ids = GetReferenceNodeIds(node, isIncludeChildNode);
                nodeIds.AddRange(ids);
            }
            return nodeIds;
        }

        /// <summary>
        /// 根据Node获得节点数组
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public List<int> GetReferenceNodeIds(Node node, bool isIncludeChildNode, bool includeReferenceNodes = true)
        {
            // Builds the id list in a fixed order: the node's own id, then its visible menu
            // descendants when isIncludeChildNode is set, then the ids it references; e.g. node 5
            // with children 6 and 7 referencing node 20 gives [5, 6, 7, 20].
            List<int> nodeIds = new List<int>();

            if (node != null)
            {
                nodeIds.Add(node.NodeId);

                if (isIncludeChildNode)
                {
                    var childNodes = GetAllChildNodeList(node);
                    nodeIds.AddRange(childNodes.Select(pi => pi.NodeId));
                }
                // Referenced nodes are added by id only; their own children are not expanded, and
                // duplicates are not removed.
                if (includeReferenceNodes && node.NodeReferenceCount > 0)
                {
                    //添加引用节点
                    var referenceNodes = Repository.DbContext.NodeReferenceRelations.Where(pi => pi.NodeId == node.NodeId).ToList();
                    nodeIds.AddRange(referenceNodes.Select(pi => pi.ReferenceNodeId));
                }
            }

            return nodeIds;
        }

        /// <summary>
        /// 去掉重复的节点
        /// </summary>
        /// <returns></returns>
        public List<Node> GetDistinctNodes()
        {
            // Returns one visible node per pair of site and identifier: nodes are grouped by site,
            // then by identifier, and the first node of each group is kept in whatever order
            // GetMany returned.
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            var nodelist = new List<Node>();
            var groupNodelist = GetMany(predicate).GroupBy(n => n.SiteId);
            foreach (var item in groupNodelist)
            {
                nodelist.AddRange(item.GroupBy(n => n.Identifier).Select(n => n.First()));
            }
            return nodelist;
        }

        /// <summary>
        /// 根据标识符获取节点父节点
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Node GetParent(string identifier)
        {
            // GetEntity returns null for an empty identifier, and that null is passed on to
            // GetParent.
            var node = GetEntity(identifier);

            return GetParent(node);
        }

        /// <summary>
        /// 根据节点获取节点父节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public Node GetParent(Node node)
        {
            // Strict bounds plus Depth - 1 pick the direct parent in the current site; a top-level
            // node has none and gets null.
            return GetEntity(n => n.Left < node.Left && n.Right > node.Right && n.Depth == node.Depth - 1
                              && n.SiteId == SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 获取当前站点的顶级节点
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren()
        {
            // Visible top-level nodes of the current site in Left order, without children filled
            // in.
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(n => n.Depth == 0 && n.SiteId == SiteContext.Current.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        public IEnumerable<Node> GetChildren(int depth)
        {
            // The depth bound is exclusive: depth 1 returns only top-level nodes, depth 2 returns
            // them with one level of Children.
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(n => n.Depth < depth && n.SiteId == SiteContext.Current.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            // All nodes are read in one query and the tree is built in memory, replacing the
            // Children of the loaded nodes.
            var nodes = GetMany(predicate).ToList();
            var tops = nodes.Where(n => n.Depth == 0).OrderBy(n => n.Left).ToList();

            var result = new List<Node>();
            foreach (var node in tops)
            {
                RecurseChildren(node, nodes);
                result.Add(node);
            }
            return result;
        }

        /// <summary>
        /// 根据标识符获取子节点 
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren(string identifier)
        {
            // The identifier is resolved in the current site.
            var currentNode = GetEntity(identifier);

            return GetChildren(currentNode);
        }

        /// <summary>
        /// 根据节点获取子节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren(Node node)
        {
            // Direct visible children; the site comes from SiteContext.Current, not from
            // node.SiteId.
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1
                                           && n.SiteId == SiteContext.Current.SiteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 根据节点和站点ID获取子节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildrenBySiteId(Node node, int siteId = 0)
        {
            // A siteId of 0 means the current site; otherwise the children are looked for in the
            // given site using this node's bounds.
            if (siteId == 0)
            {
                siteId = SiteContext.Current.SiteId;
            }
            var predicate = PredicateBuilder.True<Node>();
            predicate = predicate.And(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1
                                           && n.SiteId == siteId);
            predicate = predicate.And(NodeStatusHelper.GetShowOnFrontExpression());
            return GetMany(predicate).OrderBy(o => o.Left).ToList();
        }

        /// <summary>
        /// 根据标识符获取子节点 
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="depth"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren(string identifier, int depth)
        {
            // Resolves the identifier in the current site before building the subtree.
            var currentNode = GetEntity(identifier);

            return GetChildren(currentNode, depth);
        }

        /// <summary>
        /// 根据节点和深度获取节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="depth"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren(Node node, int depth)
        {
            // The depth bound is inclusive here, so depth 2 returns children and grandchildren;
            // this flat set has no front-visibility filter, while the top level comes from the
            // filtered GetChildren(node).
            var nodes = GetMany(n => n.Left > node.Left && n.Right < node.Right && n.Depth <= node.Depth + depth
                                     && n.SiteId == SiteContext.Current.SiteId);

            var tops = GetChildren(node);
            var result = new List<Node>();
            foreach (var item in tops)
            {
                // nodes.ToList() runs inside the loop, so the sequence is enumerated again for
                // each direct child.
                RecurseChildren(item, nodes.ToList());
                result.Add(item);
            }
            return result;
        }
        /// <summary>
        /// 根据站点Id和标识符以及深度获取所有子节点
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="depth"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren(string identifier, int depth, int siteId)
        {
            // The identifier is resolved in the given site rather than the current one.
            var currentNode = GetEntity(identifier, siteId);

            return GetChildren(currentNode, depth, siteId);
        }

        /// <summary>
        /// 根据站点id和节点以及节点深度获取所有子节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="depth"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren(Node node, int depth, int siteId)
        {
            // The node is looked up again by identifier in siteId, so a node from another site
            // maps to the node with the same identifier in the target site; the direct children
            // come from GetChildren(currentNode), which filters on the current site.
            var currentNode = GetEntity(node.Identifier, siteId);
            var childrenNodes = GetMany(n => n.Left > currentNode.Left && n.Right < currentNode.Right && n.Depth <= currentNode.Depth + depth && n.SiteId == siteId).ToList();
            var tops = GetChildren(currentNode);
            var result = new List<Node>();
            foreach (var item in tops)
            {
                RecurseChildren(item, childrenNodes);
                result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// 根据节点深度和站点获取所有节点
        /// </summary>
        /// <param name="depth"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetChildren(int depth, int siteId)
        {
            // Like GetChildren(int) but for a given site and without the front-visibility filter;
            // the depth bound is exclusive.
            var nodes = GetMany(n => n.Depth < depth && n.SiteId == siteId).ToList();
            var tops = nodes.Where(n => n.Depth == 0).OrderBy(n => n.Left).ToList();
            var result = new List<Node>();
            foreach (var node in tops)
            {
                RecurseChildren(node, nodes);
                result.Add(node);
            }
            return result;
        }

        /// <summary>
        /// 根据标识符获取父节点集合 
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetParents(string identifier)
        {
            // Resolves the identifier in the current site.
            var currentNode = GetEntity(identifier);

            return GetParents(currentNode);
        }

        /// <summary>
        /// 获取父节点
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetParents(Node node)
        {
            // RecurseAncestors runs one parent query per level up to the root; the node itself is
            // excluded, the order is root first, and unlike GetParentNodes no visibility filter
            // applies.
            IList<Node> results = new List<Node>();
            RecurseAncestors(node, results);
            return results.OrderBy(n => n.Left);
        }

        /// <summary>
        /// 根据标识符获取兄弟节点（包含自身）
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetBrothers(string identifier)
        {
            var currentNode = GetEntity(identifier);

            return GetBrothers(currentNode);
        }

        /// <summary>
        /// 获取指定节点的兄弟节点（这里的兄弟节点其实包含用户自身）
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public IEnumerable<Node> GetBrothers(Node node)
        {
            // Siblings are the parent's visible children in the current site, so the node itself
            // is included when it is visible.
            var parent = GetParent(node);
            return GetChildren(parent);
        }

        /// <summary>
        /// 获取下一个节点
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Node GetNextNode(string identifier)
        {
            var node = GetEntity(identifier);
            if (node == null) return null;

            // The next sibling's Left is exactly this node's Right + 1, e.g. siblings (2,5) and
            // (6,9); for the last child, Right + 1 is the parent's Right, so nothing matches and
            // null is returned.
            return GetEntity(n => n.Left == node.Right + 1 && n.SiteId == SiteContext.Current.SiteId && n.Depth == node.Depth);
        }

        /// <summary>
        /// 获取上一个节点
        /// </summary>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public Node GetPrevNode(string identifier)
        {
            var node = GetEntity(identifier);
            if (node == null) return null;

            // The previous sibling's Right is exactly this node's Left - 1, e.g. (6,9) finds
            // (2,5).
            return GetEntity(n => n.Right == node.Left - 1 && n.SiteId == SiteContext.Current.SiteId && n.Depth == node.Depth);
        }

        /// <summary>
        /// 逐级获得当前级的类别名称
        /// </summary>
        /// <param name="nodeList"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public string GetNodeLevelDirectory(IEnumerable<Node> nodeList, Node node)
        {
            // !(n.Right < node.Right) means n.Right >= node.Right, so this keeps the node and its
            // ancestors from the given in-memory list and joins their identifiers root first, e.g.
            // "a/b/c"; neither site nor depth is checked, so the list should come from one site.
            var resultdic = nodeList.Where(n => n.Left <= node.Left && !(n.Right < node.Right)).OrderBy(n => n.Left).Select(n => n.Identifier);

            return string.Join("/", resultdic.ToArray());
        }

        /// <summary>
        /// 根据关键字集合和关键字来搜索指定节点下面的所有节点包括父节点
        /// </summary>
        /// <param name="keyword"></param>
        /// <param name="identifier"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public List<Node> SearchNodeByKeyword(string keyword, string identifier, int count)
        {
            // Each comma-separated identifier is resolved in the current site, and the keyword
            // search covers each resolved node's whole subtree, the node itself included.
            var identifiers = identifier.Split(',');
            List<Node> list = GetMany(x => x.SiteId == SiteContext.Current.SiteId && identifiers.Contains(x.Identifier)).ToList();
            Expression<Func<Node, bool>> predicate = null;
            foreach (var parentNode in list)
            {
                // Each foreach iteration has its own parentNode variable, so every subPredicate
                // keeps its own bounds when the predicates are combined with Or.
                Expression<Func<Node, bool>> subPredicate =
                    x => x.SiteId == parentNode.SiteId && x.Left >= parentNode.Left && x.Right <= parentNode.Right
                        && x.NodeName.Contains(keyword);
                predicate = predicate == null ? subPredicate : predicate.Or(subPredicate);
            }
            // If none of the identifiers resolve, the result is empty instead of searching the
            // whole site; matches are cut to count without any ordering.
            if (predicate == null) return new List<Node>();
            return GetMany(predicate).Take(count).ToList();
        }

        /// <summary>
        /// 获得未被授权访问节点
        /// </summary>
        /// <returns></returns>
        public List<int> GetNotPurviewNodeIds()
        {
            // Returns the ids of current-site nodes the current user may not open; a user id of 0
            // is treated as not logged in.
            Expression<Func<Node, bool>> predicate = n => n.SiteId == SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();
            var result = new List<int>();
            // 当前用户没有登录
            if (userId == 0)
            {
                // Anonymous visitors are denied both Authentication and HalfOpen nodes.
                predicate = predicate.And(x => x.PurviewType == DradeZo.Modules.ContentManage.Models.PurviewType.Authentication || x.PurviewType == DradeZo.Modules.ContentManage.Models.PurviewType.HalfOpen);
            }
            else
            {
                var users = userProvider.GetUserGroupIds(userId);
                if (users.Count > 0)
                {
                    // A logged-in user with groups is denied only those Authentication nodes for
                    // which none of the groups has ListPurview.
                    var nodeUserGroupPurviewNodeIds = nodeUserGroupPurviewLogic.GetMany(x => users.Contains(x.UserGroupId.Value) && x.ListPurview).Select(x => x.NodeId).ToList();
                    predicate = predicate.And(x => x.PurviewType == DradeZo.Modules.ContentManage.Models.PurviewType.Authentication && !nodeUserGroupPurviewNodeIds.Contains(x.NodeId));
                }
                else
                {
                    // A logged-in user with no groups is denied every Authentication node.
                    predicate = predicate.And(x => x.PurviewType == DradeZo.Modules.ContentManage.Models.PurviewType.Authentication);
                }
            }
            result = GetMany(predicate).Select(x => x.NodeId).ToList();
            return result;
        }

        /// <summary>
        /// 根据当前节点以及当前节点的权限配置验证
        /// </summary>
        /// <param name="node"></param>
        /// <param name="listPurview">指定是否提取"栏目列表节点浏览权限"权限</param>
        public PurviewType ValidationPurviewTypeAuthority(Node node, bool listPurview = false)
        {
            // Returns Open when access is allowed; an anonymous user on a HalfOpen or
            // Authentication node gets HalfOpen right away, and a logged-in user on a HalfOpen
            // node gets Open.
            PurviewType result = PurviewType.Open;
            var userId = userProvider.GetCurrentUserId();
            if (userId == 0)
            {
                if (node.PurviewType == DradeZo.Modules.ContentManage.Models.PurviewType.HalfOpen || node.PurviewType == DradeZo.Modules.ContentManage.Models.PurviewType.Authentication)
                {
                    return PurviewType.HalfOpen;
                }
            }
            if (node.PurviewType == DradeZo.Modules.ContentManage.Models.PurviewType.Authentication)
            {
                // On an Authentication node a logged-in user needs a group row with ContentPurview
                // for the node, or ListPurview when listPurview is set, because that flag replaces
                // the first result; otherwise Authentication is returned.
                var users = userProvider.GetUserGroupIds(userId);
                //获取当前节点相关的用户组权限配置
                var userGroupPurviewList = nodeUserGroupPurviewLogic.GetMany(x => x.NodeId == node.NodeId).ToList();

                bool hasGroupPurview = userGroupPurviewList != null && userGroupPurviewList.Any(x => users.Contains(x.UserGroupId.Value) && x.ContentPurview);

                if (listPurview)
                {
                    hasGroupPurview = userGroupPurviewList != null && userGroupPurviewList.Any(x => users.Contains(x.UserGroupId.Value) && x.ListPurview);
                }
                if (!hasGroupPurview)
                {
                    return PurviewType.Authentication;
                }

            }
            return result;
        }

        /// <summary>
        /// 判断当前用户是否是当前站点用户
        /// </summary>
        /// <returns></returns>
        public IUserSiteRelation IsCurrentSiteUser()
        {
            // Passes the current user id and current site id to the user provider and returns its
            // user-site relation as it is.
            var currentSiteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();
            return userProvider.GetUserSiteId(userId,
                currentSiteId);
        }

        /// <summary>
        /// 根据逗号分隔的节点标识和站点ID获取节点集合，标识为空时返回站点下所有节点
        /// </summary>
        /// <param name="nodeIdentifier"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IList<Node> GetNodesByNodeIdentifiers(string nodeIdentifier, int siteId)
        {
            // Non-empty input is split on commas: two or more parts use one Contains query, a
            // single part uses GetEntity and adds the node only if found, and empty input returns
            // every node of the site; e.g. "a," splits into "a" and "" and takes the Contains
            // path.
            IList<Node> nodes = new List<Node>();
            if (!string.IsNullOrEmpty(nodeIdentifier))
            {
                var identifiers = nodeIdentifier.Split(',');
                if (identifiers.Length > 1)
                {
                    nodes = GetMany(n => identifiers.Contains(n.Identifier) && n.SiteId == siteId).ToList();
                }
                else
                {
                    var identifier = identifiers.FirstOrDefault();
                    var node = GetEntity(n => identifier == n.Identifier && n.SiteId == siteId);
                    if (node != null)
                    {
                        nodes.Add(node);
                    }
                }
            }
            else
            {
                nodes = GetMany(n => n.SiteId == siteId).ToList();
            }
            return nodes;
        }

        /// <summary>
        /// 获取当前站点所有开放订阅的节点
        /// </summary>
        /// <returns></returns>
        public List<Node> GetAllNodeList()
        {
            var predicate = PredicateBuilder.True<Node>();
            // Checks NodeStatus.Open directly instead of the front-visibility expression, and
            // sorts by NodeId rather than by tree position.
            predicate = predicate.And(x => x.EnableSubscribe && x.SiteId == SiteContext.Current.SiteId && x.NodeStatus == NodeStatus.Open);
            return GetMany(predicate).OrderBy(r => r.NodeId).ToList();
        }

        /// <summary>
        /// 获取当前站点默认订阅的节点
        /// </summary>
        /// <returns></returns>
        public List<Node> GetDefaultSubscribeNodeList()
        {
            var predicate = PredicateBuilder.True<Node>();
            // Same filter as GetAllNodeList plus IsDefaultSubscribe.
            predicate = predicate.And(x => x.EnableSubscribe && x.IsDefaultSubscribe && x.SiteId == SiteContext.Current.SiteId && x.NodeStatus == NodeStatus.Open);
            return GetMany(predicate).OrderBy(r => r.NodeId).ToList();
        }

        /// <summary>
        /// 获取节点及其下级节点的引用关系（键为被引用节点ID，值为引用它的节点）
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public Dictionary<int, Node> GetNodeReferenceRelation(Node node)
        {
            // Collects the node and the nodes returned by GetChildrenNodes, reads the relation
            // rows of those with references, and maps each referenced node id to a node that
            // references it.
            List<Node> nodes = new List<Node>();
            var result = new Dictionary<int, Node>();
            nodes.Add(node);
            nodes.AddRange(GetChildrenNodes(node.NodeId).ToList());

            var referenceTypeNodeIdList = nodes.Where(s => s.NodeReferenceCount > 0).Select(s => s.NodeId).ToList();
            if (referenceTypeNodeIdList.Any())
            {
                var nodeReferenceRelations = Repository.DbContext.NodeReferenceRelations.Where(s => referenceTypeNodeIdList.Contains(s.NodeId)).Distinct().ToList();
                // When several nodes reference the same target, the lookup group holds all of them
                // and FirstOrDefault keeps only one.
                result = nodeReferenceRelations.ToLookup(s => s.ReferenceNodeId, s => s.Node).ToDictionary(t => t.Key, t => t.FirstOrDefault());
            }
            return result;
        }

        /// <summary>
        /// 获取部门节点的引用关系（键为被引用节点ID，值为引用它的节点）
        /// </summary>
        /// <param name="departmentId"></param>
        /// <returns></returns>
        public Dictionary<int, Node> GetNodeReferenceRelation(int departmentId)
        {
            // Starts from the relation rows whose referencing node belongs to the department,
            // loads those referencing nodes, and matches each relation to its node in memory.
            var nodeReferenceRelations = Repository.DbContext.NodeReferenceRelations.Where(s => s.Node.DepartmentId == departmentId).Distinct().ToList();
            var nodeIds = nodeReferenceRelations.Select(r => r.NodeId).Distinct();
            var subjectCategories = GetMany(s => nodeIds.Contains(s.NodeId));
            // Keyed by referenced node id; as above, only the first referencing node is kept for
            // each key.
            return nodeReferenceRelations.ToLookup(s => s.ReferenceNodeId, s => subjectCategories.SingleOrDefault(c => c.NodeId == s.NodeId)).ToDictionary(t => t.Key, t => t.FirstOrDefault());
        }

        /// <summary>
        /// 普通部门管理员查看节点时，获取部门中展示主节点和其下级和引用节点
        /// </summary>
        /// <param name="identifier"></param>
        /// <param name="departmentId"></param>
        /// <param name="containNotShowOnFront">是否包含前台关闭的节点</param>
        /// <returns></returns>
        public List<int> GetNodeIdList(string identifier, int departmentId, bool containNotShowOnFront = false)
        {
            // The node is matched by identifier and department with no site filter; a missing or
            // closed node gives an empty list.
            List<int> result = new List<int>();
            var node = GetEntity(x => x.Identifier == identifier && x.DepartmentId == departmentId);


            //判断当前节点状态是否为屏蔽状态，如果不是继续执行方法否则直接返回空集合
            if (node == null || node.NodeStatus == NodeStatus.Close)
            {
                return result;
            }

            List<Node> nodes = new List<Node>();
            nodes.Add(node);


            // Descendants are added without any status check; only the referenced nodes are
            // filtered below.
            nodes.AddRange(GetChildrenNodes(node.NodeId).ToList());


            var referenceTypeNodeIdList = nodes.Where(s => s.NodeReferenceCount > 0).Select(s => s.NodeId).ToList();
            if (referenceTypeNodeIdList.Any())
            {
                // Closed referenced nodes are dropped unless containNotShowOnFront is true.
                Expression<Func<NodeReferenceRelation, bool>> predicate = s => referenceTypeNodeIdList.Contains(s.NodeId);
                if (!containNotShowOnFront)
                {
                    predicate = predicate.And(s => s.ReferenceNode.NodeStatus != NodeStatus.Close);
                }
                var nodeReferenceRelation = Repository.DbContext.NodeReferenceRelations.Where(predicate);
                result.AddRange(nodeReferenceRelation.Select(s => s.ReferenceNodeId));
            }

            // Referenced ids come first, then the node and its descendants; Distinct removes ids
            // that are both.
            result.AddRange(nodes.Select(s => s.NodeId));
            result = result.Distinct().ToList();
            return result;
        }

        /// <summary>
        /// 普通部门管理员查看节点时，获取部门中展示主节点和其下级和引用节点
        /// </summary>
        /// <param name="departmentId"></param>
        /// <returns></returns>
        public List<int> GetNodeIdList(int departmentId)
        {
            List<int> result = new List<int>();

            // Takes every open node of the department regardless of tree position, plus the nodes
            // they reference, whose status is not checked.
            var nodes = GetMany(s => s.DepartmentId == departmentId && s.NodeStatus == NodeStatus.Open);

            var selectIds = nodes.Where(s => s.NodeReferenceCount > 0).Select(s => s.NodeId);
            var nodeReferenceRelation = Repository.DbContext.NodeReferenceRelations.Where(s => selectIds.Contains(s.NodeId));
            result.AddRange(nodeReferenceRelation.Select(s => s.ReferenceNodeId).Distinct().ToList());

            result.AddRange(nodes.Select(s => s.NodeId));
            result = result.Distinct().ToList();
            return result;
        }

        /// <summary>
        /// 根据节点获取节点扩展内容
        /// </summary>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        public Node GetNodeWithExtendContent(int nodeId)
        {
            // Loads the node, and when it has a mold and stored extend content, loads the mold's
            // extend fields and lets the node's ExtendContentObject fill itself from them;
            // otherwise the node is returned as loaded.
            var node = nodeRepository.Get(n => n.NodeId == nodeId);
            var nodeMold = nodeMoldService.GetEntity(n => n.MoldId == node.NodeMoldId);
            if (nodeMold != null && node.ExtendContent != null)
            {
                // GetAll() is filtered by MoldId to get only this mold's fields.
                nodeMold.ExtendFields = nodeExtendFieldService.GetAll().Where(x => x.MoldId == nodeMold.MoldId)
                    .ToList();
                if (nodeMold.ExtendFields != null)
                {
                    node.ExtendContentObject.InitExtendContent(nodeMold.ExtendFields, node.ExtendContent);
                }
            }
            return node;
        }
        /// <summary>
        /// 节点及其站点、下级节点、子孙节点与内容（单页节点的页面）；没有时为 null
        /// </summary>
        public Node Find(int nodeId)
        {
            // Returns null for an unknown id; otherwise fills the site only when it is not already
            // set (??=), and sets descendants, direct children and content on the node.
            var node = GetEntity(nodeId);
            if (node == null)
            {
                return null;
            }
            node.Site ??= Repository.DbContext.Sites.FirstOrDefault(s => s.SiteId == node.SiteId);
            // The node and the nodes from GetChildrenNodes go through
            // NestedTreeHelper.SetParentIds, and the ParentId values on the returned list decide
            // which descendants count as direct children.
            var tree = NestedTreeHelper<Node>.SetParentIds(new[] { node }.Concat(GetChildrenNodes(nodeId)).ToList(), n => n.NodeId);
            node.Descendant = tree.Where(n => n.NodeId != nodeId).ToList();
            node.Children = node.Descendant.Where(n => n.ParentId == nodeId).ToList();
            // Only NodeType.Single nodes get a NodePage as content; other types get null.
            node.Content = node.NodeType == NodeType.Single ? new NodePage(node) : null;
            return node;
        }

        /// <summary>
        /// 按同名属性逐个复制为 T
        /// </summary>
        public IList<T> MapTo<T>(IEnumerable<object> source)
        {
            // Each element goes through the MapTo<T> extension, and the results are collected into
            // a list.
            return source.Select(s => s.MapTo<T>()).ToList();
        }

        /// <summary>
        /// 用给定的映射逐个把内容转为 T
        /// </summary>
        public IList<T> MapTo<T>(IEnumerable<IContent> source, AutoMapper.IMapper mapper)
        {
            // Each content item is mapped with the caller's AutoMapper configuration from IContent
            // to T.
            return source.Select(c => mapper.Map<IContent, T>(c)).ToList();
        }

        /// <summary>
        /// Returns five deferred queries (articles, photos, videos, contents, public information),
        /// each limited to approved items; callers pass them as contentDbSet to the update
        /// statistics below.
        /// </summary>
        public IEnumerable<IQueryable<IContent>> GetContentDbSet()
        {
            return new IQueryable<IContent>[]{
                Repository.DbContext.Articles,
                Repository.DbContext.Photos,
                Repository.DbContext.Videos,
                Repository.DbContext.Contents,
                Repository.DbContext.PublicInformations}.Select(contentSet => contentSet.Where(content => content.Status == Status.Approve));
        }

        /// <summary>
        /// Counts recent items per node in two ways, content attached to the node and content of
        /// the nodes it references, then sums both lists by node id, e.g. 3 recent articles plus 2
        /// photos plus 4 videos in a referenced node give 9.
        /// </summary>
        public Dictionary<int, int> GetRecentUpdateCount(IQueryable<Node> nodeDb, IList<IQueryable<IContent>> contentDbSet, IQueryable<NodeReferenceRelation> relationDb)
        {
            var results = contentDbSet.SelectMany(contentSet => GetContentUpdateCount(nodeDb, contentSet)).ToList();


            var referenceResults = contentDbSet.SelectMany(contentSet => GetReferenceContentUpdateCount(nodeDb, contentSet, relationDb)).ToList();


            results.AddRange(referenceResults);

            // Each pair is added to any running total for the same node id, so nodes that appear
            // in several content sets or in both lists get one summed count.
            var nodeUpdateCountDict = new Dictionary<int, int>();
            results.ForEach(kv =>
            {
                var count = kv.Value;
                if (nodeUpdateCountDict.TryGetValue(kv.Key, out var nodeCount))
                {
                    count += nodeCount;
                }
                nodeUpdateCountDict[kv.Key] = count;
            });

            return nodeUpdateCountDict;
        }

        /// <summary>
        /// Takes each content set's latest publish time per node and keeps the largest per node
        /// across sets; after that, a node that references others takes the later of its own time
        /// and each referenced node's time.
        /// </summary>
        public Dictionary<int, DateTime> GetLastUpdateTime(IQueryable<Node> nodeDb, IEnumerable<IQueryable<IContent>> contentDbSet, IQueryable<NodeReferenceRelation> relationDb)
        {
            var results = contentDbSet.SelectMany(contentSet => GetContentLastUpdateTime(contentSet)).ToList();

            var nodeLastUpdateTimeDict = new Dictionary<int, DateTime>();
            results.ForEach(kv =>
            {
                var time = kv.Value;
                if (nodeLastUpdateTimeDict.TryGetValue(kv.Key, out var nodeTime))
                {
                    time = new[] { time, nodeTime }.Max();
                }
                nodeLastUpdateTimeDict[kv.Key] = time;
            });


            // Relations come only from nodeDb nodes with references, and a relation counts only
            // when the referenced node already has a time in the dictionary.
            var referenceResult = (from node in nodeDb
                    from relation in relationDb
                    where node.NodeReferenceCount > 0 && node.NodeId == relation.NodeId
                    select new { node, relation })
                .ToList()
                .Select(h => new { NodeId = h.node.NodeId, ReferenceNodeId = h.relation.ReferenceNodeId })
                .Where(kv => nodeLastUpdateTimeDict.ContainsKey(kv.ReferenceNodeId))
                .ToList();
            referenceResult.ForEach(kv =>
            {
                // A referencing node with no content of its own gets the referenced node's time;
                // otherwise the later of the two times is kept.
                var time = nodeLastUpdateTimeDict[kv.ReferenceNodeId];
                if (nodeLastUpdateTimeDict.TryGetValue(kv.NodeId, out var nodeTime))
                {
                    time = new[] { time, nodeTime }.Max();
                }
                nodeLastUpdateTimeDict[kv.NodeId] = time;
            });

            return nodeLastUpdateTimeDict;
        }

        /// <summary>
        /// Fills Children from the flat list by level and recurses into each child; leaves get an
        /// empty list, and each call scans the whole list, so the work grows with list size times
        /// the number of nodes.
        /// </summary>
        private void RecurseChildren(Node node, IEnumerable<Node> nodes)
        {
            var children = nodes.Where(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1
                                             && n.SiteId == node.SiteId).OrderBy(n => n.Left).ToList();
            node.Children = children;
            if (node.Children.Count > 0)
            {
                foreach (var newNode in node.Children)
                {
                    RecurseChildren(newNode, nodes);
                }
            }
        }

        /// <summary>
        /// Walks upward one GetParent query at a time and stops at a top-level node; GetParent
        /// filters on the current site.
        /// </summary>
        private void RecurseAncestors(Node node, IList<Node> ancestors)
        {
            var parent = GetParent(node);
            if (parent != null)
            {
                ancestors.Add(parent);
                RecurseAncestors(parent, ancestors);
            }
        }

        /// <summary>
        /// Joins nodes to their own content and counts the items published inside each node's
        /// update cycle; nodes with no recent items get no entry.
        /// </summary>
        private IEnumerable<KeyValuePair<int, int>> GetContentUpdateCount(IQueryable<Node> nodeDb, IQueryable<IContent> contentDb)
        {
            // The cutoff is today minus (CycleDays - 1) days: CycleDays 7 keeps today and the six
            // days before, and CycleDays 1 keeps only today; rows are loaded with ToList and
            // grouped in memory.
            return (from node in nodeDb
                    from content in contentDb
                    where content.NodeId == node.NodeId
                          //最近更新内容的计算方式：今天减去最近发布时间是否小于设定的天数
                          && content.PublishTime >= DateTime.Today.AddDays(1 - node.NodeUpdateCycle.CycleDays)
                    select new { node, content })
                .ToList()
                .GroupBy(s => s.node.NodeId)
                .Select(g => new KeyValuePair<int, int>(g.Key, g.Count()));
        }

        /// <summary>
        /// 引用其他节点的节点的最近更新数：被引用节点中按引用节点的更新周期算作最近更新的内容
        /// </summary>
        private IEnumerable<KeyValuePair<int, int>> GetReferenceContentUpdateCount(IQueryable<Node> nodeDb, IQueryable<IContent> contentDb, IQueryable<NodeReferenceRelation> relationDb)
        {
            // The window uses the referencing node's cycle, and counts are grouped under the
            // referencing node's id, not the referenced one.
            return (from node in nodeDb
                    from relation in relationDb
                    from content in contentDb
                    where node.NodeReferenceCount > 0 && node.NodeId == relation.NodeId
                          && content.NodeId == relation.ReferenceNodeId
                          && content.PublishTime >= DateTime.Today.AddDays(1 - node.NodeUpdateCycle.CycleDays)
                    select new { node, content })
                .ToList()
                .GroupBy(s => s.node.NodeId)
                .Select(g => new KeyValuePair<int, int>(g.Key, g.Count()));
        }

        /// <summary>
        /// Content without a NodeId is skipped; the latest publish time per node is computed after
        /// AsEnumerable, in LINQ to Objects.
        /// </summary>
        private IEnumerable<KeyValuePair<int, DateTime>> GetContentLastUpdateTime(IQueryable<IContent> contentDb)
        {
            return contentDb.Where(content => content.NodeId.HasValue).GroupBy(content => content.NodeId).AsEnumerable().Select(g => new KeyValuePair<int, DateTime>(g.Key.Value, g.Max(content => content.PublishTime)));
        }
    }
}
