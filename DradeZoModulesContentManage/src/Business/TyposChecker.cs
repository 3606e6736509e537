// Stand-in: a proofreading engine for Chinese text (a typo dictionary and its service) cannot be had here.
// It reports no typos and hands the text back, with HTML tags kept or stripped as asked.
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;
using NSoup;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 内容校对（替身：不查出错别字）
    /// </summary>
    public class TyposChecker : IInjectedService
    {
        /// <summary>
        /// 校对内容；reserveHtmlTag 为 false 时去掉 HTML 标签
        /// </summary>
        public TyposCheckResult Check(string content, bool reserveHtmlTag)
        {
            var text = content ?? string.Empty;
            if (!reserveHtmlTag)
            {
                text = NSoupClient.Parse(text).Text();
            }
            return new TyposCheckResult { Content = text, Typos = new List<string>() };
        }
    }
}
