/*
 * Hook that maps one search ConstraintRule to a predicate over T.
 */
using System;
using System.Linq.Expressions;
using DradeZo.Foundation.Search;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 为表格的筛选条件给出自定义的表达式；返回 null 的字段按通用规则筛选
    /// </summary>
    public interface IAutomaticMatchingFilterConstraint<T>
    {
        Expression<Func<T, bool>> CustomFilterExpression(ConstraintRule rule);
    }
}
