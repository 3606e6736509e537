/*
 * Builds main-site delivery and approval statistics for one date window. It gathers records from
 * six content sources, counts them per team site (by SourceSiteId) and per enterprise interface
 * (by SiteId), and pairs each total with its approved count. The method returns the merged
 * per-name records and passes the team-only and enterprise-only breakdowns back through out
 * parameters. A second helper finds the earliest creation day across the same six sources.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 统计记录
    /// </summary>
    public partial class StatisticalRecordLogic : BaseLogic<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// 统计返回主站数据统计记录
        /// </summary>
        private List<StatisticalRecord> GetMainSiteStatisticsData(System.DateTime nowDate, bool isCurrentMonthData, out List<StatisticalRecord> mainSiteSubDataCenterStatistics, out List<StatisticalRecord> mainSiteExternalDataCenterStatistics)
        {
            // Each source is filtered by GetList with the same type, date and current-month flag,
            // so all six lists cover one window and can be combined.
            var articles = GetList(ArticleDb, StatisticalType.MainSite, nowDate, isCurrentMonthData);
            var photos = GetList(PhotoDb, StatisticalType.MainSite, nowDate, isCurrentMonthData);
            var videos = GetList(VideoDb, StatisticalType.MainSite, nowDate, isCurrentMonthData);
            var contents = GetList(ContentDb, StatisticalType.MainSite, nowDate, isCurrentMonthData);
            var publicInformations = GetList(PublicInformationDb, StatisticalType.MainSite, nowDate, isCurrentMonthData);
            var archives = GetList(ArchiveDb, StatisticalType.MainSite, nowDate, isCurrentMonthData);

            // The combined list is built once, so the four groupings below work over the same
            // in-memory records.
            var allQuery = articles.Concat(photos).Concat(videos).Concat(contents).Concat(publicInformations).Concat(archives).ToList();

            // Groups are keyed on the id but keep only the looked-up name. GetEntity is called
            // once per group, and a missing entity leaves the name null. A record with both
            // SourceSiteId and SiteId above zero is counted in both the team and the enterprise
            // lists.
            var teamTotalList = allQuery.Where(p => p.SourceSiteId > 0).GroupBy(p => p.SourceSiteId).Select(g => new { SiteName = siteLogic.GetEntity(g.Select(o => o.SourceSiteId).FirstOrDefault())?.SiteName, TotalCount = g.Count() }).ToList(); //此为团队发稿总量
            var enterpriseTotalList = allQuery.Where(p => p.SiteId > 0).GroupBy(p => p.SiteId).Select(g => new { SiteName = dataExchangeInterfaceLogic.GetEntity(g.Select(o => o.SiteId).FirstOrDefault())?.DataExchangeInterfaceName, TotalCount = g.Count() }).ToList(); //此为企业发稿总量 

            // Approved groups are a subset of the total groups for the same key, so each approved
            // name also appears among the totals.
            var teamApproveList = allQuery.Where(p => p.SourceSiteId > 0 && p.Status == Status.Approve).GroupBy(p => p.SourceSiteId).Select(g => new { SiteName = siteLogic.GetEntity(g.Select(o => o.SourceSiteId).FirstOrDefault())?.SiteName, ApproveCount = g.Count() }).ToList(); //此为团队过审总量
            var enterpriseApproveList = allQuery.Where(p => p.SiteId > 0 && p.Status == Status.Approve).GroupBy(p => p.SiteId).Select(g => new { SiteName = dataExchangeInterfaceLogic.GetEntity(g.Select(o => o.SiteId).FirstOrDefault())?.DataExchangeInterfaceName, ApproveCount = g.Count() }).ToList(); //此为企业过审总量

            // Merging is by name, not by id. A team and an enterprise both named X, with totals 4
            // and 2, become one X row with 6. Null names also fall into one group.
            var totalList = teamTotalList.Concat(enterpriseTotalList).GroupBy(p => p.SiteName).Select(g => new { SiteName = g.Select(o => o.SiteName).FirstOrDefault(), TotalCount = g.Sum(o => o.TotalCount) }).ToList(); //将团队与企业发稿量进行合并
            var approveList = teamApproveList.Concat(enterpriseApproveList).GroupBy(p => p.SiteName).Select(g => new { SiteName = g.Select(o => o.SiteName).FirstOrDefault(), ApproveCount = g.Sum(o => o.ApproveCount) }).ToList(); //将团队与企业过审总量进行合并

            // The left join keeps every total row, and a name with no approvals gets EmployCount
            // 0. For example, 4 deliveries with 3 approved give DeliveryCount 4 and EmployCount 3.
            var statisticalRecords = (from a in totalList
                                      join b in approveList on a.SiteName equals b.SiteName into tempGroup
                                      from b in tempGroup.DefaultIfEmpty()
                                      select new StatisticalRecord
                                      {
                                          TypeName = a.SiteName,
                                          EmployCount = b?.ApproveCount ?? 0,
                                          DeliveryCount = a.TotalCount
                                      }).ToList();

            // This uses the same pairing as above, but over team sites alone, with no merging of
            // enterprise counts.
            mainSiteSubDataCenterStatistics = (from a in teamTotalList
                                               join b in teamApproveList on a.SiteName equals b.SiteName into tempGroup
                                               from b in tempGroup.DefaultIfEmpty()
                                               select new StatisticalRecord
                                               {
                                                   TypeName = a.SiteName,
                                                   EmployCount = b?.ApproveCount ?? 0,
                                                   DeliveryCount = a.TotalCount
                                               }).ToList();

            //对外数据 企业统计的就是对外数据了
            mainSiteExternalDataCenterStatistics = (from a in enterpriseTotalList
                                                    join b in enterpriseApproveList on a.SiteName equals b.SiteName into tempGroup
                                                    from b in tempGroup.DefaultIfEmpty()
                                                    select new StatisticalRecord
                                                    {
                                                        TypeName = a.SiteName,
                                                        EmployCount = b?.ApproveCount ?? 0,
                                                        DeliveryCount = a.TotalCount
                                                    }).ToList();

            // Only the merged list is returned. The split breakdowns reach the caller solely
            // through the out parameters.
            return statisticalRecords;
        }

        /// <summary>
        /// 获取数据最小月
        /// </summary>
        private System.DateTime GetMinMonth()
        {
            // Only creation times are taken from the six sources, and the earliest of them is
            // computed below.
            var articlesDate = ArticleDb.Select(a => a.CreateTime);
            var photosDate = PhotoDb.Select(a => a.CreateTime);
            var videosDate = VideoDb.Select(a => a.CreateTime);
            var contentsDate = ContentDb.Select(a => a.CreateTime);
            var publicInformationsDate = PublicInformationDb.Select(a => a.CreateTime);
            var archivesDate = ArchiveDb.Select(a => a.CreateTime);
            // Min over six empty tables has no value, so the current time is used instead.
            // .Date keeps the earliest day, not the first day of its month.
            return (articlesDate.Concat(photosDate).Concat(videosDate).Concat(contentsDate).Concat(publicInformationsDate).Concat(archivesDate).Select(d => (System.DateTime?)d).Min() ?? System.DateTime.Now).Date;
        }
    }
}
