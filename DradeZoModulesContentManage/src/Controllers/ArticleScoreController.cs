/*
 * Serves a front-end page that shows department score-count data for a date range. The action
 * fills in any missing dates, passes both to ArticleScoreService as strings, and renders the
 * returned model.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Services;
using System;


namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 文章评分控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [FrontPageAuthorize]
    public class ArticleScoreController : FrontController
    {
        /// <summary>
        /// Injected through the constructor and used only by DepartmentScoreCountRankings.
        /// </summary>
        private readonly ArticleScoreService articleScoreService;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="powerCache"></param>
        /// <param name="logger"></param>
        /// <param name="articleScoreService"></param>
        public ArticleScoreController(ArticleScoreService articleScoreService, IPowerCache powerCache, ILogger<ArticleScoreController> logger) : base(powerCache, logger)
        {
            this.articleScoreService = articleScoreService;
        }

        /// <summary>
        /// 专题-部门录用量列表页
        /// </summary>
        /// <returns></returns>
        [ViewName("专题-部门录用量列表页")]
        [HttpGet]
        public ActionResult DepartmentScoreCountRankings(DateTime? beginDate, DateTime? endDate)
        {
            if (!beginDate.HasValue)
            {
                // Formatting to "yyyy-MM-01" and parsing back gives midnight on the first of the
                // current month. For example, a call on the 17th at 15:30 gets the 1st at 00:00.
                beginDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-01"));
            }
            if (!endDate.HasValue)
            {
                // Same round trip, but it keeps today's day, so the time of day is dropped and the
                // default end is today at 00:00.
                endDate = DateTime.Parse(DateTime.Now.ToString("yyyy-MM-dd"));
            }
            // Both values are set by this point. ToString uses the current culture's default
            // date-time format, so the service receives text in that format.
            var statisticsInformationViewModel = articleScoreService.GetDepartmentScoreCountData(beginDate.ToString(), endDate.ToString());
            return View(statisticsInformationViewModel);
        }
    }
}
