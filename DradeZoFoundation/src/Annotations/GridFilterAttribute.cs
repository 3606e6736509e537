using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 表格筛选项
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GridFilterAttribute : Attribute
    {
        /// <summary>
        /// 筛选标题
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// 是否树形筛选
        /// </summary>
        public bool IsTreeFilter { get; set; }
        /// <summary>
        /// 筛选项（JSON：值与文字）
        /// </summary>
        public string FilterItems { get; set; }
    }
}
