using System.Collections.Specialized;

namespace DradeZo.TemplateEngine.Model
{
    /// <summary>
    /// 一次模板解析的输入和结果：模板内容（解析后为页面的 HTML）、请求参数和分页信息。
    /// </summary>
    public class TemplateInfo
    {
        private string m_TemplateContent = string.Empty;
        private NameValueCollection m_QueryList = new NameValueCollection();
        private int m_CurrentPage = 1;

        /// <summary>
        /// 模板内容；TemplateTransform.GetHtml 把它换成解析后的 HTML
        /// </summary>
        public string TemplateContent
        {
            get { return m_TemplateContent; }
            set { m_TemplateContent = value ?? string.Empty; }
        }

        /// <summary>
        /// 模板中 @Request 参数取值的请求参数
        /// </summary>
        public NameValueCollection QueryList
        {
            get { return m_QueryList; }
            set { m_QueryList = value ?? new NameValueCollection(); }
        }

        /// <summary>
        /// 分页链接用的页面地址，如 "/ShowCopyFrom.aspx?copyfrom=a&amp;page={$pageid/}"
        /// </summary>
        public string PageName { get; set; }

        /// <summary>
        /// 网站根的物理路径
        /// </summary>
        public string RootPath { get; set; }

        /// <summary>
        /// 当前页码，从 1 开始
        /// </summary>
        public int CurrentPage
        {
            get { return m_CurrentPage; }
            set { m_CurrentPage = value; }
        }

        /// <summary>
        /// 是否是动态页面（否则是生成的静态页面）
        /// </summary>
        public bool IsDynamicPage { get; set; }

        /// <summary>
        /// 页面类型
        /// </summary>
        public PageType PageType { get; set; }

        /// <summary>
        /// 是否启用子域名：分页链接以站点地址开头
        /// </summary>
        public bool EnableSubDomain { get; set; }

        /// <summary>
        /// 总页数，由主分页标签填写
        /// </summary>
        public int PageNum { get; set; }

        /// <summary>
        /// 总记录数，由主分页标签填写
        /// </summary>
        public int TotalPub { get; set; }
    }
}
