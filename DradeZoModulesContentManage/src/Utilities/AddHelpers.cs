/*
 * Returns one more than the largest int key chosen by a selector over a repository's entity set,
 * so the result can serve as the next key. Both queries run untracked against the same filter. Any
 * is checked first because Max on an empty int sequence throws, so a table with no matching rows
 * yields 1.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using System;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Utilities
{
    public static class AddHelpers
    {
        /// <summary>
        /// 获得当前最大主键值加一
        /// </summary>
        /// <typeparam name="TModel"> 返回模型</typeparam>
        /// <param name="repository">仓储</param>
        /// <param name="where">条件表达式</param>
        /// <param name="select">返回表达式</param>
        /// <returns>TKey</returns>
        public static int GetCurrentMaxPrimaryKey<TModel>(this IRepository<TModel> repository, Expression<Func<TModel,bool>> where, Expression<Func<TModel,int>> select) where TModel : class
        {
            int maxPrimaryKey;     // 当前最大的键值
            // A missing filter is replaced by the lambda o => o != null, so every row matches.
            if (where == null)
            {
                ParameterExpression parameter = Expression.Parameter(typeof(TModel), "o");
                where = Expression.Lambda<Func<TModel, bool>>(Expression.NotEqual(parameter, Expression.Constant(null, typeof(object))), parameter);
            }
            // Stays 0 when nothing matches, which makes the returned value 1.
            maxPrimaryKey = 0;
            // 判断数据库是否有数据
            var transResult = repository.DbSet.AsNoTracking().Where(where);
            if (transResult.Any())
            {
                // 获取最大的主键值
                maxPrimaryKey = repository.DbSet.AsNoTracking().Where(where).Max(select);
            }

            // For example, a largest key of 41 returns 42.
            return maxPrimaryKey = maxPrimaryKey + 1;
        }
    }
}
