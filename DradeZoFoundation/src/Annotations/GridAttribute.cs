using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 表格设置
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class GridAttribute : Attribute
    {
        public GridAttribute()
        {
        }

        public GridAttribute(SortOrder sortOrder)
        {
            SortOrder = sortOrder;
        }

        /// <summary>
        /// 是否有子表格
        /// </summary>
        public bool SubGrid { get; set; }
        /// <summary>
        /// 子表格的模型类型
        /// </summary>
        public Type SubGridModelType { get; set; }
        /// <summary>
        /// 默认排序方向
        /// </summary>
        public SortOrder SortOrder { get; set; } = SortOrder.Descending;
        /// <summary>
        /// 子表格默认排序方向
        /// </summary>
        public SortOrder SubSortOrder { get; set; } = SortOrder.Descending;
        /// <summary>
        /// 是否可拖动选择
        /// </summary>
        public bool DragSelect { get; set; }
        /// <summary>
        /// 树形表格查询的层级
        /// </summary>
        public int QueryLevel { get; set; }
        /// <summary>
        /// 树形表格展开的层级
        /// </summary>
        public int ExpandLevel { get; set; }
        /// <summary>
        /// 是否多选
        /// </summary>
        public bool MultiSelect { get; set; } = true;
        /// <summary>
        /// 是否不分页
        /// </summary>
        public bool NotPager { get; set; }
        /// <summary>
        /// 每页行数
        /// </summary>
        public int RowNum { get; set; } = 20;
    }
}
