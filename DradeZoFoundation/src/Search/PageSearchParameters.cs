/*
 * Carries a grid's paging, sorting and nested filter conditions, and lets query code pull single
 * field rules out of Where so it can handle them apart from the generic filter. Each Shift checks
 * top-level rules first, then searches groups depth-first, and removes the first match. Only
 * ShiftQueryRule remembers what it removed, per instance.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.Search
{
    /// <summary>
    /// 表格的分页、排序和搜索参数
    /// </summary>
    public class PageSearchParameters : ISearchParameters
    {
        /// <summary>
        /// 页码，从 1 开始
        /// </summary>
        public int PageIndex { get; set; } = 1;

        public int PageSize { get; set; } = 20;

        public string SortColumn { get; set; }

        /// <summary>
        /// asc 或 desc
        /// </summary>
        public string SortOrder { get; set; }

        /// <summary>
        /// 为 true 时不分页
        /// </summary>
        public bool NotPage { get; set; }

        /// <summary>
        /// 树形表格查询的层级
        /// </summary>
        public int QueryLevel { get; set; }

        /// <summary>
        /// 树形表格展开的层级
        /// </summary>
        public int ExpandLevel { get; set; }

        /// <summary>
        /// 搜索条件
        /// </summary>
        public SearchConstraint Where { get; set; }

        /// <summary>
        /// 从搜索条件中取出并移除该字段的条件（含子组中的），没有时返回 null
        /// </summary>
        public ConstraintRule ShiftQueryRule(string field)
        {
            // 页面查询的条件（节点、模型）在一次请求中被几处读取：再取同一字段时返回先取出的规则
            if (!queryRules.TryGetValue(field, out var rule) && (rule = Shift(Where, field)) != null)
            {
                // Only found rules are remembered; after a miss, the next call searches Where
                // again.
                queryRules[field] = rule;
            }
            return rule;
        }

        /// <summary>
        /// Case-insensitive, matching the field comparison in Shift.
        /// </summary>
        private readonly Dictionary<string, ConstraintRule> queryRules = new Dictionary<string, ConstraintRule>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 同 <see cref="ShiftQueryRule"/>
        /// </summary>
        public ConstraintRule ShiftWhereRule(string field)
        {
            // Unlike ShiftQueryRule, a second call for the same field finds the next matching rule
            // or null, because the first one was already removed.
            return Shift(Where, field);
        }

        /// <summary>
        /// 取出（并从条件中去掉）字段的所有规则；没有时为 null
        /// </summary>
        public IEnumerable<ConstraintRule> ShiftWhereRules(string field)
        {
            var rules = new List<ConstraintRule>();
            ConstraintRule rule;
            while ((rule = Shift(Where, field)) != null)
            {
                rules.Add(rule);
            }
            // Returns null rather than an empty list when nothing matched; e.g. two Status rules
            // in Where come back in search order.
            return rules.Count > 0 ? rules : null;
        }

        private static ConstraintRule Shift(SearchConstraint constraint, string field)
        {
            if (constraint == null)
            {
                return null;
            }
            var rule = constraint.Rules?.FirstOrDefault(r => string.Equals(r.Field, field, System.StringComparison.OrdinalIgnoreCase));
            if (rule != null)
            {
                // Removal changes the caller's Where, so the generic filter no longer sees this
                // rule.
                constraint.Rules.Remove(rule);
                return rule;
            }
            // FirstOrDefault stops at the first group that yields a rule, so each call removes at
            // most one rule.
            return constraint.Groups?.Select(g => Shift(g, field)).FirstOrDefault(r => r != null);
        }
    }
}
