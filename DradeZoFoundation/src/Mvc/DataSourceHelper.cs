/*
 * Turns a field name, or a property expression, into the ViewData key for that field's dropdown
 * data source.
 */
using System.Linq.Expressions;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 下拉数据源在 ViewData 中的键：{字段名}DataSource
    /// </summary>
    public static class DataSourceHelper
    {
        public static string GetDataSourceViewDataKey(string dataSourceName)
        {
            return dataSourceName + "DataSource";
        }

        public static string GetDataSourceViewDataKey<TModel, TProperty>(Expression<System.Func<TModel, TProperty>> expression)
        {
            // Boxing a value-type property to the result type wraps the member in a conversion
            // node, so it is unwrapped first. For example, m => m.CategoryId gives
            // "CategoryIdDataSource".
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            // A body that is not a member access, such as a method call, throws
            // InvalidCastException.
            return GetDataSourceViewDataKey(((MemberExpression)body).Member.Name);
        }
    }
}
