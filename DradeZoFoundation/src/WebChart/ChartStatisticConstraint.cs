/*
 * Holds one grouping for a statistic chart: the key expression, an optional filter, a
 * category-to-text conversion, a suffix and the category type. All are fixed at construction and
 * exposed read-only. The constructor merges each pair of synonym arguments into a single property.
 */
using System;
using System.Linq.Expressions;

namespace DradeZo.Foundation.WebChart
{
    /// <summary>
    /// 统计图表的一种分组：分组键、排除空键的条件、分类值的类型、后缀及显示转换
    /// </summary>
    public class ChartStatisticConstraint<T>
    {
        /// <param name="groupBy">分组键</param>
        /// <param name="limit">排除空分组键的条件；null 为不排除</param>
        /// <param name="convert">分类值到显示文字的转换</param>
        /// <param name="isConvertPropertyType">分类值是否转为 convertType（与 convertValue 同义）</param>
        /// <param name="unit">分类值的后缀（与 valueString 同义）</param>
        /// <param name="convertType">分类值的类型，默认为 string</param>
        /// <param name="convertValue">同 isConvertPropertyType</param>
        /// <param name="valueString">同 unit</param>
        public ChartStatisticConstraint(Expression<Func<T, object>> groupBy, Expression<Func<T, bool>> limit = null,
            Func<string, string> convert = null, bool isConvertPropertyType = true, string unit = null,
            Type convertType = null, bool convertValue = true, string valueString = null)
        {
            GroupByConstraintExpression = groupBy;
            GroupByConstraintLimitExpression = limit;
            ConvertCategoryTypeValue = convert;
            // The two synonym flags are combined with AND, so passing false to either one turns
            // the conversion off.
            IsConvertPropertyType = isConvertPropertyType && convertValue;
            // When both are given, unit wins; valueString is used only when unit is null.
            CategoryValueSuffix = unit ?? valueString;
            // A null type falls back to string.
            CategoryType = convertType ?? typeof(string);
        }

        public Expression<Func<T, object>> GroupByConstraintExpression { get; }

        public Expression<Func<T, bool>> GroupByConstraintLimitExpression { get; }

        public Func<string, string> ConvertCategoryTypeValue { get; }

        public bool IsConvertPropertyType { get; }

        public string CategoryValueSuffix { get; }

        public Type CategoryType { get; }
    }
}
