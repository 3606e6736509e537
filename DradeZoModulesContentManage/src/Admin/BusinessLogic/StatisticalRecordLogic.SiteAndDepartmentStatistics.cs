/*
 * Builds submission statistics from six content sources (articles, photos, videos, content, public
 * information and archives), each fetched by GetList for the same statistical type, date and month
 * flag. Each method concatenates the six lists, counts all items and approved items per group, and
 * then left-joins the approved counts onto the totals. Each result is a StatisticalRecord:
 * TypeName holds the group's label, DeliveryCount the total and EmployCount the approved count.
 * The three methods differ only in grouping: by site, by department within a site, or by external
 * source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class StatisticalRecordLogic : BaseLogic<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// Returns one record per SiteId, labelled with that site's name.
        /// </summary>
        private List<StatisticalRecord> GetSiteStatisticsData(DateTime nowDate, bool isCurrentMonthData)
        {
            var articleList = GetList(ArticleDb, StatisticalType.Site, nowDate, isCurrentMonthData);
            var photoList = GetList(PhotoDb, StatisticalType.Site, nowDate, isCurrentMonthData);
            var videoList = GetList(VideoDb, StatisticalType.Site, nowDate, isCurrentMonthData);
            var contentList = GetList(ContentDb, StatisticalType.Site, nowDate, isCurrentMonthData);
            var publicInformationList = GetList(PublicInformationDb, StatisticalType.Site, nowDate, isCurrentMonthData);
            var archiveList = GetList(ArchiveDb, StatisticalType.Site, nowDate, isCurrentMonthData);

            // ToList materializes the combined list once, because it is enumerated twice below,
            // for totals and for approvals.
            var allList = articleList.Concat(photoList).Concat(videoList).Concat(contentList).Concat(publicInformationList).Concat(archiveList).ToList();

            // SiteName is taken from the group's first item, so if items of one site carry
            // different names, the first one wins.
            var totalData = allList.GroupBy(d => d.SiteId).Select(g => new
            {
                SiteId = g.Select(o => o.SiteId).FirstOrDefault(),
                SiteName = g.Select(o => o.SiteName).FirstOrDefault(),
                TotalCount = g.Count()
            }).ToList();

            // Only approved items are counted here, so a site with no approved items has no entry
            // in this list.
            var approveData = allList.Where(d => d.Status == Status.Approve).GroupBy(d => d.SiteId).Select(
                g => new
                {
                    SiteId = g.Select(o => o.SiteId).FirstOrDefault(),
                    SiteName = g.Select(o => o.SiteName).FirstOrDefault(),
                    ApproveCount = g.Count()
                }).ToList();


            // GroupJoin with DefaultIfEmpty is a left outer join: b is null when a site has no
            // approvals, which gives EmployCount 0. Because approveData has at most one entry per
            // SiteId, each total row yields exactly one record. For example, 5 items with 2
            // approved gives DeliveryCount 5 and EmployCount 2, while 3 items with none approved
            // gives 3 and 0.
            var result = totalData.GroupJoin(approveData, a => a.SiteId, b => b.SiteId, (a, b) => new { a, b })
                .SelectMany(bb => bb.b.DefaultIfEmpty(),
                    (bb, b) => new StatisticalRecord()
                    {
                        SiteId = bb.a.SiteId,
                        TypeName = bb.a.SiteName,
                        EmployCount = b?.ApproveCount ?? 0,
                        DeliveryCount = bb.a.TotalCount
                    }).ToList();

            return result;
        }

        /// <summary>
        /// Groups by department name and site together, so the same department name under two sites
        /// produces two separate records.
        /// </summary>
        private List<StatisticalRecord> GetDepartmentStatisticsData(DateTime nowDate, bool isCurrentMonthData)
        {
            var articleList = GetList(ArticleDb, StatisticalType.DispatchDepartment, nowDate, isCurrentMonthData);
            var photoList = GetList(PhotoDb, StatisticalType.DispatchDepartment, nowDate, isCurrentMonthData);
            var videoList = GetList(VideoDb, StatisticalType.DispatchDepartment, nowDate, isCurrentMonthData);
            var contentList = GetList(ContentDb, StatisticalType.DispatchDepartment, nowDate, isCurrentMonthData);
            var publicInformationList = GetList(PublicInformationDb, StatisticalType.DispatchDepartment, nowDate, isCurrentMonthData);
            var archiveList = GetList(ArchiveDb, StatisticalType.DispatchDepartment, nowDate, isCurrentMonthData);

            var allList = articleList.Concat(photoList).Concat(videoList).Concat(contentList).Concat(publicInformationList).Concat(archiveList).ToList();

            var totalData = allList.GroupBy(d => new { d.DepartmentName, d.SiteId }).Select(g => new
            {
                SiteId = g.Select(o => o.SiteId).FirstOrDefault(),
                DepartmentName = g.Select(o => o.DepartmentName).FirstOrDefault(),
                TotalCount = g.Count()
            }).ToList();

            var approveData = allList.Where(p => p.Status == Status.Approve).GroupBy(p => new { p.DepartmentName, p.SiteId }).Select(g =>
                new
                {
                    SiteId = g.Select(o => o.SiteId).FirstOrDefault(),
                    DepartmentName = g.Select(o => o.DepartmentName).FirstOrDefault(),
                    ApproveCount = g.Count()
                }).ToList();

            // The anonymous key types on both sides have the same property names and types, so
            // they compare by value and the composite keys match.
            return totalData.GroupJoin(approveData, a => new { a.DepartmentName, a.SiteId }, b => new { b.DepartmentName, b.SiteId }, (a, b) => new { a, b })
                .SelectMany(bb => bb.b.DefaultIfEmpty(),
                    (bb, b) => new StatisticalRecord()
                    {
                        SiteId = bb.a.SiteId,
                        TypeName = bb.a.DepartmentName,
                        EmployCount = b?.ApproveCount ?? 0,
                        DeliveryCount = bb.a.TotalCount
                    }).ToList();
        }

        /// <summary>
        /// Groups by SourceSiteId and labels each record with the data-exchange interface name;
        /// SiteId is left unset on these records.
        /// </summary>
        private List<StatisticalRecord> GetExternalSiteStatisticsData(DateTime nowDate, bool isCurrentMonthData)
        {

            var articleList = GetList(ArticleDb, StatisticalType.ExternalSite, nowDate, isCurrentMonthData);
            var photoList = GetList(PhotoDb, StatisticalType.ExternalSite, nowDate, isCurrentMonthData);
            var videoList = GetList(VideoDb, StatisticalType.ExternalSite, nowDate, isCurrentMonthData);
            var contentList = GetList(ContentDb, StatisticalType.ExternalSite, nowDate, isCurrentMonthData);
            var publicInformationList = GetList(PublicInformationDb, StatisticalType.ExternalSite, nowDate, isCurrentMonthData);
            var archiveList = GetList(ArchiveDb, StatisticalType.ExternalSite, nowDate, isCurrentMonthData);

            var allList = articleList.Concat(photoList).Concat(videoList).Concat(contentList).Concat(publicInformationList).Concat(archiveList).ToList();



            // GetEntity is called once per source group. The name is null when GetEntity returns
            // null, because of the ?. operator.
            var totalData = allList.GroupBy(p => p.SourceSiteId).Select(g => new
            {
                ExternalSiteName = dataExchangeInterfaceLogic.GetEntity(g.Select(o => o.SourceSiteId).FirstOrDefault())?.DataExchangeInterfaceName,
                TotalCount = g.Count()
            }).ToList();

            // The same lookup is repeated for the approved groups, so each group's name resolves
            // consistently with the totals list.
            var approveData = allList.Where(p => p.Status == Status.Approve).GroupBy(p => p.SourceSiteId).Select(g =>
                new
                {
                    ExternalSiteName = dataExchangeInterfaceLogic.GetEntity(g.Select(o => o.SourceSiteId).FirstOrDefault())?.DataExchangeInterfaceName,
                    ApproveCount = g.Count()
                }).ToList();

            // The join key is the resolved name, not SourceSiteId, so the totals and approved rows
            // are matched by the looked-up interface name.
            return totalData.GroupJoin(approveData, a => a.ExternalSiteName, b => b.ExternalSiteName, (a, b) => new { a, b })
                .SelectMany(bb => bb.b.DefaultIfEmpty(),
                    (bb, b) => new StatisticalRecord()
                    {
                        TypeName = bb.a.ExternalSiteName,
                        EmployCount = b?.ApproveCount ?? 0,
                        DeliveryCount = bb.a.TotalCount
                    }).ToList();
        }
    }
}
