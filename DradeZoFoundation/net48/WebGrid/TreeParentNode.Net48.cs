/*
 * Turns any sequence of entities into a flat list of TreeParentNode records (id, parent id, name)
 * through caller-supplied selectors. Without a parent selector, BuildTreeParentList falls back to
 * ParentOf, which reads a public ParentId property by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 树的一个节点（部门树等）
    /// </summary>
    public class TreeParentNode
    {
        public int TreeParentNodeId { get; set; }

        public int ParentId { get; set; }

        public string Name { get; set; }

        public bool Enable { get; set; } = true;
    }

    /// <summary>
    /// 树节点的生成
    /// </summary>
    public static class TreeParentNodeExtensions
    {
        /// <summary>
        /// 实体的树节点：name 为节点名称，id 为节点Id，parentId 为上级Id（没有时为 0）
        /// </summary>
        public static IEnumerable<TreeParentNode> BuildTreeParentList<T>(this IEnumerable<T> source, Func<T, string> name, Func<T, int> id, Func<T, int?> parentId = null)
        {
            Func<T, int?> parent = parentId ?? (item => ParentOf(item));
            return source.ToList().Select(item => new TreeParentNode { TreeParentNodeId = id(item), ParentId = parent(item) ?? 0, Name = name(item) }).ToList();
        }

        private static int? ParentOf<T>(T item)
        {
            var property = typeof(T).GetProperty("ParentId");
            // A missing property gives null and a null value gives 0, so both end as ParentId 0, a
            // root. A value Convert.ToInt32 cannot convert throws.
            return property == null ? null : (int?)Convert.ToInt32(property.GetValue(item) ?? 0);
        }
    }
}
