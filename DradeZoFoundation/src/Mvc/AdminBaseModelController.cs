/*
 * Base for admin controllers that edit a model held only in memory. It adds ways to put data
 * sources into ViewData under keys built by DataSourceHelper. The expression overload resolves the
 * property name and then hands off to the string overload.
 */
using System;
using System.Collections;
using System.Linq.Expressions;
using Microsoft.Extensions.Logging;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 编辑一个不存于数据库的模型（如批量替换的条件）的控制器
    /// </summary>
    public abstract class AdminBaseModelController<TModel> : AdminBaseController where TModel : class, new()
    {
        protected AdminBaseModelController(ILogger logger = null) : base(logger)
        {
        }

        /// <summary>
        /// 为视图提供数据源
        /// </summary>
        protected void InjectDataSource(string dataSourceName, IEnumerable dataSource)
        {
            ViewData[DataSourceHelper.GetDataSourceViewDataKey(dataSourceName)] = dataSource;
        }

        /// <summary>
        /// 为模型的字段提供数据源（视图按 "{字段名}DataSource" 读取）
        /// </summary>
        protected void InjectDataSource<TProperty>(Expression<Func<TModel, TProperty>> property, IEnumerable dataSource)
        {
            // A boxing conversion, as in m => (object)m.Status, wraps the member access and is
            // unwrapped first; a body that is not a member access falls back to its expression
            // text.
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            InjectDataSource((body as MemberExpression)?.Member.Name ?? body.ToString(), dataSource);
        }
    }
}
