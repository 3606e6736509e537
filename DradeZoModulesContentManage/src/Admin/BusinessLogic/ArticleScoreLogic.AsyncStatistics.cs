/*
 * Computes the admin statistics for remuneration and articles. Remuneration totals come from score
 * records and are summed per administrator name. Article counts come per department, along with
 * how many of those articles are approved. The first method runs its grouping and join in the
 * database. The others load rows with ToListAsync and group them in memory. For department counts,
 * totals per department are left-joined to approved-status counts so a department without
 * approvals shows zero. GetCountByDepartmentApproveAsync builds the row for articles without a
 * department and passes it to UnionDepartment, which adds the rows for departments listed in
 * GlobalDepartment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.Contracts;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Autofac;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     信息打分管理业务类
    /// </summary>
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        /// <summary>
        ///     获奖励统计列表
        /// </summary>
        public async Task<IEnumerable<RemunerationOfAdministratorViewModel>> GetRemunerationOfAdministratorsAsync(string administratorName, DateTime startTime, DateTime endTime)
        {
            // Both time bounds are inclusive, and a null or empty administratorName turns off the
            // name filter. Rows are grouped by name and Remuneration is summed, so rows of 30 and
            // 20 for one name in range give 50. The query is only composed here and runs in the
            // database at the await below.
            var zuhe = from p in _dbContext.ArticleScore
                where p.StatisticTime >= startTime && p.StatisticTime <= endTime &&
                      (string.IsNullOrEmpty(administratorName) || p.AdministratorName == administratorName)
                group p by new
                {
                    p.AdministratorName
                }
                into g
                select new
                {
                    // Every row in the group shares the key, so this just yields the grouped name.
                    AdministratorName = g.Select(o => o.AdministratorName).FirstOrDefault(),
                    Remuneration = g.Sum(o => o.Remuneration)
                };
            // Left join on name equals Inputter, so totals with no matching Administrator are
            // kept. In that case, or when the matched NickName is empty, NickName becomes the name
            // with a suffix marking the administrator as deleted. A name matching several
            // Administrator rows yields one row per match. The a.a.a chain reaches the grouped
            // total through the two anonymous wrappers.
            return await zuhe.Select(a => new { a.AdministratorName , a.Remuneration }).GroupJoin(_dbContext.Administrator, a => a.AdministratorName, b => b.Inputter, (a, bb) => new { a, bb })
                .SelectMany(a => a.bb.DefaultIfEmpty(), (a, b) => new { a, b })
                .Select(a => new RemunerationOfAdministratorViewModel()
                {
                    AdministratorName = a.a.a.AdministratorName,
                    NickName = string.IsNullOrEmpty(a.b.NickName) ? a.a.a.AdministratorName+"(管理员已被删除)" : a.b.NickName,
                    Remuneration = a.a.a.Remuneration
                }).ToListAsync();
        }

        /// <summary>
        ///     获奖励统计列表
        /// </summary>
        public async Task<IEnumerable<RemunerationOfInputterViewModel>> GetRemunerationOfInputtersAsync()
        {
            // No date or name filter is applied. Every score and administrator row is loaded, and
            // the grouping and join below run in memory. The two awaits run one after the other on
            // the same context.
            var scoreList = await _dbContext.ArticleScore
                .Select(p => new { p.AdministratorName, p.StatisticTime, p.Remuneration }).ToListAsync();
            var administratorList = await _dbContext.Administrator
                .Select(b => new { b.Inputter, b.NickName }).ToListAsync();
            var zuhe = from p in scoreList
                group p by new
                {
                    p.AdministratorName
                }
                into g
                select new
                {
                    AdministratorName = g.Select(o => o.AdministratorName).FirstOrDefault(),
                    Remuneration = g.Sum(o => o.Remuneration)
                };


            // Same left join as above, done in memory. When no administrator matches, b is null,
            // so AdministratorName is null while NickName holds the score's name with the deleted
            // suffix. The null-conditional operators keep that case from throwing.
            return zuhe.GroupJoin(administratorList, a => a.AdministratorName, b => b.Inputter, (a, bb) => new { a, bb })
                .SelectMany(a => a.bb.DefaultIfEmpty(), (a, b) => new { a, b })
                .Select(a => new RemunerationOfInputterViewModel()
                {
                    AdministratorName = a.b?.Inputter,
                    NickName = string.IsNullOrEmpty(a.b?.NickName) ? a.a.a.AdministratorName + "(管理员已被删除)" : a.b.NickName,
                    Remuneration = a.a.a?.Remuneration ?? 0
                }).ToList();
        }

        /// <summary>
        /// Builds rows for departments that both appear on articles and exist in GlobalDepartment,
        /// then appends the rows passed in.
        /// </summary>
        private async Task<IEnumerable<CountByDepartmentApproveViewModel>> UnionDepartment(
            IEnumerable<CountByDepartmentApproveViewModel> DoneAllList)
        {
            var globalDepartmentList = await _dbContext.GlobalDepartment.ToListAsync();
            // Grouping on four columns returns distinct combinations, so the counts below count
            // distinct department, add time, status and source site combinations, not articles.
            // Two articles equal in all four count once.
            var articleList = await _dbContext.Article.GroupBy(a => new { a.DepartmentId, a.AddTime, a.ArticleStatus, a.SourceSiteId })
                .Select(a => new
                {
                    a.Key.DepartmentId,
                    a.Key.AddTime,
                    a.Key.ArticleStatus,
                    a.Key.SourceSiteId
                }).ToListAsync();
            var departmentIds = globalDepartmentList.Select(d => d.DepartmentId).ToList();
            // Drops articles with a null DepartmentId or an id absent from GlobalDepartment. The
            // name is the id as text, so 12 becomes "12". The source comes from the first
            // combination in each group.
            var departmentList = articleList.GroupBy(a => new { a.DepartmentId })
                .Select(g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    g.Key.DepartmentId,
                    DepartmentName = g.Key.DepartmentId.ToString()
                }).Where(p => p.DepartmentId.HasValue && departmentIds.Contains(p.DepartmentId.Value));
            var countList = articleList.GroupBy(a => new { a.DepartmentId, a.ArticleStatus })
                .Select(g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    g.Key.DepartmentId,
                    DepartmentName = g.Select(o => o.DepartmentId).FirstOrDefault().ToString(),
                    g.Key.ArticleStatus,
                    Count = g.Count()
                }).ToList();
            // Sums the status counts into a department total, then left-joins that department's
            // approved count. Status counts of 3 draft and 2 approved give DataCount 5 and
            // ApproveDataCount 2, and a department with no approved row gets 0. The sequence is
            // lazy and is evaluated inside the final join.
            var departmentCountList = countList.GroupBy(p => p.DepartmentId)
                .Select(g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    DepartmentName = g.Select(o => o.DepartmentName).FirstOrDefault(),
                    TotalCount = g.Sum(p => p.Count)
                })
                .GroupJoin(countList.Where(p => p.ArticleStatus == Status.Approve)
                        .Select(p => new { p.SourceSiteId, p.DepartmentId, p.DepartmentName, ApproveCount = p.Count }),
                    a => a.DepartmentId, b => b.DepartmentId, (a, bb) => new { a, bb })
                .SelectMany(a => a.bb.DefaultIfEmpty(), (a, b) =>
                    new CountByDepartmentApproveViewModel()
                    {
                        Source = a.a.SourceSiteId.HasValue ? "站点报送" : "本站",
                        DepartmentId = a.a.DepartmentId,
                        DepartmentName = a.a.DepartmentName,
                        ApproveDataCount = b == null ? 0 : b.ApproveCount,
                        DataCount = a.a.TotalCount
                    });

            // Source here is taken from departmentList, not from the count row. The result holds
            // the department rows first, followed by the rows of DoneAllList, and ToList
            // materialises it.
            return departmentList.GroupJoin(departmentCountList, a => a.DepartmentId, b => b.DepartmentId, (a, bb) => new { a, bb })
                .SelectMany(a => a.bb.DefaultIfEmpty(), (a, b) =>
                    new CountByDepartmentApproveViewModel()
                    {
                        Source = a.a.SourceSiteId.HasValue ? "站点报送" : "本站",
                        DepartmentName = a.a.DepartmentName,
                        ApproveDataCount = b == null ? 0 : b.ApproveDataCount,
                        DataCount = b == null ? 0 : b.DataCount
                    }).Union(DoneAllList).ToList();
        }

        /// <summary>
        ///     按部门统计（已终审信息量）
        /// </summary>
        public async Task<IEnumerable<CountByDepartmentApproveViewModel>> GetCountByDepartmentApproveAsync()
        {
            // Loads the same distinct combinations that UnionDepartment loads again for
            // departments.
            var articleList = await _dbContext.Article.GroupBy(a => new { a.DepartmentId, a.AddTime, a.ArticleStatus, a.SourceSiteId })
                .Select(a => new
                {
                    a.Key.DepartmentId,
                    a.Key.AddTime,
                    a.Key.ArticleStatus,
                    a.Key.SourceSiteId
                }).ToListAsync();
            // Groups articles without a department by status, so every row is labelled with
            // department 0 and the fixed name. Source follows the SourceSiteId of the first row in
            // each status group.
            var countList = (from a in articleList
                where !a.DepartmentId.HasValue
                group a by new
                {
                    a.ArticleStatus
                }
                into g
                select new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = 0,
                    DepartmentName = "不属于任何部门",
                    ArticleStatus = g.Select(o => o.ArticleStatus).FirstOrDefault(),
                    Count = g.Count()
                }).ToList();
            // DepartmentId is always 0, so this yields one row, or none when there are no
            // articles without a department. For example, 4 draft and 3 approved combinations give DataCount 7 and
            // ApproveDataCount 3.
            var DoneAllList = countList.GroupBy(p => p.DepartmentId)
                .Select(g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    DepartmentName = g.Select(o => o.DepartmentName).FirstOrDefault(),
                    TotalCount = g.Sum(p => p.Count)
                })
                .GroupJoin(countList.Where(p => p.ArticleStatus == Status.Approve)
                        .Select(p => new { p.SourceSiteId, p.DepartmentId, p.DepartmentName, ApproveCount = p.Count }),
                    a => a.DepartmentId, b => b.DepartmentId, (a, bb) => new { a, bb })
                .SelectMany(a => a.bb.DefaultIfEmpty(), (a, b) =>
                    new CountByDepartmentApproveViewModel()
                    {
                        Source = a.a.SourceSiteId.HasValue ? "站点报送" : "本站",
                        DepartmentId = a.a.DepartmentId,
                        DepartmentName = a.a.DepartmentName,
                        ApproveDataCount = b == null ? 0 : b.ApproveCount,
                        DataCount = a.a.TotalCount
                    })
                .OrderBy(c => c.DepartmentName);

            // The no-department row is handed over and ends up after the department rows.
            return await UnionDepartment(DoneAllList);
        }

        /// <summary>
        ///     统计打分情况（按部门）
        /// </summary>
        public async Task<IEnumerable<ScoreOfDepartmentViewModel>> GetScoreOfDepartmentAsync()
        {
            // Unlike the method above, this projects every article row without distinct grouping,
            // so the counts are real article counts. It reads no ArticleScore data. Articles with
            // a null DepartmentId form their own group.
            var articleList = await _dbContext.Article
                .Select(a => new { a.SourceSiteId, a.DepartmentId, a.ArticleStatus, a.AddTime }).ToListAsync();
            var countList = articleList.GroupBy(a => new { a.DepartmentId, a.ArticleStatus })
                .Select(g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    ArticleStatus = g.Select(o => o.ArticleStatus).FirstOrDefault(),
                    Count = g.Count()
                }).ToList();
            // Gives one row per department. For example, 10 articles of which 4 are approved give
            // DataCount 10 and ApproveDataCount 4, and a department with no approved articles gets
            // 0. Source follows the first row of the department's first status group.
            var tempList = countList.GroupBy(p => p.DepartmentId)
                .Select(g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    TotalCount = g.Sum(p => p.Count)
                })
                .GroupJoin(countList.Where(p => p.ArticleStatus == Status.Approve)
                        .Select(p => new { p.SourceSiteId, p.DepartmentId, ApproveCount = p.Count }),
                    a => a.DepartmentId, b => b.DepartmentId, (a, bb) => new { a, bb })
                .SelectMany(a => a.bb.DefaultIfEmpty(), (a, b) =>
                    new ScoreOfDepartmentViewModel()
                    {
                        Source = a.a.SourceSiteId.HasValue ? "站点报送" : "本站",
                        DepartmentId = a.a.DepartmentId,
                        ApproveDataCount = b == null ? 0 : b.ApproveCount,
                        DataCount = a.a.TotalCount
                    });
            // ToList runs the deferred grouping and join before returning.
            return tempList.ToList();
        }
    }
}
