/*
 * Builds a report of how many of the current site's articles each department has, and how many of
 * those are approved, for the grid's publish-time range and department-name filter. Articles are
 * read from the context once, then grouped and counted in memory. Departments that have articles,
 * plus a separate bucket for articles with no department, are left-joined to those counts so that
 * missing counts become zero. When no publish-time filter was sent, site departments not yet
 * listed are appended with empty counts, and the rows are sorted in memory by the requested
 * column.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

// ReSharper disable once CheckNamespace
namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     文章得分逻辑类
    /// </summary>
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        #region 部门审核统计
        /// <summary>
        /// 部门审核统计
        /// </summary>
        public IEnumerable<CountByDepartmentApproveViewModel> GetCountByDepartmentApprove(PageSearchParameters gridParameters)
        {
            //排序
            var orderByName = gridParameters.SortColumn;
            //总分和审核数两项统计不是数据库字段，由统计结果在内存中排序，故此需要排除TotalScore和DataCount和ApproveDataCount
            if (gridParameters.SortColumn == "TotalScore" || gridParameters.SortColumn == "DataCount" || gridParameters.SortColumn == "ApproveDataCount")
            {
                // Only the column on gridParameters is cleared; orderByName still holds the
                // requested name for the in-memory sort at the end.
                gridParameters.SortColumn = string.Empty;
            }

            // Unless a PublishTime constraint replaces them, these bounds apply to both the
            // department counts and the no-department counts.
            DateTime publishTimeFrom = dateTimeMinValue;
            DateTime publishTimeTo = dateTimeMaxValue;
            // An empty name matches every department, because Contains("") is true for any string.
            string departmentName = string.Empty;
            // Set only when a time range is given; in that case site departments without articles
            // are left out of the result.
            bool isSearchCount = false;

            if (gridParameters.Where != null && gridParameters.Where.Groups.Count > 0)
            {
                foreach (SearchConstraint constraint in gridParameters.Where.Groups)
                {
                    // Each group is checked by its first rule only. A PublishTime group is
                    // expected to hold the lower bound in Rules[0] and the upper bound in
                    // Rules[1], and both bounds are inclusive in the filters below.
                    if (constraint.Rules[0].Field == "PublishTime")
                    {
                        // If several PublishTime groups are sent, the last one read wins.
                        publishTimeFrom = Convert.ToDateTime(constraint.Rules[0].Data);
                        publishTimeTo = Convert.ToDateTime(constraint.Rules[1].Data);
                        isSearchCount = true;
                    }


                    if (constraint.Rules[0].Field == "DepartmentName")
                    {
                        // As with the dates, the last DepartmentName group read wins.
                        departmentName = constraint.Rules[0].Data;
                    }
                }
            }


            var articleSet = Repository.DbContext.Articles;
            var alldepartments = globalDepartmentLogic.GetAll().ToList();
            // Departments are picked by name substring from the global list. The article query
            // below runs in the database, keeps the current site's articles in those departments,
            // and projects four columns before ToList loads them.
            var departmentIds = alldepartments.Where(d => d.DepartmentName.Contains(departmentName)).Select(d => d.DepartmentId).ToList();
            //获取部门和审核状态的组合
            var articles = articleSet.Where(a => departmentIds.Contains(a.DepartmentId.Value) && a.Node.SiteId == SiteContext.Current.SiteId).Select(
                a => new
                {
                    a.SourceSiteId,
                    a.PublishTime,
                    ArticleStatus = a.Status,
                    a.DepartmentId
                }).ToList();

            //有文章的部门列表
            var departments = articles.GroupBy(a => new { a.DepartmentId }).Select(
                g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    DepartmentName = alldepartments.Find(d => d.DepartmentId == g.Key.DepartmentId).DepartmentName
                }).ToList();

            //按部门和审核状态分组分别统计发布时间范围内的文章数量
            var statusCounts = articles.Where(a => a.PublishTime >= publishTimeFrom && a.PublishTime <= publishTimeTo).GroupBy(a => new { a.DepartmentId, a.ArticleStatus }).Select(
                g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    DepartmentName = alldepartments.Find(d => d.DepartmentId == g.Key.DepartmentId).DepartmentName
                    , ArticleStatus = g.Select(o => o.ArticleStatus).FirstOrDefault(),
                    Count = g.Count()
                }).ToList();

            //按部门汇总文章数量
            var departmentTotals = statusCounts.GroupBy(p => p.DepartmentId).Select(
                g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    DepartmentName = g.Select(o => o.DepartmentName).FirstOrDefault(),
                    Count = g.Sum(p => p.Count)
                }).ToList();

            //审核通过的文章数量
            var approvedCounts = (from b in statusCounts
                         where b.ArticleStatus == Status.Approve
                         select new
                         {
                             // Grouping by department and status leaves at most one Approve row
                             // per department, so the join below is one-to-one.
                             b.SourceSiteId,
                             b.DepartmentId,
                             b.DepartmentName,
                             b.Count
                         }).ToList();
            //部门文章总数与审核通过数左连接
            var departmentCounts = (from a in departmentTotals
                             join b in approvedCounts on a.DepartmentId equals b.DepartmentId into g
                             from b in g.DefaultIfEmpty()
                             select new CountByDepartmentApproveViewModel
                             {
                                 // For example, with 5 articles in range of which 3 are approved,
                                 // DataCount is 5 and ApproveDataCount is 3. A department with
                                 // in-range articles but none approved gets 0.
                                 SourceSiteId = a.SourceSiteId,
                                 DepartmentId = a.DepartmentId,
                                 DepartmentName = a.DepartmentName,
                                 DataCount = a.Count,
                                 ApproveDataCount = (b == null ? 0 : b.Count)
                             }).ToList();

            //有文章的部门与统计结果左连接，时间范围内没有文章的部门数量为0
            var barboardsData = (from a in departments
                                 join b in departmentCounts on a.DepartmentId equals b.DepartmentId into g
                                 from b in g.DefaultIfEmpty()
                                 select new CountByDepartmentApproveViewModel
                                 {
                                     // The departments list is built from all articles, whatever
                                     // their publish time. A department whose articles all fall
                                     // outside the range still appears here, with both counts 0.
                                     SourceSiteId = a.SourceSiteId,
                                     DepartmentId = a.DepartmentId,
                                     DepartmentName = a.DepartmentName,
                                     DataCount = (b == null ? 0 : b.DataCount),
                                     ApproveDataCount = (b == null ? 0 : b.ApproveDataCount)
                                 }).ToList();

            //特别地，获取不属于任何部门的具体信息，这些信息不在部门查询的结果中，需要单独处理
            var noDepartmentArticles = articleSet.Where(a => a.DepartmentId == null && a.Node.SiteId == SiteContext.Current.SiteId).Select(
                a => new
                {
                    a.SourceSiteId,
                    a.PublishTime,
                    ArticleStatus = a.Status,
                    a.DepartmentId
                }).ToList();

            // Articles with a null DepartmentId go through the same counting, under the id 0 and a
            // fixed label.
            var noDepartmentStatusCounts = noDepartmentArticles.Where(a => a.PublishTime >= publishTimeFrom && a.PublishTime <= publishTimeTo).GroupBy(a => new { a.ArticleStatus }).Select(
                g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = 0,
                    DepartmentName = "不属于任何部门",
                    ArticleStatus = g.Select(o => o.ArticleStatus).FirstOrDefault(),
                    Count = g.Count()
                }).ToList();
            // noDepartmentStatusCounts holds a single DepartmentId of 0, so this grouping yields at
            // most one row summing all statuses.
            var noDepartmentTotals = noDepartmentStatusCounts.GroupBy(a => a.DepartmentId).Select(
                g => new
                {
                    SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    DepartmentName = g.Select(o => o.DepartmentName).FirstOrDefault(),
                    Count = g.Sum(p => p.Count)
                }).ToList();


            // There is at most one approved row here, matching the single total row.
            var noDepartmentApprovedCounts = (from c in noDepartmentStatusCounts
                         where c.ArticleStatus == Status.Approve
                         select new
                         {
                             c.SourceSiteId,
                             c.DepartmentId,
                             c.DepartmentName,
                             c.Count
                         }).ToList();

            // If no unassigned article falls in the range, this list is empty and no row for id 0
            // is added.
            var noDepartmentCounts = (from a in noDepartmentTotals
                             join b in noDepartmentApprovedCounts on a.DepartmentId equals b.DepartmentId into g
                             from b in g.DefaultIfEmpty()
                             select new CountByDepartmentApproveViewModel
                             {
                                 SourceSiteId = a.SourceSiteId,
                                 DepartmentId = a.DepartmentId,
                                 DepartmentName = a.DepartmentName,
                                 DataCount = a.Count,
                                 ApproveDataCount = (b == null ? 0 : b.Count)
                             }).ToList();


            //合并两部分记录
            barboardsData.AddRange(noDepartmentCounts);
            // Padding happens only without a time filter, so a time-filtered report lists only
            // departments that have articles.
            if (isSearchCount == false)
            {
                //由于需要保证没有文章记录的部门能在列表中显示出来，所以需要单独处理,先获取该站的部门列表，然后自动加入到部门列表中


                IEnumerable<string> listedDepartmentNames =
                    barboardsData.Select(c => c.DepartmentName);
                // Site 1 takes only depth-1 departments; other sites take every department of
                // depth 1 or more. Both use the same name filter.
                List<string> siteDepartmentNames = SiteContext.Current.SiteId == 1
                    ? dispatchDepartmentLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId && c.DepartmentName.Contains(departmentName) && c.Depth == 1).Select(c => c.DepartmentName).ToList()
                    : dispatchDepartmentLogic.GetMany(c => c.SiteId == SiteContext.Current.SiteId && c.DepartmentName.Contains(departmentName) && c.Depth >= 1).Select(c => c.DepartmentName).ToList();

                foreach (var c in siteDepartmentNames)
                {
                    // Matching is by name, not id. listedDepartmentNames is a lazy query over
                    // barboardsData and is re-run on each Contains, so a name added earlier in
                    // this loop is also seen and is not added twice.
                    if (!listedDepartmentNames.Contains(c))
                    {

                        // Padded rows carry only a name; the id and the counts keep the view
                        // model's default values.
                        barboardsData.Add(new CountByDepartmentApproveViewModel { DepartmentName = c });
                    }
                }
            }

            //排序
            if (string.IsNullOrEmpty(orderByName))
            {
                // With no requested column, rows are ordered by approved count.
                orderByName = "ApproveDataCount";
            }

            // The key selector is built from the property name, which is why the aggregate columns
            // cleared at the top can still be used here.
            var orderByExpression = GetOrderByExpression<CountByDepartmentApproveViewModel>(orderByName);
            var sortOrder = gridParameters.SortOrder;
            // Any SortOrder other than "asc", in any letter case, sorts descending.
            var sortBarboardData = sortOrder.ToLower() == "asc"
                ? barboardsData.OrderBy(orderByExpression)
                : barboardsData.OrderByDescending(orderByExpression);
            // OrderBy is deferred, so the sort runs when the caller enumerates the result.
            return sortBarboardData;
        }
        #endregion
    }
}
