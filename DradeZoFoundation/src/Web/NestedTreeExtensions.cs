/*
 * Turns lists into dropdown options, and nested-set nodes into flat lists of tree nodes that carry
 * parent Ids. Both tree builders share one private pass. It sorts by left value and keeps the open
 * ancestors on a stack, so a node's parent is the nearest listed node whose range contains it. A
 * null optional predicate leaves every item unflagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 列表转为下拉框选项、嵌套集合树转为树节点列表
    /// </summary>
    public static class NestedTreeExtensions
    {
        /// <summary>
        /// 下拉框选项；selected 为 true 的项选中
        /// </summary>
        public static IEnumerable<SelectListItem> BuildList<T>(this IEnumerable<T> items, Func<T, string> textSelector, Func<T, object> valueSelector, Func<T, bool> selected = null)
        {
            // Convert.ToString turns a null value into an empty string. ToList calls the selectors
            // once, right away.
            return items.Select(item => new SelectListItem(textSelector(item), Convert.ToString(valueSelector(item)), selected != null && selected(item))).ToList();
        }

        /// <summary>
        /// 树形下拉框选项，按左值排序，父节点为列表中包含它的最近节点，层级为节点的 Depth；selected 为 true 的项选中，disabled 为 true 的项不可选
        /// </summary>
        public static IEnumerable<TreeSetNode> BuildTreeSetList<T>(this IEnumerable<T> nodes, Func<T, string> nameSelector, Func<T, int> idSelector, Func<T, bool> selected = null, Func<T, bool> disabled = null) where T : NestedTree
        {
            var result = new List<TreeSetNode>();
            // Nodes come back sorted by Left, so the result follows tree pre-order whatever the
            // input order.
            foreach (var (node, parentId) in WithParents(nodes, idSelector))
            {
                result.Add(new TreeSetNode
                {
                    TreeParentNodeId = idSelector(node),
                    ParentId = parentId,
                    Name = nameSelector(node),
                    Selected = selected != null && selected(node),
                    Disabled = disabled != null && disabled(node),
                    Depth = node.Depth,
                    IsLeaf = node.IsLeaf
                });
            }
            return result;
        }

        /// <summary>
        /// 树节点列表，按左值排序，父节点为列表中包含它的最近节点（列表外的祖先不计，其子节点成为根，父节点Id为 0）；checkedSelector 为 true 的节点勾选
        /// </summary>
        public static IEnumerable<TreeParentNode> BuildTreeParentList<T>(this IEnumerable<T> nodes, Func<T, string> nameSelector, Func<T, int> idSelector, Func<T, bool> checkedSelector = null) where T : NestedTree
        {
            return WithParents(nodes, idSelector).Select(x => new TreeParentNode
            {
                TreeParentNodeId = idSelector(x.Node),
                ParentId = x.ParentId,
                Name = nameSelector(x.Node),
                IsLeaf = x.Node.IsLeaf,
                Checked = checkedSelector != null && checkedSelector(x.Node)
            }).ToList();
        }

        /// <summary>
        /// 按左值排序的节点及其父节点Id：列表中包含它的最近节点，没有时为 0
        /// </summary>
        private static IEnumerable<(T Node, int ParentId)> WithParents<T>(IEnumerable<T> nodes, Func<T, int> idSelector) where T : NestedTree
        {
            var path = new Stack<T>();
            // Sorting by Left puts every ancestor before its descendants.
            foreach (var node in nodes.OrderBy(n => n.Left))
            {
                // Pops ancestors whose range ends before this node starts. For example, with path
                // [A(1,10), B(2,5)] and node C(6,9), B is popped because 5 < 6, which leaves A as
                // C's parent.
                while (path.Count > 0 && path.Peek().Right < node.Left)
                {
                    path.Pop();
                }
                // An empty stack means no listed node contains this one, so the parent Id is 0;
                // ancestors missing from the list are skipped.
                yield return (node, path.Count > 0 ? idSelector(path.Peek()) : 0);
                // Pushed so that later nodes inside this range find it as their parent.
                path.Push(node);
            }
        }
    }
}
