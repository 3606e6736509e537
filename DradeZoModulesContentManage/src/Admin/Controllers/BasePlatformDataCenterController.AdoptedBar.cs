using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.WebChart;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Security;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础数据中心控制器
    /// </summary>
    /// <typeparam name="TModel">实体类型</typeparam>
    /// <typeparam name="TViewModel">视图模型</typeparam>
    /// <typeparam name="TLogic">业务逻辑类型</typeparam>
    public partial class BasePlatformDataCenterController<TModel, TViewModel, TLogic> : BaseDataCenterController<TModel, TViewModel, TLogic>
        where TModel : class, Models.IContent, new()
        where TViewModel : class, ViewModels.IViewContent, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 绘制被采用图表
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public string DrawAdoptedBar()
        {
            // The result depends on the site of the current request.
            int currentSiteId = SiteContext.Current.SiteId;
            var datas = new List<ChartData>();

            // This keeps items that came from the current site and now belong to another site.
            // They must have a node of type zero and no external site. The current site therefore
            // gets no items of its own.
            var query = Logic.Repository.DbSet.Where(c => c.SourceSiteId != null && c.NodeId != null && c.Node.NodeType == 0 && c.BelongSiteId != currentSiteId && c.SourceSiteId == currentSiteId && c.ExternalSiteId == null);

            // Only the site list is loaded into memory. The join then runs against query, so each
            // site's items come from the database or the provider's client-side evaluation. Every
            // site appears, and one with no items still gets a zero bar.
            var cdata = Logic.Repository.DbContext.Sites
              .Select(s => new { s.SiteId, s.SiteName })
              .ToList()
              .GroupJoin(query, s => s.SiteId, c => c.BelongSiteId, (s, j1) => new { s, j1 })
              .SelectMany(a => a.j1.DefaultIfEmpty(), (a, j2) => new { a.s, j2 })
              .GroupBy(a => a.s, a => a.j2)
              .OrderBy(g => g.Count(d => d != null))
              .Select(g => new ChartData { Category = g.Key.SiteName, Series = new List<int> { g.Count(d => d != null) } });

            // The rows are ordered by ascending count, so the smallest bars come first.
            datas.AddRange(cdata);
            var option = new Foundation.EChart.Option()
            {
                Tooltip = new Foundation.EChart.Tooltip()
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis"
                },
                Animation = true,
                Toolbox = new Foundation.EChart.Toolbox
                {
                    Show = false
                }
            };
            var constraint = new SeriesConstraint
            {
                Rules = new List<SeriesRule>()
                 {
                     new SeriesRule{
                         // The single rule matches the single value in each Series list, so the
                         // count shows under this name.
                         DisplayName="被采用数"
                     }
                 }
            };
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Bar, datas, constraint);
        }
    }
}
