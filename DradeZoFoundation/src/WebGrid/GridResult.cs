/*
 * Builds the JSON payload for a data grid from a list. Create picks the paging source, a
 * SetDataSource overload fills the rows and paging numbers, and ExecuteResultAsync writes
 * everything through JsonNetResult. Create never sets Purviews, so callers assign it before the
 * result runs.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 表格数据：一页的行及分页信息，以 JSON（rows、page、total、records、purviews、rowPurviews）返回
    /// </summary>
    public class GridResult : ActionResult
    {
        public IEnumerable DataSource { get; set; }

        public int PageIndex { get; set; }

        public int PageCount { get; set; }

        public int TotalItemCount { get; set; }

        /// <summary>
        /// 行上可用的操作
        /// </summary>
        public ICollection<string> Purviews { get; set; }

        /// <summary>
        /// 各行的操作权限
        /// </summary>
        public IList<PageGridActionPurview> RowPurviews { get; set; }

        /// <summary>
        /// 以列表（分页列表取其分页信息）及各行的操作权限生成表格数据
        /// </summary>
        public static GridResult Create<T>(IEnumerable<T> list, IList<PageGridActionPurview> rowPurviews = null)
        {
            var result = new GridResult { RowPurviews = rowPurviews };
            // A list that is also a paged list keeps its own page numbers; any other list becomes
            // a single page.
            if (list is IPagedList<T> pagedList)
            {
                result.SetDataSource(pagedList);
            }
            else
            {
                result.SetDataSource(list);
            }
            return result;
        }

        /// <summary>
        /// 以分页列表为数据，并取其分页信息
        /// </summary>
        public void SetDataSource<T>(IPagedList<T> pagedList)
        {
            // ToList materializes the rows so the serializer sees a fixed list rather than a lazy
            // sequence.
            DataSource = pagedList.ToList();
            PageIndex = pagedList.PageIndex;
            PageCount = pagedList.PageCount;
            TotalItemCount = pagedList.TotalItemCount;
        }

        /// <summary>
        /// 以整个列表为一页数据
        /// </summary>
        public void SetDataSource<T>(IEnumerable<T> list)
        {
            var rows = list.ToList();
            DataSource = rows;
            // An empty list still reports page 1 of 1 with 0 records.
            PageIndex = 1;
            PageCount = 1;
            TotalItemCount = rows.Count;
        }

        public override Task ExecuteResultAsync(ActionContext context)
        {
            // Mind the key names: total carries PageCount, not the item count, and records carries
            // TotalItemCount.
            return new JsonNetResult { Data = new { rows = DataSource, page = PageIndex, total = PageCount, records = TotalItemCount, purviews = Purviews, rowPurviews = RowPurviews } }.ExecuteResultAsync(context);
        }
    }
}
