/*
 * Marks search keywords in a result's title, and optionally its body, by wrapping each match in
 * highlight tags. Words from the analysed keyword and from the user's full input are merged into
 * one case-insensitive regex, so both are marked in a single pass.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using DradeZo.Foundation.Abstractions;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Infrastructure.FulltextSearch.Analyzer
{
    /// <summary>
    /// 搜索结果的关键词高亮
    /// </summary>
    public class Analyzer : IInjectedService
    {
        /// <summary>
        /// 高亮标记的开始
        /// </summary>
        public const string HighLightBegin = "<em class=\"highlight\">";

        /// <summary>
        /// 高亮标记的结束
        /// </summary>
        public const string HighLightEnd = "</em>";

        /// <summary>
        /// 把结果标题（highLightContent 为 true 时连同正文）中出现的关键词标为高亮；keyword 为分词所用的关键词，searchKeyword 为用户输入的整句
        /// </summary>
        public void SetHighLight(string keyword, IndexContentModel model, string searchKeyword, bool highLightContent = true)
        {
            // An empty keyword leaves the result untouched even when searchKeyword has words.
            if (model == null || string.IsNullOrWhiteSpace(keyword))
            {
                return;
            }
            // Longest first so the alternation prefers the longer word. With "data" and
            // "database", "database" is wrapped whole instead of "data" inside it. Escaping makes
            // characters such as "." match literally.
            var words = (keyword + " " + searchKeyword).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .OrderByDescending(w => w.Length)
                .Select(Regex.Escape)
                .ToList();
            // The keyword check above guarantees at least one word, so the pattern is never empty.
            var pattern = new Regex(string.Join("|", words), RegexOptions.IgnoreCase);
            model.Title = HighLight(pattern, model.Title);
            if (highLightContent)
            {
                model.Content = HighLight(pattern, model.Content);
            }
        }

        private static string HighLight(Regex pattern, string text)
        {
            // Matches do not overlap, so each occurrence gets exactly one pair of tags.
            return string.IsNullOrEmpty(text) ? text : pattern.Replace(text, m => HighLightBegin + m.Value + HighLightEnd);
        }
    }
}
