/*
 * Builds traffic statistics for the nodes of a content site from daily NodeTraffic rows, each
 * holding separate page-view counts for PC, pad, phone and WeiXin. The tree methods return one
 * summed row per root node or per direct child, so a caller can expand the tree level by level;
 * GetNextLevelNodes finds children from the nodes' Left, Right and Depth values. The chart methods
 * turn one node's rows into ECharts option strings: a multi-bar series per day, week, month or
 * year, or a pie of the device split. The ranking methods merge per-type content rankings and rank
 * nodes by total views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.EChart;
using Option = DradeZo.Foundation.EChart.Option;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// Business logic over the NodeTraffic repository that also reads nodes, sites and the per-type
    /// content logics to build rankings and names.
    /// </summary>
    public class NodeTrafficLogic
        : BaseLogic<NodeTraffic, GenericRepository<NodeTraffic, ContentManageDbContext>>
    {
        /// <summary>
        /// Node lookups serve root listing, child discovery and name filling; the content logics
        /// are only used by GetContentTraffics.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly ArticleLogic articleLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;
        private readonly VideoLogic videoLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly SiteLogic siteLogic;
        /// <summary>
        /// All collaborators are injected, and the repository goes to BaseLogic, which supplies
        /// GetMany and GetAll over NodeTraffic.
        /// </summary>
        public NodeTrafficLogic(GenericRepository<NodeTraffic, ContentManageDbContext> repository, NodeLogic nodeLogic, ArticleLogic articleLogic, ContentLogic contentLogic, PhotoLogic photoLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, SiteLogic siteLogic)
            : base(repository)
        {
            this.nodeLogic = nodeLogic;
            this.articleLogic = articleLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.videoLogic = videoLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.siteLogic = siteLogic;
        }
        #region 流量统计树型
        //根节点流量统计
        public List<NodeTrafficStatisticsViewModel> GeTrafficStatistics(int searchSiteId, DateTime start, DateTime end)
        {
            // Depth 0 selects the site's root nodes; ordering by Left keeps them in tree order,
            // and that order carries through the GroupJoin to the result.
            var nodes = this.nodeLogic.GetMany(pi => pi.SiteId == searchSiteId && pi.Depth == 0).OrderBy(pi => pi.Left).AsEnumerable();
            var nodeIds = nodes.Select(pi => pi.NodeId);
            // Both date bounds are inclusive. Rows are summed in memory per node; NodeName is
            // always empty in the key, so the grouping is effectively by NodeId alone and yields
            // at most one summary per node.
            var items = GetMany(c => nodeIds.Contains(c.NodeId) && c.RecordDate <= end && c.RecordDate >= start).Select(c => new
            {
                c.NodeId,
                NodeName = string.Empty,
                c.RecordDate,
                c.PadPvCount,
                c.PcPvCount,
                c.PhonePvCount,
                c.WeiXinPvCount
            }).ToList().GroupBy(g => new { g.NodeId, g.NodeName }).Select(pi => new NodeTrafficStatisticsViewModel()
            {
                NodeId = pi.Key.NodeId,
                NodeName = pi.Key.NodeName,
                PadPvCount = pi.Sum(v => v.PadPvCount),
                PcPvCount = pi.Sum(v => v.PcPvCount),
                PhonePvCount = pi.Sum(v => v.PhonePvCount),
                WeiXinPvCount = pi.Sum(v => v.WeiXinPvCount),
            }).ToList();
            // GroupJoin with DefaultIfEmpty is a left join: every root node gives exactly one row,
            // and a node with no traffic in the range gets zero counts. HasChildNode runs
            // GetNextLevelNodes for each node, which costs two node lookups per row.
            return nodes.GroupJoin(items, n => n.NodeId, p => p.NodeId, (n, items) => new
            {
                n,
                items
            }).SelectMany(a => a.items.DefaultIfEmpty(), (a, p) => new NodeTrafficStatisticsViewModel
            {
                NodeId = a.n.NodeId,
                ParentId = 0,
                HasChildNode = this.GetNextLevelNodes(a.n.NodeId).Any(),
                Depth = a.n.Depth,
                NodeName = a.n.NodeName,
                PadPvCount = p == null ? 0 : p.PadPvCount,
                PcPvCount = p == null ? 0 : p.PcPvCount,
                PhonePvCount = p == null ? 0 : p.PhonePvCount,
                WeiXinPvCount = p == null ? 0 : p.WeiXinPvCount,
            }).ToList();
        }
        /// <summary>
        /// Same aggregation as GeTrafficStatistics, but for the direct children of nodeId, with
        /// ParentId set so the caller can attach the rows under the node being expanded.
        /// </summary>
        public List<NodeTrafficStatisticsViewModel> GetChildNodeTraffic(int nodeId, DateTime start, DateTime end)
        {
            // Materialised once so the child list feeds both the id filter and the left join
            // below.
            var nodes = this.GetNextLevelNodes(nodeId).ToList();
            var nodeIds = nodes.Select(pi => pi.NodeId);
            var items = GetMany(c => nodeIds.Contains(c.NodeId) && c.RecordDate <= end && c.RecordDate >= start).Select(c => new
            {
                c.NodeId,
                NodeName = string.Empty,
                c.RecordDate,
                c.PadPvCount,
                c.PcPvCount,
                c.PhonePvCount,
                c.WeiXinPvCount
            }).ToList().GroupBy(g => new { g.NodeId, g.NodeName }).Select(pi => new NodeTrafficStatisticsViewModel()
            {
                NodeId = pi.Key.NodeId,
                NodeName = pi.Key.NodeName,
                PadPvCount = pi.Sum(v => v.PadPvCount),
                PcPvCount = pi.Sum(v => v.PcPvCount),
                PhonePvCount = pi.Sum(v => v.PhonePvCount),
                WeiXinPvCount = pi.Sum(v => v.WeiXinPvCount),
            }).ToList();
            // Left join again: each child appears once, with zeros when it has no rows between
            // start and end.
            return nodes.GroupJoin(items, n => n.NodeId, p => p.NodeId, (n, items) => new
            {
                n,
                items
            }).SelectMany(a => a.items.DefaultIfEmpty(), (a, p) => new NodeTrafficStatisticsViewModel
            {
                NodeId = a.n.NodeId,
                ParentId = nodeId,
                HasChildNode = this.GetNextLevelNodes(a.n.NodeId).Any(),
                Depth = a.n.Depth,
                NodeName = a.n.NodeName,
                PadPvCount = p == null ? 0 : p.PadPvCount,
                PcPvCount = p == null ? 0 : p.PcPvCount,
                PhonePvCount = p == null ? 0 : p.PhonePvCount,
                WeiXinPvCount = p == null ? 0 : p.WeiXinPvCount,
            }).ToList();

        }
        #endregion
        #region 流量统计详情图表方法
        /// <summary>
        /// Type selects the bucket: 1 is per day, 2 per week, 3 per month, 4 per year; any other
        /// value produces no chart data. Each bucket yields one ChartData whose Series holds PC,
        /// pad, phone and WeiXin counts in that order.
        /// </summary>
        public string GetDetailsEchartOption(int nodeId, DateTime startDate, DateTime endDate, int type)
        {
            //流量统计
            string dateFormatString = "yyyy-MM-dd";
            // PvCount is the sum of the four device counts per row, kept so the month and year
            // groupings can carry a total along.
            var items = GetMany(c => c.NodeId == nodeId && c.RecordDate <= endDate && c.RecordDate >= startDate).Select(c => new
            {
                c.RecordDate,
                PvCount = (c.PadPvCount + c.PcPvCount + c.PhonePvCount + c.WeiXinPvCount),                
                c.PadPvCount,
                c.PcPvCount,
                c.PhonePvCount,
                c.WeiXinPvCount
            });
            // For month and year views the rows are collapsed first, so the loops below find at
            // most one row per bucket. A month key is the first day of that month, for example any
            // row in March 2020 groups under 2020-03-01.
            if (type == 3)
            {
                items = items.GroupBy(c => new DateTime(c.RecordDate.Year, c.RecordDate.Month, 1)).Select(g => new
                {
                    RecordDate = g.Key,
                    PvCount = g.Sum(d => d.PvCount),
                    PadPvCount = g.Sum(d => d.PadPvCount),
                    PcPvCount = g.Sum(d => d.PcPvCount),
                    PhonePvCount = g.Sum(d => d.PhonePvCount),
                    WeiXinPvCount = g.Sum(d => d.WeiXinPvCount),
                });
            }
            else if (type == 4)
            {
                // Year groups are keyed by the year number and re-expressed as January 1 of that
                // year, keeping the same anonymous shape so the assignment to items compiles.
                items = items.GroupBy(c => c.RecordDate.Year).Select(g => new
                {
                    RecordDate = new DateTime(g.Key, 1, 1),
                    PvCount = g.Sum(d => d.PvCount),
                    PadPvCount = g.Sum(d => d.PadPvCount),
                    PcPvCount = g.Sum(d => d.PcPvCount),
                    PhonePvCount = g.Sum(d => d.PhonePvCount),
                    WeiXinPvCount = g.Sum(d => d.WeiXinPvCount),
                });
            }
            // Materialised once; every bucket loop below searches this in-memory list.
            var rc = items.ToList();
            var options = new List<ChartData>();
            // Running totals for the weekly view; they are reset after each week is emitted.
            int pvCount = 0, pcPvCount = 0, padPvCount = 0, phonePvCount = 0, wxPvCount = 0;
            // Walks every calendar day from startDate to endDate, but only for the day and week
            // views.
            for (var date = startDate; date <= endDate && type < 3; date = date.AddDays(1))
            {
                // Matching is by exact DateTime equality, so a row is found only when its
                // RecordDate equals startDate plus whole days, including the time of day.
                var pageView = rc.FirstOrDefault(c => c.RecordDate == date);
                //逐天显示
                if (type == 1)
                {
                    // Days without a row still produce a category with four zero values, so the
                    // axis shows every day in the range.
                    ChartData chartData = new ChartData();
                    List<int> listData = new List<int>();

                    chartData.Category = date.ToString(dateFormatString);

                    listData.Add(pageView?.PcPvCount ?? 0);
                    listData.Add(pageView?.PadPvCount ?? 0);
                    listData.Add(pageView?.PhonePvCount ?? 0);
                    listData.Add(pageView?.WeiXinPvCount ?? 0);
                    chartData.Series = listData;

                    options.Add(chartData);
                }
                else if (type == 2)//逐周显示
                {
                    // Days without a row add nothing but still count toward the week.
                    if (pageView != null)
                    {
                        pvCount += pageView.PvCount;
                        pcPvCount += pageView.PcPvCount;
                        padPvCount += pageView.PadPvCount;
                        phonePvCount += pageView.PhonePvCount;
                        wxPvCount += pageView.WeiXinPvCount;
                    }
                    // A week closes on Sunday or on the last day of the range, so a partial final
                    // week is still emitted.
                    if ((int)date.DayOfWeek == DayOfWeek.Sunday.GetHashCode() || date == endDate)//如果为周日，则进入下一周数据
                    {
                        ChartData chartData = new ChartData();
                        List<int> listData = new List<int>();
                        // For a Sunday, six days back is that week's Monday.
                        var weekStart= date.AddDays(-6);
                        if (date == endDate)//如果为最后一天，找到此周的周一
                        {
                            // For a non-Sunday end date, this steps back to that week's Monday,
                            // for example a Wednesday (DayOfWeek 3) gives date minus 2.
                            weekStart = date.AddDays(1 - (int)date.DayOfWeek);
                        }
                        //如果计算出的周一小于起始时间
                        if (weekStart < startDate)
                        {
                            weekStart = startDate;
                        }
                        chartData.Category = $"{weekStart.ToString("MM-dd")}至{date.ToString("MM-dd")}";

                        // Same device order as the daily series, matching the four SeriesRule
                        // entries below.
                        listData.Add(pcPvCount);
                        listData.Add(padPvCount);
                        listData.Add(phonePvCount);
                        listData.Add(wxPvCount);
                        chartData.Series = listData;

                        options.Add(chartData);

                        //清空计数
                        pvCount = 0;
                        pcPvCount = 0;
                        padPvCount = 0;
                        phonePvCount = 0;
                        wxPvCount = 0;
                    }
                }
            }

            // Starts at the first of startDate's month so a mid-month start still gets its month;
            // months with no rows get zero values.
            for (var date = new DateTime(startDate.Year, startDate.Month, 1); date <= endDate && type == 3; date = date.AddMonths(1))  //按月显示
            {
                var pageView = rc.FirstOrDefault(c => c.RecordDate.Year == date.Year && c.RecordDate.Month == date.Month);

                ChartData chartData = new ChartData();
                List<int> listData = new List<int>();

                chartData.Category = date.ToString("yyyy-MM");

                listData.Add(pageView?.PcPvCount ?? 0);
                listData.Add(pageView?.PadPvCount ?? 0);
                listData.Add(pageView?.PhonePvCount ?? 0);
                listData.Add(pageView?.WeiXinPvCount ?? 0);
                chartData.Series = listData;

                options.Add(chartData);
            }
            // One bucket per calendar year from startDate's year through endDate's year inclusive.
            for (var date = startDate.Year; date <= endDate.Year && type == 4; date++)  //按年显示
            {
                var pageView = rc.FirstOrDefault(c => c.RecordDate.Year == date);

                ChartData chartData = new ChartData();
                List<int> listData = new List<int>();

                chartData.Category = date.ToString();

                listData.Add(pageView?.PcPvCount ?? 0);
                listData.Add(pageView?.PadPvCount ?? 0);
                listData.Add(pageView?.PhonePvCount ?? 0);
                listData.Add(pageView?.WeiXinPvCount ?? 0);
                chartData.Series = listData;

                options.Add(chartData);
            }

            // The title shows the requested range, not the bucket range, and the toolbox lets the
            // viewer switch the bars to lines.
            Option option = new Option
            {
                Tooltip = new Tooltip { Show = false, BorderRadius = 5, Trigger = "axis" },
                Animation = true,
                Title = new Title { Text = $"{startDate.ToString(dateFormatString)} 至 {endDate.ToString(dateFormatString)}", Show = true },
                Toolbox = new Toolbox
                {
                    Show = true,
                    Feature = new Feature
                    {
                        MagicType = " {type: ['line', 'bar']}",
                    }
                },
            };
            // Rules map by position to the four values in each Series list, so the order here must
            // match PC, pad, phone, WeiXin as added above.
            var rule = new SeriesConstraint
            {
                Rules = new List<SeriesRule>
                {
                    new SeriesRule()
                    {
                        DisplayName="个人计算机",
                        Color= "#BA4C4C"
                    },
                    new SeriesRule()
                    {
                        DisplayName="平板",
                        Color= "#495863"
                    },
                    new SeriesRule()
                    {
                        DisplayName="手机",
                        Color= "#6FA0A4"
                    },
                    new SeriesRule()
                    {
                        DisplayName="微信",
                        Color= "#CA8772"
                    },
                }
            };
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.MultiBar, options, rule);
        }
        /// <summary>
        /// Produces a pie of the device split of one node's views over the inclusive date range.
        /// </summary>
        public string GetDetailsPieEchartOption(int nodeId, DateTime startDate, DateTime endDate)
        {
            //流量统计
            var items = GetMany(c => c.NodeId == nodeId && c.RecordDate <= endDate && c.RecordDate >= startDate).Select(c => new
            {
                c.NodeId,
                c.RecordDate,
                PvCount = (c.PadPvCount + c.PcPvCount + c.PhonePvCount + c.WeiXinPvCount),
                c.PadPvCount,
                c.PcPvCount,
                c.PhonePvCount,
                c.WeiXinPvCount
            });
            var options = new List<ChartData>();
            int pcPvCount = 0, padPvCount = 0, phonePvCount = 0, wxPvCount = 0;
            // The rows are already filtered to one NodeId, so grouping gives at most one group;
            // with no rows FirstOrDefault returns null and every slice falls back to zero.
            var rc = items.GroupBy(pi => pi.NodeId).Select(v => new {
                PcPvCount = v.Sum(s => s.PcPvCount),
                PadPvCount = v.Sum(s => s.PadPvCount),
                PhonePvCount = v.Sum(s => s.PhonePvCount),
                WeiXinPvCount = v.Sum(s => s.WeiXinPvCount)
            }).FirstOrDefault();
            pcPvCount = rc?.PcPvCount ?? 0;
            padPvCount = rc?.PadPvCount ?? 0;
            phonePvCount = rc?.PhonePvCount ?? 0;
            wxPvCount = rc?.WeiXinPvCount ?? 0;
            Option option = new Option
            {
                Tooltip = new Tooltip { Trigger = "item" },
                Animation = true,
                Title = new Title { Text = "节点访客量统计", Show = true }
            };
            var rule = new SeriesConstraint
            {
                Rules = new List<SeriesRule>
                {
                    new SeriesRule()
                    {
                        DisplayName="节点访客量统计"
                    }
                }
            };
            // One pie slice per device, each a ChartData with a single value.
            Dictionary<string, int> dic = new Dictionary<string, int>() { { "个人计算机", pcPvCount }, { "平板", padPvCount }, { "手机", phonePvCount }, { "微信", wxPvCount } };

            foreach (KeyValuePair<string, int> item in dic)
            {
                ChartData chartData = new ChartData();
                List<int> listData = new List<int>();

                chartData.Category = item.Key;
                listData.Add(item.Value);
                chartData.Series = listData;

                options.Add(chartData);
            }
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Pie, options, rule);
        }
        #endregion

        #region 栏里预览图表统计
        /// <summary>
        /// 获取各内容流量排行榜,包括文章，图片，视频，内容，信息公开，档案
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="count">排行数量</param>
        /// <param name="allSite">是否获取全站</param>
        /// <returns></returns>
        public Dictionary<string, List<NodeInfoTrafficViewModel>> GetContentTraffics(int nodeId, int count = 30, bool allSite = false)
        {
            // Result keys are fixed: one per content type plus All. Each list's items are tagged
            // with a display MoldType before being stored.
            var trafficsByType = new Dictionary<string, List<NodeInfoTrafficViewModel>>();
            //文章流量排行
            var article = articleLogic.GetTopList(nodeId, count, allSite);
            article.ForEach(item => item.MoldType = "文章");
            //图片流量排行
            var photo = photoLogic.GetTopList(nodeId, count, allSite);
            photo.ForEach(item => item.MoldType = "图片");
            //视频流量排行
            var video = videoLogic.GetTopList(nodeId, count, allSite);
            video.ForEach(item => item.MoldType = "视频");
            //内容流量排行
            var content = contentLogic.GetTopList(nodeId, count, allSite);
            content.ForEach(item => item.MoldType = "内容");
            //信息公开流量排行
            var publicInformation = publicInformationLogic.GetTopList(nodeId, count, allSite);
            publicInformation.ForEach(item => item.MoldType = "信息公开");
            //档案流量排行
            var archive = archiveLogic.GetTopList(nodeId, count, false);
            archive.ForEach(item => item.MoldType = "档案");
            trafficsByType.Add("Article", article);
            trafficsByType.Add("Photo", photo);
            trafficsByType.Add("Video", video);
            trafficsByType.Add("Content", content);
            trafficsByType.Add("PublicInformation", publicInformation);
            trafficsByType.Add("Archive", archive);

            //综合排行：包含各种类型包括一般页面
            var all = new List<NodeInfoTrafficViewModel>();
            // The combined list reuses the same item objects as the per-type lists, so the
            // MoldType tags carry over.
            all.AddRange(article);
            all.AddRange(photo);
            all.AddRange(video);
            all.AddRange(content);
            all.AddRange(publicInformation);
            all.AddRange(archive);
            // Re-ranks across all types by Hits and keeps the top count overall; with count 30 and
            // six lists of up to 30 each, only the 30 highest of up to 180 remain.
            all = all.OrderByDescending(n => n.Hits).Take(count).ToList();
            trafficsByType.Add("All", all);
            return trafficsByType;
        }

        /// <summary>
        /// 节点排行
        /// </summary>
        /// <param name="count"></param>
        /// <param name="siteId"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public List<NodeTrafficStatisticsViewModel> GetNodeTraffics(int count,int siteId, DateTime startDate, DateTime endDate)
        {
            // The predicate starts as always-true and is narrowed with And, so the site filter can
            // be added only when needed.
            Expression<Func<NodeTraffic, bool>> rule = PredicateBuilder.True<NodeTraffic>();
            if (count<1)
            {
                // A count below 1 falls back to a top 10.
                count = 10;
            }
            rule = rule.And(c => c.RecordDate <= endDate && c.RecordDate >= startDate);
            // A siteId of 0 or less ranks nodes across all sites; otherwise only nodes of that
            // site through the Node navigation.
            if (siteId > 0)
            {
                rule = rule.And(c => c.Node.SiteId ==siteId);
            }
            // Sums each node's device counts in the range plus their total; the ToList brings
            // every node's summary back before ranking.
            var items = GetAll().Where(rule).GroupBy(n => n.NodeId).Select(pi => new NodeTrafficStatisticsViewModel()
            {
                NodeId = pi.Key,
                PadPvCount = pi.Sum(v => v.PadPvCount),
                PcPvCount = pi.Sum(v => v.PcPvCount),
                PhonePvCount = pi.Sum(v => v.PhonePvCount),
                WeiXinPvCount = pi.Sum(v => v.WeiXinPvCount),
                TotalPvCount = pi.Sum(v => v.PadPvCount + v.PcPvCount + v.PhonePvCount + v.WeiXinPvCount)
            }).ToList();
            // Sorting and trimming happen in memory on the loaded summaries.
            items = items.OrderByDescending(n => n.TotalPvCount).Take(count).ToList();
            var topNodeIds = items.Select(n => n.NodeId).ToArray();
            // Names are filled only for the ranked nodes, with one query for those nodes and one
            // for their sites.
            var top = nodeLogic.GetMany(n => topNodeIds.Contains(n.NodeId)).ToList();
            var siteIds = top.Select(a=>a.SiteId).ToArray();
            var sites= siteLogic.GetMany(n => siteIds.Contains(n.SiteId)).ToList();
            foreach (var item in items)
            {
                // Each ranked NodeId must have a matching node and its site must exist; otherwise
                // Find returns null and the following dereference throws.
                var node = top.Find(n => n.NodeId == item.NodeId);
                item.NodeName = node.NodeName;
                item.SiteId = node.SiteId;
                item.SiteName = sites.Find(n => n.SiteId == item.SiteId).SiteName;
            }
            return items.ToList();
        }
        #endregion

        //获取下一级节点
        private IEnumerable<Node> GetNextLevelNodes(int nodeId)
        {
            // Nodes form a nested set: a descendant lies strictly inside the parent's Left and
            // Right within the same site, and the Depth check keeps direct children only. For a
            // parent with Left 1, Right 10 and Depth 0, a node with Left 2, Right 5 and Depth 1
            // qualifies, but one with Left 3, Right 4 and Depth 2 does not.
            var node = nodeLogic.GetEntity(nodeId);
            return nodeLogic.GetMany(pi => pi.SiteId == node.SiteId && pi.Left > node.Left && pi.Right < node.Right && pi.Depth == node.Depth + 1);
        }
    }
}
