/*
 * Holds sort and filter settings without paging; Where starts as an empty constraint, so rules can
 * be added straight away.
 */
using DradeZo.Foundation.Annotations;

namespace DradeZo.Foundation.Search
{
    /// <summary>
    /// 不分页的搜索参数：条件与排序
    /// </summary>
    public class SearchParameters : ISearchParameters
    {
        public string SortColumn { get; set; }

        public string SortOrder { get; set; }

        public SearchConstraint Where { get; set; } = new SearchConstraint();

        /// <summary>
        /// 只有一条规则（field 与 value 按 conditionalOperator 比较）的搜索参数
        /// </summary>
        public static SearchParameters CreateByRule(string field, object value, ConditionalOperator conditionalOperator = ConditionalOperator.Equal)
        {
            var parameters = new SearchParameters();
            // e.g. CreateByRule("SiteId", 3) gives one Equal rule whose Data is "3".
            parameters.Where.AddRule(field, value, conditionalOperator);
            return parameters;
        }
    }
}
