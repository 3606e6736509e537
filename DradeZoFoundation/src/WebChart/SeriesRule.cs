namespace DradeZo.Foundation.WebChart
{
    /// <summary>
    /// 一个系列：显示名称、颜色，以及该系列所统计数据的条件（字段与值）
    /// </summary>
    public class SeriesRule
    {
        public string DisplayName { get; set; }

        public string Color { get; set; }

        /// <summary>
        /// 条件字段；为空时统计全部
        /// </summary>
        public string Field { get; set; }

        /// <summary>
        /// 条件值
        /// </summary>
        public string Data { get; set; }
    }
}
