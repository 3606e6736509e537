/*
 * Serves public-information content items. It splits an item's body into pages at a page-break
 * marker and records paging state for the current request. It finds approved items by exact title
 * across nodes that share an identifier, and returns a node's newest item from the last seven
 * days. It also builds a line-chart option of approved-item counts per day, week, month or year.
 * Most data access goes through base-class members (GetEntity, GetAll, Repository,
 * GetReferenceNodeIdsExpression) and the injected node, site and extend-field services.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.EChart;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebChart;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DepartmentManage.Services;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 信息公开
    /// </summary>
    public partial class PublicInformationService : ContentBaseService<PublicInformation>
    {
        #region 构造函数

        /// <summary>
        /// Sort order text: highest Priority first, then newest Date, with the highest
        /// PublicInformationId breaking ties.
        /// </summary>
        private const string DefaultOrder = "Priority DESC,Date DESC,PublicInformationId DESC";
        private readonly GlobalDepartmentService globalDepartmentService;

        private readonly CustomerCategoryService customerCategoryService;

        private readonly DispatchDepartmentService dispatchDepartmentService;

        private readonly SiteService siteService;

        private readonly NodeService nodeService;

        private readonly GroupCategoryService groupCategoryService;

        private readonly IndexManage indexManage;
        /// <summary>
        /// Most dependencies are forwarded to the base service, and seven of them are also kept in
        /// this class's own fields for the methods below.
        /// </summary>
        public PublicInformationService(GenericRepository<PublicInformation, ContentManageDbContext> repository,ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, GlobalDepartmentService globalDepartmentService, CustomerCategoryService customerCategoryService, AuditProcessStepService auditProcessStepService, AuditProcessService auditProcessService, DispatchDepartmentService dispatchDepartmentService, SiteService siteService, NodeService nodeService, GenericContentService<PublicInformation> genericContentService, ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, GroupCategoryService groupCategoryService, ContentMoldService contentMoldService,BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,TemplateEngineDbContext templateEngineDbContext,IndexManage indexManage, IPowerCache powerCache, ContentManageViewCacheManager contentManageViewCacheManager,SpecialSectionService specialSectionService,ArticleTagService articleTagService,PhotoTagService photoTagService,ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,SiteContentManageConfigService siteContentManageConfigService,IUserProvider userProvider)
            : base(repository,articleNotApproveOpinionLogic,contentNotApproveOpinionLogic,photoNotApproveOpinionLogic,videoNotApproveOpinionLogic,publicInformationNotApproveOpinionLogic,auditProcessStepService,auditProcessService,dispatchDepartmentService,siteService,nodeService,genericContentService,contentExtendFieldService,nodeReferenceRelationService,contentMoldService,baseContentLogicPublicInformation,contentRouteUrlHelperExtend,templateEngineDbContext,indexManage,powerCache,contentManageViewCacheManager,specialSectionService,articleTagService,photoTagService,archiveNotApproveOpinionLogic,siteContentManageConfigService,userProvider)
        {
            this.globalDepartmentService = globalDepartmentService;
            this.customerCategoryService = customerCategoryService;
            this.dispatchDepartmentService = dispatchDepartmentService;
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.groupCategoryService = groupCategoryService;
            this.indexManage = indexManage;
        }

        #endregion

        #region 获取内容页（分页）Html解码后(分页限制)获取

        /// <summary>
        ///     获取内容页（分页）Html解码后(分页限制)获取
        /// </summary>
        /// <param name="publicInformation"></param>
        /// <param name="pageId"></param>
        /// <returns></returns>
        public string PublicInformationContentPage(PublicInformation publicInformation, string pageId)
        {
            // Null or empty content is returned as it is, so null stays null and no pager model is
            // registered.
            if (string.IsNullOrEmpty(publicInformation.Content))
            {
                return publicInformation.Content;
            }

            //默认首页显示全部内容
            var data = publicInformation.Content;
            // Content without the marker is returned whole, and no pager model is added to the
            // context.
            var index = data.IndexOf("_ueditor_page_break_tag_", StringComparison.Ordinal);
            if (index < 0)
            {
                //无分页，直接跳出
                return data;
            }
            // StringSplitOptions.None keeps empty segments, so a marker at the very start or end
            // adds an empty page that still counts toward the total. For example, "A" + marker +
            // "B" gives 2 pages.
            var strs = publicInformation.Content.Split(new[] { "_ueditor_page_break_tag_" },
                StringSplitOptions.None);
            //是否全部显示
            bool.TryParse(HttpContextTemp.Current.Request.Get("all"), out var isAll);
            //当前页码    //当前页码  来自模板显示分页的模板标签写法
            int.TryParse(pageId, out var index1);
            // A pageId passed in from the template tag takes precedence. Only when it is empty is
            // the "page" query value read, and a missing or non-numeric value becomes 1. A
            // non-empty but non-numeric pageId leaves index1 at 0, which the next check raises to
            // 1.
            if (string.IsNullOrEmpty(pageId))
            {
                //当前页码 querystringls里面有传值page
                index1 = int.TryParse(HttpContextTemp.Current.Request.Get("page"), out var page)
                    ? page
                    : 1;
            }
            // The page number is clamped into 1..strs.Length. With 3 segments, page 9 becomes 3
            // and page -2 becomes 1.
            if (index1 < 1)
            {
                index1 = 1;
            }
            if (index1 > strs.Length)
            {
                index1 = strs.Length;
            }
            // In show-all mode the segments are joined without the marker, and no pager model is
            // registered.
            if (isAll)
            {
                var sb = new System.Text.StringBuilder();
                for (var j = 0; j < strs.Length; j++)
                {
                    // The named anchor goes just before the segment of the current page, so a link
                    // can jump to where the reader was.
                    if (j + 1 == index1)
                    {
                        sb.Append("<a name='content_position'></a>");
                    }
                    sb.Append(strs[j]);
                }
                return sb.ToString();
            }

            // index1 is 1-based, while the segment array is 0-based.
            data = strs[index1 - 1];
            // PageSize 1 with DataCount equal to the segment count makes the pager treat each
            // segment as one page, so 3 segments give 3 pages.
            var pageModel = new PageModel
            {
                DataCount = strs.Length,
                PageSize = 1,
                PageIndex = index1
            };
            PagerHelper.AddPageModelToHttpContext(pageModel);
            return data;
        }

        #endregion

        #region 根据关键字查询信息公开列表（查询无法审核的）

        /// <summary>
        /// 根据关键字查询信息公开列表（查询无法审核的）
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="keyword">关键字</param>
        /// <param name="preTag">前高亮</param>
        /// <param name="postTag">后高亮</param>
        /// <param name="count">每页显示统计数</param>
        /// <returns></returns>
        public IEnumerable<PublicInformation> GetSearchPagedListByKeyword(string nodeIdentifier, string keyword, string preTag, string postTag, int count)
        {
            // Delegates to GetSearchPagedList, passing null for its last argument.
            return GetSearchPagedList(nodeIdentifier, keyword, preTag, postTag, count, null);
        }
        #endregion

        #region 根据关键字查询信息公开(去重)，查询多节点的时候可以根据站点查看详细内容

        /// <summary>
        ///     根据关键字查询信息公开(去重)，查询多节点的时候可以根据站点查看详细内容
        /// </summary>
        /// <param name="nodeIdentifier">节点标识</param>
        /// <param name="keyword">关键字</param>
        /// <param name="siteId">站点ID</param>
        /// <returns></returns>
        public List<PublicInformation> GetPublicInformationByKeyword(string nodeIdentifier, string keyword,
            int siteId = 0)
        {
            var nodeService = this.nodeService;
            List<Node> nodes = new List<Node>();
            List<PublicInformation> publicInformations = new List<PublicInformation>();
            // With siteId 0, every node carrying the identifier in any site is searched. Otherwise
            // only that site's node is searched, if it exists.
            if (siteId == 0)
            {
                nodes = nodeService.GetAllNodeByIdentifier(nodeIdentifier);
            }
            else
            {
                var node = nodeService.GetNodeByIdentifier(nodeIdentifier, siteId);
                if (node != null) nodes.Add(node);
            }
            // An empty list is returned, not null, when no node matches.
            if (!nodes.Any()) return publicInformations;
            //只查询已审核的信息
            foreach (var node in nodes)
            {
                // The base helper's node filter is combined with approved status and an exact
                // Title comparison. The keyword must therefore equal the whole title; a substring
                // does not match.
                var referenceNodeIdsExpression = GetReferenceNodeIdsExpression(node);
                var question =
                    GetEntity(referenceNodeIdsExpression.And(d => d.Status == Status.Approve && d.Title == keyword));
                // Extend-field definitions are loaded only when the node has a MoldId. Otherwise
                // null is handed to InitExtendContent.
                var contentExtendFies = !node.MoldId.HasValue
                    ? null
                    : ContentExtendFieldService.GetMany(a => a.MoldId == node.MoldId.Value);
                question?.ExtendContentObject.InitExtendContent(contentExtendFies, question.ExtendContent);
                // Nodes with no match add nothing. The collected items are then grouped by Title
                // and Content, and each group keeps only the item with the highest ContentId, so
                // identical copies under several nodes collapse to one.
                if (question != null) publicInformations.Add(question);
            }
            //去重
            return publicInformations.GroupBy(a => new
            {
                a.Title,
                a.Content
            }).Select(a => a.OrderByDescending(x => x.ContentId).FirstOrDefault()).ToList();
        }
        #endregion

        #region 获取第一条信息公开

        /// <summary>
        ///     获取第一条信息公开
        /// </summary>
        /// <returns></returns>
        public PublicInformation GetNodePublicInformation(string nodeIdentifier)
        {
            // The node is resolved within the current site only, and an unknown identifier yields
            // null.
            var node = nodeService.GetNodeByIdentifier(nodeIdentifier, SiteContext.Current.SiteId);
            if (node == null)
            {
                return null;
            }
            // The window is the last seven days, measured back from the current local time.
            DateTime startDate = DateTime.Now.AddDays(-7);
            // Returns the item with the latest PublishTime inside the window for this node and
            // site, or null if there is none.
            return Repository.DbContext.PublicInformations.OrderByDescending(a => a.PublishTime).FirstOrDefault(a => a.NodeId == node.NodeId && a.PublishTime >= startDate && a.Node.SiteId == SiteContext.Current.SiteId);
        }
        #endregion

        #region 查询条件

        /// <summary>
        /// 查询条件
        /// </summary>
        /// <param name="parameterDictionary"></param>
        /// <param name="selector"></param>
        /// <returns></returns>
        public override IQueryable<PublicInformation> AppendQueryCondition(Dictionary<string, object> parameterDictionary,
            IQueryable<PublicInformation> selector)
        {
            // Keyword handling for list queries is done entirely by the base AnalyzeKeyword.
            return AnalyzeKeyword(parameterDictionary, selector);
        }
        #endregion

        #region 获取信息公开发布数Echart图

        /// <summary>
        /// 获取信息公开发布数
        /// </summary>
        /// <param name="siteId">站点ID</param>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <param name="type">类型 1日 2周 3月 4年</param>
        /// <returns></returns>
        public string GetPublishedStatisticsForEchart(int siteId, DateTime startDate, DateTime endDate, int type)
        {
            var dateFormatString = "yyyy-MM-dd";
            // A siteId of 0 or an unknown site leaves siteName null, and the chart title then
            // falls back to "全站".
            var siteName = siteService.GetEntity(siteId)?.SiteName;
            // siteId 0 disables the site filter. The date range is half-open, so items created
            // exactly at endDate are excluded.
            var all = GetAll().Where(c => c.Status == Status.Approve && (c.BelongSiteId == siteId || siteId == 0) && c.CreateTime < endDate && c.CreateTime >= startDate);
            // Each row counts as 1. For types 1 and 2 the rows stay ungrouped and are counted per
            // day in memory below.
            var questions = all.Select(c => new { c.CreateTime, Count = 1 });
            if (type == 3)
            {
                // For monthly charts each row is keyed to the first day of its month, and the
                // grouping runs in the query.
                questions = questions.GroupBy(c => new DateTime(c.CreateTime.Year, c.CreateTime.Month, 1)).Select(g => new { CreateTime = g.Key, Count = g.Count() });
            }
            else if (type == 4)
            {
                // For yearly charts, rows are grouped by year and keyed to January 1 of that year.
                questions = questions.GroupBy(c => c.CreateTime.Year).Select(g => new { CreateTime = new DateTime(g.Key, 1, 1), Count = g.Count() });
            }
            var chartDatas = questions.ToList();
            var charts = new List<ChartData>();
            var no = 0;
            // This loop runs only for types 1 and 2, stepping one day at a time. Rows are matched
            // with CreateTime.Date == date, so days are counted only when startDate has no
            // time-of-day part. Any type outside 1–4 adds no categories in any loop, so the chart
            // is empty.
            for (var date = startDate; date < endDate && type < 3; date = date.AddDays(1))
            {
                var defaultQuestion = chartDatas.Where(c => c.CreateTime.Date == date);
                if (type == 1)
                {
                    var item = new ChartData();
                    var items = new List<int>();
                    item.Category = date.ToString(dateFormatString);
                    items.Add(defaultQuestion.Count());
                    item.Series = items;
                    charts.Add(item);
                }
                else if (type == 2)
                {
                    // In weekly mode the daily counts accumulate until a week bucket closes.
                    no += defaultQuestion.Count();
                    // A bucket closes on each Sunday and on the last day of the range, so a
                    // trailing partial week is still emitted.
                    if (date.DayOfWeek == DayOfWeek.Sunday || date.AddDays(1) >= endDate)
                    {
                        var item = new ChartData();
                        var items = new List<int>();
                        // A full week ending on Sunday is labelled from the Monday six days
                        // earlier.
                        var dateTime = date.AddDays(-6);
                        if (date.AddDays(1) >= endDate && date.DayOfWeek != DayOfWeek.Sunday)
                        {
                            // A last day that is not a Sunday steps back to its own Monday,
                            // because DayOfWeek counts Sunday as 0 and Monday as 1. For example, a
                            // Wednesday (3) moves back 2 days.
                            dateTime = date.AddDays(1 - (int)date.DayOfWeek);
                        }
                        // For a first partial week the label starts at startDate rather than an
                        // earlier Monday. For example, a range starting on a Wednesday is labelled
                        // from that Wednesday to the Sunday.
                        if (dateTime < startDate)
                        {
                            dateTime = startDate;
                        }
                        // Week labels take the form "MM-dd至MM-dd".
                        item.Category = dateTime.ToString("MM-dd") + "至" + date.ToString("MM-dd");
                        items.Add(no);
                        item.Series = items;
                        charts.Add(item);
                        // The counter is reset so that the next week starts from zero.
                        no = 0;
                    }
                }
            }//end for
            // This loop runs only for type 3. Months with no entries still get a "yyyy-MM"
            // category with count 0. It steps from day 1 of startDate's month, so endDate's month
            // is reached whatever the days of the two dates.
            for (var date = new DateTime(startDate.Year, startDate.Month, 1); date <= endDate && type == 3; date = date.AddMonths(1))
            {
                // A month missing from the grouped rows yields null here and is charted as 0.
                var defaultQuestion =
                    chartDatas.FirstOrDefault(c => c.CreateTime.Year == date.Year && c.CreateTime.Month == date.Month);
                var item = new ChartData();
                var items = new List<int>();
                item.Category = date.ToString("yyyy-MM");
                items.Add(defaultQuestion?.Count ?? 0);
                item.Series = items;
                charts.Add(item);
            }
            // Yearly mode adds one category per calendar year from startDate's year to endDate's
            // year inclusive, and years without items get 0.
            for (var date = startDate.Year; date <= endDate.Year && type == 4; date++)
            {
                var defaultQuestion =
                    chartDatas.FirstOrDefault(c => c.CreateTime.Year == date);
                var item = new ChartData();
                var items = new List<int>();
                item.Category = date.ToString();
                items.Add(defaultQuestion?.Count ?? 0);
                item.Series = items;
                charts.Add(item);
            }
            // The tooltip is hidden, and the toolbox lets the viewer switch between line and bar
            // display.
            var option = new Option
            {
                Tooltip = new Tooltip
                {
                    Show = false,
                    BorderRadius = 5,
                    Trigger = "axis",
                },
                Animation = true,
                Title = new Title
                {
                    Text = (siteName ?? "全站") + "发布量统计",
                    Show = true
                },
                Toolbox = new Toolbox
                {
                    Show = true,
                    Feature = new Feature
                    {
                        MagicType = " {type: ['line', 'bar']}"
                    }
                }
            };
            // There is a single series, named "发布量", holding the one count per category.
            var seriesConstraint = new SeriesConstraint
            {
                Rules = new List<SeriesRule>
                {
                    new SeriesRule {DisplayName = "发布量"}
                }
            };
            // The option, categories and series rule are combined by the shared chart helper into
            // the string this method returns.
            return ChartDataInitialization.ChartOptionDataInitialization(option, ChartType.Line, charts, seriesConstraint);
        }
        #endregion
    }
}
