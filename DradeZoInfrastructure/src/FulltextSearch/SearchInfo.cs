/*
 * Carries one search request and its results: keyword, site, node and time filters, paging, and
 * the totals, timing and result list filled in afterward.
 */
using System;
using System.Collections.Generic;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Infrastructure.FulltextSearch
{
    /// <summary>
    /// 一次搜索的条件与结果
    /// </summary>
    public class SearchInfo
    {
        public string Keyword { get; set; }

        public int SiteId { get; set; }

        /// <summary>
        /// 限定的节点Id
        /// </summary>
        public List<string> NodeIds { get; set; }

        /// <summary>
        /// For 指定时间范围 the range comes from BeginTime and EndTime, because IndexManage.DateRanger
        /// does not read them.
        /// </summary>
        public TimeType TimeType { get; set; }

        /// <summary>
        /// 指定时间范围的开始
        /// </summary>
        public DateTime? BeginTime { get; set; }

        /// <summary>
        /// 指定时间范围的结束
        /// </summary>
        public DateTime? EndTime { get; set; }

        /// <summary>
        /// Pages start at 1 by default, with 10 items per page.
        /// </summary>
        public int PageIndex { get; set; } = 1;

        public int PageSize { get; set; } = 10;

        /// <summary>
        /// 是否分页返回结果
        /// </summary>
        public bool NormalSearchPage { get; set; }

        public int PageCount { get; set; }

        public int TotalCount { get; set; }

        /// <summary>
        /// 搜索用时（毫秒）
        /// </summary>
        public long SearchTime { get; set; }

        public List<IndexContentModel> IndexContentModelList { get; set; }
    }
}
