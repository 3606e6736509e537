/*
 * Builds a horizontal bar chart that counts, per site, how many content items of one mold type
 * were pushed into the shared data set. Local sites are matched on the content's source site,
 * external sites on its external site, and each site with at least one item becomes one bar. The
 * chart options, the sorted bars and a one-series constraint are handed to the chart initializer,
 * whose result string is returned.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Foundation.EChart;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IViewContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// （全平台）数据在本地站点中的排行
        /// </summary>
        [HttpGet]
        public string DrawPushRankingBar(string moldType)
        {
            MoldType type;
            // The TryParse result is not checked: if moldType does not parse, type keeps
            // MoldType's default value and the filters below use that value.
            Enum.TryParse(moldType, out type);
            var moldIds = contentMoldLogic.GetMany(c => c.MoldType == type).Select(c => c.MoldId);
            // Categories are narrowed to the ContentManage module and to the molds of the
            // requested type, so only shared data in those categories is counted.
            var categoryIds = CategoryLogic.GetMany(c => c.ModuleName == "ContentManage" && moldIds.Contains(c.ModuleMoldId)).Select(c => c.CategoryId);
            // Only shared records not marked as external are kept here; external ones are counted
            // separately further down with the opposite flag.
            var sharedDataIds = Logic.Repository.DbContext.SharedDataSet.Where(c => categoryIds.Contains(c.CategoryId) &&
                                                                                    c.IsExternalSite == false)
                                                              .Select(c => c.DataId);
            var siteList = Logic.Repository.DbContext.Sites.ToList();
            var content = Logic.Repository.DbSet.Where(c => sharedDataIds.Contains(c.ContentId)).ToList();
            // Left join of every site to its content by SourceSiteId; a site with no content still
            // yields one pair whose c is null.
            var localPushList = from s in siteList
                                join f in content on s.SiteId equals f.SourceSiteId into f1
                                from c in f1.DefaultIfEmpty()
                                select new { s, c };
            // Grouping by site and counting only non-null entries drops the null placeholder from
            // the left join. For example, a site with 3 items gets Series [3], while a site with
            // none has count 0 and is filtered out.
            var localChartDataList = from g in localPushList
                                     group g.c by g.s
                                     into g
                                     where g.Count(d => d != null) > 0
                                     select new ChartData
                                     {
                                         Category = g.Key.SiteName,
                                         Series = new List<int>() { g.Count(d => d != null) }
                                     };
            //外站数据
            var externalSiteSharedDataIds = Logic.Repository.DbContext.SharedDataSet.Where(c => categoryIds.Contains(c.CategoryId) &&
                                                                                     c.IsExternalSite)
                                                              .Select(c => c.DataId);
            // All external sites are loaded and joined in memory against the external content
            // below, in the same way as the local sites.
            var externalSiteList = ExternalSiteLogic.GetAll().ToList();

            var externalSiteContent = Logic.Repository.DbSet.Where(c => externalSiteSharedDataIds.Contains(c.ContentId)).ToList();
            var externalSitePushList = from s in externalSiteList
                                       join f in externalSiteContent on s.ExternalSiteId equals f.ExternalSiteId into f1
                                       from c in f1.DefaultIfEmpty()
                                       select new { s, c };
            var externalSiteChartDataList = from g in externalSitePushList
                                            group g.c by g.s
                                            into g
                                            where g.Count(d => d != null) > 0
                                            select new ChartData
                                            {
                                                // The suffix keeps an external site's bar label
                                                // apart from a local site that has the same name.
                                                Category = $"{g.Key.ExternalSiteName}（外站）",
                                                Series = new List<int>() { g.Count(d => d != null) }
                                            };
            // Bars are sorted ascending by their single count. With local counts 3 and 5 and an
            // external count 1, the order is 1, 3, 5.
            var chartData = localChartDataList.Concat(externalSiteChartDataList).OrderBy(c => c.Series[0]);
            var dataList = new List<ChartData>();
            dataList.AddRange(chartData);
            var eChartOption = new Foundation.EChart.Option()
            {
                Tooltip = new Tooltip
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis"
                },
                Animation = true,
                Toolbox = new Toolbox()
                {
                    Show = false
                }
            };
            // One rule matches the one value each Series holds and names that series "推送数".
            var constraint = new SeriesConstraint()
            {
                Rules = new List<SeriesRule>() {
                        new SeriesRule() {DisplayName="推送数" }
                    }
            };
            return Foundation.WebChart.ChartDataInitialization.ChartOptionDataInitialization(eChartOption, ChartType.HorizontalBar, dataList, constraint);
        }
    }
}
