/*
 * A node of a tree filter with a name, a value and nested children; Children starts null.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 树形筛选的一项
    /// </summary>
    public class GridTreeFilterItem
    {
        public string Name { get; set; }

        public string Value { get; set; }

        public List<GridTreeFilterItem> Children { get; set; }
    }
}
