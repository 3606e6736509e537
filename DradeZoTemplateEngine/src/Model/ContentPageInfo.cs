namespace DradeZo.TemplateEngine.Model
{
    /// <summary>
    /// 内容分页：要分页的内容、分页参数（首个节点带 mode 和 pagesize 属性的 XML）和当前页。
    /// </summary>
    public class ContentPageInfo
    {
        /// <summary>
        /// 内容；解析后为当前页的内容
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 分页参数，如 &lt;field mode="auto" pagesize="1000"/&gt;
        /// </summary>
        public string Parameter { get; set; }

        /// <summary>
        /// 分页链接用的页面地址，"{$pageid/}" 处为页码
        /// </summary>
        public string PageName { get; set; }

        /// <summary>
        /// 当前页码
        /// </summary>
        public int CurrentPage { get; set; }

        /// <summary>
        /// 总页数
        /// </summary>
        public int PageNum { get; set; }
    }
}
