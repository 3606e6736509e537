/*
 * Adds query helpers: several EF Core Includes applied in one call, and a projection that stays an
 * IQueryable so the provider performs it.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;

namespace DradeZo.Foundation.Data
{
    public static class QueryableExtensions
    {
        /// <summary>
        /// 一次加入多个 Include
        /// </summary>
        public static IQueryable<T> Include<T>(this IQueryable<T> query, params Expression<Func<T, object>>[] includes) where T : class
        {
            // A null includes array is treated as no includes.
            foreach (var include in includes ?? new Expression<Func<T, object>>[0])
            {
                // EF Core's Include is called through its class name, so the call goes to EF Core
                // rather than back to this params method.
                query = EntityFrameworkQueryableExtensions.Include(query, include);
            }
            return query;
        }

        /// <summary>
        /// 只取出 selector 选定的值（在数据库中投影）
        /// </summary>
        public static IQueryable<TResult> TakeValue<T, TResult>(this IQueryable<T> query, Expression<Func<T, TResult>> selector)
        {
            // Select on IQueryable is translated by the provider, so only the selected values are
            // read.
            return query.Select(selector);
        }
    }
}
