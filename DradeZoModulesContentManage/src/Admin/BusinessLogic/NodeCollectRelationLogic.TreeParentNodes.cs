/*
 * Builds the node-tree data used to choose collect targets across sites, and records which collect
 * nodes a node is linked to. Each site becomes a root entry with the negative of its site id. The
 * site's nodes hang under that root, and each node is marked enabled only if it passes the status
 * and mold filters and is a content node. GetEnableTreeParentNodes then keeps the enabled entries
 * plus every ancestor needed to reach them. AppendNodeCollectRelation writes the relation rows and
 * brings their auto-push flags in line with the chosen ids.
 */
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Linq.Expressions;
    using AutoMapper;
    using Data;
    using Foundation.Data;
    using Foundation.Mvc;
    using Foundation.Web;
    using Models;
    using Newtonsoft.Json;
    using Common.Admin.BusinessLogic;
    using ViewModel;

    public partial class NodeCollectRelationLogic
    : CachedBaseLogic< NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext> >
    {
        /// <summary>
        /// Converts one site's nodes (the group key is the site id) into tree entries, flagging
        /// which nodes may be picked for nodeId. getType 1 also accepts molds that the cross-mold
        /// table maps from moldId, and getType 2 accepts molds that map to moldId. Any other value
        /// applies no mold filter. The tree is built from the whole group, so filtered-out nodes
        /// stay as disabled entries and the hierarchy remains intact.
        /// </summary>
        private IEnumerable<ExternalTreeParentNode> SetNodeTreeParentNodes(IGrouping<int, Node> nodeGroup, int nodeId, int moldId, int getType)
        {
            var siteId = nodeGroup.Key;
            var thisContentMold = contentMoldLogic.GetEntity(x => x.MoldId == moldId);
            var contentMolds = contentMoldLogic.GetAll().ToList();
            var moldType = thisContentMold.MoldType;
            var moldIds = new List<int> { moldId };

            // The base filter drops archived and non-open nodes, and the node itself, so a node
            // can never be offered as its own target.
            Expression<Func<Node, bool>> whereExpression = n => n.Archived == false
                                                                && n.NodeStatus == NodeStatus.Open
                                                                && n.NodeId != nodeId;

            var allowCrossMoldPushContentMolds = contentMolds.Where(x => x.AllowCrossMoldPush)?.ToList();
            var allowCrossMoldPushTargetContentMolds = allowCrossMoldPushTargetContentMoldLogic.GetAll()?.ToList();

            switch (getType)
            {
                case 1:
                    // This gate only checks that some mold allows cross-mold push, not moldId in
                    // particular. Per-mold matching comes from the relation table lookup below.
                    if (allowCrossMoldPushContentMolds != null && allowCrossMoldPushContentMolds.Any())
                    {
                        var crossMoldPushRelation = allowCrossMoldPushTargetContentMolds
                            .Where(x => x.MoldId == moldId)?.ToList();

                        if (crossMoldPushRelation != null && crossMoldPushRelation.Any())
                        {
                            // Example: moldId 5 with rows (MoldId 5, CurrentMoldId 8) and (5, 9)
                            // gives moldIds [5, 8, 9].
                            moldIds = moldIds.Concat(crossMoldPushRelation.Select(x => x.CurrentMoldId)).ToList();
                        }
                    }

                    whereExpression = whereExpression.And(x => x.MoldId.HasValue && moldIds.Contains(x.MoldId.Value));
                    break;

                case 2:
                    if (allowCrossMoldPushContentMolds != null && allowCrossMoldPushContentMolds.Any())
                    {
                        var crossMoldPushRelation = allowCrossMoldPushTargetContentMolds
                            .Where(x => x.CurrentMoldId == moldId)?.ToList();
                        if (crossMoldPushRelation != null && crossMoldPushRelation.Any())
                        {
                            // This is the reverse direction of case 1. Rows whose CurrentMoldId
                            // equals moldId contribute their MoldId.
                            moldIds = moldIds.Concat(crossMoldPushRelation.Select(x => x.MoldId)).ToList();
                        }
                    }

                    whereExpression = whereExpression.And(x => x.MoldId.HasValue && moldIds.Contains(x.MoldId.Value));
                    break;
            }

            // The same expression is compiled to filter the in-memory group, so the enable checks
            // below use exactly the query's rules.
            var nodes = nodeGroup.Where(whereExpression.Compile()).ToList();
            var allNodes = nodeLogic.GetMany(whereExpression).ToList();
            var treeParentNodes = nodeGroup.BuildTreeParentList(m => m.NodeName, m => m.NodeId);
            var resultList = new List<ExternalTreeParentNode>();
            var config = new MapperConfiguration(cfg => { cfg.CreateMap<TreeParentNode, ExternalTreeParentNode>(); });
            var mapper = config.CreateMapper();
            var mold = contentMoldLogic.GetAll().ToList();

            foreach (var treeParentNode in treeParentNodes)
            {
                var result = mapper.Map<TreeParentNode, ExternalTreeParentNode>(treeParentNode);
                result.SiteId = siteId;
                result.DataExchangeInterfaceId = 0;
                
                // The mold type is found only through a node that passed the filter. Disabled
                // entries leave MoldTypeId at its mapped value.
                var nowMold = mold.FirstOrDefault(x => x.MoldId == nodes.FirstOrDefault(n => n.NodeId == treeParentNode.TreeParentNodeId)?.MoldId);
                if (nowMold != null)
                {
                    result.MoldTypeId = (int)nowMold.MoldType;
                }

                // Top-level nodes are re-parented to the site's root entry. For site 3, a parent
                // of 0 becomes -3, matching the id GetSiteTreeParentNodes gives that site.
                if (result.ParentId == 0)
                {
                    result.ParentId = -siteId;
                }

                // Nodes that failed the status or mold filter remain visible for structure but
                // cannot be selected.
                if (nodes.All(n => n.NodeId != result.TreeParentNodeId))
                {
                    result.Enable = false;
                }

                // Only content nodes are selectable, so other node types that passed the filter
                // are disabled here.
                if (nodes.Exists(n => n.NodeId == result.TreeParentNodeId && n.NodeType != NodeType.Content))
                {
                    result.Enable = false;
                }

                resultList.Add(result);
            }

            return resultList;
        }

        /// <summary>
        /// Creates one root entry per site, with id -SiteId and ParentId 0, so site ids cannot
        /// collide with the positive node ids. Only sites found in storage appear.
        /// </summary>
        private IEnumerable<ExternalTreeParentNode> GetSiteTreeParentNodes(IEnumerable<int> siteIds)
        {
            var resultList = new List<ExternalTreeParentNode>();
            var sites = siteLogic.GetMany(s => siteIds.Contains(s.SiteId)).ToList();

            foreach (var site in sites)
            {
                var treeParentNode = new ExternalTreeParentNode
                {
                    TreeParentNodeId = -site.SiteId,
                    ParentId = 0,
                    Name = site.SiteName,
                    IsLeaf = false,
                    Enable = true,
                };
                resultList.Add(treeParentNode);
            }

            return resultList;
        }

        /// <summary>
        /// Keeps the enabled entries and adds the full ancestor chain of each, so the tree can show
        /// them even when ancestors are disabled. Example: enabled 7, whose parent is 3, whose
        /// parent is -2, yields 7, 3 and -2.
        /// </summary>
        private IEnumerable<ExternalTreeParentNode> GetEnableTreeParentNodes(List<ExternalTreeParentNode> treeParentNodes)
        {
            var resultList = treeParentNodes.FindAll(t => t.Enable == true);
            var enableList = treeParentNodes.FindAll(t => t.Enable == true);

            foreach (var enableTreeNode in enableList)
            {
                resultList = BuildParentNodes(treeParentNodes, resultList, enableTreeNode);
            }

            // Sites come first, ordered by descending negative id, so -1 comes before -2, which is
            // ascending site id. Nodes follow in collection order. Entries with id 0 are dropped.
            var sites = resultList.FindAll(e => e.TreeParentNodeId < 0).OrderByDescending(e => e.TreeParentNodeId).ToList();
            var nodes = resultList.FindAll(e => e.TreeParentNodeId > 0).ToList();

            var result = sites.Concat(nodes);

            return result;
        }

        /// <summary>
        /// Walks up from checkNode through ParentId, adding each ancestor not yet present.
        /// targetNodes is changed in place and also returned. The walk stops at the first ParentId
        /// with no matching entry, normally the site root's parent 0.
        /// </summary>
        private List<ExternalTreeParentNode> BuildParentNodes(List<ExternalTreeParentNode> sourceNodes, List<ExternalTreeParentNode> targetNodes, ExternalTreeParentNode checkNode)
        {
            var parentNode = sourceNodes.Find(t => t.TreeParentNodeId == checkNode.ParentId);

            if (parentNode != null)
            {
                if (targetNodes.Exists(t => t.TreeParentNodeId == parentNode.TreeParentNodeId) == false)
                {
                    targetNodes.Add(parentNode);
                }

                //递归调用，父节点（parent），往上找上级节点
                BuildParentNodes(sourceNodes, targetNodes, parentNode);
            }

            return targetNodes;
        }

        /// <summary>
        /// isAutoApproveNodeIdsStr is a JSON array of numeric strings. int.Parse throws if any
        /// entry is not an integer.
        /// </summary>
        private void AppendNodeCollectRelation(Node node, List<int> changeNodeCollectIds, string isAutoApproveNodeIdsStr)
        {
            var nodeIds = new List<int>();
            if (string.IsNullOrEmpty(isAutoApproveNodeIdsStr) == false)
            {
                var isAutoApproveNodeIds = JsonConvert.DeserializeObject<List<string>>(isAutoApproveNodeIdsStr);
                if (isAutoApproveNodeIds != null && isAutoApproveNodeIds.Any())
                {
                    foreach (var nodeIdStr in isAutoApproveNodeIds)
                    {
                        var nodeId = int.Parse(nodeIdStr);
                        nodeIds.Add(nodeId);
                    }
                }
            }

            var moldType = node.Mold.MoldType;

            foreach (var collectNodeId in changeNodeCollectIds)
            {
                var collectNode = nodeLogic.GetEntity(collectNodeId);
                if (collectNode != null)
                {
                    var collectNodeMoldType = collectNode.Mold.MoldType;
                    // Besides equal mold types, a PublicInformation collect node accepts Article
                    // or Content nodes, and an Article collect node accepts Content nodes. No
                    // other pairings are allowed.
                    if (collectNodeMoldType == moldType
                        || (collectNodeMoldType == MoldType.PublicInformation && moldType == MoldType.Article)
                        || (collectNodeMoldType == MoldType.PublicInformation && moldType == MoldType.Content)
                        || (collectNodeMoldType == MoldType.Article && moldType == MoldType.Content))
                    {
                        var relation = new NodeCollectRelation
                        {
                            NodeId = node.NodeId,
                            CollectNodeId = collectNodeId,
                            IsAutoPush = nodeIds.Contains(node.NodeId)
                        };

                        this.Add(relation);
                    }
                }
            }

            // Clears auto-push on this node's relations whose collect node is not in the list.
            // When the list is empty, this clears every auto-push flag for the node.
            BatchUpdate(x => x.NodeId == node.NodeId && x.IsAutoPush && nodeIds.Contains(x.CollectNodeId) == false,
                x => new NodeCollectRelation
                {
                    IsAutoPush = false,
                });

            if (nodeIds != null && nodeIds.Any())
            {
                // Turns auto-push on for listed collect nodes that do not have it yet. Together
                // with the previous update, the flags then match the list exactly.
                BatchUpdate(x => x.NodeId == node.NodeId && x.IsAutoPush == false && nodeIds.Contains(x.CollectNodeId),
                    x => new NodeCollectRelation
                    {
                        IsAutoPush = true,
                    });
            }
        }

        /// <summary>
        /// Returns the names of the nodes that nodeLogic.GetParentNodes gives for nodeId, in the
        /// order it returns them.
        /// </summary>
        private List<string> GetParentNodeNames(int nodeId)
        {
            return this.nodeLogic.GetParentNodes(nodeId).Select(p => p.NodeName).ToList();
        }
    }
}
