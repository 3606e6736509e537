/*
 * Resolves a content page URL for a site into a content entity and the route values its controller
 * needs. PermaLinkRoute.GetRouteData passes the trimmed catch-all path to MatchUrlBySite, which
 * first splits off a leading dispatch department identifier. It then finds the owning node from
 * the directory part or from a "node__content" form, and looks the content up by ContentRouteUrl
 * through GetContentEntity. When no node applies, a "{moldtype}_{id}" path picks the mold from its
 * prefix. On success the entity goes into HttpContext.Items, and id, contentId, controller, nodeId
 * and pageid are added to the route values.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Route
{
    /// <summary>
    /// 一个用来做文章页路由解析的类
    /// </summary>
    public class ContentRoute : PermaLinkRoute
    {
        private const string DefaultPath = "{*ContentManage-ContentRoutePath}";
        /// <summary>
        /// 初始化一个<see cref="ContentRoute" />类型的新实例
        /// </summary>
        public ContentRoute(IRouter target, string routeName, object defaults, object dataTokens, IInlineConstraintResolver inlineConstraintResolver)
            : base(target, routeName, DefaultPath, defaults, dataTokens, inlineConstraintResolver)
        {
            // Must equal the catch-all parameter name in DefaultPath, because GetRouteData reads
            // the captured path from the route values under this key.
            RoutePath = "ContentManage-ContentRoutePath";
        }

        /// <summary>
        /// 匹配路由地址
        /// </summary>
        /// <param name="path">地址</param>
        /// <param name="siteId">站点标识</param>
        /// <param name="routeData">路由数据</param>
        /// <param name="httpContext">Http上下文</param>
        /// <returns></returns>
        protected override bool MatchUrlBySite(string path, int siteId, RouteData routeData, HttpContext httpContext = null)
        {
            // Everything below, including the department, node and content lookups, works on the
            // lowercased path.
            path = path.ToLower();
            //处理部门目录
            var orgurlpath = path;
            // Splitting into at most two parts separates the first segment: "dept/news/abc_12"
            // gives "dept" and "news/abc_12", and a path without "/" gives a single element.
            var splits = path.Split(new[] { '/' }, 2);
            var identifier = splits[0];
            var IsContainsDispatchDepartment = false;
            // The first segment counts as a dispatch department only if one with that identifier
            // exists for this site; otherwise the path is used whole.
            var dispatchDepartment = httpContext.RequestServices.GetService<DispatchDepartmentLogic>().GetEntity(c => c.Identifier == identifier && c.SiteId == siteId);
            if (dispatchDepartment != null)
            {
                IsContainsDispatchDepartment = true;
                // A bare identifier such as "dept" leaves an empty path.
                path = splits.Length > 1 ? splits[1] : string.Empty;
            }
            var nodeRouteUrlParam = string.Empty;

            IContent contentEntity;
            // A "__" separator names the node explicitly: "news__abc_12" gives node route "news"
            // and content path "abc_12"; only the text between the first and second separator is
            // kept as the path.
            if (path.Contains("__"))
            {
                var split = path.Split(new[] { "__" }, StringSplitOptions.None);
                nodeRouteUrlParam = split[0];
                path = split[1];
            }
            contentEntity = null;
            Node node = null;
            var type = string.Empty;
            // Drops a page number that follows a content id: "news/abc_12_3" becomes "news/abc_12"
            // and "abc_12_3.html" becomes "abc_12.html", while "abc_3" stays unchanged because a
            // single numeric group is kept as the id.
            var contentRouteUrl = Regex.Replace(path, "([^_]*(_\\d+)?)(_-?\\d+)?", "$1");
            // The node branch runs only when the path names a directory or an explicit node; a
            // plain "abc_12" goes straight to the mold-type fallback below.
            if (path.Contains("/") || !string.IsNullOrEmpty(nodeRouteUrlParam))
            {
                // The node route is everything before the last "/", so "news/local/abc_12" gives
                // "news/local"; an explicit "__" node overrides it.
                var nodeRouteUrl = path.Contains("/") ? path.Substring(0, path.LastIndexOf("/", StringComparison.Ordinal)) : string.Empty;
                if (!string.IsNullOrEmpty(nodeRouteUrlParam))
                {
                    nodeRouteUrl = nodeRouteUrlParam;
                }
                // Node route URLs are matched both with and without a trailing slash, and only
                // within this site.
                node = httpContext.RequestServices.GetService<NodeLogic>().GetEntity(x => x.SiteId == siteId && (x.NodeRouteUrl == nodeRouteUrl || x.NodeRouteUrl == nodeRouteUrl + "/"));
                if (node == null || node.NodeType != NodeType.Content)
                {
                    return false; //这里必须返回false，交给自身控制器处理
                }
                if (node != null)
                {
                    if (IsContainsDispatchDepartment)
                    {
                        // Department values are published only for nodes that enable department
                        // dispatch.
                        if (node.DispatchDepartmentEnabled)
                        {
                            routeData.Values.Add("dispatchDepartmentIdentifier", dispatchDepartment.Identifier);
                            routeData.Values.Add("dispatchDepartmentName", dispatchDepartment.DepartmentName);
                        }
                        else
                        {
                            // When the node does not take departments, the first segment is
                            // treated as part of the node path, and the node is looked up again
                            // from the original, unsplit path.
                            if (orgurlpath.Contains("__"))
                            {
                                var split = orgurlpath.Split(new[] { "__" }, StringSplitOptions.None);
                                nodeRouteUrlParam = split[0];
                                path = split[1];
                            }
                            // This takes the text before the last "/" of the original path, so
                            // "dept/news/abc_12" looks for node "dept/news".
                            nodeRouteUrl = orgurlpath.Substring(0, orgurlpath.LastIndexOf("/", StringComparison.Ordinal));
                            if (!string.IsNullOrEmpty(nodeRouteUrlParam))
                            {
                                nodeRouteUrl = nodeRouteUrlParam;
                            }
                            node = httpContext.RequestServices.GetService<NodeLogic>().GetEntity(x => x.SiteId == siteId && (x.NodeRouteUrl == nodeRouteUrl || x.NodeRouteUrl == nodeRouteUrl + "/"));
                            if (node == null)
                            {
                                return false; //这里必须返回false，交给自身控制器处理
                            }
                        }
                    }
                    // The node's mold decides which content table GetContentEntity searches, and
                    // its enum name becomes the controller value; MoldId.Value requires the node
                    // to have a mold set.
                    var contentMold = httpContext.RequestServices.GetService<ContentMoldLogic>().GetEntity(n => n.MoldId == node.MoldId.Value);
                    contentEntity = GetContentEntity(contentRouteUrl, contentMold.MoldType, httpContext);
                    type = contentMold.MoldType.ToString();
                }
            }
            // Reached when no node branch ran or its content lookup found nothing; for "photo_5"
            // the text before the last "_" is "photo", which parses case-insensitively as
            // MoldType.Photo.
            if (contentEntity == null && path.Contains("_")) //有可能是：文章路由规则:{节点目录}/{文章标识}_{文章ID}
            {
                MoldType moldType;
                if (Enum.TryParse(path.Substring(0, path.LastIndexOf("_", StringComparison.Ordinal)), true, out moldType))
                {
                    contentEntity = GetContentEntity(contentRouteUrl, moldType, httpContext);
                    type = moldType.ToString();
                }
            }
            if (contentEntity != null)
            {
                // The entity is stored before the department check below, so it is present in
                // Items even when that check rejects the route.
                httpContext.Items["ContetModel"] = contentEntity;
                // A department-enabled node only serves content whose DepartmentId equals that of
                // the requested department.
                if (IsContainsDispatchDepartment && node != null && node.DispatchDepartmentEnabled && contentEntity.DepartmentId != dispatchDepartment.DepartmentId)
                {
                    return false;
                }
                routeData.Values["id"] = contentEntity.ContentId;
                routeData.Values.Add("contentId", routeData.Values["id"]);
                // controller is the mold type name, for example "Article"; nodeId stays null when
                // no node branch ran.
                routeData.Values.Add("controller", type);
                routeData.Values.Add("nodeId", node?.NodeId);
                // The page suffix is what is left of the path once the content route URL is
                // removed, both without ".html": for "news/abc_12_3.html" the remainder is "_3".
                var match = Regex.Match(DradeZo.Foundation.Power.StringExtensions.TrimEndString(path, ".html").Replace(DradeZo.Foundation.Power.StringExtensions.TrimEndString(contentRouteUrl, ".html"), string.Empty), DradeZo.Foundation.Mvc.PowerRouteBase.MatchPageIdRegex);
                if (match.Success)
                {
                    // An empty match means page 1; otherwise leading underscores are trimmed, so
                    // "_3" gives "3", and a value below 1 rejects the route.
                    routeData.Values["pageid"] = match.Value == string.Empty ? "1" : match.Value.TrimStart('_');
                    if (Convert.ToInt32(routeData.Values["pageid"]) < 1)
                    {
                        return false;
                    }
                }
                else
                {
                    // Without a match the page falls back to 1, stored as an int rather than a
                    // string.
                    routeData.Values["pageid"] = 1;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Looks up content of the given mold by ContentRouteUrl alone, with no site filter; any
        /// mold type without a case here returns null.
        /// </summary>
        private IContent GetContentEntity(string contentRouteUrl, MoldType moldType, HttpContext httpContext)
        {
            IContent contentEntity = null;
            switch (moldType)
            {
                case MoldType.Article:
                    contentEntity = httpContext.RequestServices.GetService<ArticleLogic>().GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;

                case MoldType.Photo:
                    contentEntity = httpContext.RequestServices.GetService<PhotoLogic>().GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;

                case MoldType.Video:
                    contentEntity = httpContext.RequestServices.GetService<VideoLogic>().GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;

                case MoldType.Content:
                    contentEntity = httpContext.RequestServices.GetService<ContentLogic>().GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;

                case MoldType.PublicInformation:
                    contentEntity = httpContext.RequestServices.GetService<PublicInformationLogic>().GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;

                case MoldType.Archive:
                    contentEntity = httpContext.RequestServices.GetService<ArchiveLogic>().GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;
            }
            return contentEntity;
        }
    }
}
