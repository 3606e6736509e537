using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// Service for article score records that adds a per-department ranking of scored articles on
    /// top of the base repository service.
    /// </summary>
    public class ArticleScoreService
        : BaseService<ArticleScore, GenericRepository<ArticleScore, ContentManageDbContext>>
    {
        /// <summary>
        /// Supplies the department list used to turn each DepartmentId into a display name.
        /// </summary>
        private readonly GlobalDepartmentLogic globalDepartmentLogic;

        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic;

        public ArticleScoreService(GenericRepository<ArticleScore,
            ContentManageDbContext> repository,
            GlobalDepartmentLogic globalDepartmentLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            DispatchDepartmentAdministratorLogic dispatchDepartmentAdministratorLogic)
            : base(repository)
        {
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.dispatchDepartmentAdministratorLogic = dispatchDepartmentAdministratorLogic;
        }

        /// <summary>
        /// 部门录用量排行：当前站点在 beginDate 至 endDate（含当天）评分的文章，按部门统计篇数与总分，总分高的在前
        /// </summary>
        public List<StatisticsInformationViewModel> GetDepartmentScoreCountData(string beginDate, string endDate)
        {
            // DateTime.Parse throws FormatException on unparseable text. Any time part is dropped,
            // so the range starts at midnight of beginDate.
            var begin = System.DateTime.Parse(beginDate).Date;
            // This is an exclusive upper bound at midnight after endDate, so scores at any time on
            // endDate still count. For example, endDate at 15:30 becomes the next day's 00:00.
            var end = System.DateTime.Parse(endDate).Date.AddDays(1);
            // Limits the ranking to the current site; scores stored for other sites are excluded.
            var siteId = SiteContext.Current.SiteId;
            // The departments are loaded once into memory, so the name lookup for each group does
            // not query the database.
            var departments = globalDepartmentLogic.GetAll().ToList();
            // Filtering and the inner join run in the database, so scores with no matching article
            // drop out. After ToList, grouping and naming run in memory. Each score sums four
            // parts, for example 3+1+0+2 gives 6. Departments not found get the fallback name.
            return Repository.DbContext.ArticleScores
                .Where(s => s.Scored && s.SiteId == siteId && s.ScoreTime >= begin && s.ScoreTime < end)
                .Join(Repository.DbContext.Articles, s => s.ContentId, a => a.ContentId, (s, a) => new { a.DepartmentId, Score = s.ContentScore + s.PhotoScore + s.MergeScore + s.TimeScore })
                .ToList()
                .GroupBy(x => x.DepartmentId)
                .Select(g => new StatisticsInformationViewModel
                {
                    DepartmentName = departments.FirstOrDefault(d => d.DepartmentId == g.Key)?.DepartmentName ?? "不属于任何部门",
                    ScoreCount = g.Count(),
                    TotalScore = g.Sum(x => x.Score)
                })
                .OrderByDescending(x => x.TotalScore)
                .ToList();
        }
    }
}
