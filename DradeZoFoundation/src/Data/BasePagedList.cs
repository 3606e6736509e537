/*
 * Holds one page of results together with its paging figures. SetPaging derives every figure from
 * the requested page number, the page size and the total count. Subset either holds rows that were
 * assigned to it or runs QueryableDateSet once on first read and keeps the result. Enumerating the
 * list enumerates Subset, so enumeration may execute the query.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 分页列表基类：当前页的查询（<see cref="QueryableDateSet"/>）或已取出的数据（<see cref="Subset"/>）
    /// </summary>
    public class BasePagedList<T> : IPagedList<T>
    {
        private List<T> subset;

        public int PageIndex { get; set; }

        public int PageSize { get; set; }

        public int PageCount { get; set; }

        public int TotalItemCount { get; set; }

        public bool HasPreviousPage { get; set; }

        public bool HasNextPage { get; set; }

        public bool IsFirstPage { get; set; }

        public bool IsLastPage { get; set; }

        public int FirstItemOnPage { get; set; }

        public int LastItemOnPage { get; set; }

        /// <summary>
        /// 当前页的查询（未执行）
        /// </summary>
        public IQueryable<T> QueryableDateSet { get; set; }

        /// <summary>
        /// 当前页的数据：未设置时执行 <see cref="QueryableDateSet"/>
        /// </summary>
        public List<T> Subset
        {
            // The first read stores the list in subset, so later reads don't run the query again;
            // with no query and nothing set it gives an empty list, not null.
            get => subset ?? (subset = QueryableDateSet?.ToList() ?? new List<T>());
            set => subset = value;
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Subset.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// 由总数、页码和页大小算出分页信息；页码超出时取最后一页
        /// </summary>
        protected void SetPaging(int pageNumber, int pageSize, int totalItemCount)
        {
            // A page size below 1 falls back to 10, which also keeps the division below from
            // dividing by zero.
            PageSize = pageSize < 1 ? 10 : pageSize;
            TotalItemCount = totalItemCount;
            // Ceiling division: 25 items at page size 10 gives (25 + 9) / 10 = 3 pages; 0 items
            // gives 0 pages.
            PageCount = TotalItemCount > 0 ? (TotalItemCount + PageSize - 1) / PageSize : 0;
            pageNumber = pageNumber < 1 ? 1 : pageNumber;
            // A page past the end is clamped to the last one, so page 5 of 3 becomes 3; with 0
            // pages the number stays as given, at least 1.
            PageIndex = pageNumber > PageCount && PageCount > 0 ? PageCount : pageNumber;
            HasPreviousPage = PageIndex > 1;
            HasNextPage = PageIndex < PageCount;
            IsFirstPage = PageIndex == 1;
            // With no items PageCount is 0, so page 1 is both the first and the last page.
            IsLastPage = PageIndex >= PageCount;
            FirstItemOnPage = (PageIndex - 1) * PageSize + 1;
            // On page 3 of 25 items at size 10, FirstItemOnPage is 21 and LastItemOnPage is
            // min(30, 25) = 25.
            LastItemOnPage = System.Math.Min(FirstItemOnPage + PageSize - 1, TotalItemCount);
        }
    }
}
