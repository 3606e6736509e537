/*
 * Builds the admin statistics for article review: per-inputter daily status counts, per-department
 * first- and second-stage approval counts, department and inputter score totals, and per-site
 * approval counts for inputter pay. Every article query passes the repository a filter requiring a
 * NewsChannel, then narrows by site and date range. Most methods filter and group in the database,
 * call ToList, and reshape the rows through further in-memory groupings. Four methods page their
 * final rows through ToPagedData and copy its Data and Total into a result view model;
 * CountByDepartment and ScoreOfDepartment return unpaged sequences. The methods share only the
 * repositories, and none needs another to be called first.
 */
using System;
using System.Collections.Generic;
using DradeZo.Foundation.Data.Intefaces;
using System.Linq;
using DradeZo.Foundation.EntityFramework;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Core;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Administration.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章评分流程
    ///</summary>
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        #region 录入人员统计
        /// <summary>
        /// 信息审核统计
        /// </summary>
        public virtual AuditRecordResultViewModel CountByInputter(int currentPage, int pageSize, int? inputter, DateTime? startDate, DateTime? endDate, string articleTitle, Status? status, int? departmentId, int? siteId)
        {
            // The date key becomes Day.ToString(), which is only the day of the month, so the last
            // GroupBy also keys on year and month to keep 3 March and 3 April apart. Grouping by
            // date and status runs in the database; the later steps run in
            // memory after ToList.
            var query = _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
                .Where(x => (inputter == null || x.InputerId == inputter)
                && (status == null || x.Status == status)
                && (startDate == null || x.InputTime >= startDate)
                && (endDate == null || x.InputTime <= endDate)
                && (x.NewsChannel.SiteId == siteId)
                && (string.IsNullOrEmpty(articleTitle) || x.Title.Contains(articleTitle)))
                .GroupBy(x => new { x.InputerId, x.Inputer.Name, x.Status, x.InputTime.Value.Date })
                .Select(x => new
                {
                    StatusCount = x.Count(),
                    InputerId = x.Key.InputerId,
                    Name = x.Key.Name,
                    Status = x.Key.Status,
                    InputTime = x.Key.Date
                }).ToList()
                .GroupBy(x => new { x.InputerId, x.Name, x.InputTime.Year, x.InputTime.Month, x.InputTime.Day })
                .Select(x => new
                {
                    InputerId = x.Key.InputerId,
                    Name = x.Key.Name,
                    Year = x.Key.Year,
                    Month = x.Key.Month,
                    Date = x.Key.Day.ToString(),
                    Status = x.Select(y => new
                    {
                        StatusId = y.Status,
                        count = y.StatusCount
                    })
                }).ToList()
                .GroupBy(x => new { x.InputerId, x.Name, x.Year, x.Month, x.Date })
                .Select(x => new AuditRecordViewModel
                {
                    InputerId = x.Key.InputerId,
                    Inputer = x.Key.Name,
                    Date = x.Key.Date,
                    Counts = x.Select(y => y.Status)
                });
            // Paging runs over the in-memory rows, one per inputter per day, so pageSize counts
            // those rows rather than articles. The last GroupBy repeats the unique key of the step
            // before it, so each group holds a single element and each row's Counts contains
            // exactly one inner sequence of status counts.
            var finalQuery = query.ToPagedData(currentPage, pageSize);

            AuditRecordResultViewModel result = new AuditRecordResultViewModel();
            result.AuditRecords = finalQuery.Data.ToList();
            result.Total = finalQuery.Total;

            return result;
        }

        /// <summary>
        /// 部门领导统计
        /// </summary>
        public virtual IEnumerable<CountByDepartmentApproveViewModel> CountByDepartment(int? siteId, DateTime? startTime, DateTime? endTime)
        {
            // Second-stage counts cover the site's articles whose SecondStatus is no longer
            // WaitingApprove, with the range applied to SecondApprovedTime. The database counts
            // per status, inputter and inputter's department. In memory these become per-inputter
            // status lists, which are then grouped by department id so that each key can be
            // matched to a department below. Example: an inputter with 3 approved and 1 unapproved
            // second-stage decision yields one inputter entry with two status counts under that
            // inputter's department.
            var secondStatusCountQuery = _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
              .Where(x => x.NewsChannel.SiteId == siteId)
              .Where(x => x.SecondStatus != Status.WaitingApprove)
              .Where(x => (!startTime.HasValue || x.SecondApprovedTime >= startTime)
                   && (!endTime.HasValue || x.SecondApprovedTime <= endTime))
              .GroupBy(x => new { x.SecondStatus, x.InputerId, x.Inputer.DepartmentId })
              .Select(x => new
              {
                  Status = x.Key.SecondStatus,
                  InputterId = x.Key.InputerId,
                  DepartmentId = x.Key.DepartmentId,
                  StatusCount = x.Count()
              }).ToList()
              .GroupBy(x => new { x.DepartmentId, x.InputterId })
              .Select(x => new
              {
                  InputterId = x.Key.InputterId,
                  DepartmentId = x.Key.DepartmentId,
                  StatusCounts = x.Select(y => new
                  {
                      StatusId = y.Status,
                      count = y.StatusCount
                  })
              }).ToList()
              .GroupBy(x => x.DepartmentId);

            // Same shape for first-stage decisions, filtered on FirstStatus and FirstApprovedTime.
            // The same article can appear in both queries with different statuses and dates.
            var firstStatusCountQuery = _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
              .Where(x => x.NewsChannel.SiteId == siteId)
              .Where(x => x.FirstStatus != Status.WaitingApprove)
              .Where(x => (!startTime.HasValue || x.FirstApprovedTime >= startTime)
                    && (!endTime.HasValue || x.FirstApprovedTime <= endTime))
              .GroupBy(x => new { x.FirstStatus, x.InputerId, x.Inputer.DepartmentId })
              .Select(x => new
              {
                  Status = x.Key.FirstStatus,
                  InputterId = x.Key.InputerId,
                  DepartmentId = x.Key.DepartmentId,
                  StatusCount = x.Count()
              }).ToList()
              .GroupBy(x => new { x.DepartmentId, x.InputterId })
              .Select(x => new
              {
                  InputterId = x.Key.InputterId,
                  DepartmentId = x.Key.DepartmentId,
                  StatusCounts = x.Select(y => new
                  {
                      StatusId = y.Status,
                      count = y.StatusCount
                  })
              }).ToList()
              .GroupBy(x => x.DepartmentId);

            // Departments come from their own repository, keyed by SessionId equal to siteId, so a
            // department gets a row even when no article counts match it; ConvertToCountViewModel
            // then receives an empty sequence for it.
            var firstApproveQuery = _GlobalDepartmentRepository.GetModels().Where(x => x.SessionId == siteId)
                .Select(x => new CountByDepartmentApproveViewModel
                {
                    Id = x.Id,
                    DepartmentName = x.Name
                }).ToList();
            foreach (var item in firstApproveQuery)
            {
                // StatusCount is built from the second-stage groups and StatusCountFromSecondUser
                // from the first-stage groups. Both Where calls run over groupings that are
                // already in memory.
                item.StatusCount = ConvertToCountViewModel(secondStatusCountQuery.Where(x => x.Key == item.Id));
                item.StatusCountFromSecondUser = ConvertToCountViewModel(firstStatusCountQuery.Where(x => x.Key == item.Id));

                foreach (var statusCount in item.StatusCount)
                {
                    // SingleOrDefault throws InvalidOperationException if more than one
                    // first-stage entry has this Status. When one matches, its Status2 replaces
                    // the second-stage entry's Status2; entries without a first-stage match keep
                    // their own value.
                    var firstCount = item.StatusCountFromSecondUser.SingleOrDefault(x => x.Status == statusCount.Status);
                    if (firstCount != null)
                        statusCount.Status2 = firstCount.Status2;
                }
            }
            // The departments are returned as the list already built, including those whose count
            // lists stayed empty.
            return firstApproveQuery;
        }

        /// <summary>
        /// 部门领导统计
        /// </summary>
        public virtual AuditRecordResultViewModel CountByDepartmentStatus(int? siteId, int currentPage, int pageSize, DateTime? startTime, DateTime? endTime)
        {
            // Pages are days, not articles. Paging applies after grouping by date, so
            // pageSize counts days that have at least one second-stage decision.
            var query = _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
                .Where(x => x.NewsChannel.SiteId == siteId)
                .Where(x => x.SecondStatus != Status.WaitingApprove)
                .Where(x => (!startTime.HasValue || x.SecondApprovedTime >= startTime)
                && (!endTime.HasValue || x.SecondApprovedTime <= endTime))
                .GroupBy(x => new { x.InputerId, x.Inputer.Name, Status = x.SecondStatus, x.SecondApprovedTime.Value.Date })
                .Select(x => new
                {
                    Status = x.Key.Status,
                    InputerId = x.Key.InputerId,
                    InputerName = x.Key.Name,
                    Date = x.Key.Date,
                    StatusCount = x.Count()
                }).ToList()
                .GroupBy(x => new { x.InputerId, x.InputerName, x.Date.Year, x.Date.Month, x.Date.Day })
                .Select(x => new
                {
                    InputerId = x.Key.InputerId,
                    InputerName = x.Key.InputerName,
                    Year = x.Key.Year,
                    Month = x.Key.Month,
                    Date = x.Key.Day.ToString(),
                    Status = x.Select(y => new
                    {
                        StatusId = y.Status,
                        count = y.StatusCount
                    })
                }).ToList().GroupBy(x => new { x.Year, x.Month, x.Date })
                .Select(x => new
                {
                    Year = x.Key.Year,
                    Month = x.Key.Month,
                    Date = x.Key.Date,
                    Inputters = x.Select(y => new
                    {
                        Inputter = y.InputerName,
                        InputterId = y.InputerId,
                        Counts = y.Status
                    })
                })
                .ToPagedData(currentPage, pageSize);

            // First-stage counterpart of the query above, filtered on FirstStatus and
            // FirstApprovedTime. It is not paged, so it covers every day in the range. The
            // database part runs at its ToList, but the final GroupBy by date and the Select stay
            // lazy and are redone each time temp is enumerated.
            var queryStatus1 = _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
           .Where(x => x.NewsChannel.SiteId == siteId)
           .Where(x => x.FirstStatus != Status.WaitingApprove)
           .Where(x => (!startTime.HasValue || x.FirstApprovedTime >= startTime)
           && (!endTime.HasValue || x.FirstApprovedTime <= endTime))
           .GroupBy(x => new { x.InputerId, x.Inputer.Name, Status = x.FirstStatus, x.FirstApprovedTime.Value.Date })
           .Select(x => new
           {
               Status = x.Key.Status,
               InputerId = x.Key.InputerId,
               InputerName = x.Key.Name,
               Date = x.Key.Date,
               StatusCount = x.Count()
           }).ToList()
           .GroupBy(x => new { x.InputerId, x.InputerName, x.Date.Year, x.Date.Month, x.Date.Day })
           .Select(x => new
           {
               InputerId = x.Key.InputerId,
               InputerName = x.Key.InputerName,
               Year = x.Key.Year,
               Month = x.Key.Month,
               Date = x.Key.Day.ToString(),
               Status = x.Select(y => new
               {
                   StatusId = y.Status,
                   count = y.StatusCount
               })
           }).ToList().GroupBy(x => new { x.Year, x.Month, x.Date })
           .Select(x => new
           {
               Year = x.Key.Year,
               Month = x.Key.Month,
               Date = x.Key.Date,
               Inputters = x.Select(y => new
               {
                   Inputter = y.InputerName,
                   InputterId = y.InputerId,
                   Counts = y.Status
               })
           });

            // Pairs each paged day with the first-stage group of the same date. Days without
            // first-stage decisions get no pair.
            var temp = from x in query.Data
                       from y in queryStatus1
                       where x.Year == y.Year && x.Month == y.Month && x.Date == y.Date
                       select new { x = x, y = y };

            // Each paged day becomes one record with one CountViewModel per inputter who had
            // second-stage decisions that day. Year and Month are not copied, so the record keeps
            // only the day-of-month string in Date. This Select stays deferred until the ToList
            // that fills AuditRecords.
            var resultQuery = query.Data.Select(x => new AuditRecordViewModel
            {
                Date = x.Date,
                Counts = x.Inputters.Select(y =>
                {
                    // Both sides are grouped by date, so at most one pair matches a day
                    // and SingleOrDefault finds one or none. The flattened counts cover this
                    // inputter on that day. temp is deferred, so each call re-runs the cross join
                    // over the paged days.
                    var StatusCountFromSecondUser = temp.FirstOrDefault(z => x.Year == z.y.Year && x.Month == z.y.Month && x.Date == z.y.Date) != null ? temp.SingleOrDefault(z => x.Year == z.y.Year && x.Month == z.y.Month && x.Date == z.y.Date).y.Inputters.Where(z => z.InputterId == y.InputterId).SelectMany(z => z.Counts) : null;
                    // Takes the first first-stage entry of that day, from this inputter, whose
                    // status also occurs among this inputter's second-stage counts. Only that
                    // entry's count becomes Status1.
                    var StatusCount1 = StatusCountFromSecondUser != null ? StatusCountFromSecondUser.FirstOrDefault(z => y.Counts.FirstOrDefault(t => t.StatusId == z.StatusId) != null) : null;
                    // y.Counts comes from a non-empty group, so First does not throw, and Status
                    // is whichever status is listed first for this inputter. Example: an inputter
                    // has 3 approved and 1 unapproved second-stage decision and 2 first-stage
                    // approvals on one day. Status2 is 4, and Approved is the matched status, so
                    // Status1 is 2.
                    return new CountViewModel
                    {
                        Status = y.Counts.First().StatusId,
                        Status1 = StatusCount1 != null ? StatusCount1.count : 0,
                        Status2 = y.Counts.Sum(z => z.count)
                    };
                })
            });

            var result = new AuditRecordResultViewModel();
            result.AuditRecords = resultQuery.ToList();
            // Total is the count of paged days taken from query, not the number of inputter
            // entries.
            result.Total = query.Total;

            return result;
        }

        public virtual IEnumerable<ScoreOfDepartmentViewModel> ScoreOfDepartment(int? siteId, DateTime? startDate, DateTime? endDate)
        {
            // Runs as one database query, deferred until the caller enumerates the result, with
            // the date range on InputTime. For each article, a stage adds its score only when that
            // stage is Approved, and the second stage adds one to the success or fail count. Rows
            // are grouped by the inputter's Department entity. Example: one article scored 5 and 3
            // with both stages approved, and one article unapproved at the second stage, give
            // Score 3, ApproveScore 5, success 1, fail 1. Both department ids take the
            // department's own Id; FirstApproveDepartmentName is its parent's Name.
            return _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
               .Where(x => x.NewsChannel.SiteId == siteId)
               .Where(x => (!startDate.HasValue || x.InputTime >= startDate)
                  && (!endDate.HasValue || x.InputTime <= endDate))
               .Select(x => new
               {
                   Department = x.Inputer.Department,
                   StatusCount1 = x.FirstStatus == Status.Approved ? x.FirstApproveScore : 0,
                   StatusCount2 = x.SecondStatus == Status.Approved ? x.SecondApproveScore : 0,
                   SecondStatusCount = x.SecondStatus == Status.Approved ? 1 : 0,
                   SecondUnStatusCount = x.SecondStatus == Status.Unapproved ? 1 : 0
               })
               .GroupBy(x => x.Department)
               .Select(x => new ScoreOfDepartmentViewModel
               {
                   Score = x.Sum(y => y.StatusCount2),
                   ApproveDepartmentId = x.Key.Id,
                   ApproveDepartmentName = x.Key.Name,
                   ApproveScore = x.Sum(y => y.StatusCount1),
                   ApproveSuccessCount = x.Sum(y => y.SecondStatusCount),
                   ApproveFailCount = x.Sum(y => y.SecondUnStatusCount),
                   FirstApproveDepartmentId = x.Key.Id,
                   FirstApproveDepartmentName = x.Key.Parent.Name
               });

        }

        #region 录入员部门评分统计 

        /// <summary>
        /// 录入员部门评分统计
        /// </summary>
        public virtual AuditRecordResultViewModel ScoreOfInputter(int currentPage, int pageSize, int? siteId, DateTime? startDate, DateTime? endDate)
        {
            // The range applies to SecondApprovedTime, and per-article scores and counts follow
            // the same rules as ScoreOfDepartment. The database groups per inputter together with
            // the department and parent department. After ToList these rows are summed again per
            // parent department, so each returned row carries only the parent id and name and the
            // four totals; inputter and department fields stay at their defaults. Example: two
            // inputters under the same parent with Score 4 and 6 produce one row with Score 10.
            var query = _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
                  .Where(x => x.NewsChannel.SiteId == siteId)
                  .Where(x => (!startDate.HasValue || x.SecondApprovedTime >= startDate)
                      && (!endDate.HasValue || x.SecondApprovedTime <= endDate))
                  .Select(x => new
                  {
                      InputerId = x.InputerId,
                      Name = x.Inputer.Name,
                      DepartmentId = x.Inputer.Department.Id,
                      DepartmentName = x.Inputer.Department.Name,
                      ParentDepartmentId = x.Inputer.Department.Parent.Id,
                      ParentDepartmentName = x.Inputer.Department.Parent.Name,
                      StatusCount1 = x.FirstStatus == Status.Approved ? x.FirstApproveScore : 0,
                      StatusCount2 = x.SecondStatus == Status.Approved ? x.SecondApproveScore : 0,
                      StatusCount3 = x.SecondStatus == Status.Approved ? 1 : 0,
                      StatusCount4 = x.SecondStatus == Status.Unapproved ? 1 : 0
                  })
                  .GroupBy(x => new { x.InputerId, x.Name, x.ParentDepartmentId, x.ParentDepartmentName, x.DepartmentId, x.DepartmentName })
                  .Select(x => new ScoreOfInputterViewModel
                  {
                      InputterId = x.Key.InputerId,
                      DepartmentId = x.Key.DepartmentId,
                      DepartmentName = x.Key.DepartmentName,
                      InputterName = x.Key.Name,
                      ParentDepartmentName = x.Key.ParentDepartmentName,
                      ParentDepartmentId = x.Key.ParentDepartmentId,
                      Score = x.Sum(y => y.StatusCount2),
                      ApproveScore = x.Sum(y => y.StatusCount1),
                      ApproveSuccessCount = x.Sum(y => y.StatusCount3),
                      ApproveFailCount = x.Sum(y => y.StatusCount4)
                  }).ToList()
                  .GroupBy(x => new { x.ParentDepartmentId, x.ParentDepartmentName })
                  .Select(x => new ScoreOfInputterViewModel
                  {
                      ParentDepartmentId = x.Key.ParentDepartmentId,
                      ParentDepartmentName = x.Key.ParentDepartmentName,
                      Score = x.Sum(y => y.Score),
                      ApproveScore = x.Sum(y => y.ApproveScore),
                      ApproveSuccessCount = x.Sum(y => y.ApproveSuccessCount),
                      ApproveFailCount = x.Sum(y => y.ApproveFailCount)
                  });
            // Paging counts parent-department rows, not inputters.
            var finalQuery = query.ToPagedData(currentPage, pageSize);

            AuditRecordResultViewModel result = new AuditRecordResultViewModel();
            result.ScoreOfInputters = finalQuery.Data.ToList();
            result.Total = finalQuery.Total;

            return result;
        }

        #endregion

        #region 录入人工资核算 

        /// <summary>
        /// 录入人工资核算
        /// </summary>
        public virtual RemunerationOfInputterResultViewModel RemunerationOfInputter(int currentPage, int pageSize, DateTime? startDate, DateTime? endDate)
        {
            // Ids of Company and ChildCompany departments, loaded into a list so the later
            // Contains check runs in memory against it.
            var departmentIds = _GlobalDepartmentRepository.GetModels(x => x.Category == GlobalDepartmentCategory.Company || x.Category == GlobalDepartmentCategory.ChildCompany).Select(x => x.Id).ToList();

            // There is no site filter, so this covers every site, limited to articles whose
            // overall Status is Approved or Unapproved and filtered by InputTime. SiteDepartmentId
            // is the parent id of the site's department, while SiteDepartmentName is that
            // department's own name. The GroupBy over every projected field collapses identical
            // rows: two approved articles from one inputter at one site with the same title and
            // price count once. Rows are then grouped per site. StatusCount keeps rows whose
            // SiteDepartmentId is in departmentIds and counts unapproved articles at any price,
            // but approved ones only with a Price above LevelTwo.
            var query = _ArticleRepository.GetModels(false, null, x => x.NewsChannel != null)
                .Where(x => (x.Status == Status.Approved || x.Status == Status.Unapproved))
                .Where(x => (!startDate.HasValue || x.InputTime >= startDate) && (!endDate.HasValue || x.InputTime <= endDate))
                .Select(x => new
                {
                    SiteDepartmentId = x.NewsChannel.Site.Department.ParentId,
                    SiteDepartmentName = x.NewsChannel.Site.Department.Name,
                    SiteId = x.NewsChannel.SiteId,
                    Inputer = x.Inputer.Name,
                    InputerId = x.InputerId,
                    Status = x.Status,
                    Title = x.Title,
                    Price = x.Price,
                }).ToList()
                .GroupBy(x => new { x.SiteDepartmentId, x.SiteDepartmentName, x.SiteId, x.Inputer, x.InputerId, x.Status, x.Title, x.Price })
                .Select(x => new
                {
                    SiteDepartmentId = x.Key.SiteDepartmentId,
                    SiteDepartmentName = x.Key.SiteDepartmentName,
                    SiteId = x.Key.SiteId,
                    InputerId = x.Key.InputerId,
                    Inputer = x.Key.Inputer,
                    Status = x.Key.Status,
                    Title = x.Key.Title,
                    Price = x.Key.Price
                })

                .GroupBy(x => new { x.SiteDepartmentId, x.SiteDepartmentName, x.SiteId })
                .Select(x => new RemunerationOfInputterViewModel
                {
                    SiteDepartmentId = x.Key.SiteDepartmentId,
                    SiteDepartmentName = x.Key.SiteDepartmentName,
                    SiteId = x.Key.SiteId,
                    StatusCount = x.Where(y => y.SiteDepartmentId.HasValue && departmentIds.Contains(y.SiteDepartmentId.Value)).Where(y => y.Status == Status.Unapproved || (y.Status == Status.Approved && y.Price.HasValue && y.Price > PriceLevel.LevelTwo)).GroupBy(y => new { y.InputerId, y.Inputer }).Select(y => new InputerStatusViewModel
                    {
                        InputerId = y.Key.InputerId,
                        Inputer = y.Key.Inputer,
                        UnapprovedCount = y.Count(z => z.Status == Status.Unapproved),
                        ApprovedCount = y.Count(z => z.Status == Status.Approved)
                    })
                });


            // Paging counts site rows, and a site whose rows all fail the StatusCount filter still
            // appears with an empty list. Each StatusCount is a lazy sequence over the
            // materialized rows and is evaluated when it is enumerated.
            var finalQuery = query.ToPagedData(currentPage, pageSize);

            RemunerationOfInputterResultViewModel result = new RemunerationOfInputterResultViewModel();
            result.RemunerationOfInputters = finalQuery.Data.ToList();
            result.Total = finalQuery.Total;

            return result;
        }

        #endregion

        #endregion

    }
}
