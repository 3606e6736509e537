/*
 * Lets a caller pass an ordering as an object that applies itself to a query; GetPagedList takes
 * one.
 */
using System.Linq;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 查询的排序
    /// </summary>
    public interface IOrderByExpression<T>
    {
        IOrderedQueryable<T> ApplyOrderBy(IQueryable<T> query);
    }
}
