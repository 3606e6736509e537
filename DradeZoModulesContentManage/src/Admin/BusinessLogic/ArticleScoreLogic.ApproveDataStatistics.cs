/*
 * Builds the audit-performance statistics for administrators from approval records (ApproveDatas),
 * the five content tables, audit records, administrators, roles, departments and score rows. Most
 * methods first build Entity Framework queries. They then load part of the data with ToList or
 * ToArray, finish the grouping, joining or filtering in memory, and hand the sequence to
 * PaginationHelper. GetAdminAuditStepCount produces per-administrator pass counts split by source
 * site, and GetAuditorNameList, GetArticleRecords and GetArticleRecordsDeps all reuse it. Those
 * three also read User to decide whether every site is visible. Nothing here saves changes to the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Abstractions.Data;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.ContentManage.QueryModels;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Infrastructure.Export;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章得分
    /// </summary>
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        /// <summary>
        /// 根据通过文章数量统计得分
        /// </summary>
        /// <param name="user">查看统计得分的人的信息</param>
        /// <param name="paginationHelper"></param>
        /// <param name="userName"></param>
        /// <param name="scoreTimeFrom">赋分时间开始时间</param>
        /// <param name="scoreTimeTo">赋分时间结束时间</param>
        /// <param name="publishTimeFrom">文章的发布时间</param>
        /// <param name="publishTimeTo">文章的发布结束时间</param>
        /// <param name="departmentName"></param>
        /// <param name="nickName"></param>
        /// <param name="showAllSites">查看所有站点</param>
        /// <param name="siteId">查看当前站点</param>
        /// <param name="getRemark">是否获取备注</param>
        /// <returns></returns>
        public IList<ScoreByApproveDataCountViewModel> GetScoreByApproveDataCountViewModels(IUser user,
            PaginationHelper paginationHelper, string userName, DateTime? scoreTimeFrom, DateTime? scoreTimeTo,
            DateTime? publishTimeFrom, DateTime? publishTimeTo, string departmentName, string nickName, bool showAllSites, int siteId, bool getRemark)
        {
            var dbContext = Repository.DbContext;
            // Each approval joins its content on both ContentId and BelongSiteId, so an approval
            // only counts for the site copy it was made on. The publish-time range and the site
            // filter apply to the content side before the join. The site filter is used only when
            // not showing all sites and siteId is above 0, so siteId 0 or less disables it. The
            // result selector turns cancelled approvals into null, and the trailing Where removes
            // them.
            var dbArticle = dbContext.ApproveDatas
                .Join(dbContext.Articles.WhereIf(publishTimeFrom != null,
                        m => m.PublishTime >= publishTimeFrom)
                    .WhereIf(publishTimeTo != null, m => m.PublishTime <= publishTimeTo)
                    .WhereIf(!showAllSites && siteId > 0, m => m.BelongSiteId == siteId),
                    o => new { iid = o.ContentId, o.BelongSiteId, },
                    i => new { iid = i.ContentId, i.BelongSiteId, },
                    (o, i) => !o.Cancel ? new {o.AdministratorId, Article = i, FirstAuditTime = o.AuditTime} : null
                ).Where(o => o != null);

            // Videos, then photos, public information and archives below, go through the same
            // two-key join, cancel filter and publish-time and site filters as the article query.
            var dbVideo = dbContext.ApproveDatas
                .Join(dbContext.Videos.WhereIf(publishTimeFrom != null,
                        m => m.PublishTime >= publishTimeFrom)
                    .WhereIf(publishTimeTo != null, m => m.PublishTime <= publishTimeTo)
                    .WhereIf(!showAllSites && siteId > 0, m => m.BelongSiteId == siteId),
                    o => new { iid = o.ContentId, o.BelongSiteId },
                    i => new { iid = i.ContentId, i.BelongSiteId, },
                    (o, i) => !o.Cancel ? new {o.AdministratorId, Article = i, FirstAuditTime = o.AuditTime} : null
                ).Where(o => o != null);

            var dbPhoto = dbContext.ApproveDatas
                .Join(dbContext.Photoes.WhereIf(publishTimeFrom != null,
                        m => m.PublishTime >= publishTimeFrom)
                    .WhereIf(publishTimeTo != null, m => m.PublishTime <= publishTimeTo)
                    .WhereIf(!showAllSites && siteId > 0, m => m.BelongSiteId == siteId),
                    o => new { iid = o.ContentId, o.BelongSiteId, },
                    i => new { iid = i.ContentId, i.BelongSiteId, },
                    (o, i) => !o.Cancel ? new { o.AdministratorId, Article = i, FirstAuditTime = o.AuditTime } : null
                ).Where(o => o != null);
            var dbPublic = dbContext.ApproveDatas
                .Join(dbContext.PublicInformation.WhereIf(publishTimeFrom != null,
                        m => m.PublishTime >= publishTimeFrom)
                    .WhereIf(publishTimeTo != null, m => m.PublishTime <= publishTimeTo)
                    .WhereIf(!showAllSites && siteId > 0, m => m.BelongSiteId == siteId),
                    o => new { iid = o.ContentId, o.BelongSiteId, },
                    i => new { iid = i.ContentId, i.BelongSiteId, },
                    (o, i) => !o.Cancel ? new { o.AdministratorId, Article = i, FirstAuditTime = o.AuditTime } : null
                ).Where(o => o != null); ;
            var dbArchive = dbContext.ApproveDatas
                .Join(dbContext.Archives.WhereIf(publishTimeFrom != null,
                        m => m.PublishTime >= publishTimeFrom)
                    .WhereIf(publishTimeTo != null, m => m.PublishTime <= publishTimeTo)
                    .WhereIf(!showAllSites && siteId > 0, m => m.BelongSiteId == siteId),
                    o => new { iid = o.ContentId, o.BelongSiteId, },
                    i => new { iid = i.ContentId, i.BelongSiteId, },
                    (o, i) => !o.Cancel ? new { o.AdministratorId, Article = i, FirstAuditTime = o.AuditTime } : null
                ).Where(o => o != null); ;

            // The five queries are combined before anything runs. The score-time range then works
            // on the approval's AuditTime (exposed as FirstAuditTime), not on the publish time.
            // ToList executes the whole query, so everything after this point works on an
            // in-memory list.
            var data = dbArticle.Union(dbVideo).Union(dbPhoto).Union(dbPublic).Union(dbArchive).WhereIf(scoreTimeFrom != null,
                m => m.FirstAuditTime >= scoreTimeFrom).WhereIf(scoreTimeTo != null,
                m => m.FirstAuditTime <= scoreTimeTo).AsNoTracking().ToList();

            // Every ArticleScore row is loaded into memory; the set is read only by the remark
            // lookup below.
            var dbScore = Repository.DbSet.ToList();

            //得分
            var dbApproveData = from a in data
                group a by a.AdministratorId
                into g
                select
                new
                {
                    // There is one group per administrator. ArticleCount is the number of
                    // non-cancelled approvals left after filtering, and LastFirstAuditTime is the
                    // latest of their audit times; for example, approvals at 09:00, 11:30 and
                    // 10:15 give ArticleCount 3 and 11:30.
                    AdministratorId = g.Key,
                    ArticleCount = g.Count(),
                    LastFirstAuditTime = g.Max(m => m.FirstAuditTime)
                };


            // Because dbApproveData is an in-memory sequence, this join with Administrators runs
            // in memory against the enumerated table. It is an inner join, so groups whose
            // AdministratorId has no administrator row disappear.
            var queryAdminStatics = from ad in dbApproveData
                    join adm in dbContext.Administrators on ad.AdministratorId equals adm.AdministratorId
                    select new ScoreByApproveDataCountTempViewModel
                    {
                        // A missing role or department becomes -1 for the joins below. Each
                        // approval scores one point, so PublishCount and ScoreCount always hold
                        // the same number.
                        UserId = adm.AdministratorId,

                        NickName = adm.NickName,
                        RealName = adm.RealName,
                        RoleId = adm.RoleId ?? -1,
                        DepartmentId = adm.DepartmentId ?? -1,
                        PublishCount = ad.ArticleCount,
                        ScoreCount = ad.ArticleCount,
                        LastFirstAuditTime = ad.LastFirstAuditTime
                    }
                ;


            // Role and department are group joins with DefaultIfEmpty, so an administrator with no
            // matching role or department still appears with a null RoleName or DepartmentName.
            // The second join with Administrators is inner.
            var retList = from ad in queryAdminStatics
                          join aa in dbContext.Roles on ad.RoleId equals aa.RoleId into aaTemp
                          from a in aaTemp.DefaultIfEmpty()
                          join bb in dbContext.Departments on ad.DepartmentId equals bb.DepartmentId into bbTemp
                          from b in bbTemp.DefaultIfEmpty()
                          join adm in dbContext.Administrators on ad.UserId equals adm.AdministratorId
                          select new ScoreByApproveDataCountViewModel
                          {
                              // UserName is filled from the administrator row.
                              UserId = ad.UserId,
                              UserName = adm.AdministratorName,
                              NickName = ad.NickName,
                              RealName = ad.RealName,
                              RoleName = a == null ? null : a.RoleName,
                              DepartmentName = b == null ? null : b.DepartmentName,
                              PublishCount = ad.PublishCount,
                              ScoreCount = ad.ScoreCount,
                              LastFirstAuditTime = ad.LastFirstAuditTime,
                              Remark = null
                          };

            // Nickname filtering materializes the rows with ToList, which keeps the Remark
            // assigned to the first item below; on a lazy sequence each enumeration would build
            // fresh view models and the assignment would be lost.
            if (!nickName.IsNullOrEmpty())
            {
                retList = retList.Where(m => m.NickName.Contains(nickName)).ToList();

                // A remark is looked up only when getRemark is set, and only for the first
                // matching row; all other rows keep a null Remark. The user-name and department
                // filters run afterwards, so they can still remove that row.
                if (getRemark && retList.Any())
                {
                    // At least one administrator matches the nickname here.
                    var idFirst = retList.First();
                    var publishCountFirst = (int)idFirst.PublishCount;
                    var scoreCountFirst = (int)idFirst.ScoreCount;
                    var lastAuditTimeFirst = (DateTime)idFirst.LastFirstAuditTime;
                    var userNameFirst = idFirst.UserName;

                    // A score record matches only when the auditor, article count, score and
                    // ScoreTime are all exactly equal. AuditorId is compared with UserName, which
                    // holds the administrator name, and ScoreTime must equal the latest approval
                    // time to the tick.
                    var remarks = dbScore.Where(s => s.AuditorId == userNameFirst &&
                                                     s.ArticleCount == publishCountFirst &&
                                                     s.ArticleScore == scoreCountFirst &&
                                                     s.ScoreTime == lastAuditTimeFirst)
                        .OrderByDescending(s => s.ScoreTime).Select(s => s.Remark).FirstOrDefault();

                    idFirst.Remark = remarks;
                }
            }

            // At this point retList is an in-memory sequence, so Contains is ordinary ordinal,
            // case-sensitive string matching.
            if (!userName.IsNullOrEmpty())
                retList = retList.Where(m => m.UserName.Contains(userName));
            // Once a department name is given, rows with no department are always excluded.
            if (!departmentName.IsNullOrEmpty())
                retList = retList.Where(m => m.DepartmentName != null && m.DepartmentName.Contains(departmentName));

            // Paging is applied last, after every filter has narrowed the rows.
            return paginationHelper.GetPaginationInfo(retList);
        }

        /// <summary>
        /// 获取审核业绩详情
        /// </summary>
        public IList<RemunerationDetailsViewModel> GetDetailsRemuneration(PaginationHelper paginationHelper,
            DateTime? scoreTimeFrom, DateTime? scoreTimeTo, string administratorName, int remunerationFr, int remunerationTo)
        {
            var dbContext = Repository.DbContext;
            // Approvals join score rows on the (AdministratorId, ContentId) pair, and the result
            // then joins report rows that have a target site and one of the two report statuses.
            // Both joins are inner, so a row survives only when all three tables share that
            // administrator and content. The second projection sets Source to "站点报送" on every row
            // and keeps the approval's AuditTime as ScoreTime.
            var query = dbContext.ApproveDatas.Join(dbContext.ScoreOfAdmins, a => new {a.AdministratorId, a.ContentId},
                b => new {b.AdministratorId, b.ContentId}, (a, b) => new RemunerationDetailsViewModel
            {
                ContentId = a.ContentId,
                AdministratorName = b.AdministratorName,
                NickName = b.NickName,
                DepartmentId = b.DepartmentId,
                Title = b.Title,
                Author = b.Author,
                Remuneration = b.Score,
                ScoreTime = a.AuditTime,
                Source = "本站"
            }).Join(dbContext.AuditTerminalReportDatas.Where(m => m.TargetSiteId != null && (m.ReportStatus == "ReportPass" || m.ReportStatus == "Report")),
                m => new { m.ContentId, m.AdministratorId },
                n => new{n.ContentId, n.AdministratorId},
                (m,n) => new RemunerationDetailsViewModel
                {
                    ContentId = n.ContentId,
                    AdministratorName = m.AdministratorName,
                    NickName = m.NickName,
                    DepartmentId = m.DepartmentId,
                    Title = m.Title,
                    Author = m.Author,
                    Remuneration = m.Remuneration,
                    ScoreTime = m.ScoreTime,
                    Source = "站点报送"
                });

            // A null name skips this filter.
            if (administratorName != null)
                query = query.Where(m => m.AdministratorName.Contains(administratorName));
            if (scoreTimeFrom != null)
                query = query.Where(m => m.ScoreTime >= scoreTimeFrom);
            if (scoreTimeTo != null)
                query = query.Where(m => m.ScoreTime <= scoreTimeTo);

            // The query executes here; department names and the remuneration range are handled in
            // memory afterwards.
            var temp = query.ToList();

            var result = temp.Select(a =>
            {
                // Department names come from GetDepartmentName one row at a time. Select is lazy,
                // so these calls happen when the paginator enumerates the result, not at this
                // line.
                a.DepartmentName = GetDepartmentName((int) a.DepartmentId);
                return a;
            });

            // A bound of 0 or less is ignored; for example, remunerationFr 0 and remunerationTo 50
            // keep only rows whose Remuneration is at most 50.
            if (remunerationFr > 0)
                result = result.Where(m => m.Remuneration >= (decimal)remunerationFr);
            if (remunerationTo > 0)
                result = result.Where(m => m.Remuneration <= (decimal) remunerationTo);
           

            return paginationHelper.GetPaginationInfo(result);
        }

        public IList<ScoreOfAuditorViewModel> GetAuditorNameList(IQueryable<IAuditRecord> dbAuditRecord, IQueryable<IContent> dbContent, int siteId)
        {
            // A null content query yields an empty list before any database work.
            if (dbContent == null)
                return new List<ScoreOfAuditorViewModel>();

            // Only Pass and DispatchPass records count, loaded as (ContentId, AdministratorId)
            // pairs for the in-memory checks below.
            var records = dbAuditRecord.Where(o => (o.AuditOperate == AuditOperate.Pass || o.AuditOperate == AuditOperate.DispatchPass)).Select(o => new { o.ContentId, o.AdministratorId }).ToList();

            // User.IsDefault() decides the visibility rules for the rest of the method: default
            // users see all content, others only content that belongs to a site and has no source
            // site.
            var showAllSites = User.IsDefault();

            //最后一交审核的部门
            var dbExportDept = Repository.DbContext.GlobalDepartmentCategory.Include(d => d.Department).Where(d => d.DepartmentCategoryType == DepartmentCategoryType.Global && d.GlobalDepartmentType == GlobalDepartmentType.DataCenter && d.Department.IsAvailability).AsNoTracking();

            // The join on 1 equals 1 pairs every content row with every available data-center
            // department. Each content therefore appears once per such department, and the query
            // yields nothing when there is no such department.
            var query = from o in dbContent.Where(m => showAllSites || m.BelongSiteId.HasValue)
                        join a in dbExportDept on 1 equals 1
                        select new ScoreOfAuditorViewModel
                        {
                            ContentId = o.ContentId,
                            Source = "本站",
                            SourceSiteId = o.SourceSiteId,
                            AdministratorId = o.SourceAdministratorId
                        };


            //快速发稿人
            if (!showAllSites)
                query = query.Where(m => m.SourceSiteId == null);
            // One entry per content and department pair, carrying the content's source
            // administrator.
            var faster = query.ToList();

            // Step counts use the same showAllSites flag and siteId, so they cover the same
            // visible content.
            var adminAuditStepCounts = GetAdminAuditStepCount(dbContent, dbAuditRecord, showAllSites, siteId);

            // Returns true when the step-count entry belongs to the given administrator; a null
            // administrator id never matches.
            bool DelegateAdminStepCount(AdminAuditStepCount st, int? a) => st.AdministratorId == a;

            // Entries whose source administrator has no step-count entry are dropped; this
            // membership test runs in memory against the list returned above.
            var query2 = faster.Where(x => adminAuditStepCounts.Select(st => st.AdministratorId).Contains(x.AdministratorId))
                .Select(x => new
                {
                    x.ContentId,
                    x.AdministratorId,
                    x.Source,
                });

            var temp = query2.ToList();

            var result = temp.Select(admin =>
            {
                // The checks run in order and the first that holds wins. In the first test the ||
                // sits inside the records.Any lambda, so the step-count part can only make it true
                // when records is non-empty.
                if (admin.Source == "本站")
                {
                    //第一审核人
                    if (!showAllSites && records.Any(r => r.ContentId == admin.ContentId && r.AdministratorId == admin.AdministratorId
                    || adminAuditStepCounts.Any(x => x.AdministratorId == admin.AdministratorId && !x.SourceSiteId.HasValue && DelegateAdminStepCount(x, admin.AdministratorId))))
                    {
                        return new ScoreOfAuditorViewModel
                        {
                            AdministratorId = admin.AdministratorId,
                            Source = admin.Source,
                            SourceType = "第一审核人"
                        };
                    }
                    //最后审核人
                    if (records.Any(r => r.ContentId == admin.ContentId && r.AdministratorId == admin.AdministratorId))
                    {
                        // For a non-default user, a matching record already satisfies the first
                        // test, so only the default user reaches this label.
                        return new ScoreOfAuditorViewModel
                        {
                            AdministratorId = admin.AdministratorId,
                            Source = "本站",
                            SourceType = "最后一次审核人"
                        };
                    }
                    //第二审核人
                    if (!showAllSites && adminAuditStepCounts.Any(x => x.AdministratorId == admin.AdministratorId && !x.SourceSiteId.HasValue && DelegateAdminStepCount(x, admin.AdministratorId)))
                    {
                        // Only a non-default user reaches this, and only when records is empty
                        // while a step-count entry without a source site exists for the
                        // administrator.
                        return new ScoreOfAuditorViewModel
                        {
                            AdministratorId = admin.AdministratorId,
                            Source = "本站",
                            SourceType = "第二审核人",
                        };
                    }

                    // Default users with no matching record, and non-default users meeting none of
                    // the tests, end here.
                    return new ScoreOfAuditorViewModel
                    {
                        AdministratorId = admin.AdministratorId,
                        Source = "本站",
                        SourceType = "无审核"
                    };
                }
                else
                {
                    //第一审核人
                    if (!showAllSites && records.Any(r => r.ContentId == admin.ContentId && r.AdministratorId == admin.AdministratorId
                    || adminAuditStepCounts.Any(x => x.AdministratorId == admin.AdministratorId && x.SourceSiteId.HasValue && DelegateAdminStepCount(x, admin.AdministratorId))))
                    {
                        // The other-source path mirrors the checks above but looks for step-count
                        // entries that do have a source site, and the later labels are swapped: a
                        // record match gives 第二审核人 and a step-count match gives 最后一次审核人.
                        return new ScoreOfAuditorViewModel
                        {
                            AdministratorId = admin.AdministratorId,
                            Source = admin.Source,
                            SourceType = "第一审核人"
                        };
                    }
                    //第二审核人
                    if (records.Any(r => r.ContentId == admin.ContentId && r.AdministratorId == admin.AdministratorId))
                    {
                        return new ScoreOfAuditorViewModel
                        {
                            AdministratorId = admin.AdministratorId,
                            Source = "站点报送",
                            SourceType = "第二审核人",
                        };
                    }
                    //最后一次审核人
                    if (!showAllSites && adminAuditStepCounts.Any(x => x.AdministratorId == admin.AdministratorId && x.SourceSiteId.HasValue && DelegateAdminStepCount(x, admin.AdministratorId)))
                    {
                        return new ScoreOfAuditorViewModel
                        {
                            AdministratorId = admin.AdministratorId,
                            Source = "站点报送",
                            SourceType = "最后一次审核人"
                        };
                    }
                    return new ScoreOfAuditorViewModel
                    {
                        AdministratorId = admin.AdministratorId,
                        Source = "站点报送",
                        SourceType = "无审核"
                    };
                }

            }).ToList();

            // Results keep only the administrator and the labels, without content ids, so the same
            // administrator can appear many times.
            return result.ToList();
        }

        /// <summary>
        /// 每个内容，作为第几步审核人的审核次数数量
        /// </summary>
        /// <param name="dbContent"></param>
        /// <param name="dbAuditRecord"></param>
        /// <param name="showAllSites"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        public IList<AdminAuditStepCount> GetAdminAuditStepCount(IQueryable<IContent> dbContent, IQueryable<IAuditRecord> dbAuditRecord, bool showAllSites, int siteId)
        {
            // The default view counts all content; otherwise only content whose BelongSiteId
            // equals siteId is counted.
            var content = dbContent.Where(x => showAllSites || x.BelongSiteId.HasValue && x.BelongSiteId.Value == siteId);

            // Contents and records are both loaded into arrays, so the join and grouping below run
            // in memory.
            var contentSourceSiteIds = content.Select(content => new {content.ContentId, content.SourceSiteId}).ToArray();
            // Both Pass and DispatchPass records count here, and cancelled records are not
            // excluded.
            var records = dbAuditRecord.Where(record => record.AuditOperate == AuditOperate.DispatchPass || record.AuditOperate == AuditOperate.Pass)
                .Select(record => new {record.AdministratorId, record.ContentId}).ToArray();

            // GroupJoin with DefaultIfEmpty plus the tt != null filter acts as an inner join:
            // records on content outside the filtered set are dropped. Each remaining record
            // counts once under its (SourceSiteId, AdministratorId) pair; for example,
            // administrator 7 passing content A with no source site and B and C from source site 3
            // gives (7, null, 1) and (7, 3, 2).
            var adminAuditStepCounts = records
                .GroupJoin(contentSourceSiteIds, record => record.ContentId, content => content.ContentId, (record, temp) => new {record, temp})
                .SelectMany(a => a.temp.DefaultIfEmpty(), (a, tt) => new { a, tt })
                .Where(a => a.tt != null).Select(a => new {a.tt.SourceSiteId, AdministratorId = a.a.record.AdministratorId})
                .GroupBy(s=>new{s.SourceSiteId, s.AdministratorId})     
                .Select(gg => new AdminAuditStepCount
                {
                    AdministratorId = gg.Key.AdministratorId,
                    SourceSiteId = gg.Key.SourceSiteId,
                    Count = gg.Count()
                }).ToArray();

            return adminAuditStepCounts;
        }

        /// <summary>
        /// 获取管理员记件
        /// </summary>
        public IList<ArticleRecordsViewModel> GetArticleRecords(PaginationHelper paginationHelper,
            DateTime? publishTimeFrom, DateTime? publishTimeTo, IQueryable<IAuditRecord> dbAuditRecord, IQueryable<IContent> dbContent, int siteId, string nickName, string adminName, string departmentName, ExportContext exportContext)
        {
            // A null content query yields an empty list before any database work.
            if (dbContent == null)
                return new List<ArticleRecordsViewModel>();

            var showAllSites = User.IsDefault();
            var adminAuditStepCounts = GetAdminAuditStepCount(dbContent, dbAuditRecord, showAllSites, siteId);

            // Default users read global department categories, others site ones.
            var deptCategoryType = showAllSites ? DepartmentCategoryType.Global : DepartmentCategoryType.Site;

            var depts = Repository.DbContext.GlobalDepartmentCategory.Include(d => d.Department).Where(d => d.DepartmentCategoryType == deptCategoryType && d.GlobalDepartmentType == GlobalDepartmentType.DataCenter && d.Department.IsAvailability).Select(d => d.DepartmentId).AsNoTracking();
            // These are the administrators of available data-center departments of that category.
            // They are excluded from every first-audit count below.
            var includeAdminIds = Repository.DbContext.Administrators.Where(a => a.DepartmentId.HasValue && depts.Contains(a.DepartmentId.Value)).Select(a => a.AdministratorId as int?).AsNoTracking().ToArray();

            var query = Repository.DbContext.Administrators.AsNoTracking().Include(a => a.Role).Select(a =>
                new
                {
                    AdministratorId = a.AdministratorId,
                    NickName = a.NickName,
                    AdministratorName = a.AdministratorName,
                    DepartmentId = a.DepartmentId
                });

            if (!nickName.IsNullOrEmpty())
                query = query.Where(m => m.NickName.Contains(nickName));
            if (!adminName.IsNullOrEmpty())
                query = query.Where(m => m.AdministratorName.Contains(adminName));
            if (!departmentName.IsNullOrEmpty())
            {
                // FirstOrDefault takes one department whose name is exactly equal. When none
                // exists, the department filter is skipped and all administrators stay.
                var dept = Repository.DbContext.Departments.FirstOrDefault(d => d.DepartmentName == departmentName);
                if (dept != null)
                {
                    // Only direct children of that department are added, not deeper levels.
                    var depids = Repository.DbContext.Departments.Where(d => d.ParentId == dept.DepartmentId).Select(d => d.DepartmentId).AsNoTracking();

                    query = query.Where(m => m.DepartmentId == dept.DepartmentId || (m.DepartmentId.HasValue && depids.Contains(m.DepartmentId.Value)));
                }
            }
            // This yields one administrator id per distinct (administrator, content) pair. The
            // content must belong to siteId and have no row with the same ContentId on another
            // site; GroupJoin with DefaultIfEmpty and tt == null enforces that. The record must be
            // a non-cancelled Pass whose administrator is not null and not in includeAdminIds.
            var firstAuditCounts = dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId == siteId).Join(dbAuditRecord.Where(r => !r.Cancel && r.AuditOperate == AuditOperate.Pass), c => c.ContentId, r => r.ContentId, (c, r) => new { c, r })
                .GroupJoin(dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId != siteId), cr => cr.c.ContentId, dc => dc.ContentId, (crc, t) => new { crc, t })
                .SelectMany(a => a.t.DefaultIfEmpty(), (a, tt) => new { a, tt })
                .Where(a => a.tt == null && (a.a.crc.r.AdministratorId != null && !includeAdminIds.Contains(a.a.crc.r.AdministratorId))).GroupBy(a => new { AdministratorId = a.a.crc.r.AdministratorId, ContentId = a.a.crc.c.ContentId }).Select(a => a.Key.AdministratorId).AsNoTracking();

            // The set holds public information with no review site, plus public information whose
            // ContentId appears in DeletedInfos as PublicInformation.
            var dbPublicInformations = Repository.DbContext.PublicInformation.Where(c => c.ReviewSiteId == null);
            var dbDeletedPublicInformationtions = Repository.DbContext.DeletedInfos.Where(m => m.InfoType == "PublicInformation").Select(m => m.InfoId);
            var alldbDeletedPublicInformationtions = dbPublicInformations;
            if (dbDeletedPublicInformationtions != null)
                alldbDeletedPublicInformationtions = dbPublicInformations.Union(Repository.DbContext.PublicInformation.Where(m => dbDeletedPublicInformationtions.Contains(m.ContentId)));

            // An administrator is kept when either count is non-zero; for example, SFC 0 with SM 2
            // stays, while 0 and 0 is removed.
            query = query.Select(m => new
            {
                Record = m,
                SFC = firstAuditCounts.Count(a => a == m.AdministratorId),
                SM = alldbDeletedPublicInformationtions.Count(a => a.SourceAdministratorId == m.AdministratorId)
            })
                .Where(m => m.SFC != 0 || m.SM != 0)
                .Select(m => new
                {
                    AdministratorId = m.Record.AdministratorId,
                    NickName = m.Record.NickName,
                    AdministratorName = m.Record.AdministratorName,
                    DepartmentId = m.Record.DepartmentId
                });

            // Inner join with Roles, so administrators without a matching role are dropped.
            var queryData = from a in query
                            join adm in Repository.DbContext.Administrators on a.AdministratorId equals adm.AdministratorId
                            join role in Repository.DbContext.Roles on adm.RoleId equals role.RoleId
                            select new
                            {
                                AdministratorId = a.AdministratorId,
                                AdministratorName = a.AdministratorName,
                                NickName = a.NickName,
                                DepartmentId = a.DepartmentId,

                                RoleName = role.RoleName
                            };

            // FirstAuditCount repeats the firstAuditCounts pipeline restricted to this
            // administrator. SecendAuditCount sums step counts with a source site and SendCount
            // those without; ?? 0 gives 0 when there are none. For example, entries (7, null, 1)
            // and (7, 3, 2) give SecendAuditCount 2 and SendCount 1. BackSendCount and
            // PublicInformationCount hold the same public-information count.
            var ret = queryData.Select(o => new ArticleRecordsViewModel
                            {
                                AdministratorId = o.AdministratorId,
                                AdministratorName = o.AdministratorName,
                                NickName = o.NickName,
                                DepartmentId = o.DepartmentId,
                                RoleName = o.RoleName,
                                FirstAuditCount =
                                dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId == siteId).Join(dbAuditRecord.Where(r => !r.Cancel && r.AuditOperate == AuditOperate.Pass), c => c.ContentId, r => r.ContentId, (c, r) => new { c, r })
                                .GroupJoin(dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId != siteId), cr => cr.c.ContentId, dc => dc.ContentId, (crc, t) => new { crc, t })
                                .SelectMany(a => a.t.DefaultIfEmpty(), (a, tt) => new { a, tt })
                                .Where(a => a.tt == null && (a.a.crc.r.AdministratorId != null && a.a.crc.r.AdministratorId == o.AdministratorId && !includeAdminIds.Contains(a.a.crc.r.AdministratorId))).GroupBy(a => new { AdministratorId = a.a.crc.r.AdministratorId, ContentId = a.a.crc.c.ContentId }).Select(a => a.Key.AdministratorId).Count(),
                                SecendAuditCount = adminAuditStepCounts.Where(x => x.AdministratorId == o.AdministratorId && x.SourceSiteId.HasValue).Sum(x => (int?)x.Count) ?? 0,
                                SendCount = adminAuditStepCounts.Where(x => x.AdministratorId == o.AdministratorId && !x.SourceSiteId.HasValue).Sum(x => (int?)x.Count) ?? 0,
                                BackSendCount = alldbDeletedPublicInformationtions.Where(a => a.SourceAdministratorId == o.AdministratorId).Count(),
                                PublicInformationCount = alldbDeletedPublicInformationtions.Where(a => a.SourceAdministratorId == o.AdministratorId).Count(),
                            });

            return paginationHelper.GetPaginationInfo(ret).ToList();
        }

        /// <summary>
        /// 获取科室
        /// </summary>
        /// <param name="paginationHelper"></param>
        /// <param name="publishTimeFrom"></param>
        /// <param name="publishTimeTo"></param>
        /// <param name="dbAuditRecord"></param>
        /// <param name="dbContent"></param>
        /// <param name="siteId"></param>
        /// <param name="nickName"></param>
        /// <param name="adminName"></param>
        /// <param name="departmentName"></param>
        /// <returns></returns>
        public IList<ArticleRecordsDesViewModel> GetArticleRecordsDeps(PaginationHelper paginationHelper,
            DateTime? publishTimeFrom, DateTime? publishTimeTo, IQueryable<IAuditRecord> dbAuditRecord, IQueryable<IContent> dbContent, int siteId, string nickName, string adminName, string departmentName, ExportContext exportContext)
        {
            // A null content query yields an empty list before any database work.
            if (dbContent == null)
                return new List<ArticleRecordsDesViewModel>();

            var showAllSites = User.IsDefault();
            var adminAuditStepCounts = GetAdminAuditStepCount(dbContent, dbAuditRecord, showAllSites, siteId);
            var deptCategoryType = showAllSites ? DepartmentCategoryType.Global : DepartmentCategoryType.Site;
            var depts = Repository.DbContext.GlobalDepartmentCategory.Include(d => d.Department).Where(d => d.DepartmentCategoryType == deptCategoryType && d.GlobalDepartmentType == GlobalDepartmentType.DataCenter && d.Department.IsAvailability).Select(d => d.DepartmentId).AsNoTracking();
            var includeAdminIds = Repository.DbContext.Administrators.Where(a => a.DepartmentId.HasValue && depts.Contains(a.DepartmentId.Value)).Select(a => a.AdministratorId as int?).AsNoTracking().ToArray();

            // Every administrator, unfiltered; only the count is used, as AdministratorCount.
            var query = Repository.DbContext.Administrators.AsNoTracking().Include(a => a.Role).Select(a =>
                new
                {
                    AdministratorId = a.AdministratorId,
                    DepartmentId = a.DepartmentId ?? -1
                });

            //步骤1:获取投2部门
            var insertDepts = Repository.DbContext.Departments.Where(s => s.IsAvailability == true && s.ParentId == 0).Select(s => (int?)s.DepartmentId);

            // Unlike GetArticleRecords, this uses an inner Join with other-site content. It keeps
            // non-cancelled Pass records on this site's content that also has a row with the same
            // ContentId on another site, excluding includeAdminIds.
            var firstAuditCounts = dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId == siteId)
                .Join(dbAuditRecord.Where(r => !r.Cancel && r.AuditOperate == AuditOperate.Pass), c => c.ContentId, r => r.ContentId, (c, r) => new { c, r })
                .Join(dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId != siteId), cr => cr.c.ContentId, dc => dc.ContentId, (crc, t) => new { crc, t })
                .Where(a => (a.crc.r.AdministratorId != null && !includeAdminIds.Contains(a.crc.r.AdministratorId)))
                .GroupBy(a => new { AdministratorId = a.crc.r.AdministratorId, ContentId = a.crc.c.ContentId }).Select(a => a.Key.AdministratorId).AsNoTracking();
            // These are the distinct departments of those administrators.
            var depIds = Repository.DbContext.Administrators.Where(s => s.DepartmentId != null && firstAuditCounts.Contains(s.AdministratorId)).Select(s => s.DepartmentId).Distinct();

            // Intersect keeps only available top-level departments (ParentId 0) that contain such
            // an administrator.
            var departments = insertDepts.Intersect(depIds);

            var dbDeletedPublicInformation = Repository.DbContext.DeletedInfos.Where(m => m.InfoType == "PublicInformation").Select(m => m.InfoId);
            var dbPublicInformation = Repository.DbContext.PublicInformation.Where(c => c.ReviewSiteId == null);

            var dbPublicInformations = dbPublicInformation;
            if (dbDeletedPublicInformation != null)
                dbPublicInformations = dbPublicInformation.Union(Repository.DbContext.PublicInformation.Where(m => dbDeletedPublicInformation.Contains(m.ContentId)));

            // These are the departments of administrators who are the source of any of those
            // public-information rows.
            var departments1 = Repository.DbContext.Administrators.Where(s => s.DepartmentId != null && dbPublicInformations.Select(m => m.SourceAdministratorId).Contains(s.AdministratorId)).Select(s => s.DepartmentId).Distinct();

            // Both department sets are united and loaded into a list, which the next query uses.
            var allDepartments = departments.Union(departments1).ToList();

            // Real names of unlocked administrators in those departments; only their count is
            // used, subtracted in SumReadyCount.
            var adminMembers = Repository.DbContext.Administrators.Where(s => s.Locked == false && allDepartments.Contains(s.DepartmentId.Value)).Select(s => s.RealName);

            var datalist = new List<ArticleRecordsDesViewModel>();
            // This is the same distinct (administrator, content) pipeline as in GetArticleRecords,
            // counted over all administrators: content of this site with no row on another site.
            var firstAuditCount =
                dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId == siteId)
                    .Join(dbAuditRecord.Where(r => !r.Cancel && r.AuditOperate == AuditOperate.Pass), c => c.ContentId,
                        r => r.ContentId, (c, r) => new {c, r})
                    .GroupJoin(dbContent.Where(m => m.BelongSiteId.HasValue && m.BelongSiteId != siteId),
                        cr => cr.c.ContentId, dc => dc.ContentId, (crc, t) => new {crc, t})
                    .SelectMany(a => a.t.DefaultIfEmpty(), (a, tt) => new {a, tt})
                    .Where(a => a.tt == null && (a.a.crc.r.AdministratorId != null &&
                                                 !includeAdminIds.Contains(a.a.crc.r.AdministratorId)))
                    .GroupBy(a => new {AdministratorId = a.a.crc.r.AdministratorId, ContentId = a.a.crc.c.ContentId})
                    .Select(a => a.Key.AdministratorId).AsNoTracking().Count();

            // The public-information set is rebuilt with the same rules as above for the totals.
            dbPublicInformations = Repository.DbContext.PublicInformation.Where(c => c.ReviewSiteId == null);
            var dbDeletedPublicInformationtions = Repository.DbContext.DeletedInfos.Where(m => m.InfoType == "PublicInformation").Select(m => m.InfoId);
            var alldbDeletedPublicInformationtions = dbPublicInformations;
            if (dbDeletedPublicInformationtions != null)
                alldbDeletedPublicInformationtions = dbPublicInformations.Union(Repository.DbContext.PublicInformation.Where(m => dbDeletedPublicInformationtions.Contains(m.ContentId)));

            // Step counts are split into entries without a source site (center) and with one
            // (site), and each sum is 0 when empty.
            var centerSendCount = adminAuditStepCounts.Where(x => !x.SourceSiteId.HasValue).Sum(x => (int?)x.Count) ?? 0;
            var siteSendCount = adminAuditStepCounts.Where(x => x.SourceSiteId.HasValue).Sum(x => (int?)x.Count) ?? 0;
            var sendCount = siteSendCount + centerSendCount;
            // A single summary row is returned. DepartSMCount and SendBackCount both hold the
            // public-information count. SumReadyCount is firstAuditCount minus the member count
            // plus sendCount plus that count; for example, 10 - 3 + 5 + 4 = 16.
            datalist.Add(
                new ArticleRecordsDesViewModel
                {
                    AdministratorCount = query.Count(),
                    KeshiCount = 49,
                    DepartMCount = firstAuditCount,
                    DepartSMCount = alldbDeletedPublicInformationtions.Count(),
                    CenterSendCount = centerSendCount,
                    SiteSendCount = siteSendCount,
                    SendCount = sendCount,
                    SendBackCount = alldbDeletedPublicInformationtions.Count(),
                    SumReadyCount = firstAuditCount - adminMembers.Count()
                        + sendCount
                        + alldbDeletedPublicInformationtions.Count(),
                    Administrator = null
                });

            return datalist;
        }

        #region 文章稿件统计
        /// <summary>
        /// 文章稿件统计
        /// </summary>
        /// <param name="paginationHelper"></param>
        /// <param name="timeFrom"></param>
        /// <param name="timeTo"></param>
        /// <returns></returns>
        public IList<ArticleManuscriptStatisticsViewModel> GetArticleManuscriptStatisticsList(
            PaginationHelper paginationHelper, DateTime? timeFrom, DateTime? timeTo, int siteId, ExportContext exportContext)
        {
            var dbContext = Repository.DbContext;

            //文章
            var dbArticle = Repository.DbContext.Articles.Where(m => m.BelongSiteId == siteId);
            // Each type count is the total of that type on siteId, with no time filter, and every
            // result row carries the same totals.
            var articleCount = dbArticle.AsNoTracking().Select(a => a.ContentId).Count();

            //视频
            var dbVideo = Repository.DbContext.Videos.Where(m => m.BelongSiteId == siteId);
            var videoCount = dbVideo.AsNoTracking().Select(a => a.ContentId).Count();

            //图集
            var dbPhoto = Repository.DbContext.Photoes.Where(m => m.BelongSiteId == siteId);
            var photoCount = dbPhoto.AsNoTracking().Select(a => a.ContentId).Count();

            //公开
            var dbPublic = Repository.DbContext.PublicInformation.Where(m => m.BelongSiteId == siteId);
            var publicCount = dbPublic.AsNoTracking().Select(a => a.ContentId).Count();

            //解读
            var dbArchive = Repository.DbContext.Archives.Where(m => m.BelongSiteId == siteId);
            var archiveCount = dbArchive.AsNoTracking().Select(a => a.ContentId).Count();

            // Approvals are joined with each content type on ContentId alone and filtered by
            // AuditTime. Each result is loaded and appended to one in-memory list of new
            // ApproveData objects. The time range applies to the approval, not to publishing.
            var data = new List<ApproveData>();
            data.AddRange(Repository.DbContext.ApproveDatas.Join(dbArticle,
                        o => new { o.ContentId },
                        i => new { i.ContentId },
                        (o, i) => new ApproveData { AdministratorId = o.AdministratorId, ContentId = i.ContentId, AuditTime = o.AuditTime, ApproveDataId = o.ApproveDataId,Cancel = o.Cancel })
                    .WhereIf(timeFrom != null, m => m.AuditTime >= timeFrom)
                    .WhereIf(timeTo != null, m => m.AuditTime <= timeTo).AsNoTracking().ToList()
                    );
            data.AddRange(Repository.DbContext.ApproveDatas.Join(dbVideo,
                                o => new { o.ContentId },
                                i => new { i.ContentId },
                                (o, i) => new ApproveData { AdministratorId = o.AdministratorId, ContentId = i.ContentId, AuditTime = o.AuditTime, ApproveDataId = o.ApproveDataId, Cancel = o.Cancel })
                            .WhereIf(timeFrom != null, m => m.AuditTime >= timeFrom)
                            .WhereIf(timeTo != null, m => m.AuditTime <= timeTo)
                            .AsNoTracking().ToList()
                            );

            data.AddRange(Repository.DbContext.ApproveDatas.Join(dbPhoto,
                                o => new { o.ContentId },
                                i => new { i.ContentId },
                                (o, i) => new ApproveData { AdministratorId = o.AdministratorId, ContentId = i.ContentId, AuditTime = o.AuditTime, ApproveDataId = o.ApproveDataId, Cancel = o.Cancel })
                            .WhereIf(timeFrom != null, m => m.AuditTime >= timeFrom)
                            .WhereIf(timeTo != null, m => m.AuditTime <= timeTo).AsNoTracking().ToList()
                            );

            data.AddRange(Repository.DbContext.ApproveDatas.Join(dbPublic,
                                o => new { o.ContentId },
                                i => new { i.ContentId },
                                (o, i) => new ApproveData { AdministratorId = o.AdministratorId, ContentId = i.ContentId, AuditTime = o.AuditTime, ApproveDataId = o.ApproveDataId, Cancel = o.Cancel })
                            .WhereIf(timeFrom != null, m => m.AuditTime >= timeFrom)
                            .WhereIf(timeTo != null, m => m.AuditTime <= timeTo).AsNoTracking().ToList()
                            );

            data.AddRange(Repository.DbContext.ApproveDatas.Join(dbArchive,
                                o => new { o.ContentId },
                                i => new { i.ContentId },
                                (o, i) => new ApproveData { AdministratorId = o.AdministratorId, ContentId = i.ContentId, AuditTime = o.AuditTime, ApproveDataId = o.ApproveDataId, Cancel = o.Cancel })
                            .WhereIf(timeFrom != null, m => m.AuditTime >= timeFrom)
                            .WhereIf(timeTo != null, m => m.AuditTime <= timeTo).AsNoTracking().ToList()
                            );


            // ArticleScores stays a query here; the in-memory join below enumerates it.
            var dbScore = dbContext.ArticleScores;
            //得分
            var dbApproveData = from a in data
                where !a.Cancel
                group a by a.AdministratorId
                into g
                select
                new
                {
                    // Cancelled approvals are excluded before grouping. Each group counts an
                    // administrator's approvals and keeps the latest audit time.
                    AdministratorId = g.Key,
                    ArticleCount = g.Count(),
                    LastFirstAuditTime = g.Max(m => m.AuditTime)
                };


            // The inner join with ArticleScores on AdministratorId drops administrators who have
            // no score row. An administrator with several score rows appears once per row, each
            // copy carrying that row's Remark; two score rows give two rows with equal counts.
            var queryAdminStatics = from ad in dbApproveData
                                    join adm in dbContext.Administrators on ad.AdministratorId equals adm.AdministratorId
                                    join sc in dbScore
                                       on adm.AdministratorId equals sc.AdministratorId
                                    select new ScoreByApproveDataCountTempViewModel2
                                    {
                                        UserId = adm.AdministratorId,
                                        UserName = adm.AdministratorName,
                                        NickName = adm.NickName,
                                        RealName = adm.RealName,
                                        RoleId = adm.RoleId ?? -1,
                                        DepartmentId = adm.DepartmentId ?? -1,
                                        PublishCount = ad.ArticleCount,
                                        ScoreCount = ad.ArticleCount,
                                        LastFirstAuditTime = ad.LastFirstAuditTime,
                                        Remark = sc.Remark
                                    }
                ;


            // Role and department are left joins, so a missing match gives a null name instead of
            // dropping the row.
            var retList = from ad in queryAdminStatics
                          join aa in dbContext.Roles on ad.RoleId equals aa.RoleId into aaTemp
                          from a in aaTemp.DefaultIfEmpty()
                          join bb in dbContext.Departments on ad.DepartmentId equals bb.DepartmentId into bbTemp
                          from b in bbTemp.DefaultIfEmpty()
                          select new ArticleManuscriptStatisticsViewModel
                          {
                              NickName = ad.NickName,
                              RealName = ad.RealName,
                              RoleName = a == null ? null : a.RoleName,
                              DepartmentName = b == null ? null : b.DepartmentName,
                              ArticleCount = articleCount,
                              VideoCount = videoCount,
                              PhotoCount = photoCount,
                              PublicCount = publicCount,
                              ArchiveCount = archiveCount,
                              PublishCount = ad.PublishCount,
                              ScoreCount = ad.ScoreCount,
                              LastFirstAuditTime = ad.LastFirstAuditTime,
                              Remark = ad.Remark
                          };

            return paginationHelper.GetPaginationInfo(retList);
        }
        #endregion


        /// <summary>
        /// Holds one grouped result of GetAdminAuditStepCount: how many pass records an
        /// administrator has on content from one source site. SourceSiteId is null for content that
        /// has no source site.
        /// </summary>
        public class AdminAuditStepCount
        {
            /// <summary>
            /// 管理员Id
            /// </summary>
            public int AdministratorId { get; set; }

            /// <summary>
            /// 投稿站点Id
            /// </summary>
            public int? SourceSiteId { get; set; }

            /// <summary>
            /// 审核步骤
            /// </summary>
            public int Count { get; set; }
        }
    }
}
