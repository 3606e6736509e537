/*
 * Mutable holder for a query predicate, onto which later conditions are ANDed.
 */
using System;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 查询条件
    /// </summary>
    public class FindParam<T>
    {
        public FindParam(Expression<Func<T, bool>> where)
        {
            Where = where;
        }

        public Expression<Func<T, bool>> Where { get; private set; }

        /// <summary>
        /// 再加一个同时成立的条件
        /// </summary>
        public void And(Expression<Func<T, bool>> where)
        {
            // With no predicate yet, the new one is used alone rather than combined with null.
            Where = Where == null ? where : Where.And(where);
        }
    }
}
