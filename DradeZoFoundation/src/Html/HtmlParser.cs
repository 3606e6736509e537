/*
 * Wraps HtmlAgilityPack for null-tolerant reading. Parse builds a root node, and the Text and
 * Select extensions read from any node, returning an empty string or an empty list for a null node
 * instead of throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using HtmlAgilityPack;

namespace DradeZo.Foundation.Html
{
    /// <summary>
    /// 解析 HTML（HtmlAgilityPack）
    /// </summary>
    public static class HtmlParser
    {
        /// <summary>
        /// Shared by all calls, it matches any run of whitespace, including tabs and line breaks.
        /// </summary>
        private static readonly Regex Whitespace = new Regex(@"\s+");

        /// <summary>
        /// 解析 HTML 片段，返回文档的根节点
        /// </summary>
        public static HtmlNode Parse(string html)
        {
            var document = new HtmlDocument();
            // Null input is loaded as an empty document, so the returned root node is never null.
            document.LoadHtml(html ?? string.Empty);
            return document.DocumentNode;
        }

        /// <summary>
        /// 节点的文本：去掉标签、解码实体，连续空白合为一个空格并去掉首尾空白
        /// </summary>
        public static string Text(this HtmlNode node)
        {
            // Text is decoded before the whitespace is collapsed. For example, "  a\n   b "
            // becomes "a b".
            return Whitespace.Replace(WebUtility.HtmlDecode(node?.InnerText ?? string.Empty), " ").Trim();
        }

        /// <summary>
        /// 节点下所有名为 tagName 的元素
        /// </summary>
        public static IList<HtmlNode> Select(this HtmlNode node, string tagName)
        {
            // Returns a new list, so callers can change it without affecting the document.
            return node?.Descendants(tagName).ToList() ?? new List<HtmlNode>();
        }
    }
}
