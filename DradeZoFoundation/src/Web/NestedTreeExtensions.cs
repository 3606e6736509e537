using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 嵌套集合树转为树节点列表
    /// </summary>
    public static class NestedTreeExtensions
    {
        /// <summary>
        /// 按左值排序，父节点为列表中包含它的最近节点（列表外的祖先不计，其子节点成为根）
        /// </summary>
        public static IEnumerable<TreeSetNode> BuildTreeSetList<T>(this IEnumerable<T> nodes, Func<T, string> nameSelector, Func<T, int> idSelector) where T : NestedTree
        {
            var sorted = nodes.OrderBy(n => n.Left).ToList();
            var result = new List<TreeSetNode>();
            var path = new Stack<T>();
            foreach (var node in sorted)
            {
                while (path.Count > 0 && path.Peek().Right < node.Left)
                {
                    path.Pop();
                }
                result.Add(new TreeSetNode
                {
                    TreeParentNodeId = idSelector(node),
                    ParentId = path.Count > 0 ? idSelector(path.Peek()) : (int?)null,
                    Name = nameSelector(node),
                    Depth = node.Depth,
                    IsLeaf = node.Right - node.Left == 1
                });
                path.Push(node);
            }
            return result;
        }
    }
}
