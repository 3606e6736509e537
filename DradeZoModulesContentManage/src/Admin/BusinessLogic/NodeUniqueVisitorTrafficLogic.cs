/*
 * Builds unique-visitor traffic reports for content nodes from daily per-node records that hold
 * separate counts for PC, tablet, phone and WeiXin visitors. Two methods return a tree of nodes
 * level by level: the site's root nodes, then the direct children of any node. Each node carries
 * summed counts for a date range and a flag telling the view whether it can be expanded. Two more
 * methods turn one node's records into serialized EChart options, a line chart bucketed by day,
 * week, month or year and a pie chart of totals. A last method ranks a site's nodes by total
 * visitors.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.EChart;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 节点独立访客流量
    /// </summary>
    public class NodeUniqueVisitorTrafficLogic :
        BaseLogic<NodeUniqueVisitorTraffic, GenericRepository<NodeUniqueVisitorTraffic, ContentManageDbContext>>
    {
        /// <summary>
        /// Used to read the node tree. Both tree methods and GetNextLevelNodes rely on it, and
        /// GetNodeTraffics uses it to look up names for the ranked nodes.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly SiteLogic siteLogic;

        /// <summary>
        /// Both logic dependencies are injected next to the repository, and no other state is kept
        /// between calls.
        /// </summary>
        public NodeUniqueVisitorTrafficLogic(GenericRepository<NodeUniqueVisitorTraffic, ContentManageDbContext> repository,
            NodeLogic nodeLogic, SiteLogic siteLogic) : base(repository)
        {
            this.nodeLogic = nodeLogic;
            this.siteLogic = siteLogic;
        }

        /// <summary>
        /// 获取节点独立访客量统计
        /// </summary>
        /// <param name="searchSiteId">网站Id</param>
        /// <param name="start">开始时间</param>
        /// <param name="end">结束时间</param>
        /// <returns>节点独立访客量统计</returns>
        public List<NodeUniqueVisitorTrafficStatisticsViewModel> GeTrafficStatistics(int searchSiteId, DateTime start, DateTime end)
        {
            // Depth 0 selects the top level of the chosen site's node tree. The list is
            // materialized because it is used twice below, once for the id filter and once as the
            // outer side of the join.
            var nodes = nodeLogic.GetMany(pi => pi.SiteId == searchSiteId && pi.Depth == 0).ToList();
            var nodeIds = nodes.Select(pi => pi.NodeId);
            // Both ends of the date range are inclusive. NodeName is a constant empty string, so
            // the grouping below splits rows by NodeId alone.
            var traffics = GetMany(c => nodeIds.Contains(c.NodeId) && c.RecordDate <= end && c.RecordDate >= start)
                        .Select(c => new
                        {
                            NodeId = c.NodeId,
                            NodeName = string.Empty,
                            RecordDate = c.RecordDate,
                            c.PadUvCount,
                            c.PcUvCount,
                            c.PhoneUvCount,
                            c.WeiXinUvCount
                        });
            // Adds up each device count over every daily record of a node inside the range.
            var nodeTotals = from g in traffics
                    group g by new { g.NodeId, g.NodeName } into pi
                    select new NodeUniqueVisitorTrafficStatisticsViewModel()
                    {
                        NodeId = pi.Key.NodeId,
                        NodeName = pi.Key.NodeName,
                        PadUvCount = pi.Sum(v => v.PadUvCount),
                        PcUvCount = pi.Sum(v => v.PcUvCount),
                        PhoneUvCount = pi.Sum(v => v.PhoneUvCount),
                        WeiXinUvCount = pi.Sum(v => v.WeiXinUvCount)
                    };
            // The left outer join keeps root nodes that have no records in the range and reports
            // zero for all four counts instead of dropping them. For example, with roots 1 and 2
            // and records only for node 1, node 2 still appears with 0/0/0/0.
            return (from n in nodes
                                                                       join p in nodeTotals.ToList() on n.NodeId equals p.NodeId into a
                                                                       from p in a.DefaultIfEmpty()
                                                                       select new NodeUniqueVisitorTrafficStatisticsViewModel()
                                                                       {
                                                                           NodeId = n.NodeId,
                                                                           ParentId = 0,
                                                                           HasChildNode = GetNextLevelNodes(n.NodeId).Any(),
                                                                           Depth = n.Depth,
                                                                           NodeName = n.NodeName,
                                                                           PadUvCount = p == null ? 0 : p.PadUvCount,
                                                                           PcUvCount = p == null ? 0 : p.PcUvCount,
                                                                           PhoneUvCount = p == null ? 0 : p.PhoneUvCount,
                                                                           WeiXinUvCount = p == null ? 0 : p.WeiXinUvCount,
                                                                       }).ToList();
        }

        /// <summary>
        /// 获取节点独立访客量统计
        /// </summary>
        /// <param name="nodeId">系统分配节点编号</param>
        /// <param name="start">开始时间</param>
        /// <param name="end">结束时间</param>
        /// <returns>下级节点独立访客量统计</returns>
        public List<NodeUniqueVisitorTrafficStatisticsViewModel> GetChildNodeTraffic(int nodeId, DateTime start, DateTime end)
        {
            // Same aggregation as GeTrafficStatistics, but scoped to the direct children of nodeId
            // instead of the site's roots.
            var childNodes = GetNextLevelNodes(nodeId);
            var nodeIds = childNodes.Select(pi => pi.NodeId);
            var traffics = GetMany(c => nodeIds.Contains(c.NodeId) && c.RecordDate <= end && c.RecordDate >= start)
                         .Select(c => new
                         {
                             NodeId = c.NodeId,
                             NodeName = string.Empty,
                             RecordDate = c.RecordDate,
                             c.PadUvCount,
                             c.PcUvCount,
                             c.PhoneUvCount,
                             c.WeiXinUvCount
                         });
            var nodeTotals = from g in traffics
                    group g by new { g.NodeId, g.NodeName } into pi
                    select new NodeUniqueVisitorTrafficStatisticsViewModel()
                    {
                        NodeId = pi.Key.NodeId,
                        NodeName = pi.Key.NodeName,
                        PadUvCount = pi.Sum(v => v.PadUvCount),
                        PcUvCount = pi.Sum(v => v.PcUvCount),
                        PhoneUvCount = pi.Sum(v => v.PhoneUvCount),
                        WeiXinUvCount = pi.Sum(v => v.WeiXinUvCount)
                    };
            // ParentId is set to the requested node so the caller can attach these rows under it.
            // Children without traffic in the range still appear, with zeros.
            return (from i in childNodes
                                                                      join p in nodeTotals.ToList() on i.NodeId equals p.NodeId into a
                                                                      from p in a.DefaultIfEmpty()
                                                                      select new NodeUniqueVisitorTrafficStatisticsViewModel()
                                                                      {
                                                                          NodeId = i.NodeId,
                                                                          ParentId = nodeId,
                                                                          HasChildNode = GetNextLevelNodes(i.NodeId).Any(),
                                                                          Depth = i.Depth,
                                                                          NodeName = i.NodeName,
                                                                          PadUvCount = p == null ? 0 : p.PadUvCount,
                                                                          PcUvCount = p == null ? 0 : p.PcUvCount,
                                                                          PhoneUvCount = p == null ? 0 : p.PhoneUvCount,
                                                                          WeiXinUvCount = p == null ? 0 : p.WeiXinUvCount,
                                                                      }).ToList();
        }

        /// <summary>
        /// EChart 节点访问量特征分析
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="type">统计方式</param>
        /// <returns></returns>
        public string GetNodeUniqueVisitorTrafficForEchart(int nodeId, DateTime startDate, DateTime endDate, int type)
        {
            // Date format used for the daily category labels and for the chart title.
            string dic = "yyyy-MM-dd";
            var data = GetMany(c => c.NodeId == nodeId && c.RecordDate <= endDate && c.RecordDate >= startDate)
                    .Select(c => new
                    {
                        RecordDate = c.RecordDate,
                        PadUvCount = c.PadUvCount,
                        PcUvCount = c.PcUvCount,
                        PhoneUvCount = c.PhoneUvCount,
                        WeiXinUvCount = c.WeiXinUvCount
                    });
            // type selects the bucket size: 1 is daily, 2 is weekly, 3 is monthly and 4 is yearly.
            // Months and years are pre-summed here, while days and weeks keep the raw daily rows.
            if (type == 3)
            {
                // Every record of a month is keyed to day 1 of that month, so one summed row
                // remains per calendar month.
                data = data.GroupBy(c => new DateTime(c.RecordDate.Year, c.RecordDate.Month, 1))
                   .Select(g => new { RecordDate = g.Key, PadUvCount = g.Sum(d => d.PadUvCount), PcUvCount = g.Sum(d => d.PcUvCount), PhoneUvCount = g.Sum(d => d.PhoneUvCount), WeiXinUvCount = g.Sum(d => d.WeiXinUvCount), });
            }
            else if (type == 4)
            {
                data = data.GroupBy(c => c.RecordDate.Year)
                          .Select(g => new { RecordDate = new DateTime(g.Key, 1, 1), PadUvCount = g.Sum(d => d.PadUvCount), PcUvCount = g.Sum(d => d.PcUvCount), PhoneUvCount = g.Sum(d => d.PhoneUvCount), WeiXinUvCount = g.Sum(d => d.WeiXinUvCount), });
            }

            // Materialized once so the loops below search an in-memory list instead of querying
            // for each bucket.
            var datas = data.ToList();
            var resultData = new List<ChartData>();
            int pcTotalUvCount = 0;
            int padTotalUvCount = 0;
            int phoneTotalUvCount = 0;
            int weiXinTotalUvCount = 0;
            //按天或按周统计
            for (var date = startDate; date <= endDate && type < 3; date = date.AddDays(1))
            {
                // Looks for a record whose RecordDate equals the loop value exactly, including
                // time of day. The loop value starts at startDate and moves in whole days, so it
                // keeps startDate's time. Days with no record give null.
                var item = datas.FirstOrDefault(c => c.RecordDate == date);
                // Daily mode emits one category for every day in the range. Missing days are
                // written as four zeros.
                if (type == 1)
                {
                    var chartData = new ChartData();
                    var series = new List<int>();
                    chartData.Category = date.ToString(dic);
                    series.Add(item?.PcUvCount ?? 0);
                    series.Add(item?.PadUvCount ?? 0);
                    series.Add(item?.PhoneUvCount ?? 0);
                    series.Add(item?.WeiXinUvCount ?? 0);
                    chartData.Series = series;

                    resultData.Add(chartData);
                }
                else if (type == 2)
                {
                    // Weekly mode adds the day into running totals. These totals are emitted and
                    // then cleared at the end of each week.
                    if (item != null)
                    {
                        pcTotalUvCount += item.PcUvCount;
                        padTotalUvCount += item.PadUvCount;
                        phoneTotalUvCount += item.PhoneUvCount;
                        weiXinTotalUvCount += item.WeiXinUvCount;
                    }

                    // A week closes on Sunday, and the range's last day always closes the final,
                    // possibly partial, week.
                    if (date.DayOfWeek == DayOfWeek.Sunday || date == endDate)
                    {
                        var chartData = new ChartData();
                        var series = new List<int>();
                        // For a Sunday close, the week starts six days earlier, on Monday.
                        DateTime tem = date.AddDays(-6);
                        if (date == endDate && date.DayOfWeek != DayOfWeek.Sunday)
                        {
                            // When the range ends on a weekday other than Sunday, DayOfWeek is 1
                            // to 6, so this steps back to that week's Monday. For example, a
                            // Friday (5) moves back 4 days.
                            tem = date.AddDays(1 - (int)date.DayOfWeek);
                        }
                        // The label start is clamped to the range start. For example, a range that
                        // starts on a Wednesday gives a first bucket labelled Wednesday to Sunday.
                        if (tem < startDate)
                        {
                            tem = startDate;
                        }
                        // The label shows month and day only, so a week label does not show the
                        // year.
                        chartData.Category = tem.ToString("MM-dd") + "至" + date.ToString("MM-dd");
                        series.Add(pcTotalUvCount);
                        series.Add(padTotalUvCount);
                        series.Add(phoneTotalUvCount);
                        series.Add(weiXinTotalUvCount);
                        chartData.Series = series;
                        resultData.Add(chartData);

                        // Cleared so the next week starts counting from zero.
                        pcTotalUvCount = 0;
                        padTotalUvCount = 0;
                        phoneTotalUvCount = 0;
                        weiXinTotalUvCount = 0;
                    }
                }
            }

            // A month that has no summed row still produces a category, with zeros.
            for (var date = new DateTime(startDate.Year, startDate.Month, 1); date <= endDate && type == 3; date = date.AddMonths(1))
            {
                // Month buckets advance by AddMonths from day 1 of startDate's month. The label uses
                // only year and month.
                var item = datas.FirstOrDefault(c => c.RecordDate.Year == date.Year && c.RecordDate.Month == date.Month);
                var chartData = new ChartData();
                var series = new List<int>();
                chartData.Category = date.ToString("yyyy-MM");
                series.Add(item?.PcUvCount ?? 0);
                series.Add(item?.PadUvCount ?? 0);
                series.Add(item?.PhoneUvCount ?? 0);
                series.Add(item?.WeiXinUvCount ?? 0);
                chartData.Series = series;
                resultData.Add(chartData);
            }
            // One category for each calendar year from the start year through the end year,
            // inclusive. Missing years give zeros.
            for (int date = startDate.Year; date <= endDate.Year && type == 4; date++)
            {
                var item = datas.FirstOrDefault(c => c.RecordDate.Year == date);
                var chartData = new ChartData();
                var series = new List<int>();
                chartData.Category = date.ToString();
                series.Add(item?.PcUvCount ?? 0);
                series.Add(item?.PadUvCount ?? 0);
                series.Add(item?.PhoneUvCount ?? 0);
                series.Add(item?.WeiXinUvCount ?? 0);
                chartData.Series = series;
                resultData.Add(chartData);
            }
            // Shared chart settings. The title shows the full requested range, and the toolbox
            // lets the user switch between line and bar views.
            var option = new Option()
            {
                Tooltip = new Tooltip()
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis"
                },
                Animation = true,
                Title = new Title()
                {
                    Text = (startDate.ToString(dic) + " 至 " + endDate.ToString(dic)),
                    Show = true
                },
                Toolbox = new Toolbox()
                {
                    Show = true,
                    Feature = new Feature()
                    {
                        MagicType = " {type: ['line', 'bar']}"
                    }
                }
            };
            // The four rules are listed in the same order in which every bucket above adds its
            // values: PC, tablet, phone, WeiXin.
            var seriesConstraint = new SeriesConstraint()
            {
                Rules = new List<SeriesRule>()
                {
                    new SeriesRule(){DisplayName="个人计算机",Color="#BA4C4C"},
                    new SeriesRule(){DisplayName="平板",Color="#495863"},
                    new SeriesRule(){DisplayName="手机",Color="#6FA0A4"},
                    new SeriesRule(){DisplayName="微信",Color="#CA8772"}
                }
            };
            // Combines the settings, the bucket data and the series rules into the option string
            // returned to the caller.
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Line, resultData, seriesConstraint);
        }

        /// <summary>
        /// EChart 节点独立访客量统计
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public string GetDetailsPieEchartOption(int nodeId, DateTime startDate, DateTime endDate)
        {
            // Reads the same inclusive date range as the line chart, but for the pie chart.
            var query = GetAll().Where(c => c.NodeId == nodeId && c.RecordDate <= endDate && c.RecordDate >= startDate)
                    .Select(c => new
                    {
                        NodeId = c.NodeId,
                        RecordDate = c.RecordDate,
                        PadUvCount = c.PadUvCount,
                        PcUvCount = c.PcUvCount,
                        PhoneUvCount = c.PhoneUvCount,
                        WeiXinUvCount = c.WeiXinUvCount
                    });
            var chartDatas = new List<ChartData>();
            int pcTotalUvCount = 0;
            int padTotalUvCount = 0;
            int phoneTotalUvCount = 0;
            int weiXinTotalUvCount = 0;
            // Every row already belongs to the single nodeId, so the grouping yields at most one
            // row with the four range totals. If there are no records, the result is null.
            var data = query
                    .GroupBy(v => v.NodeId)
                    .Select(v => new
                    {
                        padTotalUvCount = v.Sum(s => s.PadUvCount),
                        pcTotalUvCount = v.Sum(s => s.PcUvCount),
                        phoneTotalUvCount = v.Sum(s => s.PhoneUvCount),
                        weiXinTotalUvCount = v.Sum(s => s.WeiXinUvCount)
                    }).FirstOrDefault();
            // When the node has no records, the four totals stay at zero, so the pie still
            // receives four slices.
            if (data != null)
            {
                pcTotalUvCount = data.pcTotalUvCount;
                padTotalUvCount = data.padTotalUvCount;
                phoneTotalUvCount = data.phoneTotalUvCount;
                weiXinTotalUvCount = data.weiXinTotalUvCount;
            }

            var option = new Option()
            {
                Tooltip = new Tooltip()
                {
                    Trigger = "item"
                },
                Animation = true,
                Title = new Title()
                {
                    Text = "节点独立访客量统计",
                    Show = true
                }
            };
            var seriesConstraint = new SeriesConstraint()
            {
                Rules = new List<SeriesRule>()
                {
                    new SeriesRule(){DisplayName="节点独立访客量统计"}
                }
            };
            // Each entry becomes its own category with a single value, which is the shape the pie
            // chart takes.
            var dic = new Dictionary<string, int>
            {
                { "个人计算机", pcTotalUvCount },
                { "平板", padTotalUvCount },
                { "手机", phoneTotalUvCount },
                { "微信", weiXinTotalUvCount }
            };
            foreach (var item in dic)
            {
                var chartData = new ChartData();
                var series = new List<int>();
                chartData.Category = item.Key;
                series.Add(item.Value);
                chartData.Series = series;
                chartDatas.Add(chartData);
            }
            // Builds the pie option string from the four per-device totals.
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Pie, chartDatas, seriesConstraint);
        }

        /// <summary>
        /// 获取网站节点流量排名
        /// </summary>
        /// <param name="count">条目总数</param>
        /// <param name="siteId">网站ID</param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public List<NodeTrafficStatisticsViewModel> GetNodeTraffics(int count, int siteId, DateTime startDate, DateTime endDate)
        {
            // Starts from an always-true predicate so that filters can be added one at a time.
            var predicate = PredicateBuilder.True<NodeUniqueVisitorTraffic>();
            // A count of zero or below falls back to a top-10 ranking.
            if (count < 1)
            {
                count = 10;
            }
            predicate = predicate.And(c => c.RecordDate <= endDate && c.RecordDate >= startDate);

            // A siteId of zero or below ranks nodes from all sites. A positive value filters
            // through each record's Node navigation.
            if (siteId > 0)
            {
                predicate = predicate.And(c => c.Node.SiteId == siteId);
            }

            // Sums the four unique-visitor counts per node into the view model. The total is the
            // sum of all four counts added per record.
            var data = GetAll()
                    .Where(predicate)
                    .GroupBy(n => n.NodeId)
                    .Select(pi => new NodeTrafficStatisticsViewModel()
                    {
                        NodeId = pi.Key,
                        PadPvCount = pi.Sum(v => v.PadUvCount),
                        PcPvCount = pi.Sum(v => v.PcUvCount),
                        PhonePvCount = pi.Sum(v => v.PhoneUvCount),
                        WeiXinPvCount = pi.Sum(v => v.WeiXinUvCount),
                        TotalPvCount = pi.Sum(v => v.PadUvCount + v.PcUvCount + v.PhoneUvCount + v.WeiXinUvCount),
                    }).ToList();

            // Sorting and the Take cut are done in memory on the full per-node list. Ties keep no
            // guaranteed order.
            var nodes = data.OrderByDescending(n => n.TotalPvCount).Take(count).ToList();
            var topNodeIds = nodes.Select(n => n.NodeId).ToArray();
            // Loads only the nodes that made the ranking, so their names and site ids can be
            // filled in.
            var topNodes = nodeLogic.GetMany(n => topNodeIds.Contains(n.NodeId)).ToList();
            // Loads the sites of those nodes so that each row can show its site name.
            var sites = siteLogic.GetMany(n => topNodes.Select(a => a.SiteId).ToArray().Contains(n.SiteId)).ToList();
            foreach (var item in nodes)
            {
                // Matches each ranked row with its loaded node and site.
                var node = topNodes.Find(n => n.NodeId == item.NodeId);
                item.NodeName = node.NodeName;
                item.SiteId = node.SiteId;
                item.SiteName = sites.Find(n => n.SiteId == item.SiteId).SiteName;
            }
            return nodes.ToList();
        }

        /// <summary>
        /// Finds direct children in the nested-set layout. A child's Left and Right fall strictly
        /// inside the parent's bounds, and its Depth is one greater. The depth check leaves out
        /// grandchildren, which also fall inside those bounds.
        /// </summary>
        private IEnumerable<Node> GetNextLevelNodes(int nodeId)
        {
            // Reads the parent first, because its site, bounds and depth define the filter below.
            var node = nodeLogic.GetEntity(nodeId);
            return nodeLogic.GetMany(pi => pi.SiteId == node.SiteId && pi.Left > node.Left && pi.Right < node.Right && pi.Depth == node.Depth + 1);
        }
    }
}
