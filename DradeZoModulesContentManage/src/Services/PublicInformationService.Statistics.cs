/*
 * Counting and ranking statistics for approved public information, plus a full-text search scoped
 * to node subtrees. The count methods each filter approved items in the database and then either
 * return a single count or group them by site, source site or department into an id-to-count
 * dictionary. The ranking methods reuse the dictionary overloads and sort their keys by count. The
 * search resolves node identifiers to node subtrees of the current site before querying the index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public partial class PublicInformationService : ContentBaseService<PublicInformation>
    {
        /// <summary>
        /// Counts approved items per belonging site, skipping items with no site; a null start or
        /// end leaves that side of the range open.
        /// </summary>
        public Dictionary<int, int> SitePublicInformationCount(DateTime? start = null, DateTime? end = null)
        {
            // The creation-time range is half-open: an item created exactly at end is excluded,
            // and one created exactly at start is included.
            return DbSet.Where(c => c.Status == Status.Approve && c.BelongSiteId > 0 && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null)).Select(c => new
            {
                SitetId = c.BelongSiteId.Value
            }).GroupBy(g => g.SitetId).Select(c => new
            {
                c.Key,
                Count = c.Count()
            }).ToDictionary(g => g.Key, g => g.Count);
        }

        /// <summary>
        /// Despite the name, this overload groups by department, using the item's Date rather than
        /// its creation time; -1 for year or month matches any value.
        /// </summary>
        public Dictionary<int, int> SitePublicInformationCount(int year, int month)
        {
            return DbSet.Where(c => c.Status == Status.Approve && c.Node != null && c.DepartmentId != null && c.DepartmentId > 0 && (c.Date.Year == year || year == -1) && (c.Date.Month == month || month == -1)).Select(c => new
            {
                DepartmentId = c.DepartmentId.Value
            }).GroupBy(g => g.DepartmentId).Select(c => new
            {
                c.Key,
                Count = c.Count()
            }).ToDictionary(g => g.Key, g => g.Count);
        }

        /// <summary>
        /// A siteId of 0 counts approved items across all sites, including items with no belonging
        /// site.
        /// </summary>
        public int PublicInformationCountBySite(int siteId, DateTime? start = null, DateTime? end = null)
        {
            return Count(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || siteId == 0) && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null));
        }


        /// <summary>
        /// Counts approved items belonging to one site, grouped by the site they came from.
        /// </summary>
        public Dictionary<int, int> EmployPublicInformationCount(int belongSiteId, DateTime? start, DateTime end)
        {
            return DbSet.Where(c => c.Status == Status.Approve && c.SourceSiteId > 0 && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null) && (c.BelongSiteId == belongSiteId)).Select(c => new
            {
                SourceSiteId = c.SourceSiteId.Value
            }).GroupBy(g => g.SourceSiteId).Select(c => new
            {
                c.Key,
                Count = c.Count()
            }).ToDictionary(g => g.Key, g => g.Count);
        }

        /// <summary>
        /// Unlike the single-site count above, siteId 0 here counts only items that have a
        /// belonging site; -1 for year or month matches any value.
        /// </summary>
        public int GetTotalBySiteId(int siteId, int year, int month)
        {
            return Count(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || (siteId == 0 && c.BelongSiteId > 0)) && (c.CreateTime.Year == year || year == -1) && (c.CreateTime.Month == month || month == -1));
        }

        /// <summary>
        /// Requires a belonging site, a department and a node; filtering is by Date, with -1
        /// meaning any year or month.
        /// </summary>
        public Dictionary<int, int> DepartmentPublicInformationCount(int year, int month)
        {
            return DbSet.Where(c => c.Status == Status.Approve && c.BelongSiteId > 0 && c.DepartmentId > 0 && (c.Date.Year == year || year == -1) && (c.Date.Month == month || month == -1) && c.NodeId > 0).Select(c => new
            {
                DepartmentId = c.DepartmentId.Value
            }).GroupBy(g => g.DepartmentId).Select(c => new
            {
                c.Key,
                Count = c.Count()
            }).ToDictionary(g => g.Key, g => g.Count);
        }

        /// <summary>
        /// A departmentId of 0 returns counts for every department; otherwise the result holds at
        /// most one entry.
        /// </summary>
        public Dictionary<int, int> DepartmentPublicInformationCount(int departmentId, DateTime? start = null, DateTime? end = null)
        {
            return DbSet.Where(c => c.Status == Status.Approve && (c.DepartmentId.Value == departmentId || (departmentId == 0 && c.DepartmentId > 0)) && (c.Date >= start || start == null) && (c.Date < end || end == null) && c.NodeId > 0).Select(c => new
            {
                DepartmentId = c.DepartmentId.Value
            }).GroupBy(g => g.DepartmentId).Select(c => new
            {
                c.Key,
                Count = c.Count()
            }).ToDictionary(g => g.Key, g => g.Count);
        }

        /// <summary>
        /// Returns site ids ordered from most to fewest approved items in the creation-time range.
        /// </summary>
        public List<int> GetRanking(DateTime? start = null, DateTime? end = null)
        {
            var query = SitePublicInformationCount(start, end);
            return query.OrderByDescending(c => c.Value).Select(c => c.Key).ToList();
        }

        /// <summary>
        /// Because the year/month count groups by department, this ranking yields department ids,
        /// not site ids.
        /// </summary>
        public List<int> GetRanking(int year, int month)
        {
            var query = SitePublicInformationCount(year, month);
            return query.OrderByDescending(c => c.Value).Select(c => c.Key).ToList();
        }


        /// <summary>
        /// 指定关键字进行全文搜索公共信息的所有模块
        /// </summary>
        /// <param name="keyword">搜索关键字</param>
        /// <param name="nodeIdentifier">搜索栏目的唯一标识，多个栏目以 " , " 分割</param>
        /// <param name="count">搜索结果数</param>
        /// <param name="order">搜索结果以xx排序</param>
        public IEnumerable<IndexContentModel> GetFullTextSearch(string keyword, string nodeIdentifier, int count, string order = null)
        {
            // Search callers may say "PublishTime"; in any letter case it is passed to the index
            // as "Datetime".
            if (!string.IsNullOrEmpty(order) && order.Equals("PublishTime", StringComparison.CurrentCultureIgnoreCase))
            {
                order = "Datetime";
            }
            // The identifier list is split on commas without trimming, so each entry must equal a
            // node Identifier exactly.
            var parentNodes = nodeService.GetMany(x => x.SiteId == SiteContext.Current.SiteId && nodeIdentifier.Split(',').Contains(x.Identifier)).ToList();
            Expression<Func<Node, bool>> condition = null;
            foreach (var parentNode in parentNodes)
            {
                // Nodes use nested Left/Right bounds: a node with Left 4 and Right 5 lies inside a
                // parent with Left 3 and Right 10, so the condition matches the parent and its
                // whole subtree.
                Expression<Func<Node, bool>> con = x => x.SiteId == parentNode.SiteId && x.Left >= parentNode.Left && x.Right <= parentNode.Right;
                condition = condition == null ? con : condition.Or(con);
            }
            var list = new List<int>();
            // If no nodes match, the id list stays empty before it is handed to the index search.
            var nodes = nodeService.GetMany(condition);
            if (nodes.Any())
            {
                list = nodes.Select(x => x.NodeId).ToList();
            }
            // The index search is restricted to the current site, the collected node ids and the
            // PublicInformation content type.
            return indexManage.FuzzySearchContentIndexByMoldName(keyword, SiteContext.Current.SiteId, list, MoldType.PublicInformation.ToString(), count, null, order);
        }

        /// <summary>
        /// Overrides only to delegate unchanged to the base implementation.
        /// </summary>
        public override List<PublicInformation> RandomArticleList(string nodeIdentifier, int count)
        {
            return base.RandomArticleList(nodeIdentifier, count);
        }
    }
}
