/*
 * Turns article score records created within an inclusive time window into per-department score
 * totals and per-inputter article counts. GetScoreOfDepartment filters records in the database,
 * groups and sums the four score kinds in memory, then left-joins those totals onto a department
 * list, so departments without records still appear with zero scores. GetScoreOfInputter loads the
 * matching records once, counts them per inputter, nickname, department and status, then rolls the
 * counts into totals and attaches approved counts. Both methods return deferred queries, so the
 * final joins run only when the caller enumerates them.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Weibo;


namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 数据统计业务逻辑。
    /// 所有有关 model="Statistics" 的业务逻辑。
    /// </summary>
    public partial class ArticleScoreLogic : BaseLogic<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        #region 获取部门在一段时间内的得分

        /// <summary>
        /// 获取部门在一段时间内的得分
        /// </summary>
        public IEnumerable<ScoreOfDepartmentViewModel> GetScoreOfDepartment(DateTime start, DateTime end, int? categoryId)
        {
            // The Where runs before AsEnumerable, so the database applies the date filter and
            // grouping happens in memory; both ends are inclusive, so a record created exactly at
            // end is counted.
            var query =
                from o in Repository.Set().Where(s => s.CreateTime >= start && s.CreateTime <= end).AsEnumerable()
                group o by o.DepartmentId into g
                select new ScoreOfDepartmentViewModel
                {
                    // Every member of a group shares the key, so the first DepartmentId is the key
                    // itself; TotalScore adds all four parts per record, e.g. rows (3,1,2,0) and
                    // (1,0,0,4) give 11.
                    DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                    ContentScore = g.Sum(o => o.ContentScore),
                    MergeScore = g.Sum(o => o.MergeScore),
                    PhotoScore = g.Sum(o => o.PhotoScore),
                    TimeScore = g.Sum(o => o.TimeScore),
                    TotalScore = g.Sum(o => o.ContentScore + o.MergeScore + o.PhotoScore + o.TimeScore)
                };
            IEnumerable<ScoreOfDepartmentViewModel> temp;
            // With a category the department list is picked by category alone, with no site check;
            // without one it is limited to the current site and Depth of at least one.
            if (categoryId.HasValue)
            {
                // The group join plus DefaultIfEmpty is a left outer join: each listed department
                // yields one row, b is null when it has no scored records, and score groups whose
                // department is not in the list are dropped.
                temp = from o in Repository.Context.Set<GlobalDepartment>().AsEnumerable()
                       where o.CategoryId.HasValue && o.CategoryId == categoryId
                       join s in query on (int?)o.DepartmentId equals s.DepartmentId into g1
                       from b in g1.DefaultIfEmpty()
                       select new ScoreOfDepartmentViewModel
                       {
                           Source = o.Source,
                           DepartmentId = o.DepartmentId,
                           DepartmentName = o.DepartmentName,
                           CategoryId = o.CategoryId,
                           ApproveDataCount =o.ApproveDataCount,
                           DataCount = o.DataCount,
                           ContentScore = b?.ContentScore??0,
                           MergeScore = b?.MergeScore??0,
                           PhotoScore = b?.PhotoScore??0,
                           TimeScore = b?.TimeScore??0,
                           TotalScore =b?.TotalScore??0
                       };
            }
            else
            {
                //如果不参与评分，使用GlobalDepartment需要过滤 本站且Depth>=1
                temp = from o in Repository.Context.Set<GlobalDepartment>().AsEnumerable()
                       where o.SiteId == SiteContext.Current.SiteId && o.Depth >= 1
                       join s in query on (int?)o.DepartmentId equals s.DepartmentId into g1
                       from b in g1.DefaultIfEmpty()
                       select new ScoreOfDepartmentViewModel
                       {
                           Source = o.Source,
                           DepartmentId = o.DepartmentId,
                           DepartmentName = o.DepartmentName,
                           CategoryId = o.CategoryId,
                           ApproveDataCount = o.ApproveDataCount,
                           DataCount = o.DataCount,
                           ContentScore = b?.ContentScore ?? 0,
                           MergeScore = b?.MergeScore ?? 0,
                           PhotoScore = b?.PhotoScore ?? 0,
                           TimeScore = b?.TimeScore ?? 0,
                           TotalScore = b?.TotalScore ?? 0
                       };

            }
            // Nothing has run yet; each enumeration of the result repeats the database query and
            // the joins.
            return temp;
        }
        #endregion

        #region 获取录入人员在一段时间内的得分和信息统计

        public IEnumerable<ScoreOfInputterViewModel> GetScoreOfInputter(DateTime start, DateTime end, int? departmentId)
        {
            // A null departmentId disables the department condition; ToList fetches only these six
            // columns and runs the query once.
            var list =
               (from o in Repository.Set()
                where o.CreateTime >= start && o.CreateTime <= end && (!departmentId.HasValue || o.DepartmentId == departmentId)
                select new
                {
                    o.SourceSiteId,
                    o.ArticleStatus,
                    o.Inputter,
                    o.NickName,
                    o.DepartmentId,
                    o.CreateTime
                }).ToList();
            // One row per inputter, nickname, department and status, holding how many records
            // share that combination.
            var query =
               from o in list
               group o by new { o.Inputter, o.NickName, o.DepartmentId, o.ArticleStatus } into g
               select new
               {
                   SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                   Inputter = g.Select(o => o.Inputter).FirstOrDefault(),
                   NickName = g.Select(o => o.NickName).FirstOrDefault(),
                   DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                   ArticleStatus = g.Select(o => o.ArticleStatus).FirstOrDefault(),
                   Count = g.Count()

               };
            // Summing the per-status counts gives the inputter's total, e.g. 4 approved plus 2 in
            // other statuses gives 6; SourceSiteId comes from whichever status group is first.
            var total =
               from p in query
               group p by new { p.Inputter, p.NickName, p.DepartmentId } into g
               select new
               {
                   SourceSiteId = g.Select(o => o.SourceSiteId).FirstOrDefault(),
                   AdministratorName = g.Select(o => o.Inputter).FirstOrDefault(),
                   NickName = g.Select(o => o.NickName).FirstOrDefault(),
                   DepartmentId = g.Select(o => o.DepartmentId).FirstOrDefault(),
                   TotalCount = g.Sum(p => p.Count)
               };
            // Because status is part of the grouping key, there is at most one approved row per
            // inputter, nickname and department.
            var approve =
               from p in query
               where p.ArticleStatus == Status.Approve
               select new
               {
                   p.SourceSiteId,
                   p.Inputter,
                   p.NickName,
                   p.DepartmentId,
                   ApproveCount = p.Count
               };
            IEnumerable<ScoreOfInputterViewModel> temp;
            // Since approve has at most one row per key, the left join yields exactly one row per
            // total, and inputters with no approved records keep b as null.
            temp = from a in total
                   join b in approve on new { Inputter = a.AdministratorName, a.NickName, a.DepartmentId } equals new
                   {
                       Inputter = b.Inputter,
                       NickName = b.NickName,
                       DepartmentId = b.DepartmentId
                   } into bb
                   from b in bb.DefaultIfEmpty()
                   select new ScoreOfInputterViewModel()
                   {
                       // The Source label depends only on whether the first status group carried a
                       // SourceSiteId, and a null b sets the approved count to zero.
                       AdministratorName = a.AdministratorName,
                       NickName = a.NickName,
                       DepartmentId = a.DepartmentId,
                       Source = a.SourceSiteId.HasValue ? "站点报送" : "本站",
                       ApproveDataCount = b == null ? 0 : b.ApproveCount,
                       DataCount = a.TotalCount,

                   };
            return temp;
        }
        #endregion

    }
}
