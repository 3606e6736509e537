namespace DradeZo.Modules.ContentManage.Dto.Search
{
    /// <summary>
    /// 内容列表的查询参数（表格筛选器的字段名）
    /// </summary>
    public class ContentSearchParameters
    {
        /// <summary>
        /// 来源：“站点Id|0”为本站群站点，“外部站点Id|1”为外部站点
        /// </summary>
        public string PushSource { get; set; }
    }
}
