/*
 * Serves archive content: it splits an archive body into pages on an editor page-break marker,
 * finds approved archives by exact title under nodes, fetches a node's newest recent archive, adds
 * filters to list queries, and builds chart data of approved archive counts. The constructor hands
 * most services to the base class and keeps local copies of those these methods call directly.
 * ArchiveContentPage reads the current request through HttpContextTemp and stores a page model in
 * the HTTP context, so it needs a live request. GetPublishedStatisticsForEchart groups counts in
 * the query, then fills gaps in memory so every day, week, month or year gets a category.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.DepartmentManage.Services;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Infrastructure.FulltextSearch;
using DradeZo.Foundation.WebChart;
using DradeZo.Foundation.EChart;
namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 档案管理服务类
    /// </summary>
    public partial class ArchiveService : ContentBaseService<Archive>
    {
        /// <summary>
        /// Ordering string: highest Priority first, then newest Date, with the higher ArchiveId
        /// breaking ties.
        /// </summary>
        const string DefaultOrder = "Priority DESC,Date DESC,ArchiveId DESC";
        /// <summary>
        /// Services kept from the constructor; nodeService and siteService are used by the lookups
        /// and the chart below.
        /// </summary>
        private readonly GlobalDepartmentService globalDepartmentService;
        private readonly CustomerCategoryService customerCategoryService;
        private readonly DispatchDepartmentService dispatchDepartmentService;
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly GroupCategoryService groupCategoryService;
        private readonly IndexManage indexManage;

        /// <summary>
        /// 档案类别参数字段
        /// </summary>
        const string ArchiveCategoryParameterName = "archivecategory";
        /// <summary>
        /// 所属机构
        /// </summary>
        private const string DepartmentParameterName = "department";
        /// <summary>
        /// 主办机构
        /// </summary>
        private const string UndertakeOfficeName = "undertakeoffice";
        /// <summary>
        /// 档案日期
        /// </summary>
        private const string ArchiveDateParameterName = "archivedate";
        /// <summary>
        /// 机密等级
        /// </summary>
        private const string ConfidentialityLevelParameterName = "confidentialitylevel";
        /// <summary>
        /// 紧急等级
        /// </summary>
        private const string EmergencyLevelParameterName = "emergencylevel";
        /// <summary>
        /// 默认构造函数
        /// </summary>
        public ArchiveService(
            GenericRepository<Archive, ContentManageDbContext> repository,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, 
            GlobalDepartmentService globalDepartmentService,
            CustomerCategoryService customerCategoryService,
            AuditProcessStepService auditProcessStepService,
            AuditProcessService auditProcessService,
            DispatchDepartmentService dispatchDepartmentService,
            SiteService siteService,
            NodeService nodeService,
            GenericContentService<Archive> genericContentService,
            ContentExtendFieldService contentExtendFieldService,
            NodeReferenceRelationService nodeReferenceRelationService,
            GroupCategoryService groupCategoryService,
            ContentMoldService contentMoldService,
            BaseContentLogic<Archive> baseContentLogicArchive,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            TemplateEngineDbContext templateEngineDbContext,
            IndexManage indexManage,
            IPowerCache powerCache,
            ContentManageViewCacheManager contentManageViewCacheManager,
            SpecialSectionService specialSectionService, 
            ArticleTagService articleTagService, 
            PhotoTagService photoTagService,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, 
            SiteContentManageConfigService siteContentManageConfigService,
            IUserProvider userProvider)
            : base(repository, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic, auditProcessStepService, auditProcessService,dispatchDepartmentService,siteService,nodeService, genericContentService, contentExtendFieldService, nodeReferenceRelationService, contentMoldService, baseContentLogicArchive, contentRouteUrlHelperExtend, templateEngineDbContext,indexManage, powerCache, contentManageViewCacheManager, specialSectionService, articleTagService, photoTagService, archiveNotApproveOpinionLogic, siteContentManageConfigService, userProvider)
        {
            // The same instances were already given to the base constructor; these fields give
            // this class its own references to them.
            this.globalDepartmentService = globalDepartmentService;
            this.customerCategoryService = customerCategoryService;
            this.dispatchDepartmentService = dispatchDepartmentService;
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.groupCategoryService = groupCategoryService;
            this.indexManage = indexManage;
        }

        /// <summary>
        /// 获取当前档案，根据指定的页码显示档案中分页后的档案。
        /// </summary>
        /// <param name="archive">档案</param>
        /// <param name="pageId">指定显示的分页。默认值空，则先获取HttpRequest.Get("page")参数的值。</param>
        /// <returns>分页后的档案</returns>
        public string ArchiveContentPage(Archive archive, string pageId)
        {
            // A null or empty body is returned as it is, so null stays null and no page model is
            // added.
            if (string.IsNullOrEmpty(archive.Content))
            {
                return archive.Content;
            }

            var content = archive.Content;
            // A body with no page-break marker is one page: it is returned whole, and no page
            // model is added.
            if (content.IndexOf("_ueditor_page_break_tag_", StringComparison.Ordinal) < 0)
            {
                return content;
            }

            // StringSplitOptions.None keeps empty pieces, so n markers always give n+1 pages, even
            // when a marker is at the start or end.
            var contents = archive.Content.Split(new string[] { "_ueditor_page_break_tag_" },
                StringSplitOptions.None);
           
            bool viewAll;
            // "all" stays false unless the request value parses as a boolean, such as "true" in
            // any letter case.
            bool.TryParse(HttpContextTemp.Current.Request.Get("all"), out viewAll);

            int pageIndex;
            // A non-numeric pageId leaves pageIndex at 0, which the lower bound below raises to 1.
            int.TryParse(pageId, out pageIndex);
            if (string.IsNullOrEmpty(pageId))
            {
                // Only when pageId is empty does the "page" query value apply. It is read with
                // int.Parse, so a non-numeric value raises an exception instead of defaulting.
                pageIndex = string.IsNullOrEmpty(HttpContextTemp.Current.Request.Get("page"))
                    ? 1
                    : int.Parse(HttpContextTemp.Current.Request.Get("page"));
            }

            // The page is clamped to the range 1 to the page count. With 3 pages, page=5 gives 3
            // and page=-2 gives 1.
            if (pageIndex < 1)
            {
                pageIndex = 1;
            }

            if (pageIndex > contents.Length)
            {
                pageIndex = contents.Length;
            }

            // View-all joins every page without the markers and puts an anchor before the
            // requested page. The browser can jump to where the reader was. No pager model is
            // stored.
            if (viewAll)
            {
                var sp = new StringBuilder();
                for (var i = 0; i < contents.Length; i++)
                {
                    if (i + 1 == pageIndex)
                    {
                        sp.Append("<a name='content_position'></a>");
                    }
                    sp.Append(contents[i]);
                }
                return sp.ToString();
            }

            // pageIndex is 1-based, so page 2 is contents[1].
            content = contents[pageIndex - 1];
            // One item per page makes the pager show one link per page. For example, 3 pages
            // viewed at page 2 give DataCount 3, PageSize 1, PageIndex 2.
            var pageModel = new PageModel
            {
                DataCount = contents.Length,
                PageSize = 1,
                PageIndex = pageIndex
            };
            // The model is put in the HTTP context so a pager rendered later in the same request
            // can read it.
            PagerHelper.AddPageModelToHttpContext(pageModel);
            return content;
        }

        /// <summary>
        /// 获取搜索结果
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识，为空则搜索站点下的所有档案</param>
        /// <param name="keyword">关键词</param>
        /// <param name="preTag">关键词前置</param>
        /// <param name="postTag">关键词后置</param>
        /// <param name="count">读取条数</param>
        /// <returns></returns>
        public IEnumerable<Archive> GetSearchPagedListByKeyword(string nodeIdentifier, string keyword, string preTag, string postTag, int count)
        {
            // The cast on null picks the GetSearchPagedList overload that takes an Expression
            // filter, so no extra filter is applied.
            return GetSearchPagedList(nodeIdentifier, keyword, preTag, postTag, count, (Expression<Func<Archive, bool>>)null, 0, 0);
        }
        /// <summary>
        /// 根据栏目Identifier关键词获取档案
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识</param>
        /// <param name="keyword">关键词</param>
        /// <param name="siteId">子站编号</param>
        /// <returns>档案集合</returns>
        public List<Archive> GetArchiveByKeyword(string nodeIdentifier, string keyword,int siteId = 0)
        {
            var nodeService = this.nodeService;
            List<Node> nodes = new List<Node>();
            List<Archive> archives = new List<Archive>();
            // With siteId 0, every node carrying the identifier is searched across sites;
            // otherwise only that site's node, if it exists.
            if (siteId == 0)
            {
                nodes = nodeService.GetAllNodeByIdentifier(nodeIdentifier);
            }
            else
            {
                var node = nodeService.GetNodeByIdentifier(nodeIdentifier, siteId);
                if (node != null)
                {
                    nodes.Add(node);
                }
            }
            // No matching node leaves the result as an empty list.
            if (nodes.Any())
            {
                foreach (var node in nodes)
                {
                    // The node filter comes from GetReferenceNodeIdsExpression; the title and
                    // status conditions are ANDed onto it.
                    Expression<Func<Archive, bool>> expression = GetReferenceNodeIdsExpression(node,true, true);
                    // Only an approved archive whose Title equals the keyword exactly matches, and
                    // GetEntity yields at most one per node.
                    var archive = GetEntity(expression.And(x => x.Status == Status.Approve && x.Title == keyword));
                    // Extend fields are loaded only when the node has a mold; otherwise null is
                    // passed to the initializer.
                    var extendFields = !(node.MoldId.HasValue) ? null : ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
                    // Fills the archive's ExtendContentObject from its raw ExtendContent using the
                    // node's field definitions.
                    archive?.ExtendContentObject.InitExtendContent(extendFields, archive.ExtendContent);
                    if (archive != null) archives.Add(archive);
                }
                // Archives found through several nodes with the same Title and Content collapse to
                // the one with the highest ContentId. For example, ContentId 10 and 12 with equal
                // title and body leave only 12.
                archives =archives.GroupBy(a => new { a.Title, a.Content }).Select(a => a.OrderByDescending(x => x.ContentId).FirstOrDefault()).ToList();
            }
            return archives;
        }

        /// <summary>
        /// 获取栏目档案（一级）
        /// </summary>
        /// <param name="nodeIdentifier">栏目标识</param>
        /// <returns>返回栏目档案model</returns>
        public Archive GetNodeArchive(string nodeIdentifier)
        {
            var nodeService = this.nodeService;
            // The node is resolved only within the current site; an unknown identifier returns
            // null.
            var node = nodeService.GetNodeByIdentifier(nodeIdentifier, SiteContext.Current.SiteId);
            if (node == null)
            {
                return null;
            }

            // The window is the last seven days up to now, in server local time.
            var sevenDayBefore = DateTime.Now.AddDays(-7);
            // Picks the archive with the latest PublishTime in that node and site within the
            // window. There is no status filter, and the result is null when nothing was published
            // in the window.
            var archive = Repository.DbContext.Archives.OrderByDescending(a => a.PublishTime).FirstOrDefault(a => a.NodeId == node.NodeId && a.PublishTime >= sevenDayBefore && a.Node.SiteId == SiteContext.Current.SiteId);

            return archive;
        }

        /// <summary>
        /// 拼接查询条件
        /// </summary>
        public override IQueryable<Archive> AppendQueryCondition(Dictionary<string, object> parameterDictionary, IQueryable<Archive> selector)
        {
            // Quick-search filters are applied first, then keyword filters, each narrowing the
            // same query.
            selector = AnalyzeQuickSearch(parameterDictionary, selector);
            return AnalyzeKeyword(parameterDictionary, selector);
        }


        /// <summary>
        /// 获取档案发布情况图表数据
        /// </summary>
        /// <returns></returns>
        public string GetPublishedStatisticsForEchart(int siteId, DateTime startDate, DateTime endDate, int type)
        {
            // Label format for daily categories.
            const string pattern = "yyyy-MM-dd";
            // The site's name goes into the chart title, and the title falls back to "全站" when
            // this lookup returns null.
            var searchSiteModel = siteService.GetEntity(siteId);
            // Only approved archives count. siteId 0 includes every site, and the range is
            // half-open: CreateTime from startDate up to but not including endDate.
            var selector = GetAll().Where(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || siteId == 0) && c.CreateTime < endDate && c.CreateTime >= startDate);
            // Each archive becomes one row with Count 1. For types 1 and 2 these rows are counted
            // in memory per day.
            var modelsSelector = selector.Select(c => new
            {
                CreateTime = c.CreateTime,
                Count = 1
            });
            // Type 3 groups in the query by the first day of each month, giving one row per month
            // with its count.
            if (type == 3)
            {
                modelsSelector =
                    modelsSelector.GroupBy(c => new DateTime(c.CreateTime.Year, c.CreateTime.Month, 1))
                        .Select(g => new { CreateTime = g.Key, Count = g.Count() });
            }
            else if (type == 4)
            {
                // Type 4 groups by year, and the key is turned into January 1 of that year so the
                // row shape matches.
                modelsSelector =
                    modelsSelector.GroupBy(c => c.CreateTime.Year)
                        .Select(g => new { CreateTime = new DateTime(g.Key, 1, 1), Count = g.Count() });
            }
            // Runs the query once; the loops below only look at the in-memory list.
            var models = modelsSelector.ToList();
            var chartDatasList = new List<ChartData>();
            var total = 0;
            // Types 1 and 2 walk each day from startDate up to but not including endDate. Any
            // other type skips this loop.
            for (var currentDate = startDate; currentDate < endDate && type < 3; currentDate = currentDate.AddDays(1))
            {
                // A day matches rows whose CreateTime date equals currentDate.
                var result = models.Where(c => c.CreateTime.Date == currentDate);
                // Type 1 gives one category per day, labelled yyyy-MM-dd, with that day's count,
                // including 0.
                if (type == 1)
                {
                    var chartDatas = new ChartData();
                    var series = new List<int>();
                    chartDatas.Category = currentDate.ToString(pattern);
                    series.Add(result.Count());
                    chartDatas.Series = series;
                    chartDatasList.Add(chartDatas);
                }
                else if (type == 2)
                {
                    // Type 2 adds each day's count into total until a week bucket is emitted.
                    total += result.Count();
                    // Weeks run Monday to Sunday: a bucket closes on each Sunday (DayOfWeek 0) and
                    // on the last day of the range.
                    if (currentDate.DayOfWeek == 0 || currentDate.AddDays(1) >= endDate)
                    {
                        var chartDatas = new ChartData();
                        var series = new List<int>();
                        // A bucket closing on a Sunday is labelled from the Monday six days
                        // earlier.
                        var timeInterval = currentDate.AddDays(-6);
                        if (currentDate.AddDays(1) >= endDate && currentDate.DayOfWeek != 0)
                        {
                            // A final bucket that does not end on a Sunday starts at that week's
                            // Monday. For example, ending on Wednesday (3) moves back 2 days.
                            timeInterval = currentDate.AddDays(1 - (int)currentDate.DayOfWeek);
                        }
                        // The first bucket is clipped to startDate. A range starting on a Thursday
                        // labels its first week from that Thursday to the Sunday.
                        if (timeInterval < startDate)
                        {
                            timeInterval = startDate;
                        }
                        chartDatas.Category = timeInterval.ToString("MM-dd") + "至" + currentDate.ToString("MM-dd");
                        series.Add(total);
                        chartDatas.Series = series;
                        chartDatasList.Add(chartDatas);
                        // Resets the running total so the next week starts from zero.
                        total = 0;
                    }
                }
            }
            // Months step from day 1 of startDate's month up to and including endDate's month. A
            // month without documents is charted as 0.
            for (var currentDate = new DateTime(startDate.Year, startDate.Month, 1); currentDate <= endDate && type == 3; currentDate = currentDate.AddMonths(1))
            {
                // Month grouping gives at most one row per month, so FirstOrDefault finds that
                // month's count or null.
                var result = models.FirstOrDefault(c => c.CreateTime.Year == currentDate.Year && c.CreateTime.Month == currentDate.Month);
                var chartDatas = new ChartData();
                var series = new List<int>();
                chartDatas.Category = currentDate.ToString("yyyy-MM");
                series.Add(result?.Count ?? 0);
                chartDatas.Series = series;
                chartDatasList.Add(chartDatas);
            }
            // Type 4 gives one category per calendar year from startDate's year to endDate's year
            // inclusive. Three calendar years give three categories, and a year without archives
            // shows 0.
            for (var currentDate = startDate.Year; currentDate <= endDate.Year && type == 4; currentDate++)
            {
                var result = models.FirstOrDefault(c => c.CreateTime.Year == currentDate);
                var chartDatas = new ChartData();
                var series = new List<int>();
                chartDatas.Category = currentDate.ToString();
                series.Add(result?.Count ?? 0);
                chartDatas.Series = series;
                chartDatasList.Add(chartDatas);
            }
            //构建Eoption对象
            var option = new Option
            {
                Tooltip = new Tooltip
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis"
                },
                Animation = true,
                Title = new Title()
                {
                    Text = (searchSiteModel?.SiteName ?? "全站") + "发布量统计",
                    Show = true
                },
                Toolbox = new Toolbox
                {
                    Show = true,
                    Feature = new Feature
                    {
                        MagicType = @" {type: ['line', 'bar']}"
                    }
                }
            };
            //构建SeriesConstraint规则
            var seriesConstraint = new SeriesConstraint()
            {
                Rules = new List<SeriesRule>()
                {
                    new SeriesRule(){DisplayName = "发布量"}
                }
            };
            // The one series rule names the single value in each category. An unknown type leaves
            // the category list empty, so the chart has no data points.
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Line, chartDatasList, seriesConstraint);
        }
    }
}
