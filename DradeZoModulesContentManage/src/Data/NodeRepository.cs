/*
 * Maintains a nested-set tree of Node rows for each site: every node has Left and Right numbers
 * that enclose the numbers of all its descendants, plus a Depth. Each operation reads the nodes it
 * needs, shifts the numbers of other nodes on the same site with set-based BatchUpdate or
 * BatchDelete calls, adds or removes rows, and then calls Save. A subtree's width is Right - Left
 * + 1, so a node at 3..8 spans six numbers, which is three nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data
{
    /// <summary>
    /// Each batch update and delete below is filtered by SiteId, so every site keeps its own
    /// numbering.
    /// </summary>
    public class NodeRepository : GenericCachedTreeRepository<Node, ContentManageDbContext>
    {
        public NodeRepository(ContentManageDbContext dbContext, IPowerCache powerCache)
            : base(dbContext, powerCache)
        {
        }

        /// <summary>
        /// Opens a two-number gap at newNodeLeft and puts the new leaf there. Example: with a
        /// parent at 1..2 and newNodeLeft 2, the parent becomes 1..4 and the new node gets 2..3.
        /// </summary>
        public override void AddNode(int newNodeLeft, int newNodeDepth, Node entity)
        {
            // A new node is always a leaf, so its Right is its Left plus one.
            entity.Left = newNodeLeft;
            entity.Right = newNodeLeft + 1;
            entity.Depth = newNodeDepth;

            BatchUpdate(n => n.Right >= newNodeLeft && n.SiteId == entity.SiteId,
                        n => new Node { Right = n.Right + 2 });
            BatchUpdate(n => n.Left >= newNodeLeft && n.Right >= newNodeLeft && n.SiteId == entity.SiteId,
                        n => new Node { Left = n.Left + 2 });

            // The entity is added only after the shifts, so the batch updates do not move the new
            // node's own numbers.
            Add(entity);
            Save();
        }

        /// <summary>
        /// Removes the node and all its descendants, then closes the gap they leave. If the id is
        /// not found, nothing happens. The filters use the siteId argument, not the node's own
        /// SiteId.
        /// </summary>
        public void DeleteNode(int id, int siteId)
        {
            var node = Get(id);
            if (node != null)
            {
                var deleteLeft = node.Left;
                var deleteRight = node.Right;
                // Example: for a node at 3..8 the width is 6. A later sibling at 9..10 becomes
                // 3..4, and an ancestor at 1..12 keeps its Left and becomes 1..6.
                var deleteWidth = node.Right - node.Left + 1;

                // Every node whose Left falls inside the span is the node itself or one of its
                // descendants.
                BatchDelete(x => x.Left >= deleteLeft && x.Left <= deleteRight && x.SiteId == siteId);
                // Only nodes that lie wholly after the span have their Left reduced. Ancestors
                // only get their Right reduced in the next update.
                BatchUpdate(x => x.Right > deleteRight && x.SiteId == siteId && x.Left > deleteRight,
                    x => new Node { Left = x.Left - deleteWidth });
                BatchUpdate(x => x.Right > deleteRight && x.SiteId == siteId,
                    x => new Node { Right = x.Right - deleteWidth });

                Save();
            }
        }

        /// <summary>
        /// Copies Left, Right and Depth from the supplied nodes onto the stored rows with the same
        /// NodeId, then saves once. Empty input does nothing.
        /// </summary>
        public override void BatchUpdatePosition(ICollection<Node> entities)
        {
            if (entities.Any())
            {
                var nodeIds = entities.Select(x => x.NodeId).ToList();
                // The rows are loaded so the assignments below change loaded entities that Save
                // writes. Supplied ids with no stored row are ignored.
                var domains = DbSet.Where(x => nodeIds.Contains(x.NodeId)).ToList();
                var positions = new List<List<int>>();
                foreach (var item in entities)
                {
                    var position = new List<int> { item.NodeId, item.Left, item.Right, item.Depth };
                    positions.Add(position);
                }
                foreach (var item in domains)
                {
                    // Each entry is [NodeId, Left, Right, Depth]. Find returns the first match, so
                    // if a NodeId appears twice, the first entry's values win.
                    var nodePosition = positions.Find(t => t.First() == item.NodeId);
                    if (nodePosition != null)
                    {
                        item.Left = nodePosition[1];
                        item.Right = nodePosition[2];
                        item.Depth = nodePosition[3];
                    }
                }
                Save();
            }
        }

        /// <summary>
        /// Clones the subtree rooted at nodeId. If the node has a parent, the copy goes into the
        /// parent's range. Otherwise it is placed after all nodes of the site. Every clone gets an
        /// identifier that is not yet used on the site.
        /// </summary>
        public override void CopySubTree(int nodeId)
        {
            //克隆节点。注意：不是克隆左节点！
            var rootNode = Get(nodeId);
            var targetParentNode = GetParentNode(nodeId);

            if (rootNode != null)
            {
                var rootLeft = rootNode.Left;
                var rootRight = rootNode.Right;
                var siteId = rootNode.SiteId;
                // Each new identifier is added to this list, so later clones in the same copy
                // avoid it as well.
                var oldIdentifiers = DbSet.Where(c => c.SiteId == siteId).Select(c => c.Identifier).ToList();
                //复制到子节点
                if (targetParentNode != null)
                {
                    var newParentRight = targetParentNode.Right;
                    // The two updates below make room of addWidth numbers before the clones are
                    // inserted.
                    var addWidth = rootRight - rootLeft + 1;
                    //目标父节点的其后节点增加
                    BatchUpdate(n => n.Right >= newParentRight && n.Left > rootRight && n.SiteId == siteId,
                        n => new Node { Left = n.Left + addWidth });

                    BatchUpdate(n => n.Right >= newParentRight && n.Right >= rootRight && n.SiteId == siteId,
                        n => new Node { Right = n.Right + addWidth });

                    #region 克隆根节点

                    foreach (var item in DbSet.Where(x => x.Left >= rootLeft && x.Left <= rootRight && x.SiteId == siteId).ToList())
                    {
                        //不论如何，先克隆节点
                        SetDetached(item);
                        item.NodeId = 0;
                        item.Identifier = GetNewIdentifier(item.Identifier, oldIdentifiers);
                        oldIdentifiers.Add(item.Identifier);

                        // The offset newParentRight - rootLeft places the cloned root at the
                        // parent's old Right. Example: with rootLeft 3 and newParentRight 8, a
                        // child at 4..5 is copied to 9..10.
                        item.Left = item.Left + newParentRight - rootLeft;
                        item.Right = item.Right + newParentRight - rootLeft;
                        Add(item);
                    }
                    Save();
                    #endregion
                }
                #region 克隆到根节点下面

                else
                {
                    // The copy becomes a new top-level tree after the site's largest Right.
                    // Example: with a largest Right of 10 and a root at 3..6, addWidth is 8 and
                    // the clone gets 11..14.
                    var newParentRight = DbSet.Where(d => d.SiteId == siteId).Max(c => c.Right);
                    var addWidth = newParentRight - rootLeft + 1;

                    //先克隆根节点
                    foreach (var item in DbSet.Where(x => x.Left >= rootLeft && x.Left <= rootRight && x.SiteId == siteId).ToList())
                    {
                        SetDetached(item);
                        item.NodeId = 0;
                        var i = 1;
                        // Tries item.Identifier + 1, then + 2 and so on, until the result is not
                        // already in oldIdentifiers.
                        var newId = item.Identifier + 1;

                        while (oldIdentifiers.Any(d => d.Equals(newId)))
                        {
                            i++;
                            newId = item.Identifier + i;
                        }
                        item.Identifier = newId;
                        oldIdentifiers.Add(newId);
                        item.Left = item.Left + addWidth;
                        item.Right = item.Right + addWidth;
                        DbSet.Add(item);
                    }
                    Save();
                }
                #endregion
            }
        }

        /// <summary>
        /// Moves a subtree under a new parent. It opens a gap of spanWidth at the parent's Right,
        /// shifts the subtree by distance into that gap, then closes the hole it left. Moving a
        /// node under itself or under one of its descendants does nothing.
        /// </summary>
        public override void MoveSubtree(int rootId, int newParentId)
        {
            if (rootId == newParentId)
            {
                return;
            }

            var rootNode = Get(rootId);
            var newParentNode = Get(newParentId);


            if (rootNode != null && newParentNode != null)
            {
                var siteId = rootNode.SiteId;
                var originLeft = rootNode.Left;
                var originRight = rootNode.Right;
                var newParentRight = newParentNode.Right;
                var spanWidth = originRight - originLeft + 1;
                var distance = newParentRight - originLeft;
                var treeLeftPosition = originLeft;
                //判断距离是否为负
                if (distance < 0)
                {
                    // When the target lies left of the subtree, opening the gap first pushes the
                    // subtree right by spanWidth. So its Left and the distance are corrected by
                    // that width. Example: under a root at 1..10, moving B at 6..9 into A at 2..5
                    // gives a distance of -5. B goes to 10..13 and then to 5..8, and A ends at
                    // 2..9.
                    distance = distance - spanWidth;
                    treeLeftPosition = treeLeftPosition + spanWidth;
                }

                #region 判断目标节点是否为源节点子节点
                // A target Right inside the subtree's span means the target is a descendant of the
                // subtree.
                if (newParentRight > originLeft && newParentRight < originRight)
                {
                    return;
                }
                #endregion

                if (rootNode.Depth - newParentNode.Depth != 1)
                {
                    // Makes the root one level deeper than its new parent. Example: a root at
                    // Depth 3 moved under a parent at Depth 1 gives depthChange 1, so the whole
                    // subtree's Depth drops by one.
                    var depthChange = rootNode.Depth - newParentNode.Depth - 1;
                    BatchUpdate(n => n.Left >= originLeft && n.Right <= originRight && n.SiteId == siteId, n => new Node { Depth = n.Depth - depthChange });
                }

                BatchUpdate(n => n.Left >= newParentRight && n.SiteId == siteId, n => new Node { Left = n.Left + spanWidth });
                BatchUpdate(n => n.Right >= newParentRight && n.SiteId == siteId, n => new Node { Right = n.Right + spanWidth });
                BatchUpdate(n => n.Left >= treeLeftPosition && n.Right <= treeLeftPosition + spanWidth && n.SiteId == siteId, n => new Node { Left = n.Left + distance, Right = n.Right + distance });

                // Closes the hole at the subtree's former span. The bound used depends on whether
                // opening the gap moved that span right.
                if (newParentRight < originLeft)
                {
                    BatchUpdate(n => n.Left > originLeft + spanWidth && n.SiteId == siteId, n => new Node { Left = n.Left - spanWidth });
                    BatchUpdate(n => n.Right > originLeft + spanWidth && n.SiteId == siteId, n => new Node { Right = n.Right - spanWidth });
                }
                else if (newParentRight > originRight)
                {
                    BatchUpdate(n => n.Left > originLeft && n.SiteId == siteId, n => new Node { Left = n.Left - spanWidth });
                    BatchUpdate(n => n.Right > originLeft && n.SiteId == siteId, n => new Node { Right = n.Right - spanWidth });
                }
                Save();
            }
            else if (rootNode != null && newParentNode == null && rootNode.Depth != 0)
            {
                var items = GetAll().ToList();
                var distance = (items.Count > 0 ? items.Max(c => c.Right) : 0) - rootNode.Left + 1;
                var spanWidth = rootNode.Right - rootNode.Left + 1;
                var rootDepth = rootNode.Depth;
                BatchUpdate(n => n.Left >= rootNode.Left && n.Right <= rootNode.Right && n.SiteId == rootNode.SiteId,
                            n => new Node { Depth = n.Depth - rootDepth });//设置depth

                BatchUpdate(n => n.Left >= rootNode.Left && n.Right <= rootNode.Right && n.SiteId == rootNode.SiteId,//设置左右值
                            n => new Node
                            {
                                Left = n.Left + distance,
                                Right = n.Right + distance
                            });

                BatchUpdate(n => n.Left > rootNode.Left && n.SiteId == rootNode.SiteId, n => new Node { Left = n.Left - spanWidth });
                BatchUpdate(n => n.Right > rootNode.Right && n.SiteId == rootNode.SiteId, n => new Node { Right = n.Right - spanWidth });

                Save();
            }

            // Releases the root entity that Get loaded. The early returns above skip this step.
            SetDetached(rootNode);
        }
    }
}
