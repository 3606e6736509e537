using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 表格列
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GridColumnAttribute : Attribute
    {
        public GridColumnAttribute()
        {
        }

        public GridColumnAttribute(string label)
        {
            Label = label;
        }

        /// <summary>
        /// 列标题（默认取字段显示名称）
        /// </summary>
        public string Label { get; set; }
        /// <summary>
        /// 点击时打开的操作
        /// </summary>
        public string Link { get; set; }
        /// <summary>
        /// 列宽
        /// </summary>
        public int Width { get; set; }
        /// <summary>
        /// 是否固定列宽
        /// </summary>
        public bool Fixed { get; set; }
        /// <summary>
        /// 是否可排序
        /// </summary>
        public bool Sortable { get; set; } = true;
        /// <summary>
        /// 对齐方式
        /// </summary>
        public Align Align { get; set; }
        /// <summary>
        /// 自定义格式化函数
        /// </summary>
        public string CustomFormatter { get; set; }
        /// <summary>
        /// 预定义格式化器
        /// </summary>
        public PredefinedFormatter Formatter { get; set; }
        /// <summary>
        /// 是否隐藏
        /// </summary>
        public bool Hidden { get; set; }
        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }
        /// <summary>
        /// 复杂类型列显示的属性
        /// </summary>
        public string ComplexModelInclude { get; set; }
        /// <summary>
        /// 复杂类型列的链接
        /// </summary>
        public string ComplexModelLink { get; set; }
        /// <summary>
        /// 是否标记已访问
        /// </summary>
        public bool Visited { get; set; }
        /// <summary>
        /// 是否主键列
        /// </summary>
        public bool Key { get; set; }
        /// <summary>
        /// 是否树形列
        /// </summary>
        public bool TreeField { get; set; }
    }
}
