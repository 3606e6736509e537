/*
 * Translates grid search parameters into Dynamic LINQ. Rules become predicate fragments with
 * positional @n parameters, nested groups become parenthesised fragments, and the sort column
 * becomes an order string. Fields are matched case-insensitively to public properties of T, and
 * rules naming unknown fields, having no data, or holding unparsable values are skipped. When a
 * provider implements IAutomaticMatchingFilterConstraint<T>, its expressions replace matching
 * rules and are collected into a separate expression instead of the string.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 把表格的搜索条件（<see cref="ISearchParameters.Where"/>）转为 System.Linq.Dynamic.Core 的条件字符串和参数，
    /// 把排序参数转为排序字符串。条件中模型没有的字段忽略；提供者给出自定义表达式的字段由表达式筛选。
    /// </summary>
    public class Seeker<T>
    {
        private readonly ISearchParameters searchParameters;
        private readonly IFilterConstraintProvider provider;

        public Seeker(ISearchParameters searchParameters, IFilterConstraintProvider provider = null)
        {
            this.searchParameters = searchParameters;
            this.provider = provider;
        }

        /// <summary>
        /// 只含本层条件（不含子组）的条件字符串；没有条件时为 "true"
        /// </summary>
        public string GetSimpleFilterConstraint(out object[] values)
        {
            // Groups are excluded here, and custom expressions are collected into a local that is
            // then discarded.
            Expression<Func<T, bool>> ignored = null;
            var args = new List<object>();
            var filter = Build(searchParameters?.Where, args, ref ignored, false);
            values = args.ToArray();
            // "true" keeps a Where call valid when nothing applies.
            return filter ?? "true";
        }

        /// <summary>
        /// 含子组的条件字符串；自定义表达式并入 expression
        /// </summary>
        public string GetComplexFilterConstraint(out object[] values, ref Expression<Func<T, bool>> expression)
        {
            var args = new List<object>();
            var filter = Build(searchParameters?.Where, args, ref expression, true);
            values = args.ToArray();
            return filter ?? "true";
        }

        /// <summary>
        /// 排序字符串，如 "PublishTime desc"；没有或模型没有该字段时按主键倒序
        /// </summary>
        public string GetOrderConstraint()
        {
            var column = searchParameters?.SortColumn;
            // A column that does not name a property of T falls back to the key order, as an empty
            // column does.
            if (string.IsNullOrWhiteSpace(column) || Property(column) == null)
            {
                var key = EntityMetadata.GetKeyProperty(typeof(T));
                return key == null ? "true" : key.Name + " desc";
            }
            // Only "desc", in any case, sorts descending; anything else sorts ascending.
            var order = string.Equals(searchParameters.SortOrder, "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";
            // The property's declared name is used rather than the caller's spelling, so
            // "publishtime" becomes "PublishTime asc".
            return Property(column).Name + " " + order;
        }

        private string Build(SearchConstraint constraint, List<object> args, ref Expression<Func<T, bool>> expression, bool includeGroups)
        {
            if (constraint == null)
            {
                return null;
            }
            // Any operator other than "OR" joins with and; a group's rules and its subgroups are
            // joined with the same operator.
            var join = string.Equals(constraint.GroupOperator, "OR", StringComparison.OrdinalIgnoreCase) ? " or " : " and ";
            var parts = new List<string>();
            foreach (var rule in constraint.Rules ?? new List<ConstraintRule>())
            {
                // Custom expressions are always combined with And, whatever the group operator or
                // nesting level.
                var custom = (provider as IAutomaticMatchingFilterConstraint<T>)?.CustomFilterExpression(rule);
                if (custom != null)
                {
                    expression = expression == null ? custom : expression.And(custom);
                    continue;
                }
                var part = Rule(rule, args);
                if (part != null)
                {
                    parts.Add(part);
                }
            }
            if (includeGroups)
            {
                foreach (var group in constraint.Groups ?? new List<SearchConstraint>())
                {
                    // The recursion shares args, so @n indices stay unique across the whole
                    // string.
                    var part = Build(group, args, ref expression, true);
                    if (part != null)
                    {
                        // Parentheses keep a subgroup's own operator, e.g. "Title.Contains(@0) and
                        // (Status == @1 or Status == @2)".
                        parts.Add("(" + part + ")");
                    }
                }
            }
            // An empty group gives null, so a parent skips it instead of emitting "()".
            return parts.Count == 0 ? null : string.Join(join, parts);
        }

        private string Rule(ConstraintRule rule, List<object> args)
        {
            var property = Property(rule.Field);
            // These rules are skipped without adding a parameter, so the indices stay contiguous.
            if (property == null || rule.Data == null)
            {
                return null;
            }
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            var name = property.Name;
            if (type == typeof(string))
            {
                // The index is taken before the value is added, so @index points at this value.
                var index = args.Count;
                args.Add(rule.Data);
                switch (rule.Operator)
                {
                    case ConditionalOperator.NotEqual:
                        return $"{name} != @{index}";
                    case ConditionalOperator.NotContains:
                        // The null checks stop Contains and StartsWith from being called on a null
                        // column.
                        return $"!({name} != null && {name}.Contains(@{index}))";
                    case ConditionalOperator.BeginsWith:
                    case ConditionalOperator.StartWith:
                        return $"({name} != null && {name}.StartsWith(@{index}))";
                    case ConditionalOperator.Equal:
                        return $"{name} == @{index}";
                    default:
                        // Contains and any other operator fall through to a substring match.
                        return $"({name} != null && {name}.Contains(@{index}))";
                }
            }
            object value;
            try
            {
                // Enums parse by name or number, ignoring case. Other types parse with the
                // invariant culture, so "1.5" reads the same on any server, and Data "2" becomes
                // int 2.
                value = type.IsEnum ? Enum.Parse(type, rule.Data, true) : Convert.ChangeType(rule.Data, type, CultureInfo.InvariantCulture);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is InvalidCastException || e is OverflowException)
            {
                // An unparsable value drops the rule instead of failing the whole query; nothing
                // is added to args.
                return null;
            }
            var position = args.Count;
            args.Add(value);
            // Non-string fields support only != and ==; any other operator compares for equality.
            return rule.Operator == ConditionalOperator.NotEqual ? $"{name} != @{position}" : $"{name} == @{position}";
        }

        private static PropertyInfo Property(string name)
        {
            // Lookup is over public instance properties, ignoring case.
            return string.IsNullOrEmpty(name) ? null : typeof(T).GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
        }
    }
}
