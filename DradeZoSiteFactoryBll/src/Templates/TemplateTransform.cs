using DradeZo.TemplateEngine.Model;
using DradeZo.TemplateEngine.Parser;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 把模板内容解析为页面的 HTML。这里只解析模板中的 @Request 参数（QueryStringParser）；
    /// 标签引擎的其余部分不在本仓库中，其它标签（{PE.Label .../} 等）原样留在输出中。
    /// </summary>
    public static class TemplateTransform
    {
        /// <summary>
        /// 解析 templateInfo.TemplateContent，结果写回 TemplateContent 并返回
        /// </summary>
        public static string GetHtml(TemplateInfo templateInfo)
        {
            new QueryStringParser(templateInfo).ParserRequestQueryString();
            return templateInfo.TemplateContent;
        }
    }
}
