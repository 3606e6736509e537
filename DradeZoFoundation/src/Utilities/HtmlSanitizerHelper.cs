/*
 * Parses HTML with HtmlAgilityPack, removes the listed elements with their content, then strips
 * event-handler and javascript: attributes from the remaining elements and returns the rewritten
 * markup.
 */
using System;
using System.Linq;
using HtmlAgilityPack;

namespace DradeZo.Foundation.Utilities
{
    /// <summary>
    /// 清理 HTML 中可执行的部分：script、style、iframe、object 等元素，on* 事件属性与 javascript: 地址
    /// </summary>
    public static class HtmlSanitizerHelper
    {
        private static readonly string[] DangerousElements = { "script", "style", "iframe", "object", "embed", "form", "link", "meta" };

        public static string Sanitize(this string html)
        {
            if (string.IsNullOrEmpty(html))
            {
                // Null and empty input are returned unchanged.
                return html;
            }
            var document = new HtmlDocument();
            document.LoadHtml(html);
            // ToList takes a snapshot, since removing nodes while enumerating Descendants would
            // change the tree being walked.
            foreach (var node in document.DocumentNode.Descendants().Where(n => DangerousElements.Contains(n.Name, StringComparer.OrdinalIgnoreCase)).ToList())
            {
                node.Remove();
            }
            foreach (var node in document.DocumentNode.Descendants().Where(n => n.NodeType == HtmlNodeType.Element))
            {
                foreach (var attribute in node.Attributes.ToList())
                {
                    // Matches any attribute name starting with on, such as onclick, and any value
                    // that starts with javascript: once leading spaces are trimmed.
                    if (attribute.Name.StartsWith("on", StringComparison.OrdinalIgnoreCase)
                        || attribute.Value.TrimStart().StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
                    {
                        attribute.Remove();
                    }
                }
            }
            return document.DocumentNode.OuterHtml;
        }
    }
}
