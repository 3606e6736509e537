/*
 * Serves the admin screens for content statistics: listing, creating and editing a statistic's
 * definition, rendering its chart, and exporting its figures as an Excel file. Chart and
 * ExportExcelInfo both load the entity, ask ContentManageStatisticLogic for its ChartData rows and
 * rebuild a SeriesConstraint from the stored serialized form, so chart series and export columns
 * follow the same rule order. The edit-form hook fills ViewBag with JSON for the form: publish
 * years per content type together with all nodes, the series rules, the limit fields and the
 * current search constraint. The chosen sites are stored as a comma-separated ID string, written
 * in BeforeModelSave and turned back into Site entities in OnModifyExecuting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using DradeZo.Foundation.EChart;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    [LicensedModule("ContentManage")]
    [AdminAuthorize("PlatPerformance", "ContentManageStatistic", "Manage")]
    [Area("ContentManage")]
    public partial class ContentManageStatisticController : AdminController<ContentManageStatistic, ContentManageStatisticLogic>
    {
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        private readonly ThemeCategoryLogic themeCategoryLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeLogic nodeLogic;
        /// <summary>
        /// The six content logics are used only by OnEditExecuting, each supplying the distinct
        /// publish years of one content type.
        /// </summary>
        private readonly BaseContentLogic<Article> baseContentLogicArticle;
        private readonly BaseContentLogic<Photo> baseContentLogicPhoto;
        private readonly BaseContentLogic<Video> baseContentLogicVideo;
        private readonly BaseContentLogic<Content> baseContentLogicContent;
        private readonly BaseContentLogic<PublicInformation> baseContentLogicPublicInformation;
        private readonly BaseContentLogic<Archive> baseContentLogicArchive;
        private readonly ContentMoldLogic contentMoldLogic;

        /// <summary>
        /// The main logic and the logger go to the base controller, which exposes them as Logic and
        /// Logger; the rest are kept for the hooks below.
        /// </summary>
        public ContentManageStatisticController(ContentManageStatisticLogic logic,
            GlobalDepartmentLogic globalDepartmentLogic,
            ThemeCategoryLogic themeCategoryLogic,
            SiteLogic siteLogic,
            NodeLogic nodeLogic,
            BaseContentLogic<Article> baseContentLogicArticle,
            BaseContentLogic<Photo> baseContentLogicPhoto,
            BaseContentLogic<Video> baseContentLogicVideo,
            BaseContentLogic<Content> baseContentLogicContent,
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            BaseContentLogic<Archive> baseContentLogicArchive,
            ILogger<ContentManageStatisticController> logger, ContentMoldLogic contentMoldLogic) : base(logic, logger)
        {
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.themeCategoryLogic = themeCategoryLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.baseContentLogicArticle = baseContentLogicArticle;
            this.baseContentLogicPhoto = baseContentLogicPhoto;
            this.baseContentLogicVideo = baseContentLogicVideo;
            this.baseContentLogicContent = baseContentLogicContent;
            this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
            this.baseContentLogicArchive = baseContentLogicArchive;
            this.contentMoldLogic = contentMoldLogic;
        }

        /// <summary>
        /// Adds anti-forgery validation, POST-only access and the same authorization as the class
        /// to the inherited list query, without changing its behaviour.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("PlatPerformance", "ContentManageStatistic", "Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            return base.GetList(searchParameters);
        }

        [HttpGet]
        public virtual ActionResult Chart(int id = 0)
        {
            // ModelId is set before the lookup, so it is in ViewBag even when the result is
            // NotFound.
            ViewBag.ModelId = id;
            ContentManageStatistic statistic = Logic.GetEntity(id);
            if (statistic == null) return NotFound();

            // A title already placed in ViewBag is kept; the default manage title is used only
            // when none is set.
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = GetManagePageTitle();

            // The data is fetched once and used twice: once to build the chart option string and
            // once as raw rows for the view.
            List<ChartData> chartData = Logic.GetChartData(statistic);
            // The rules are rebuilt from the serialized text stored on the entity; their order
            // decides the order of the series.
            SeriesConstraint seriesConstraint = SeriesConstraint.Create(statistic.SeriesConstraint.Serialized);
            string chartOption = ChartDataInitialization.ChartOptionDataInitialization(statistic.Option, statistic.ChartType, chartData,
                seriesConstraint);

            ViewBag.ChartOption = chartOption;
            ViewBag.ChartData = chartData;
            ViewBag.SeriesConstraint = seriesConstraint.Rules;
            return View();
        }

        [HttpGet]
        [AllActionLog]
        public ActionResult ExportExcelInfo(int id = 0)
        {
            ContentManageStatistic statistic = Logic.GetEntity(id);
            if (statistic == null) return NotFound();
            List<ChartData> chartData = Logic.GetChartData(statistic).ToList();
            SeriesConstraint seriesConstraint = SeriesConstraint.Create(statistic.SeriesConstraint.Serialized);

            // The table has a first column named "_" that holds each row's category, then one
            // string column per series rule in rule order.
            DataTable chartDataTable = new DataTable("Table");
            Type stringType = typeof(string);
            chartDataTable.Columns.Add("_", stringType);

            foreach (SeriesRule seriesRule in seriesConstraint.Rules)
            {
                chartDataTable.Columns.Add(seriesRule.DisplayName, stringType);
            }

            foreach (ChartData data in chartData)
            {
                DataRow newRow = chartDataTable.NewRow();
                // A null category is written as a fixed placeholder label, so no exported row has
                // an empty first cell.
                newRow[0] = data.Category ?? "未指定";
                // Values are placed by position: series value i goes into column i + 1, under the
                // column of the i-th rule.
                for (int i = 0; i < data.Series.Count; i++)
                {
                    newRow[i + 1] = data.Series[i];
                }

                chartDataTable.Rows.Add(newRow);
            }

            // The Excel file takes its name from the statistic's name.
            return ExportHelper.DataTableToExcel(Logger, chartDataTable, statistic.StatisticName);
        }

        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Create(ContentManageStatistic model)
        {
            // Makes sure the saved option always carries a grid object, even when the form did not
            // post one.
            if (model.Option.Grid == null)
            {
                model.Option.Grid = new Grid();
            }

            return base.Create(model);
        }

        [ModifyAction]
        [DataChanged]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Modify(ContentManageStatistic model)
        {
            if (model.Option.Grid == null)
            {
                model.Option.Grid = new Grid();
            }

            return base.Modify(model);
        }

        protected override void OnCreateExecuting(ContentManageStatistic model)
        {
            // Replaces the option with a freshly initialised one, so a new statistic starts from
            // the default chart settings.
            model.Option = Option.InitOption();
        }

        protected override void OnEditExecuting(ContentManageStatistic model)
        {
            // Maps every node ID to its name; ToDictionary throws if two nodes share an ID.
            Dictionary<int, string> nodes = nodeLogic.GetAll().ToDictionary(c => c.NodeId, c => c.NodeName);

            // Each query gives the distinct publish years of one content type, newest first. For
            // example, two items in one year and one item in an earlier year give the later year,
            // then the earlier one, once each. The queries run only when GetSeriesData calls
            // ToList.
            IQueryable<int> arrTd =
                from o in baseContentLogicArticle.GetAll().GroupBy(x => x.PublishTime.Year, x => x.PublishTime.Year)
                orderby o.Key descending
                select o.Key;
            IQueryable<int> word =
                from o in baseContentLogicContent.GetAll().GroupBy(x => x.PublishTime.Year, x => x.PublishTime.Year)
                orderby o.Key descending
                select o.Key;
            IQueryable<int> editPicture =
                from o in baseContentLogicPhoto.GetAll().GroupBy(x => x.PublishTime.Year, x => x.PublishTime.Year)
                orderby o.Key descending
                select o.Key;
            IQueryable<int> video =
                from o in baseContentLogicVideo.GetAll().GroupBy(x => x.PublishTime.Year, x => x.PublishTime.Year)
                orderby o.Key descending
                select o.Key;
            IQueryable<int> publicInformations =
                from o in baseContentLogicPublicInformation.GetAll().GroupBy(x => x.PublishTime.Year, x => x.PublishTime.Year)
                orderby o.Key descending
                select o.Key;
            IQueryable<int> archiveTableName =
                from o in baseContentLogicArchive.GetAll().GroupBy(x => x.PublishTime.Year, x => x.PublishTime.Year)
                orderby o.Key descending
                select o.Key;

            //1.发稿来源
            ViewBag.ArticleSource = GetSeriesData(arrTd, nodes);
            //2.采稿来源
            ViewBag.ContentSource = GetSeriesData(word, nodes);
            //3.图片来源
            ViewBag.PhotoSource = GetSeriesData(editPicture, nodes);
            //4.视频来源
            ViewBag.VideoSource = GetSeriesData(video, nodes);
            //5.新增稿件来源
            ViewBag.PublicInformationSource = GetSeriesData(publicInformations, nodes);
            //8.历史稿件来源
            ViewBag.ArchiveSource = GetSeriesData(archiveTableName, nodes);
            //6.图表项目设定（Json串）
            ViewBag.SeriesRuleSource =JsonConvert.SerializeObject(model.SeriesConstraint, new StringEnumConverter
            {
                NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy(true, true, true)
            });

            //7.限制条件
            List<LimitData> limitData = new List<LimitData>
            {
                new LimitData {Field = null, Type = "all", Label = "无限制"},
                new LimitData {Field = "PublishTime", Type = "datetime", Label = "发布时间"},
                new LimitData {Field = "ContentId", Type = "int", Label = "内容Id"},
                new LimitData {Field = "Inputter", Type = "string", Label = "发文人员"},
                new LimitData {Field = "Status", Type = "status", Label = "状态"},
                new LimitData {Field = "Keyword", Type = "string", Label = "关键词"},
                new LimitData {Field = "BelongSiteId", Type = "null", Label = "数据中心数据"},
                new LimitData {Field = "Date", Type = "datetime", Label = "生成日期"},
                new LimitData {Field = "ThemeCategoryName", Type = "string", Label = "体裁名称"},
            };
            // As with the series rules, the StringEnumConverter writes enum values as camel-case
            // strings; the other property names are left as declared.
            ViewBag.LimitConditionData =
                JsonConvert.SerializeObject(limitData, new StringEnumConverter
                {
                    NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy(true, true, true)
                });
            // The stored search constraint is serialized with default settings, unlike the two
            // values above, so any enum values in it come out as numbers.
            ViewBag.LimitConditionSource = JsonConvert.SerializeObject(model.SearchConstraint);
            
            //站点
            InjectDataSource(t => t.Sites, siteLogic.GetSelectListItems());
            
            // Collects the IDs of content molds whose type is PublicInformation so the form can
            // tell those molds apart.
            List<int> cMoldIds = contentMoldLogic
                .GetMany(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();
            ViewBag.PublicInformationContentMoldIds = cMoldIds;
        }

        /// <summary>
        /// 图表系列的数据来源（JSON）：该类内容的发布年份（由近及远）与全部栏目
        /// </summary>
        private static string GetSeriesData(IQueryable<int> years, Dictionary<int, string> nodes)
        {
            // The result has the shape {"Years":[...],"Nodes":[{"Id":..,"Name":..}]}. Default
            // settings keep these property names in Pascal case. The same full node list is
            // repeated in each of the six JSON strings.
            return JsonConvert.SerializeObject(new
            {
                Years = years.ToList(),
                Nodes = nodes.Select(n => new { Id = n.Key, Name = n.Value }).ToList()
            });
        }

        protected override void OnModifyExecuting(ContentManageStatistic model)
        {
            // A null or empty constraint leaves Sites untouched.
            if (!string.IsNullOrEmpty(model.SiteConstraint))
            {
                // Turns the stored text back into sites: "3,7" gives IDs 3 and 7, and then the
                // sites with those IDs. An ID with no matching site is dropped. int.Parse throws
                // on any piece that is not a number, including the empty piece left by "3,,7" or
                // by a trailing comma.
                List<int> siteIds = model.SiteConstraint.Split(',').Select(int.Parse).ToList();
                model.Sites = siteLogic.GetMany(s => siteIds.Contains(s.SiteId)).ToList();
            }
        }

        protected override void BeforeModelSave(ContentManageStatistic model)
        {
            // Base processing runs first; the site string is then derived from whatever Sites
            // holds after it.
            base.BeforeModelSave(model);

            // This is the reverse of OnModifyExecuting: sites 3 and 7 are saved as "3,7". A null
            // list is saved as null and an empty list as "", and the edit hook skips both.
            model.SiteConstraint = model.Sites != null ? string.Join(",", model.Sites.Select(s => s.SiteId)) : null;
        }
    }
}
