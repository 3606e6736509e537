/*
 * Wraps a key selector and a direction so that an ordering can be stored and applied to a query
 * later through IOrderByExpression.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 按一个键排序
    /// </summary>
    public class OrderByExpression<T, TKey> : IOrderByExpression<T>
    {
        private readonly Expression<Func<T, TKey>> keySelector;
        private readonly bool descending;

        public OrderByExpression(Expression<Func<T, TKey>> keySelector, bool descending)
        {
            this.keySelector = keySelector;
            this.descending = descending;
        }

        public IOrderedQueryable<T> ApplyOrderBy(IQueryable<T> query)
        {
            // Returning IOrderedQueryable lets the caller chain ThenBy for further keys.
            return descending ? query.OrderByDescending(keySelector) : query.OrderBy(keySelector);
        }
    }
}
