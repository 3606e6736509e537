/*
 * Computes paging figures for a content query, then builds a page query returning rows of dbSet
 * whose ContentId falls in one page-sized slice of the ordered superset. The superset fixes the
 * count, the order and the page taken. With the MySQL flag, the page's ids are first loaded into a
 * list; otherwise they stay a subquery inside the filter.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Utilities
{
    public class ContentManagePageList<T> : BasePagedList<T>
        where T : class, IContent, new()
    {
        public ContentManagePageList(IQueryable<T> dbSet, IQueryable<T> superset, int pageNumber, int pageSize, int totalItemCount = -1,bool isMySql=false)
        {
            var pageSiz = pageSize;
            if (pageNumber < 1)
            {
                pageNumber = 1;
            }

            if (pageSiz < 1)
            {
                pageSiz = 10;
            }
            // A totalItemCount of -1 (the default) means the superset is counted; a null superset
            // counts as zero.
            TotalItemCount = totalItemCount > -1 ? totalItemCount : superset?.Count() ?? 0;

            PageSize = pageSiz;
            // Example: 25 items at page size 10 gives 3 pages; zero items gives 0 pages.
            PageCount = TotalItemCount > 0 ? ((int)Math.Ceiling(TotalItemCount / (double)PageSize)) : 0;
            // A page number past the end is clamped to the last page; when there are no items, the
            // branches below build no query.
            pageNumber = pageNumber > PageCount ? PageCount : pageNumber;
            PageIndex = pageNumber;
            HasPreviousPage = (PageIndex > 1);
            HasNextPage = (PageIndex < PageCount);
            IsFirstPage = (PageIndex == 1);
            IsLastPage = (PageIndex >= PageCount);
            // Example: page 3, size 10, 25 items gives first item 21 and last item 25 rather than
            // 30.
            FirstItemOnPage = (((PageIndex - 1) * PageSize) + 1);
            int lastItem = FirstItemOnPage + PageSize - 1;
            LastItemOnPage = lastItem > TotalItemCount ? TotalItemCount : lastItem;

            if (isMySql)
            {
                /*
                 * mysql查询
                 * 先查询ID组装成List，再来自身再Where In查询
                 */

                if (superset != null && TotalItemCount > 0)
                {
                    // Page one and later pages differ only in the skip count, (pageNumber - 1) *
                    // size, e.g. 20 for page 3 at size 10.
                    if (pageNumber == 1)
                    {
                        var contentIds = superset.Skip(0).Take(pageSiz).
                            Select(s => s.ContentId).ToList();
                        QueryableDateSet = dbSet.Where(x => contentIds.Contains(x.ContentId));
                    }
                    else
                    {
                        var skipPage = (pageNumber - 1) * pageSiz;
                        var contentIds = superset.Skip(skipPage).Take(pageSiz).Select(s => s.ContentId).ToList();
                        QueryableDateSet = dbSet.Where(x => contentIds.Contains(x.ContentId));
                    }
                }
            }
            else
            {
                if (superset != null && TotalItemCount > 0)
                {
                    if (pageNumber == 1)
                    {
                        QueryableDateSet = dbSet.Where(x => superset.Skip(0).Take(pageSiz).Select(s => s.ContentId).Contains(x.ContentId));
                    }
                    else
                    {
                        var skipPage = (pageNumber - 1) * pageSiz;

                        QueryableDateSet = dbSet.Where(x => superset.Skip(skipPage).Take(pageSiz).Select(s => s.ContentId).Contains(x.ContentId));
                    }
                }
            }
        }
    }
}
