/*
 * Read-only view of one page of results and its paging figures, enumerated as that page's items;
 * out T lets an IPagedList<Derived> be used as an IPagedList<Base>.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 分页列表：当前页的数据及分页信息
    /// </summary>
    public interface IPagedList<out T> : IEnumerable<T>
    {
        int PageIndex { get; }

        int PageSize { get; }

        int PageCount { get; }

        int TotalItemCount { get; }

        bool HasPreviousPage { get; }

        bool HasNextPage { get; }

        bool IsFirstPage { get; }

        bool IsLastPage { get; }

        int FirstItemOnPage { get; }

        int LastItemOnPage { get; }
    }
}
