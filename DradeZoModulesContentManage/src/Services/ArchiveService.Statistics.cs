/*
 * Provides statistics and search over approved archives. The counting methods filter by approval
 * status, by owning or source site, and by an optional time window in which start is inclusive and
 * end is exclusive. GetRanking reuses SiteArchiveCount's per-site totals. GetFullTextSearch
 * expands node identifiers of the current site into every node in their subtrees before querying
 * the fulltext index.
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
    /// <summary>
    /// 对<see cref="Archive"/>进行系统统计分析
    /// </summary>
    public partial class ArchiveService : ContentBaseService<Archive>
    {
        /// <summary>
        ///  获取时间范围内各站点投稿的文档总数, null为不限定
        /// </summary>
        public Dictionary<int, int> SiteArchiveCount(DateTime? start = null, DateTime? end = null)
        {
            // A null BelongSiteId fails the > 0 test, so the later .Value read only sees sites
            // with a positive id. The query then groups by site and counts each group. Sites with
            // no matching archives are absent from the dictionary rather than mapped to 0.
            return DbSet.Where(c => c.Status == Status.Approve && c.BelongSiteId > 0 && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null))
                .TakeValue(c => new
                {
                    BelongSiteId = c.BelongSiteId.Value,
                }).GroupBy(g => g.BelongSiteId).Select(c => new
                {
                    siteId = c.Key,
                    count = c.Count()
                }).ToDictionary(g => g.siteId, g => g.count);
        }

        /// <summary>
        /// 获取指定站点时间范围内投稿的文档总数, 站点Id为0时不限定站点, 时间为null时不限定
        /// </summary>
        public int ArchiveCountBySite(int siteId, DateTime? start = null, DateTime? end = null)
        {
            // A siteId of 0 removes the site filter entirely, so archives with no owning site are
            // counted too.
            return Count(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || siteId == 0) && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null));
        }

        /// <summary>
        /// 统计指定时间向,指定站点投稿总数
        /// </summary>
        /// <param name="belongSiteId">站点Id, 使用时必须大于0</param>
        /// <param name="start">开始时间</param>
        /// <param name="end">结束时间</param>
        public Dictionary<int, int> EmployArchiveCount(int belongSiteId, DateTime? start, DateTime end)
        {
            // This groups by the archive's source site instead of its owning site. It keys each
            // count by the site the archive came from, within one owning site. Because end is not
            // nullable, the upper bound always applies.
            return DbSet.Where(c => c.Status == Status.Approve && c.SourceSiteId > 0 && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null) && c.BelongSiteId == belongSiteId)
                .TakeValue(c => new
                {
                    SourceSiteId = c.SourceSiteId.Value,
                }).GroupBy(g => g.SourceSiteId).Select(c => new
                {
                    siteId = c.Key,
                    count = c.Count()
                }).ToDictionary(g => g.siteId, g => g.count);

        }

        /// <summary>
        /// 计算指定站点的统计量
        /// </summary>
        public int GetTotalBySiteId(int siteId, int year, int month)
        {
            // A year or month of -1 disables that part of the filter. For example, year -1 with
            // month 3 counts March archives from every year. A siteId of 0 counts only archives
            // whose owning site id is positive.
            return Count(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || (siteId == 0 && c.BelongSiteId > 0)) && (c.CreateTime.Year == year || year == -1) && (c.CreateTime.Month == month || month == -1));
        }

        /// <summary>
        /// 获取指定时间范围内投稿总量的排行版
        /// </summary>
        /// <param name="start">开始时间,null表明不限定</param>
        /// <param name="end">结束时间,null表明不限定</param>
        /// <returns>站点id</returns>
        public List<int> GetRanking(DateTime? start = null, DateTime? end = null)
        {
            // Sites are ordered by approved archive count, highest first, and only their ids are
            // returned.
            return SiteArchiveCount(start, end).OrderByDescending(c => c.Value).Select(c => c.Key).ToList();
        }

        /// <summary>
        /// 根据关键字全文搜索模糊匹配（当前站点）
        /// </summary>
        /// <param name="keyword">关键字</param>
        /// <param name="nodeIdentifier">栏目标识(多个以逗号分隔)</param>
        /// <param name="count">最多记录数量</param>
        /// <param name="order">排序方式</param>
        public IEnumerable<IndexContentModel> GetFullTextSearch(string keyword, string nodeIdentifier, int count, string order = null)
        {
            // The index sorts on "Datetime", so a PublishTime request, matched case-insensitively,
            // is mapped to that key.
            if (!string.IsNullOrEmpty(order) && order.Equals("PublishTime", StringComparison.CurrentCultureIgnoreCase))
            {
                order = "Datetime";
            }

            var identifiers = nodeIdentifier.Split(',');
            // Only nodes of the current site whose identifier matches one of the comma-separated
            // values are used.
            var nodes = nodeService.GetMany(x => x.SiteId == SiteContext.Current.SiteId && identifiers.Contains(x.Identifier)).ToList();

            Expression<Func<Node, bool>> predicate = null;
            foreach (var parentNode in nodes)
            {
                // This is a nested-set test: a node lies inside the parent's subtree, the parent
                // included, when its Left/Right range sits within the parent's. With a parent at
                // 2..9, a node at 3..4 matches and one at 10..11 does not.
                Expression<Func<Node, bool>> predicate1 = x => x.SiteId == parentNode.SiteId && x.Left >= parentNode.Left && x.Right <= parentNode.Right;
                // OR-ing the conditions lets a node match if it falls in any selected subtree.
                predicate = predicate == null ? predicate1 : predicate.Or(predicate1);
            }

            // If no node matches, the search gets an empty id list.
            var nodeIds = new List<int>();
            var ns = nodeService.GetMany(predicate);
            if (ns.Any())
            {
                nodeIds = ns.Select(x => x.NodeId).ToList();
            }

            // The search is limited to the current site, the collected node ids and the Archive
            // mold type, and returns at most count results.
            return indexManage.FuzzySearchContentIndexByMoldName(keyword, SiteContext.Current.SiteId, nodeIds, MoldType.Archive.ToString(), count, null, order);
        }


        /// <summary>
        /// The override only delegates to the base implementation.
        /// </summary>
        public override List<Archive> RandomArticleList(string nodeIdentifier, int count)
        {
            return base.RandomArticleList(nodeIdentifier, count);
        }
    }
}
