/*
 * Adds ToPagedList to queries and in-memory sequences by forwarding to the matching PagedList
 * constructor.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Foundation.Data
{
    public static class PagedListExtensions
    {
        public static IPagedList<T> ToPagedList<T>(this IQueryable<T> superset, int pageNumber, int pageSize)
        {
            return new PagedList<T>(superset, pageNumber, pageSize);
        }

        public static IPagedList<T> ToPagedList<T>(this IEnumerable<T> superset, int pageNumber, int pageSize)
        {
            // This overload reaches the IEnumerable constructor, which reads the page immediately.
            return new PagedList<T>(superset, pageNumber, pageSize);
        }
    }
}
