/*
 * Pages a query by counting the whole superset (unless a total is supplied) and then taking one
 * page with Skip/Take. The page stays a deferred query unless loadSubset asks for it to be read at
 * once.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.Data
{
    /// <summary>
    /// 分页列表：对整个查询（superset）取一页
    /// </summary>
    public class PagedList<T> : BasePagedList<T>
    {
        /// <summary>
        /// totalItemCount 小于 0 时按 superset 计数；loadSubset 为 true 时立即取出当前页
        /// </summary>
        public PagedList(IQueryable<T> superset, int pageNumber, int pageSize, int totalItemCount = -1, bool loadSubset = false, bool isMySql = false)
        {
            // SetPaging must run first because the Skip below reads PageIndex and PageSize from
            // it. A null superset counts as 0 items.
            SetPaging(pageNumber, pageSize, totalItemCount > -1 ? totalItemCount : superset?.Count() ?? 0);
            // PageIndex is 1-based: page 3 with a size of 20 skips 40 and takes 20.
            QueryableDateSet = (superset ?? Enumerable.Empty<T>().AsQueryable()).Skip((PageIndex - 1) * PageSize).Take(PageSize);
            if (loadSubset)
            {
                // Without loadSubset the page is not run here; QueryableDateSet stays a deferred
                // query.
                Subset = QueryableDateSet.ToList();
            }
        }

        /// <summary>
        /// 对已取出的数据分页
        /// </summary>
        public PagedList(IEnumerable<T> superset, int pageNumber, int pageSize)
            : this((superset ?? Enumerable.Empty<T>()).AsQueryable(), pageNumber, pageSize, -1, true)
        {
        }
    }
}
