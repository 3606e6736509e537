/*
 * Builds the auditor performance table. For each enabled administrator it counts audit records
 * whose audit time falls in a requested range, across six content types, and reports local totals
 * and site-reported totals as separate rows. GetScoreOfAuditors first reads sort and filter values
 * from the grid parameters. It turns the name and department filters into administrator id sets
 * folded into one audit-record predicate, then runs the same grouped join query over each content
 * table and its audit-record table. All grouped counts land in one list that the per-administrator
 * loop sums, and the finished rows are sorted in memory through GetOrderByExpression.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using Status = DradeZo.Modules.ContentManage.Models.Status;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        #region 审核人绩效统计
        #region 私有类型

        /// <summary>
        /// One grouped count from the audit query: the records of one administrator for one audit
        /// step and one source site. A null SourceSiteId is counted as local (本站); any value is
        /// counted as reported from a site (站点报送).
        /// </summary>
        private class AdminAuditStepCount
        {
            public int AdministratorId { get; set; }
            public int? SourceSiteId { get; set; }
            public int Count { get; set; }
        }
        private partial class ScoreByApproveDataCountTempViewModel
        {
            public int UserId { get; set; }
            public int? DepartmentId { get; set; }
            public int? SourceSiteId { get; set; }
            public Status ArticleStatus { get; set; }
        }
        #endregion

        /// <summary>
        /// Returns at most two rows per administrator, one local and one reported, each kept only
        /// when its total is above zero. With showAllSites false, only administrators whose SiteId
        /// equals the current site are listed; the audit records themselves are not filtered by
        /// site.
        /// </summary>
        public IList<ScoreOfAuditorViewModel> GetScoreOfAuditors(PageSearchParameters gridParameters, bool showAllSites = false)
        {
            #region 查询参数
            var sortColumn = gridParameters.SortColumn;
            var sortColumns = new[] { nameof(ScoreOfAuditorViewModel.TotalScore), nameof(ScoreOfAuditorViewModel.NickName) };
            var siteId = SiteContext.Current.SiteId;

            var publishTimeFrom = new DateTime(1000, 1, 1);
            var publishTimeTo = new DateTime(2999, 12, 31);
            var adminName = string.Empty;
            var departmentName = string.Empty;
            var nickName = string.Empty;

            if (!string.IsNullOrWhiteSpace(sortColumn))
            {
                foreach (var t in sortColumns)
                {
                    // A match is a case-insensitive equal or a case-sensitive prefix. The grid's
                    // SortColumn is blanked while the local sortColumn keeps the value, because
                    // these totals exist only on the rows built here, which are sorted at the end
                    // with the local copy.
                    if (string.Equals(sortColumn, t, StringComparison.OrdinalIgnoreCase) || sortColumn.StartsWith(t))
                    {
                        gridParameters.SortColumn = string.Empty;
                        break;
                    }
                }
            }


            //查询条件处理:PublishTime,DepartmentName,NickName
            if (gridParameters.Where != null && gridParameters.Where.Groups.Count > 0)
            {
                foreach (var searchRuleSet in gridParameters.Where.Groups)
                {
                    // Each group is keyed by the field of its first rule. PublishTime matches in
                    // any case and also needs a second rule; the other three fields match only
                    // with exact case. A later group for the same field overwrites an earlier one.
                    if (string.Equals(searchRuleSet.Rules[0].Field, nameof(IContent.PublishTime), StringComparison.OrdinalIgnoreCase))
                    {
                        // A PublishTime group is read as two rules, from and to. A value that
                        // fails to parse keeps the bound set above.
                        if (DateTime.TryParse(searchRuleSet.Rules[0].Data, out var timeFrom)) publishTimeFrom = timeFrom;
                        if (DateTime.TryParse(searchRuleSet.Rules[1].Data, out var timeTo)) publishTimeTo = timeTo;
                    }
                    if (searchRuleSet.Rules[0].Field == nameof(ScoreOfAuditorViewModel.NickName))
                    {
                        nickName = searchRuleSet.Rules[0].Data;
                    }
                    if (searchRuleSet.Rules[0].Field == nameof(ScoreOfAuditorViewModel.AdministratorName))
                    {
                        adminName = searchRuleSet.Rules[0].Data;
                    }
                    if (searchRuleSet.Rules[0].Field == nameof(ScoreOfAuditorViewModel.DepartmentName))
                    {
                        departmentName = searchRuleSet.Rules[0].Data;
                    }
                }
            }
            #endregion 查询参数

            // The enabled count only sizes the lists below. Six slots per administrator match the
            // six content types queried, but each type can return several steps and sites per
            // administrator, so the list may still grow.
            var adminCount = Repository.DbContext.Administrators.Count(n => n.Enable);
            var adminQuery = Repository.DbContext.Administrators.Where(n => n.Enable);



            //获取本站和报送 所有管理员在该时间段内的对应的审核步骤的记录数
            var adminAuditStepCounts = new List<AdminAuditStepCount>(adminCount * 6);

            // Select leaves this as a deferred sequence, so it is enumerated again by the
            // department filter and by ToArray below.
            var globalDepartments = globalDepartmentLogic.GetAll().Select(x => new { x.DepartmentId, x.DepartmentName });

            dispatchDepartmentAdministratorLogic.ClearCache();


            var adminDepts = dispatchDepartmentAdministratorLogic.GetAll().Select(x => new { x.AdministratorId, x.DepartmentId }).ToArray();

            //过滤条件：发布时间
            Expression<Func<IAuditRecord, bool>> predicate = x => x.AuditTime >= publishTimeFrom && x.AuditTime <= publishTimeTo;

            if (!string.IsNullOrWhiteSpace(nickName))///过滤条件：昵称
            {
                var adminIds = adminQuery.Where(admin => admin.NickName.Contains(nickName)).Select(x => x.AdministratorId).Distinct().ToArray();
                // Each name filter is joined with And, so several filters intersect and an
                // administrator must appear in every id set. An id set that matches nobody lets no
                // record through, and the result is empty.
                predicate = predicate.And(x => adminIds.Contains(x.AdministratorId));
            }
            if (!string.IsNullOrWhiteSpace(adminName))///过滤条件：管理员名
            {
                var adminIds = adminQuery.Where(admin => admin.AdministratorName.Contains(adminName)).Select(x => x.AdministratorId).Distinct().ToArray();
                predicate = predicate.And(x => adminIds.Contains(x.AdministratorId));
            }
            if (!string.IsNullOrWhiteSpace(departmentName))///过滤条件：部门名【部门表里可能会有相同的部门名】
            {
                // Department names can repeat, so every department whose name contains the text is
                // used. Its administrators are then found through the in-memory assignments in
                // adminDepts.
                var depts = globalDepartments.Where(x => x.DepartmentName.Contains(departmentName)).Select(x => x.DepartmentId);
                var includeAdminIds = (from x in adminDepts where depts.Contains(x.DepartmentId) select x.AdministratorId).Distinct().ToArray();
                predicate = predicate.And(x => includeAdminIds.Contains(x.AdministratorId));
            }


            var rows = new List<ScoreOfAuditorViewModel>(adminCount);


            #region 从各个审核记录表中取 审核次数+起评数

            //获取稿件审核统计结果
            Func<IQueryable<IContent>, IQueryable<IAuditRecord>, IList<AdminAuditStepCount>> arbl = (dbSet, auditRecords) =>
            {
                // Joins each content row to its filtered audit records on ContentId and counts
                // records per administrator, audit step and the content's source site. Because the
                // step is part of the key, an administrator who handled two steps on the same kind
                // of content gets two entries, which the loop below adds together.
                var query = from c in dbSet
                            join adr in auditRecords.Where(predicate) on c.ContentId equals adr.ContentId
                            group adr by new { adr.AdministratorId, adr.AuditProcessSteps, c.SourceSiteId }
                                into grouping
                            select new AdminAuditStepCount
                            {
                                AdministratorId = grouping.Key.AdministratorId,
                                SourceSiteId = grouping.Key.SourceSiteId,
                                Count = grouping.Count(),
                            };


                // ToList runs the query at once, so each of the six calls below issues its own
                // database query.
                var result = query.ToList();

                return result;
            };

            //获取本站稿件审核统计结果并缓存
            var articleAdminAuditStepCountsInLocalSite = arbl((articleLogic.Repository.DbSet),
                (articleAuditRecordLogic.Repository.DbSet));
            // The six results are appended to one list. Order does not matter, because the loop
            // only filters and sums it.
            adminAuditStepCounts.AddRange(articleAdminAuditStepCountsInLocalSite);

            //获取本站归档审核统计结果并缓存
            var archiveAdminAuditStepCountsInLocalSite = arbl((archiveLogic.Repository.DbSet),
                (archiveAuditRecordLogic.Repository.DbSet));
            adminAuditStepCounts.AddRange(archiveAdminAuditStepCountsInLocalSite);

            //获取本站资讯审核统计结果并缓存
            var contentAdminAuditStepCountsInLocalSite = arbl((contentLogic.Repository.DbSet),
                (contentAuditRecordLogic.Repository.DbSet));
            adminAuditStepCounts.AddRange(contentAdminAuditStepCountsInLocalSite);

            //获取本站图片审核统计结果并缓存
            var photoAdminAuditStepCountsInLocalSite = arbl((photoLogic.Repository.DbSet),
                (photoAuditRecordLogic.Repository.DbSet));
            adminAuditStepCounts.AddRange(photoAdminAuditStepCountsInLocalSite);

            //获取本站公告审核统计结果并缓存
            var publicInformationAdminAuditStepCountsInLocalSite = arbl((publicInformationLogic.Repository.DbSet),
                (publicInformationAuditRecordLogic.Repository.DbSet));
            adminAuditStepCounts.AddRange(publicInformationAdminAuditStepCountsInLocalSite);

            //获取本站视频审核统计结果并缓存
            var videoAdminAuditStepCountsInLocalSite = arbl((videoLogic.Repository.DbSet), (videoAuditRecordLogic.Repository.DbSet));
            adminAuditStepCounts.AddRange(videoAdminAuditStepCountsInLocalSite);
            #endregion



            // Administrators are loaded first and filtered by site afterwards in memory.
            var admins = adminQuery.Select(x => new
            { x.AdministratorId, x.AdministratorName, x.NickName, x.SiteId }).ToList()
                .Where(x => showAllSites || x.SiteId == siteId).ToArray();

            var departments = globalDepartments.ToArray();

            Expression<Func<AdminAuditStepCount, int, bool>> adminStepCountExpression = (x, adminId) => x.AdministratorId == adminId;
            // The compiled delegate is reused in every Any and Where below to match counts to the
            // current administrator.
            var delegateAdminStepCount = adminStepCountExpression.Compile();

            foreach (var admin in admins)
            {
                // An administrator in no department gets the label 无部门; several department names
                // are joined with commas.
                var deptIds = (from x in adminDepts where x.AdministratorId == admin.AdministratorId select x.DepartmentId).Distinct().ToArray();
                var deptNames = (from globalDept in departments
                                 where deptIds.Contains(globalDept.DepartmentId)
                                 select globalDept.DepartmentName
                    ).Distinct().ToArray();

                #region 本站统计

                // Each administrator is visited once, so this lookup normally finds nothing and a
                // new row is built. It only finds an earlier row if admins holds the same id
                // twice.
                var tempStatsOfCode = rows.FirstOrDefault(x => x.AdministratorId == admin.AdministratorId && x.Source == "本站");
                if (tempStatsOfCode == null && adminAuditStepCounts.Any(x => delegateAdminStepCount(x, admin.AdministratorId) && x.SourceSiteId == null))
                {
                    tempStatsOfCode = new ScoreOfAuditorViewModel
                    {
                        AdministratorId = admin.AdministratorId,
                        AdministratorName = admin.AdministratorName,
                        NickName = admin.NickName,
                        DepartmentName = deptNames.Any() ? string.Join(",", deptNames) : "无部门",
                        Source = "本站",
                    };
                    //投稿数：本站审核人的被审核对象 或  其他审核人的被退稿记录    
                    tempStatsOfCode.TotalScore = adminAuditStepCounts.Where(x => delegateAdminStepCount(x, admin.AdministratorId) && x.SourceSiteId == null).Sum(x => x.Count);
                    // Example: counts for administrator 7 of (step 1, local, 3), (step 2, local,
                    // 2) and (step 1, site 5, 4) give a 本站 row of 3 + 2 = 5 and a 站点报送 row of 4.
                    if (tempStatsOfCode.TotalScore > 0)
                    {
                        rows.Add(tempStatsOfCode);
                    }
                }

                #endregion


                #region 站点报送统计

                var tempStatsSite = rows.FirstOrDefault(x => x.AdministratorId == admin.AdministratorId && x.Source == "站点报送");
                if (tempStatsSite == null)
                {
                    // With no reported count, continue ends this iteration, and no reported row is
                    // added for this administrator.
                    if (!adminAuditStepCounts.Any(x => delegateAdminStepCount(x, admin.AdministratorId) && x.SourceSiteId != null)) continue;
                    tempStatsSite = new ScoreOfAuditorViewModel
                    {
                        AdministratorId = admin.AdministratorId,
                        AdministratorName = admin.AdministratorName,
                        NickName = admin.NickName,
                        DepartmentName = deptNames.Any() ? string.Join(",", deptNames) : "无部门",
                        Source = "站点报送",
                    };

                    //投稿数：站点审核发布数综合
                    tempStatsSite.TotalScore = adminAuditStepCounts.Where(x => delegateAdminStepCount(x, admin.AdministratorId) && x.SourceSiteId != null).Sum(x => x.Count);
                    if (tempStatsSite.TotalScore > 0)
                    {
                        rows.Add(tempStatsSite);
                    }
                }
                #endregion
            }

            #region 支持客户端排序

            if (string.IsNullOrEmpty(sortColumn))
            {
                sortColumn = nameof(ScoreOfAuditorViewModel.TotalScore);
            }

            var saExpression = GetOrderByExpression<ScoreOfAuditorViewModel>(sortColumn);
            // Only a null order or the exact string asc sorts ascending; any other value,
            // including ASC, sorts descending.
            rows = (gridParameters.SortOrder ?? "asc").Equals("asc")
                ? rows.OrderBy(saExpression).ToList()
                : rows.OrderByDescending(saExpression).ToList();
            #endregion

            return rows;
        }

        /// <summary>  
        /// 根据指定列名字符串确定排序规则  
        /// </summary>  
        private Func<T, object> GetOrderByExpression<T>(string columnName)
        {
            // Builds and compiles x => (object)x.columnName. Expression.Property throws if T has
            // no property of that name, so sortColumn must name a property of
            // ScoreOfAuditorViewModel. The boxing lets numeric and string columns share one key
            // type.
            var parameter = Expression.Parameter(typeof(T), "x");
            var body = Expression.Convert(Expression.Property(parameter, columnName), typeof(object));
            var orderByExp = Expression.Lambda<Func<T, object>>(body, parameter);
            return orderByExp.Compile();
        }

        private string GetDepartmentName(int? departmentId)
        {
            // Returns null both for a null id and when no department with that id is found.
            if (departmentId != null)
            {
                return globalDepartmentLogic.GetEntity(n => n.DepartmentId == departmentId)?.DepartmentName;
            }
            else
                return null;
        }
        #endregion
    }
}
