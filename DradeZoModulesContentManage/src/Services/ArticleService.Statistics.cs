/*
 * Computes publication statistics over approved articles and runs a node-scoped full-text article
 * search for the current site. The chart method loads matching rows once, buckets them by day,
 * week, month or year in memory, and hands the resulting categories to the chart initializer. Each
 * counting method filters on approved status and an optional date range whose start is inclusive
 * and end exclusive. GetRanking reuses SiteArticleCount, and GetItemsOptions separately turns a
 * JSON map embedded in XML into a dictionary.
 */
using HtmlAgilityPack;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EChart;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebChart;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Services;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文章管理服务实现
    /// </summary>
    public partial class ArticleService : ContentBaseService<Article>
	{
        /// <summary>
        /// type picks the bucket size: 1 per day, 2 per week, 3 per month, 4 per year; other values
        /// add no categories. siteId 0 counts every site.
        /// </summary>
        public string GetPublishedStatisticsForEchart(int siteId, DateTime startDate,DateTime endDate, int type = 1)
        {

            var format = "yyyy-MM-dd";
            // When the lookup yields no site name, the title falls back to 全站.
            string site = siteService.GetEntity(siteId)?.SiteName;
            // Each row carries Count = 1, so for types 1 and 2 the number of rows on a day is the
            // count; types 3 and 4 replace the rows with groups keyed by the first day of the
            // month or year.
            var data = GetAll()
                .Where(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || siteId == 0) && c.CreateTime < endDate && c.CreateTime >= startDate)
                .Select(c => new { c.CreateTime, Count = 1 });
            if (type == 3)
            {
                data = data.GroupBy(c => new DateTime(c.CreateTime.Year, c.CreateTime.Month, 1))
                    .Select(g => new { CreateTime = g.Key, Count = g.Count() });
            }
            else if (type == 4)
            {
                data = data.GroupBy(c => c.CreateTime.Year)
                    .Select(g => new { CreateTime = new DateTime(g.Key, 1, 1), Count = g.Count() });
            }
            // The query runs once here, and the loops below only search this in-memory list.
            var list = data.ToList();

            var lst = new List<ChartData>();
            var count = 0;
            // Only types 1 and 2 walk day by day; for 3 and 4 the condition is false from the
            // start.
            for (var date = startDate; (date < endDate && type < 3); date = date.AddDays(1))
            {
                var values = list.Where(c => c.CreateTime.Date == date);
                if (type == 1)
                {
                    var value = new ChartData();
                    var series = new List<int>();
                    value.Category = date.ToString(format);
                    series.Add(values.Count());
                    value.Series = series;
                    lst.Add(value);
                }
                else if (type == 2)
                {
                    count += values.Count();
                    // A week closes on Sunday or on the last day before endDate, so a partial
                    // final week is still emitted; count is reset after each emitted week.
                    if (date.DayOfWeek == DayOfWeek.Sunday || date.AddDays(1) >= endDate)
                    {
                        var value = new ChartData();
                        var series = new List<int>();
                        // For a Sunday, date minus 6 is the Monday that opens the week.
                        var dateStart = date.AddDays(-6);
                        if (date.AddDays(1) >= endDate && date.DayOfWeek != DayOfWeek.Sunday)
                        {
                            // The last day is not a Sunday, so this steps back to that week's
                            // Monday: for a Wednesday (DayOfWeek 3) it moves back 2 days.
                            dateStart = date.AddDays(1 - (int)date.DayOfWeek);
                        }
                        // Clamps the first week: if startDate is a Wednesday, the first Sunday's
                        // Monday lies before it, so the label starts at startDate instead.
                        if (dateStart < startDate)
                        {
                            dateStart = startDate;
                        }
                        value.Category = dateStart.ToString("MM-dd") + "至" + date.ToString("MM-dd");
                        series.Add(count);
                        value.Series = series;
                        lst.Add(value);
                        count = 0;
                    }
                }
            }
            // Buckets are matched by year and month only and step from day 1 of startDate's month,
            // so the day part of startDate does not affect which rows match.
            for (var date = new DateTime(startDate.Year, startDate.Month, 1); (date <= endDate && type == 3); date = date.AddMonths(1))
            {
                // A month with no group gets 0, so every month from startDate's month through
                // endDate's month appears on the axis.
                var bucket = list.FirstOrDefault(c => c.CreateTime.Year == date.Year && c.CreateTime.Month == date.Month);
                var value = new ChartData();
                var series = new List<int>();
                value.Category = date.ToString("yyyy-MM");
                series.Add(bucket == null ? 0 : bucket.Count);
                value.Series = series;
                lst.Add(value);
            }
            // Years are inclusive at both ends: a range from March 2021 to January 2023 gives
            // 2021, 2022 and 2023.
            for (var date = startDate.Year; (date <= endDate.Year && type == 4); date++)
            {
                var bucket = list.FirstOrDefault(c => c.CreateTime.Year == date);
                var value = new ChartData();
                var series = new List<int>();
                value.Category = date.ToString();
                series.Add(bucket == null ? 0 : bucket.Count);
                value.Series = series;
                lst.Add(value);
            }
            // The toolbox magicType feature lets the viewer switch the chart between line and bar.
            var option = new Option
            {
                Tooltip = new DradeZo.Foundation.EChart.Tooltip() { Show = false, BorderRadius = 5, Trigger = "axis" },
                Animation = true,
                Title = new DradeZo.Foundation.EChart.Title() { Text = (site ?? "全站") + "发布量统计", Show = true },
                Toolbox = new DradeZo.Foundation.EChart.Toolbox() { Show = true, Feature = new Foundation.EChart.Feature() { MagicType = @" {type: ['line', 'bar']}" } }
            };
            // A single rule names the one series that each ChartData carries.
            var seriesConstraint = new SeriesConstraint
            {
                Rules = new List<SeriesRule>
                        {
                            new SeriesRule
                            {
                                DisplayName = "发布量"
                            }
                        }
            };
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Line, lst, seriesConstraint);
        }

        /// <summary>
        /// Maps each site id to its count of approved articles; articles without a site are
        /// excluded, and sites with no matches are absent. A null start or end leaves that side of
        /// the range open.
        /// </summary>
        public Dictionary<int, int> SiteArticleCount(DateTime? start = null, DateTime? end = null)
        {
            return DbSet.Where(c => c.Status == Status.Approve && c.BelongSiteId > 0 && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null))
            .Select(c => new { BelongSiteId = c.BelongSiteId.Value })
            .GroupBy(g => g.BelongSiteId)
            .Select(c => new { c.Key, Value = c.Count() })
            .ToDictionary(g => g.Key, g => g.Value);
        }

        public int ArticleCountBySite(int siteId, DateTime? start = null, DateTime? end = null)
        {
            // With siteId 0 this counts every approved article, including those whose BelongSiteId
            // is not above zero, unlike GetTotalBySiteId.
            return Count(c => c.Status == Status.Approve && (siteId == 0 || c.BelongSiteId == siteId) && (c.CreateTime < end || end == null) && (c.CreateTime >= start || start == null));
        }

        /// <summary>
        /// 文章采用量 
        /// </summary>
        /// <param name="belongSiteId">文章采集端id</param>
        /// <param name="start">采集统计开始日期</param>
        /// <param name="end">采集统计结束日期</param>
        /// <returns>文章采用量Dictionary
        /// dict.Key是sourceSiteId,dict.Value是文章采用数量
        /// </returns>
        public Dictionary<int, int> EmployArticleCount(int belongSiteId, DateTime? start, DateTime end)
        {
            // end is a non-nullable DateTime, so the end == null test is never true and the end
            // bound always applies.
            return DbSet.Where(c => c.Status == Status.Approve
                && c.SourceSiteId > 0
                && (c.CreateTime < end || end == null)
                && (c.CreateTime >= start || start == null)
                && c.BelongSiteId == belongSiteId)
                .Select(c => new { SourceSiteId = c.SourceSiteId.Value })
                .GroupBy(g => g.SourceSiteId)
                .Select(c => new { c.Key, Value = c.Count() })
                .ToDictionary(g => g.Key, g => g.Value);
        }

        /// <summary>
        /// 获取文章总数
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="year">自然年年份</param>
        /// <param name="month">自然年月份</param>
        /// <returns>文章总数</returns>
        public int GetTotalBySiteId(int siteId, int year, int month)
        {
            // year or month -1 acts as a wildcard: year 2020 with month -1 counts all of 2020, and
            // year -1 with month 3 counts every March.
            return Count(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || (siteId == 0 && c.BelongSiteId > 0)) && (c.CreateTime.Year == year || year == -1) && (c.CreateTime.Month == month || month == -1));
        }
        /// <summary>
        /// 获取站点文章发布排行
        /// </summary>
        /// <returns></returns>
        public List<int> GetRanking(DateTime? start = null, DateTime? end = null)
        {
            // Returns site ids only, highest count first; sites with no approved articles are not
            // in the list.
            return SiteArticleCount(start,end).OrderByDescending(c => c.Value).Select(c => c.Key).ToList();
        }


        #region 前台
        /// <summary>
        /// 全文检索
        /// </summary>
        /// <param name="keyword">关键字</param>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="count">总返回数</param>
        /// <param name="order">排序方式</param>
        /// <returns>返回的检索结果</returns>
        public IEnumerable<IndexContentModel> GetFullTextSearch(string keyword, string nodeIdentifier, int count, string order = null)
        {
            // A PublishTime order is renamed to Datetime before it is passed to the index search.
            if (!string.IsNullOrEmpty(order) && order.Equals("PublishTime", StringComparison.CurrentCultureIgnoreCase))
            {
                order = "Datetime";
            }
            var identifiers = nodeIdentifier.Split(',');
            // Finds the named nodes within the current site; nodeIdentifier is a comma-separated
            // list of identifiers.
            var parentNodes = nodeService.GetMany(x => x.SiteId == SiteContext.Current.SiteId && identifiers.Contains(x.Identifier)).ToList();
            System.Linq.Expressions.Expression<Func<Node, bool>> whereLambda = null;
            foreach (var parentNode in parentNodes)
            {
                // Nested-set test: a node lies in parentNode's subtree when its Left and Right
                // fall inside the parent's range. Each foreach iteration captures its own
                // parentNode, so each OR branch keeps its own bounds.
                System.Linq.Expressions.Expression<Func<Node, bool>> lambda = x => x.SiteId == parentNode.SiteId && x.Left >= parentNode.Left && x.Right <= parentNode.Right;
                whereLambda = whereLambda == null ? lambda : whereLambda.Or(lambda);
            }
            var nodes = new List<int>();
            var nodeList = nodeService.GetMany(whereLambda);
            // If no nodes match, nodes stays empty and the search gets an empty node list.
            if (nodeList.Any())
            {
                nodes = nodeList.Select(x => x.NodeId).ToList();
            }
            // Searches only content indexed under the Article mold type in the current site,
            // limited to count results.
            return indexManage.FuzzySearchContentIndexByMoldName(keyword,
                 SiteContext.Current.SiteId, nodes, MoldType.Article.ToString(), count, null, order);
        }

        #endregion

        public Dictionary<string, string> GetItemsOptions(string items)
        {
            var doc = new XmlDocument();
            // With a null resolver, external resources referenced by the XML are not loaded.
            doc.XmlResolver = null;
            doc.LoadXml(items);
            // Uses the first ListItems element anywhere in the document; its text must be a JSON
            // object of string keys and string values.
            var node = doc.SelectSingleNode("//ListItems");
            Dictionary<string, string> options = null;
            if (node != null)
            {
                options =
                        Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>>(node?.InnerText);
            }
            else
            {
                // Without a ListItems element, an empty dictionary is returned rather than null.
                options = new Dictionary<string, string>();
            }
            return options;
        }
    }
}
