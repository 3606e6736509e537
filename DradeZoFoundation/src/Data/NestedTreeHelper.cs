/*
 * Queries and rearranges nested-set trees, where each node's Left/Right interval encloses the
 * intervals of all its descendants and Depth counts levels from 0 at the roots. The read methods
 * filter an IQueryable scope and materialise the results with ToList. The move, gap and copy
 * methods change Left, Right and Depth only on the entities they are given, so the caller must
 * pass every node of one tree, already tracked, and save afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 嵌套集合树的查询与调整，供树形仓储使用：在同一上级的节点上改写左右值与层级
    /// </summary>
    public static class NestedTreeHelper<TEntity> where TEntity : NestedTree, new()
    {
        /// <summary>
        /// 父节点（包含该节点的最近祖先），根节点返回 null
        /// </summary>
        public static TEntity GetParentNode(IQueryable<TEntity> scope, TEntity node)
        {
            // Every strict ancestor's interval encloses the node; the closest one has the largest
            // Left. With root (1,10), A (2,7) and B (3,4), the parent of B is A.
            return node == null ? null : scope.Where(n => n.Left < node.Left && n.Right > node.Right).OrderByDescending(n => n.Left).FirstOrDefault();
        }

        /// <summary>
        /// 所有祖先，从根开始
        /// </summary>
        public static IEnumerable<TEntity> GetParentNodes(IQueryable<TEntity> scope, TEntity node)
        {
            return node == null ? Enumerable.Empty<TEntity>() : scope.Where(n => n.Left < node.Left && n.Right > node.Right).OrderBy(n => n.Left).ToList();
        }

        /// <summary>
        /// 直接子节点，按左值排序
        /// </summary>
        public static IEnumerable<TEntity> GetChildrenNodes(IQueryable<TEntity> scope, TEntity node)
        {
            // The Depth check keeps only direct children out of all enclosed nodes.
            return node == null ? Enumerable.Empty<TEntity>() : scope.Where(n => n.Left > node.Left && n.Right < node.Right && n.Depth == node.Depth + 1).OrderBy(n => n.Left).ToList();
        }

        /// <summary>
        /// 所有子孙节点，按左值排序
        /// </summary>
        public static IEnumerable<TEntity> GetDescendantNodes(IQueryable<TEntity> scope, TEntity node)
        {
            return node == null ? Enumerable.Empty<TEntity>() : scope.Where(n => n.Left > node.Left && n.Right < node.Right).OrderBy(n => n.Left).ToList();
        }

        /// <summary>
        /// 按左值排好的节点列表，填好每个节点的 ParentId（父节点的主键）
        /// </summary>
        public static IList<TEntity> SetParentIds(IEnumerable<TEntity> nodes, Func<TEntity, int> getId)
        {
            // Sorting by Left puts each node after all of its ancestors, which the stack walk
            // below relies on.
            var sorted = nodes.OrderBy(n => n.Left).ToList();
            var path = new Stack<TEntity>();
            foreach (var node in sorted)
            {
                // Nodes on the stack whose Right lies before this Left are closed subtrees. With
                // root (1,6), A (2,3) and B (4,5), reaching B pops A, so B's parent is root.
                while (path.Count > 0 && path.Peek().Right < node.Left)
                {
                    path.Pop();
                }
                // A node with nothing enclosing it gets a null ParentId.
                node.ParentId = path.Count > 0 ? getId(path.Peek()) : (int?)null;
                path.Push(node);
            }
            return sorted;
        }

        /// <summary>
        /// 在 newNodeLeft 处腾出宽度 2 的位置并放入新叶子节点（实体由调用方加入上下文）
        /// </summary>
        public static void OpenGap(IEnumerable<TEntity> trackedScope, int newNodeLeft, int width)
        {
            // Shifts every bound at or past newNodeLeft. Right uses >= so that the node whose
            // Right equals the insertion point widens to contain it. For a parent (1,2) and a gap
            // at 2 of width 2, the parent becomes (1,4), leaving (2,3) free for a new leaf.
            foreach (var n in trackedScope)
            {
                if (n.Right >= newNodeLeft)
                {
                    n.Right += width;
                }
                if (n.Left >= newNodeLeft)
                {
                    n.Left += width;
                }
            }
        }

        /// <summary>
        /// 把 root 的子树移到 newParent 下作为最后一个子节点；newParent 为 null 时移到最后成为根节点。目标在子树之内时不移动
        /// </summary>
        public static bool MoveSubtree(List<TEntity> trackedScope, TEntity root, TEntity newParent)
        {
            // Returns false without changing anything when there is no node or the node would move
            // under itself.
            if (root == null || ReferenceEquals(root, newParent))
            {
                return false;
            }
            // A target strictly inside the subtree would create a cycle, so the move is refused.
            if (newParent != null && newParent.Left > root.Left && newParent.Right < root.Right)
            {
                return false;
            }
            // Interval containment, inclusive of the root itself, selects the whole subtree.
            var subtree = trackedScope.Where(n => n.Left >= root.Left && n.Right <= root.Right).ToList();
            var width = root.Right - root.Left + 1;
            var oldLeft = root.Left;
            // For example, a root at depth 2 moving under a parent at depth 0 gets depth 1, so
            // every node in the subtree shifts by -1.
            var depthChange = (newParent == null ? 0 : newParent.Depth + 1) - root.Depth;
            // 先把子树移出，再合拢它留下的空位
            var rest = trackedScope.Except(subtree).ToList();
            // Closes the hole the subtree leaves. With root (1,8), A (2,3), B (4,7) and C (5,6),
            // moving A (width 2, oldLeft 2) gives root (1,6), B (2,5) and C (3,4).
            foreach (var n in rest)
            {
                if (n.Left > oldLeft)
                {
                    n.Left -= width;
                }
                if (n.Right > oldLeft)
                {
                    n.Right -= width;
                }
            }
            int target;
            if (newParent != null)
            {
                // The parent's Right is read after the hole is closed, so it is in the new
                // coordinates. Continuing the example with B as the new parent, the target is 5;
                // OpenGap makes B (2,7) and root (1,8), and A moves by 3 to (5,6) as B's last
                // child.
                target = newParent.Right;
                OpenGap(rest, target, width);
            }
            else
            {
                // When moving to root level, the subtree goes after the largest remaining Right,
                // or starts at 1 when nothing else remains.
                target = rest.Count == 0 ? 1 : rest.Max(n => n.Right) + 1;
            }
            var shift = target - oldLeft;
            foreach (var n in subtree)
            {
                n.Left += shift;
                n.Right += shift;
                n.Depth += depthChange;
            }
            return true;
        }

        /// <summary>
        /// 新的不重复标识符：原标识符后加序号
        /// </summary>
        public static string GetNewIdentifier(string identifier, ICollection<string> oldIdentifiers)
        {
            // Suffixes start at 1, so the bare identifier is never returned. For "news" with
            // "news1" and "news2" taken, the result is "news3".
            var i = 1;
            var newIdentifier = identifier + i;
            while (oldIdentifiers.Contains(newIdentifier))
            {
                i++;
                newIdentifier = identifier + i;
            }
            return newIdentifier;
        }

        /// <summary>
        /// 复制子树到原子树之后（同一父节点下），复制的节点换新主键
        /// </summary>
        public static List<TEntity> CopySubTree(DbContext context, List<TEntity> trackedScope, TEntity root)
        {
            // Copies are created in Left order, so the returned list follows the copy's own tree
            // order.
            var subtree = trackedScope.Where(n => n.Left >= root.Left && n.Right <= root.Right).OrderBy(n => n.Left).ToList();
            var width = root.Right - root.Left + 1;
            var target = root.Right + 1;
            // The gap opens right after the original. The original subtree's bounds are all below
            // the target and stay put, while enclosing ancestors widen.
            OpenGap(trackedScope, target, width);
            // The shift equals the subtree width. An original at (2,5) gets copies starting at
            // (6,9).
            var shift = root.Right + 1 - root.Left;
            // Key property names come from the EF Core model; if the type or its key is not found,
            // the list is empty and no key is reset.
            var key = context.Model.FindEntityType(typeof(TEntity))?.FindPrimaryKey()?.Properties.Select(p => p.Name).ToList() ?? new List<string>();
            var copies = new List<TEntity>();
            foreach (var n in subtree)
            {
                var copy = new TEntity();
                // Cloning the current values copies every mapped column, including Depth and the
                // superordinate Id, so the copy stays in the same tree at the same level.
                var values = context.Entry(n).CurrentValues.Clone();
                foreach (var k in key)
                {
                    // Each key column is set to the default value of its CLR type, so the copy
                    // does not carry the original's key.
                    values[k] = Activator.CreateInstance(values.Properties.First(p => p.Name == k).ClrType);
                }
                context.Entry(copy).CurrentValues.SetValues(values);
                copy.Left = n.Left + shift;
                copy.Right = n.Right + shift;
                copies.Add(copy);
            }
            // The copies are only added to the context; the caller must save them along with the
            // shifted ancestors.
            context.Set<TEntity>().AddRange(copies);
            return copies;
        }
    }
}
