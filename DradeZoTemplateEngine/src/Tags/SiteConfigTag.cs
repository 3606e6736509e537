using System;
using System.Reflection;
using System.Text.RegularExpressions;

using DradeZo.TemplateEngine.Model;
using DradeZo.TemplateEngine.Parser;

namespace DradeZo.TemplateEngine.Tags
{
    /// <summary>
    /// 网站配置标签 {PE.SiteConfig.名称/}：换成内置静态标签（IInsideStaticLabel）中同名方法的值，如
    /// {PE.SiteConfig.sitename/}；applicationpath 和 ajaxsitepath 为网站的安装目录。没有这个名称时原样保留。
    /// </summary>
    public static class SiteConfigTag
    {
        private static readonly Regex SiteConfigRegex = new Regex(@"{PE\.SiteConfig\.(\w+)\s*\/}", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        /// <summary>
        /// 解析模板中的网站配置标签
        /// </summary>
        public static void Parse(TemplateInfo templateInfo)
        {
            IInsideStaticLabel insideStaticLabel = ListPaginationParser.InsideStaticLabelObject;
            templateInfo.TemplateContent = SiteConfigRegex.Replace(templateInfo.TemplateContent, match =>
            {
                string name = match.Groups[1].Value;
                if (string.Equals(name, "applicationpath", StringComparison.OrdinalIgnoreCase) || string.Equals(name, "ajaxsitepath", StringComparison.OrdinalIgnoreCase))
                {
                    return insideStaticLabel.InstallDir();
                }
                MethodInfo method = typeof(IInsideStaticLabel).GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase, null, Type.EmptyTypes, null);
                return method == null ? match.Value : Convert.ToString(method.Invoke(insideStaticLabel, null));
            });
        }
    }
}
