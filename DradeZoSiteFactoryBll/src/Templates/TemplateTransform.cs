using System.Collections.Generic;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.TemplateEngine.Factory;
using DradeZo.TemplateEngine.Model;
using DradeZo.TemplateEngine.Parser;
using DradeZo.TemplateEngine.Tags;

namespace DradeZo.SiteFactory.Bll.Templates
{
    /// <summary>
    /// 把模板内容解析为页面的 HTML：@Request 参数、自定义标签 {PE.Label/}、数据源标签 {PE.DataSource/} 和
    /// 字段标签 {PE.Field/}、分页标签 {PE.Page/}、网站配置标签 {PE.SiteConfig.x/}。
    /// </summary>
    public static class TemplateTransform
    {
        private static readonly IEngineTemplateDataAccess dal = DataAccess.CreateTemplateEngineDataAccess();

        /// <summary>
        /// 解析 templateInfo.TemplateContent，结果写回 TemplateContent 并返回
        /// </summary>
        public static string GetHtml(TemplateInfo templateInfo)
        {
            return GetHtml(templateInfo, false);
        }

        /// <summary>
        /// 解析 templateInfo.TemplateContent，结果写回 TemplateContent 并返回
        /// </summary>
        /// <param name="templateInfo">模板</param>
        /// <param name="isAjax">是否为 Ajax 请求中的解析：是时启用了 Ajax 的标签直接输出内容</param>
        public static string GetHtml(TemplateInfo templateInfo, bool isAjax)
        {
            new QueryStringParser(templateInfo).ParserRequestQueryString();
            var pageList = new Dictionary<string, PaginationInfo>();
            var labelParser = new LabelParser(templateInfo, pageList, dal);
            labelParser.ParseCustomLabel(isAjax);
            labelParser.ParseDataSource();
            ListPaginationParser.Parse(templateInfo, pageList);
            SiteConfigTag.Parse(templateInfo);
            return templateInfo.TemplateContent;
        }
    }
}
