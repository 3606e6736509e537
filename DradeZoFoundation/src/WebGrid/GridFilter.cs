namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 表格外的筛选控件（如日期范围）
    /// </summary>
    public class GridFilter
    {
        /// <summary>
        /// 筛选的字段
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// 标签
        /// </summary>
        public string Label { get; set; }

        /// <summary>
        /// 字段类型（如 DateTime）
        /// </summary>
        public string PropertyType { get; set; }

        /// <summary>
        /// 提交时调用的页面函数名
        /// </summary>
        public string SubmitFunction { get; set; }
    }
}
