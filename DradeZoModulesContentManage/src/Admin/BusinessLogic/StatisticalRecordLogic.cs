/*
 * Builds monthly statistic records that count deliveries and employments per site, per dispatch
 * department, per external site and for the main site with its sub and external breakdowns, and
 * lists submitted content for reporting. InitUpdateStatisticData steps month by month and calls
 * UpdateStatisticData for each month. UpdateStatisticData fetches grouped counts from helper
 * queries and upserts them through the base logic's GetEntity, Add and Update. A record is matched
 * by a month window, its StatisticalType and a key such as SiteId or TypeName. When the date is on
 * or before the configured deadline day, it makes a second pass that only refreshes existing
 * records of the previous month. GetStatisticalContentManageData concatenates per-content-type
 * query results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using AutoMapper;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Config;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class StatisticalRecordLogic : BaseLogic<StatisticalRecord, GenericRepository<StatisticalRecord, ContentManageDbContext>>
    {
        /// <summary>
        /// Collaborators supplied by the constructor; siteLogic provides the default site that
        /// GetStatisticalArticleData1 uses to decide whether a submission was adopted.
        /// </summary>
        private readonly SiteLogic siteLogic;
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;
        private readonly NodeLogic nodeLogic;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;

        #region 初始化
        /// <summary>
        /// Passes the repository to BaseLogic; the DbSet properties below reach their tables
        /// through that repository's DbContext.
        /// </summary>
        public StatisticalRecordLogic(GenericRepository<StatisticalRecord, ContentManageDbContext> repository,
            SiteLogic siteLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            NodeLogic nodeLogic,
            GlobalDepartmentLogic globalDepartmentLogic
            )
            : base(repository)
        {
            this.siteLogic = siteLogic;
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.nodeLogic = nodeLogic;
            this.globalDepartmentLogic = globalDepartmentLogic;
        }
        #endregion

        /// <summary>
        /// Each of these shortcuts reads its DbSet from Repository.DbContext on every access rather
        /// than caching it.
        /// </summary>
        protected DbSet<Article> ArticleDb => Repository.DbContext.Articles;

        protected DbSet<Photo> PhotoDb => Repository.DbContext.Photos;

        protected DbSet<Video> VideoDb => Repository.DbContext.Videos;

        protected DbSet<Content> ContentDb => Repository.DbContext.Contents;

        protected DbSet<PublicInformation> PublicInformationDb => Repository.DbContext.PublicInformations;

        protected DbSet<Archive> ArchiveDb => Repository.DbContext.Archives;

        protected DbSet<Site> SiteDb => Repository.DbContext.Sites;

        /// <summary>
        /// Runs UpdateStatisticData for every month from GetMinMonth up to one month past today.
        /// For example, if the loop starts on the 1st of month M and today is the 15th of month
        /// M+2, the bound is the 15th of M+3. The months M, M+1, M+2 and M+3 then run once each.
        /// With the 1st as the day and a deadline of 1 or more, every call takes the
        /// before-deadline path, so the previous month is refreshed as well.
        /// </summary>
        public void InitUpdateStatisticData()
        {
            DateTime historyMonthFirstDay = GetMinMonth();
            while (historyMonthFirstDay <= DateTime.Now.Date.AddMonths(1))
            {
                UpdateStatisticData(historyMonthFirstDay);
                historyMonthFirstDay = historyMonthFirstDay.AddMonths(1);
            }
        }

        /// <summary>
        /// 考虑到查询性能和查询功能考虑，目前方案是每月都创建类型总数等数据
        /// 如果没有数据，从当前数据更新包括历史统计数据...
        /// 如果有数据，从当期数据更新...
        /// </summary>
        /// <param name="nowDate"></param>
        public void UpdateStatisticData(DateTime nowDate)
        {
            // Subtracts Day-1 days to reach the first day of the month, e.g. the 17th minus 16
            // days gives the 1st. This bounds the current-month window [currentMonthFirstDay,
            // nextMonthFirstDay).
            DateTime currentMonthFirstDay = nowDate.Date.AddDays(-Convert.ToInt32(nowDate.Date.Day - 1)).Date;
            DateTime nextMonthFirstDay = currentMonthFirstDay.AddMonths(1);
            // Start of the previous month; the refresh passes match records in [preMonthFirstDay,
            // currentMonthFirstDay).
            DateTime preMonthFirstDay = currentMonthFirstDay.AddMonths(-1);
            string Month = nowDate.ToString("yyyyMM");
            // Zero-pads a one-digit StatisticalDeadline to two characters so it can be appended to
            // yyyyMM as a day. A deadline of 5 becomes "05"; a deadline of 12 stays "12".
            string day = BaseConfig<ContentManageConfig>.Instance.StatisticalDeadline.ToString().Length == 1 ? "0" + BaseConfig<ContentManageConfig>.Instance.StatisticalDeadline.ToString() : BaseConfig<ContentManageConfig>.Instance.StatisticalDeadline.ToString();
            // The cut-off as an eight-digit yyyyMMdd number. It stays well within the range of
            // int.
            int cutoffDate = Convert.ToInt32(Month + day);
            // True only when the date is strictly after the deadline day of its own month. With a
            // deadline of 5, a date on the 10th gives yyyyMM10 > yyyyMM05, so the result is true.
            // A date on the 5th or earlier gives false, which means the previous month is still
            // being settled.
            bool isnowMonth = Convert.ToInt32(nowDate.ToString("yyyyMMdd")) > cutoffDate;


            #region 站点
            // The true argument asks for the current month's site counts. Each row upserts one
            // Site record for its SiteId inside the current month window.
            var siteStatisticsData = GetSiteStatisticsData(nowDate, true);
            foreach (var siteData in siteStatisticsData)
            {
                StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate >= currentMonthFirstDay && c.StatisticalDate < nextMonthFirstDay && c.StatisticalType == StatisticalType.Site && c.SiteId == siteData.SiteId);
                if (statisticalEntry != null)
                {
                    // StatisticalDate moves to nowDate only after the deadline; otherwise the
                    // record keeps its date, which still lies inside the same month window.
                    statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                    statisticalEntry.UpdateTime = DateTime.Now;
                    statisticalEntry.DeliveryCount = siteData.DeliveryCount;
                    statisticalEntry.EmployCount = siteData.EmployCount;
                    Update(statisticalEntry);
                }
                else
                {
                    // New records are stamped with nowDate, so the month-window lookup finds them
                    // again on the next run for the same month.
                    Add(new StatisticalRecord()
                    {
                        SiteId = siteData.SiteId,
                        StatisticalType = StatisticalType.Site,
                        TypeName = siteData.TypeName,
                        UpdateTime = DateTime.Now,
                        StatisticalDate = nowDate,
                        DeliveryCount = siteData.DeliveryCount,
                        EmployCount = siteData.EmployCount
                    });
                }
            }

            // On or before the deadline, the previous month is refreshed with counts from the
            // false call. Only records that already exist are updated, and no previous-month
            // record is created here.
            if (!isnowMonth)
            {
                siteStatisticsData = GetSiteStatisticsData(nowDate, false);
                foreach (var siteData in siteStatisticsData)
                {
                    StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate < currentMonthFirstDay && c.StatisticalDate >= preMonthFirstDay && c.StatisticalType == StatisticalType.Site && c.SiteId == siteData.SiteId);
                    if (statisticalEntry != null)
                    {
                        // Inside this branch isnowMonth is false, so the existing date is always
                        // kept.
                        statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                        statisticalEntry.UpdateTime = DateTime.Now;
                        statisticalEntry.DeliveryCount = siteData.DeliveryCount;
                        statisticalEntry.EmployCount = siteData.EmployCount;
                        Update(statisticalEntry);
                    }
                }
            }
            #endregion

            #region 投稿部门统计
            // Dispatch-department records are keyed by both TypeName and SiteId. The same
            // department name under two sites therefore gives two records.
            var departmentStatisticsData = GetDepartmentStatisticsData(nowDate, true);
            foreach (var departmentData in departmentStatisticsData)
            {
                StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate >= currentMonthFirstDay && c.StatisticalDate < nextMonthFirstDay && c.StatisticalType == StatisticalType.DispatchDepartment && c.TypeName == departmentData.TypeName
                    && c.SiteId == departmentData.SiteId);
                if (statisticalEntry != null)
                {
                    statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                    statisticalEntry.UpdateTime = DateTime.Now;
                    statisticalEntry.DeliveryCount = departmentData.DeliveryCount;
                    statisticalEntry.EmployCount = departmentData.EmployCount;
                    Update(statisticalEntry);
                }
                else
                {
                    Add(new StatisticalRecord()
                    {
                        SiteId = departmentData.SiteId,
                        StatisticalType = StatisticalType.DispatchDepartment,
                        TypeName = departmentData.TypeName,
                        UpdateTime = DateTime.Now,
                        StatisticalDate = nowDate,
                        DeliveryCount = departmentData.DeliveryCount,
                        EmployCount = departmentData.EmployCount
                    });
                }
            }

            // Previous-month refresh for departments, using the same key and the update-only rule
            // as the site pass.
            if (!isnowMonth)
            {
                departmentStatisticsData = GetDepartmentStatisticsData(nowDate, false);
                foreach (var departmentData in departmentStatisticsData)
                {
                    StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate < currentMonthFirstDay && c.StatisticalDate >= preMonthFirstDay && c.StatisticalType == StatisticalType.DispatchDepartment && c.TypeName == departmentData.TypeName
                    && c.SiteId == departmentData.SiteId);
                    if (statisticalEntry != null)
                    {
                        statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                        statisticalEntry.UpdateTime = DateTime.Now;
                        statisticalEntry.DeliveryCount = departmentData.DeliveryCount;
                        statisticalEntry.EmployCount = departmentData.EmployCount;
                        Update(statisticalEntry);
                    }
                }
            }
            #endregion

            #region 外部站点统计

            // External-site records are keyed by TypeName alone, with no SiteId in the match.
            var externalSiteStatisticsData = GetExternalSiteStatisticsData(nowDate, true);
            foreach (var externalSiteData in externalSiteStatisticsData)
            {
                StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate >= currentMonthFirstDay && c.StatisticalDate < nextMonthFirstDay && c.StatisticalType == StatisticalType.ExternalSite && c.TypeName == externalSiteData.TypeName);
                if (statisticalEntry != null)
                {
                    statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                    statisticalEntry.UpdateTime = DateTime.Now;
                    statisticalEntry.DeliveryCount = externalSiteData.DeliveryCount;
                    statisticalEntry.EmployCount = externalSiteData.EmployCount;
                    Update(statisticalEntry);
                }
                else
                {
                    // Built property by property with no SiteId assigned, so the record keeps
                    // SiteId's default value.
                    var StatisticalRecord = new StatisticalRecord();
                    StatisticalRecord.StatisticalType = StatisticalType.ExternalSite;
                    StatisticalRecord.TypeName = externalSiteData.TypeName;
                    StatisticalRecord.UpdateTime = DateTime.Now;
                    StatisticalRecord.StatisticalDate = nowDate;
                    StatisticalRecord.DeliveryCount = externalSiteData.DeliveryCount;
                    StatisticalRecord.EmployCount = externalSiteData.EmployCount;
                    Add(StatisticalRecord);
                }
            }

            // Previous-month refresh for external sites; existing records only.
            if (!isnowMonth)
            {
                externalSiteStatisticsData = GetExternalSiteStatisticsData(nowDate, false);
                foreach (var externalSiteData in externalSiteStatisticsData)
                {
                    StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate < currentMonthFirstDay && c.StatisticalDate >= preMonthFirstDay && c.StatisticalType == StatisticalType.ExternalSite && c.TypeName == externalSiteData.TypeName);
                    if (statisticalEntry != null)
                    {
                        statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                        statisticalEntry.UpdateTime = DateTime.Now;
                        statisticalEntry.DeliveryCount = externalSiteData.DeliveryCount;
                        statisticalEntry.EmployCount = externalSiteData.EmployCount;
                        Update(statisticalEntry);
                    }
                }
            }
            #endregion

            #region 主站统计

            // GetMainSiteStatisticsData returns the MainSite rows and fills these two out lists
            // with the MainSiteSub and MainSiteExternal rows. All three lists are upserted by
            // StatisticalType and TypeName within the current month window.
            List<StatisticalRecord> mainSiteSubList;
            List<StatisticalRecord> mainSiteExternalList;
            List<StatisticalRecord> mainSiteList = GetMainSiteStatisticsData(nowDate, true, out mainSiteSubList, out mainSiteExternalList);
            foreach (var mainSiteDataCenter in mainSiteList)
            {
                StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate >= currentMonthFirstDay && c.StatisticalDate < nextMonthFirstDay && c.StatisticalType == StatisticalType.MainSite && c.TypeName == mainSiteDataCenter.TypeName);
                if (statisticalEntry != null)
                {
                    statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                    statisticalEntry.UpdateTime = DateTime.Now;
                    statisticalEntry.DeliveryCount = mainSiteDataCenter.DeliveryCount;
                    statisticalEntry.EmployCount = mainSiteDataCenter.EmployCount;
                    Update(statisticalEntry);
                }
                else
                {
                    var StatisticalRecord = new StatisticalRecord();
                    StatisticalRecord.StatisticalType = StatisticalType.MainSite;
                    StatisticalRecord.TypeName = mainSiteDataCenter.TypeName;
                    StatisticalRecord.UpdateTime = DateTime.Now;
                    StatisticalRecord.StatisticalDate = nowDate;
                    StatisticalRecord.DeliveryCount = mainSiteDataCenter.DeliveryCount;
                    StatisticalRecord.EmployCount = mainSiteDataCenter.EmployCount;
                    Add(StatisticalRecord);
                }
            }

            // Sub-breakdown rows of the main site; same upsert rule as the MainSite rows.
            foreach (var mainSiteSub in mainSiteSubList)
            {
                StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate >= currentMonthFirstDay && c.StatisticalDate < nextMonthFirstDay && c.StatisticalType == StatisticalType.MainSiteSub && c.TypeName == mainSiteSub.TypeName);
                if (statisticalEntry != null)
                {
                    statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                    statisticalEntry.UpdateTime = DateTime.Now;
                    statisticalEntry.DeliveryCount = mainSiteSub.DeliveryCount;
                    statisticalEntry.EmployCount = mainSiteSub.EmployCount;
                    Update(statisticalEntry);
                }
                else
                {
                    var StatisticalRecord = new StatisticalRecord();
                    StatisticalRecord.StatisticalType = StatisticalType.MainSiteSub;
                    StatisticalRecord.TypeName = mainSiteSub.TypeName;
                    StatisticalRecord.UpdateTime = DateTime.Now;
                    StatisticalRecord.StatisticalDate = nowDate;
                    StatisticalRecord.DeliveryCount = mainSiteSub.DeliveryCount;
                    StatisticalRecord.EmployCount = mainSiteSub.EmployCount;
                    Add(StatisticalRecord);
                }
            }

            // External-breakdown rows of the main site; same upsert rule.
            foreach (var mainSiteExternal in mainSiteExternalList)
            {
                StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate >= currentMonthFirstDay && c.StatisticalDate < nextMonthFirstDay && c.StatisticalType == StatisticalType.MainSiteExternal && c.TypeName == mainSiteExternal.TypeName);
                if (statisticalEntry != null)
                {
                    statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                    statisticalEntry.UpdateTime = DateTime.Now;
                    statisticalEntry.DeliveryCount = mainSiteExternal.DeliveryCount;
                    statisticalEntry.EmployCount = mainSiteExternal.EmployCount;
                    Update(statisticalEntry);
                }
                else
                {
                    var StatisticalRecord = new StatisticalRecord();
                    StatisticalRecord.StatisticalType = StatisticalType.MainSiteExternal;
                    StatisticalRecord.TypeName = mainSiteExternal.TypeName;
                    StatisticalRecord.UpdateTime = DateTime.Now;
                    StatisticalRecord.StatisticalDate = nowDate;
                    StatisticalRecord.DeliveryCount = mainSiteExternal.DeliveryCount;
                    StatisticalRecord.EmployCount = mainSiteExternal.EmployCount;
                    Add(StatisticalRecord);
                }
            }
            if (!isnowMonth)
            {
                // Empties the lists from the first call. The second call then assigns new lists to
                // both out variables.
                mainSiteSubList.Clear();
                mainSiteExternalList.Clear();
                // The false call supplies previous-month counts for all three main-site groups.
                // Each group only updates records already present in the previous month window.
                mainSiteList = GetMainSiteStatisticsData(nowDate, false, out mainSiteSubList, out mainSiteExternalList);
                foreach (var mainSiteDataCenter in mainSiteList)
                {
                    StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate < currentMonthFirstDay && c.StatisticalDate >= preMonthFirstDay && c.StatisticalType == StatisticalType.MainSite && c.TypeName == mainSiteDataCenter.TypeName);
                    if (statisticalEntry != null)
                    {
                        statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                        statisticalEntry.UpdateTime = DateTime.Now;
                        statisticalEntry.DeliveryCount = mainSiteDataCenter.DeliveryCount;
                        statisticalEntry.EmployCount = mainSiteDataCenter.EmployCount;
                        Update(statisticalEntry);
                    }
                }

                foreach (var mainSiteSub in mainSiteSubList)
                {
                    StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate < currentMonthFirstDay && c.StatisticalDate >= preMonthFirstDay && c.StatisticalType == StatisticalType.MainSiteSub && c.TypeName == mainSiteSub.TypeName);
                    if (statisticalEntry != null)
                    {
                        statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                        statisticalEntry.UpdateTime = DateTime.Now;
                        statisticalEntry.DeliveryCount = mainSiteSub.DeliveryCount;
                        statisticalEntry.EmployCount = mainSiteSub.EmployCount;
                        Update(statisticalEntry);
                    }
                }

                foreach (var mainSiteExternal in mainSiteExternalList)
                {
                    StatisticalRecord statisticalEntry = GetEntity(c => c.StatisticalDate < currentMonthFirstDay && c.StatisticalDate >= preMonthFirstDay && c.StatisticalType == StatisticalType.MainSiteExternal && c.TypeName == mainSiteExternal.TypeName);
                    if (statisticalEntry != null)
                    {
                        statisticalEntry.StatisticalDate = isnowMonth ? nowDate : statisticalEntry.StatisticalDate;
                        statisticalEntry.UpdateTime = DateTime.Now;
                        statisticalEntry.DeliveryCount = mainSiteExternal.DeliveryCount;
                        statisticalEntry.EmployCount = mainSiteExternal.EmployCount;
                        Update(statisticalEntry);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// Runs the six per-type queries with the same date range and site. It concatenates them in
        /// a fixed order: articles, contents, videos, photos, public information, archives. ToList
        /// evaluates the whole chain once before AddRange copies it into the result.
        /// </summary>
        public IEnumerable<StatisticalContentManage> GetStatisticalContentManageData(DateTime? startDate, DateTime? endDate, int siteId)
        {
            var result = new List<StatisticalContentManage>();
            var articleData = GetStatisticalArticleData(startDate, endDate, siteId);
            var contentData = GetStatisticalContentData(startDate, endDate, siteId);
            var videoData = GetStatisticalVideoData(startDate, endDate, siteId);
            var photoData = GetStatisticalPhotoData(startDate, endDate, siteId);
            var publicInformationData = GetStatisticalPublicInformationData(startDate, endDate, siteId);
            var archiveData = GetStatisticalArchiveData(startDate, endDate, siteId);
            result.AddRange(articleData.Concat(contentData).Concat(videoData).Concat(photoData).Concat(publicInformationData).Concat(archiveData).ToList());
            return result;
        }

        /// <summary>
        /// 获取统计投稿信息段落
        /// </summary>
        private IEnumerable<StatisticalContentManage> GetStatisticalArticleData1(IEnumerable<IContent> dbSet, DateTime? startDate, DateTime? endDate, int siteId)
        {
            // The default site's ID is read once, before the query is built. The lambdas below
            // therefore compare against a plain int.
            var defaultSiteId = siteLogic.GetDefaultSite().SiteId;
            // dbSet is typed as IEnumerable, so these Where and Select calls run in memory and
            // stay deferred until the result is enumerated. The date filter applies only when both
            // bounds are given: start inclusive, end exclusive. If either bound is null, every
            // date passes.
            return dbSet.Where(a => a.SourceSiteId == siteId
                    && a.BelongSiteId == null  //投稿所属站点为空，代表【投】投稿信息。如果【稿】投稿信息，必须填写投稿站点
                    && (startDate == null || endDate == null ? true : (a.CreateTime >= startDate && a.CreateTime < endDate))).Select(a => new StatisticalContentManage()
                    {
                        ContentId = a.ContentId,
                        SourceContentId = a.SourceId,
                        ContentCategory = ContentCategory.Article,
                        ContentTitle = a.Title,
                        SourceSiteId = a.SourceSiteId == null ? 0 : (int)a.SourceSiteId,
                        SubmitTime = a.CreateTime,
                        IsAdopt = dbSet.Any(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve),
                        UsedTime = dbSet.FirstOrDefault(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve) == null ? null : (DateTime?)dbSet.FirstOrDefault(x => x.SourceId == a.ContentId && x.BelongSiteId == defaultSiteId && x.Status == Status.Approve).CreateTime
                    });
        }
    }
}
