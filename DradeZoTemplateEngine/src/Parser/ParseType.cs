namespace DradeZo.TemplateEngine.Parser
{
    /// <summary>
    /// 自定义标签解析到哪一步
    /// </summary>
    public enum ParseType
    {
        /// <summary>
        /// 取数据并套用标签模板，LabelContent 为标签的 HTML
        /// </summary>
        Normal,

        /// <summary>
        /// 只读标签定义，LabelContent 为标签模板
        /// </summary>
        OnlyLabelInfo,

        /// <summary>
        /// 只取数据，LabelContent 为数据的 XML（数据源标签用）
        /// </summary>
        OnlyData
    }
}
