using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DradeZo.Foundation.Data;
using Microsoft.AspNetCore.Mvc;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 表格数据：一页的行及分页信息，以 JSON（rows、page、total、records、purviews）返回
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
        /// 以分页列表为数据，并取其分页信息
        /// </summary>
        public void SetDataSource<T>(IPagedList<T> pagedList)
        {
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
            PageIndex = 1;
            PageCount = 1;
            TotalItemCount = rows.Count;
        }

        public override Task ExecuteResultAsync(ActionContext context)
        {
            return new JsonNetResult { Data = new { rows = DataSource, page = PageIndex, total = PageCount, records = TotalItemCount, purviews = Purviews } }.ExecuteResultAsync(context);
        }
    }
}
