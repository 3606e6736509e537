/*
 * Produces chart rows by counting entities per category for each series. It filters the set
 * without tracking, runs one query per series rule, groups the loaded rows in memory by the
 * compiled groupBy key, and maps each group to a category string through the getCategory
 * expression. The per-series counts are then merged into one row per category, with one count for
 * each series in rule order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Expressions;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.WebChart;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 统计图表的数据：按分组键对每个系列计数
    /// </summary>
    public class StatisticRepository<T, TContext> : IInjectedService
        where T : class
        where TContext : DbContext
    {
        private readonly TContext dbContext;

        public StatisticRepository(TContext dbContext)
        {
            this.dbContext = dbContext;
        }

        /// <param name="groupBy">分组键</param>
        /// <param name="predicate">条件字符串（System.Linq.Dynamic.Core）</param>
        /// <param name="parameters">条件字符串的参数</param>
        /// <param name="constraint">条件表达式</param>
        /// <param name="getCategory">由分组（IGrouping&lt;object, T&gt;）求分类值的表达式</param>
        /// <param name="seriesConstraint">系列；没有系列时只有一个统计全部的系列</param>
        /// <param name="getCustomSeriesConstraint">系列的自定义条件；为 null 时按系列的字段与值筛选</param>
        public IEnumerable<ChartData> GetChartData(Expression<Func<T, object>> groupBy, string predicate, object[] parameters,
            Expression<Func<T, bool>> constraint, Func<ParameterExpression, Expression> getCategory,
            SeriesConstraint seriesConstraint, Func<SeriesRule, Expression<Func<T, bool>>> getCustomSeriesConstraint)
        {
            // AsNoTracking fits this read-only aggregation.
            IQueryable<T> query = dbContext.Set<T>().AsNoTracking();
            if (constraint != null) query = query.Where(constraint);
            if (!string.IsNullOrWhiteSpace(predicate)) query = query.Where(predicate, parameters ?? new object[0]);

            // getCategory builds its body against this IGrouping parameter; the result is boxed to
            // object and compiled, so it runs in memory.
            var group = Expression.Parameter(typeof(IGrouping<object, T>), "g");
            var category = Expression.Lambda<Func<IGrouping<object, T>, object>>(Expression.Convert(getCategory(group), typeof(object)), group).Compile();
            // Because grouping runs in memory after AsEnumerable, every row matching the filters
            // is loaded for each series.
            var key = groupBy.Compile();

            // Without rules, a single default rule stands in; its empty Field leaves the query
            // unfiltered unless the custom callback returns a condition for it.
            var rules = seriesConstraint?.Rules?.Count > 0 ? seriesConstraint.Rules : new List<SeriesRule> { new SeriesRule() };
            // Each group's category string must be distinct, since ToDictionary throws on a
            // repeated key; a null category becomes "".
            var counts = rules.Select(rule => SeriesQuery(query, rule, getCustomSeriesConstraint).AsEnumerable().GroupBy(key)
                .ToDictionary(g => Convert.ToString(category(g)) ?? string.Empty, g => g.Count())).ToList();

            // Categories from all series are merged and sorted as strings, and missing counts are
            // 0. Series {A:3} and {B:2} give A:[3,0] and B:[0,2].
            return counts.SelectMany(c => c.Keys).Distinct().OrderBy(c => c)
                .Select(c => new ChartData { Category = c, Series = counts.Select(s => s.TryGetValue(c, out var n) ? n : 0).ToList() });
        }

        private static IQueryable<T> SeriesQuery(IQueryable<T> query, SeriesRule rule, Func<SeriesRule, Expression<Func<T, bool>>> getCustomSeriesConstraint)
        {
            var custom = getCustomSeriesConstraint?.Invoke(rule);
            // A custom condition replaces field matching for that series.
            if (custom != null) return query.Where(custom);
            if (string.IsNullOrEmpty(rule.Field)) return query;
            // Unlike Seeker, the lookup here is case-sensitive; an unknown field leaves the series
            // unfiltered.
            var property = typeof(T).GetProperty(rule.Field);
            if (property == null) return query;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Enum.Parse is case-sensitive and ChangeType uses the current culture; a value that
            // fails to parse throws.
            var value = type.IsEnum ? Enum.Parse(type, rule.Data) : Convert.ChangeType(rule.Data, type);
            // The field name goes into the Dynamic LINQ string, while the value is passed as @0.
            return query.Where(rule.Field + " == @0", value);
        }
    }
}
