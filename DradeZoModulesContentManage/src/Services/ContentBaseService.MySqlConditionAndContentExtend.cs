/*
 * Builds SQL filter fragments and column lists for content queries, and supplies page metadata,
 * intro text and list-rendering helpers to content views. MysqlCondition turns an ordering mode
 * and a direction flag into a chain of comparisons over Priority, Hits, PublishTime or ContentId.
 * For Kingbase and PostgreSQL connections it swaps its value placeholders for subqueries on vars.
 * GetPageMetas and ContentExtendHelper.Intro apply the same masking rule: an intro is masked only
 * when the global setting is on and neither the content nor its node opts out. The ContentList
 * overloads all end in one that resolves ContentService per request and renders each result
 * through a partial view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 内容基础服务
    /// </summary>
    public partial class ContentBaseService<T> : BaseService<T, GenericRepository<T, ContentManageDbContext>> where T : class, IContent, new()
    {
        #region 公用方法

        /// <summary>
        /// MySql排序SQL
        /// </summary>
        /// <param name="contentOrderType"></param>
        /// <param name="priorityOrderByPublishDate"></param>
        /// <param name="contentId"></param>
        /// <param name="isPrevOrNext"></param>
        /// <returns></returns>
        private string MysqlCondition(OrderType contentOrderType, bool? priorityOrderByPublishDate,
                                              int contentId, bool isPrevOrNext)
        {
            var whereContentOrderType = string.Empty;
            // When isPrevOrNext is true, every signLeft comparison is >= and every signRight
            // comparison is <=. When it is false both flip, so one set of templates serves both
            // directions.
            var signLeft = isPrevOrNext ? ">=" : "<=";
            var signRight = isPrevOrNext ? "<=" : ">=";
            // By default the fragment refers to named parameters. The publish time, priority and
            // hits values therefore never appear in the string itself.
            var publishTimePara = "@PublishTimePara";
            var priorityPara = "@PriorityPara";
            var hitsPara = "@HitsPara";
            // For Kingbase or PostgreSQL databases each placeholder becomes a scalar subquery on a
            // relation named vars. The statement that runs this fragment must provide vars with
            // PublishTime, Priority and Hits columns.
            if (KdbndpDatabaseFacadeExtensions.IsKdbndp(Repository.DbContext.Database) || NpgsqlDatabaseFacadeExtensions.IsNpgsql(Repository.DbContext.Database))
            {
                publishTimePara = @"(SELECT ""PublishTime"" FROM vars)";
                priorityPara = @"(SELECT ""Priority"" FROM vars)";
                hitsPara = @"(SELECT ""Hits"" FROM vars)";
            }
            // Example: OrderType.Hits, priorityOrderByPublishDate false, isPrevOrNext true, on the
            // default database. This yields quot-wrapped Priority >= @PriorityPara AND
            // quot-wrapped Hits >= @HitsPara.
            switch (contentOrderType)
            {
                case OrderType.Hits:
                    // When priorityOrderByPublishDate is true, each branch first compares
                    // LEFT(DATE_FORMAT(..., "%Y-%m-%d %T"), 12). The formatted text is date,
                    // space, then time, so 12 characters keep the full date plus only the tens
                    // digit of the hour. Times that share that prefix compare as equal.
                    whereContentOrderType = priorityOrderByPublishDate == true
                                                ? string.Format(
                                                    "LEFT(DATE_FORMAT({0}PublishTime{0}, \"%Y-%m-%d %T\"), 12) {1} LEFT(DATE_FORMAT({2}, \"%Y-%m-%d %T\"), 12) AND {0}Priority{0} {1} {3} AND {0}Hits{0} {1} {4}",
                                                    quot, signLeft, publishTimePara, priorityPara, hitsPara)
                                                : string.Format(
                                                    "{0}Priority{0} {1} {2} AND {0}Hits{0} {1} {3}",
                                                    quot, signLeft, priorityPara, hitsPara);
                    break;
                case OrderType.HitsAndPublishTime:
                    // The doubled braces are escapes: the returned text holds the literal token
                    // {publishTimeParaStr}, not a parameter name or a value.
                    whereContentOrderType = priorityOrderByPublishDate == true
                                                ? string.Format(
                                                    "LEFT(DATE_FORMAT({0}PublishTime{0}, \"%Y-%m-%d %T\"), 12) {1} LEFT(DATE_FORMAT({2}, \"%Y-%m-%d %T\"), 12) AND {0}Priority{0} {1} {3} AND {0}Hits{0} {1} {4} AND {0}PublishTime{0}{1} {{publishTimeParaStr}}",
                                                    quot, signLeft, publishTimePara, priorityPara, hitsPara)
                                                : string.Format(
                                                    "{0}Priority{0} {1} {2} AND {0}Hits{0} {1} {3} AND {0}PublishTime{0}{1} {{publishTimeParaStr}}",
                                                    quot, signLeft, priorityPara, hitsPara);
                    break;
                case OrderType.IdAsc:
                    // Here ContentId is compared with signRight, the opposite of the Priority
                    // test. contentId is written into the SQL text as an integer literal rather
                    // than bound as a parameter.
                    whereContentOrderType = priorityOrderByPublishDate == true
                                                ? string.Format(
                                                    "LEFT(DATE_FORMAT({0}PublishTime{0}, \"%Y-%m-%d %T\"), 12) {1} LEFT(DATE_FORMAT({2}, \"%Y-%m-%d %T\"), 12) AND {0}Priority{0} {1} {3} AND {0}ContentId{0} {5} {4}",
                                                    quot, signLeft, publishTimePara, priorityPara, contentId, signRight)
                                                : string.Format(
                                                     "{0}Priority{0} {1} {2} AND {0}ContentId{0} {3} {4}",
                                                     quot, signLeft, priorityPara, signRight, contentId);
                    break;
                case OrderType.IdDesc:
                    // Unlike IdAsc, both the Priority and ContentId comparisons use signLeft.
                    whereContentOrderType = priorityOrderByPublishDate == true
                                                ? string.Format(
                                                    "LEFT(DATE_FORMAT({0}PublishTime{0}, \"%Y-%m-%d %T\"), 12) {1} LEFT(DATE_FORMAT({2}, \"%Y-%m-%d %T\"), 12) AND {0}Priority{0} {1} {3} AND {0}ContentId{0} {1} {4}",
                                                    quot, signLeft, publishTimePara, priorityPara, contentId)
                                                : string.Format(
                                                    "Priority {1} {2} AND {0}ContentId{0} {1} {3}",
                                                    quot, signLeft, priorityPara, contentId);

                    break;
                case OrderType.PublishTimeAsc:
                    // The two branches differ here. With publish-date priority, PublishTime is
                    // compared against the literal {publishTimeParaStr} token. Without it,
                    // PublishTime is compared against publishTimePara. Both use signRight.
                    whereContentOrderType = priorityOrderByPublishDate == true
                                                ? string.Format(
                                                    "LEFT(DATE_FORMAT({0}PublishTime{0}, \"%Y-%m-%d %T\"), 12) {1} LEFT(DATE_FORMAT({2}, \"%Y-%m-%d %T\"), 12) AND {0}Priority{0} {1} {3} AND {0}PublishTime{0} {4} {{publishTimeParaStr}}",
                                                    quot, signLeft, publishTimePara, priorityPara, signRight)
                                                : string.Format(
                                                   "{0}Priority{0} {1} {2} AND {0}PublishTime{0}{4} {3}",
                                                   quot, signLeft, priorityPara, publishTimePara, signRight);
                    break;
                case OrderType.PublishTimeDesc:
                    // Both branches compare PublishTime with signLeft, the same direction as
                    // Priority.
                    whereContentOrderType = priorityOrderByPublishDate == true
                                                ? string.Format(
                                                    "LEFT(DATE_FORMAT({0}PublishTime{0}, \"%Y-%m-%d %T\"), 12) {1} LEFT(DATE_FORMAT({2}, \"%Y-%m-%d %T\"), 12) AND {0}Priority{0} {1} {3} AND {0}PublishTime{0} {1} {{publishTimeParaStr}}",
                                                    quot, signLeft, publishTimePara, priorityPara)
                                                : string.Format(
                                                    "{0}Priority{0} {1} {2} AND {0}PublishTime{0}{1} {3}",
                                                    quot, signLeft, priorityPara, publishTimePara);
                    break;
                default:
                    // In the publish-date-priority branch the ContentId test uses signLeft and
                    // follows isPrevOrNext.
                    whereContentOrderType = priorityOrderByPublishDate == true
                                                ? string.Format(
                                                    "LEFT(DATE_FORMAT({0}PublishTime{0}, \"%Y-%m-%d %T\"), 12) {1} LEFT(DATE_FORMAT({2}, \"%Y-%m-%d %T\"), 12) AND {0}Priority{0} {1} {3} AND {0}ContentId{0} {1} {4}",
                                                    quot, signLeft, publishTimePara, priorityPara, contentId)
                                                : string.Format(
                                                   "{0}Priority{0} {1} {2} AND {0}ContentId{0}{1} {3}",
                                                   quot, signLeft, priorityPara, contentId);
                    break;
            }
            // The fragment has no leading WHERE or AND. Every case, including default, assigns a
            // template, so the result is never empty.
            return whereContentOrderType;
        }

        /// <summary>
        /// Returns a comma-separated list of a table's column names, leaving out the Content
        /// column.
        /// </summary>
        string GetSqlColumns(string tableName)
        {
            // 判断表是否有字段 Content，如果有Content则是多余字段
            var tableColumns = "select [name] as Title from syscolumns where object_id(N'[PE_ContentManage_' + {0} + N']')=[id] and [name] <> 'Content'";
            // FromSqlRaw binds tableName as a parameter for {0}, so it is concatenated inside the
            // query rather than spliced into the C# string.
            var list = DbSet.FromSqlRaw(tableColumns, tableName).Select(x => x.Title).ToList();
            // An unknown table or no matching columns yields an empty string. The names are joined
            // without quoting.
            return String.Join(",", list);
        }

        #endregion
    }


    /// <summary>
    /// 内容扩展
    /// </summary>
    public class ContentExtend : IInjectedService
    {
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;

        public ContentExtend(SiteService siteService, NodeService nodeService, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend)
        {
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
        }

        /// <summary>
        /// 获取页面Meta信息
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetPageMetas(Content content)
        {
            // The site comes from the ambient SiteContext, not from the content. When no site is
            // found the method returns null instead of a dictionary, so callers must handle null.
            var site = siteService.GetEntity(SiteContext.Current.SiteId);
            if (site == null) return null;
            var siteDomain = SiteHelper.GetSiteDomainForMeta(site, siteService);

            var node = nodeService.GetEntity(x => x.NodeId == content.NodeId);


            // Masking works on a local copy, so content.Intro stays unchanged here, unlike in
            // ContentExtendHelper.Intro.
            var contentIntro = content.Intro;
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                if (!content.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    contentIntro = contentIntro.MaskingSensitiveInformation();
                }
            }

            // Empty node fields fall back to NodeName, and a missing CopyFrom falls back to a
            // fixed source label. Description checks the unmasked content.Intro for blank text and
            // uses Title when it is blank; otherwise it uses the possibly masked copy. Url is made
            // absolute with the site's domain resolution.
            return new Dictionary<string, string>
            {
                    { "SiteName", site.SiteTitle},
                    { "SiteDomain", siteDomain},
                    { "SiteIDCode", site.SiteIDCode},
                    { "ColumnName", node.NodeName},
                    { "ColumnDescription", string.IsNullOrEmpty(node.MetaDescription.RemoveHtml()) ? node.NodeName : node.MetaDescription.RemoveHtml()},
                   {"ColumnKeywords", string.IsNullOrEmpty(node.MetaKeywords)? node.NodeName: node.MetaKeywords },
                    { "ColumnType", string.IsNullOrEmpty(node.ColumnType)? node.NodeName: node.ColumnType},
                    { "ArticleTitle", content.Title },
                    {"PubDate", content.PublishTime.ToString("yyyy-MM-dd HH:mm")},
                    { "Keywords", content.Keyword},
                    { "ContentSource", string.IsNullOrEmpty(content.CopyFrom)? "本站发布": content.CopyFrom},
                    {"Description", string.IsNullOrWhiteSpace(content.Intro) ? content.Title : contentIntro},
                    { "Image", ContentShareHelper.GetShareImage(site, content.FeaturedImage)},
                    { "Url", SiteHelper.GetAbsoluteUrl(site, siteService.GetSiteByDefaultSiteId, contentRouteUrlHelperExtend.ContentUrl(content), false)}
            };
        }
    }




    /// <summary>
    /// 字段扩展服务
    /// </summary>
    public class ContentExtendFieldService : CachedBaseService<ContentExtendField, ContentManageDbContext>
    {
        /// <summary>
        /// Adds no behaviour of its own. The cached repository and IPowerCache are handed to
        /// CachedBaseService.
        /// </summary>
        public ContentExtendFieldService(GenericCachedRepository<ContentExtendField, ContentManageDbContext> repository,
             IPowerCache powerCache) : base(repository, powerCache)
        {
        }
    }



    /// <summary>
    /// 内容扩展
    /// </summary>
    public static class ContentExtendHelper
    {

        /// <summary>
        /// 获取简介
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static string Intro(this Content content)
        {
            // A null or empty intro returns string.Empty, and no node lookup or masking happens.
            if (!string.IsNullOrEmpty(content.Intro))
            {
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    // NodeService is resolved from the current request's services. This helper
                    // therefore needs an active HTTP context, and content.NodeId must have a
                    // value.
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    var node = nodeService.GetEntity(content.NodeId.Value);
                    if (!content.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        // The masked text is written back onto the entity. Later reads of
                        // content.Intro see the masked value, and a second call masks the
                        // already-masked text again.
                        content.Intro = content.Intro.MaskingSensitiveInformation();
                    }
                }


                return content.Intro;
            }

            return string.Empty;
        }


        public static IHtmlContent ContentList(this PowerHelper powerHelper, string partialViewName)
        {
            // Delegates with null parameters and the default cacheMinutes of 0.
            return ContentList(powerHelper, partialViewName, null);
        }

        public static IHtmlContent ContentList(this PowerHelper powerHelper, string partialViewName, object parameters, int cacheMinutes = 0)
        {
            // Converts an anonymous or plain object into a name-to-value dictionary. The
            // dictionary overload then handles the query and the rendering.
            var keys = DynamicParameterDictionary.GetParameterDictionary(parameters);

            return ContentList(powerHelper, partialViewName, keys, cacheMinutes);
        }

        public static IHtmlContent ContentList(this PowerHelper powerHelper, string partialViewName, Dictionary<string, object> parameters, int cacheMinutes = 0)
        {
            // ContentService is resolved per request from the view's HttpContext. The partial view
            // name, parameters and cacheMinutes are all passed to GetList.
            var contentService = powerHelper.HtmlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentService>();
            var contents = contentService.GetList(partialViewName, parameters, cacheMinutes);
            // Each fetched content is rendered through the named partial view with the same
            // parameters. A new Content instance is passed as the last argument.
            return powerHelper.PartialForeach(null, partialViewName, parameters, contents, new Content());
        }

        public static IHtmlContent AjaxContentList(this PowerHelper powerHelper, string partialViewName, object parameters, AjaxOptions ajaxOptions, object htmlAttributes = null)
        {
            var urlHelper = new UrlHelper(powerHelper.HtmlHelper.ViewContext);
            // The AJAX endpoint is a route URL for the AjaxContentList action of the Content
            // controller in the ContentManage area. It does not depend on partialViewName.
            var ajaxUrl = urlHelper.RouteUrl(new { Controller = "Content", Action = "AjaxContentList", Area = "ContentManage" });


            return powerHelper.AjaxPartial(partialViewName, parameters, ajaxUrl, ajaxOptions, htmlAttributes);
        }
    }
}
