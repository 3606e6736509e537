/*
 * Resolves a node page URL for a site into a nodeId and a page number. It follows the same steps
 * as the content route. An optional leading dispatch department identifier is split off, the page
 * suffix is stripped with NodeProvider.ReplacePageIdRegex, and the node is found by its route URL
 * with or without a trailing slash. IsListIndexPage later reads the flag this route stores to tell
 * a list's first page from the pages after it.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Route
{
    /// <summary>
    /// 一个用来做节点页路由解析的类
    /// </summary>
    /// <seealso cref="PermaLinkRoute" />
    public class NodeRoute : PermaLinkRoute
    {
        private const string DefaultPath = "{*ContentManage-NodeRoutePath}";
        /// <summary>
        /// Route value key shared by MatchUrlBySite, which writes it, and IsListIndexPage, which
        /// reads it.
        /// </summary>
        private const string IsListIndexPageRouteKey = "IsListIndexPageRouteKey";

        /// <summary>
        /// 初始化一个<see cref="NodeRoute" />类型的新实例
        /// </summary>
        public NodeRoute(IRouter target, string routeName, object defaults, object dataTokens, IInlineConstraintResolver inlineConstraintResolver)
            : base(target, routeName, DefaultPath, defaults, dataTokens, inlineConstraintResolver)
        {
            RoutePath = "ContentManage-NodeRoutePath";
        }

        /// <summary>
        /// 判断当前是否为栏目首页
        /// </summary>
        /// <param name="routeData">页面路由上下文</param>
        public static bool IsListIndexPage(RouteData routeData)
        {
            // False when the key is absent, as on routes matched by other classes or when the page
            // regex did not match; a stored value must be a bool for the cast to succeed.
            return routeData.Values.ContainsKey(IsListIndexPageRouteKey) && (bool)routeData.Values[IsListIndexPageRouteKey];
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
            path = path.ToLower();
            //处理部门目录
            var orgurlpath = path;
            // Same split as the content route: "dept/news" gives identifier "dept" and remainder
            // "news".
            var splits = path.Split(new[] { '/' }, 2);
            var identifier = splits[0];
            var IsContainsDispatchDepartment = false;
            var dispatchDepartment = httpContext.RequestServices.GetService<DispatchDepartmentLogic>().GetEntity(c => c.Identifier == identifier && c.SiteId == siteId);
            if (dispatchDepartment != null)
            {
                IsContainsDispatchDepartment = true;
                path = splits.Length > 1 ? splits[1] : string.Empty;
            }
            // The page suffix is removed before the node lookup, both here and on the fallback to
            // the original path.
            var nodeRouteUrl = Regex.Replace(path, Business.NodeProvider.ReplacePageIdRegex, string.Empty);
            var entity = httpContext.RequestServices.GetService<NodeLogic>().GetEntity(x => x.SiteId == siteId && (x.NodeRouteUrl == nodeRouteUrl || x.NodeRouteUrl == nodeRouteUrl + "/"));
            if (entity == null && IsContainsDispatchDepartment)
            {
                // No node matches the remainder, so the first segment is part of the node path.
                nodeRouteUrl = Regex.Replace(orgurlpath, Business.NodeProvider.ReplacePageIdRegex, string.Empty);
                entity = httpContext.RequestServices.GetService<NodeLogic>().GetEntity(x => x.SiteId == siteId && (x.NodeRouteUrl == nodeRouteUrl || x.NodeRouteUrl == nodeRouteUrl + "/"));
                // Clearing the flag stops department route values from being added for a node
                // found through the full path.
                IsContainsDispatchDepartment = false;
            }
            if (entity != null)
            {
                if (IsContainsDispatchDepartment)
                {
                    if (entity.DispatchDepartmentEnabled)
                    {
                        routeData.Values.Add("dispatchDepartmentIdentifier", dispatchDepartment.Identifier);
                        routeData.Values.Add("dispatchDepartmentName", dispatchDepartment.DepartmentName);
                    }
                    else
                    {
                        // A node found under the remainder that does not enable departments is
                        // replaced by the node matching the full original path; if there is none,
                        // the route fails instead of serving the remainder's node.
                        nodeRouteUrl = Regex.Replace(orgurlpath, Business.NodeProvider.ReplacePageIdRegex, string.Empty);
                        entity = httpContext.RequestServices.GetService<NodeLogic>().GetEntity(x => x.SiteId == siteId && (x.NodeRouteUrl == nodeRouteUrl || x.NodeRouteUrl == nodeRouteUrl + "/"));
                        if (entity == null)
                        {
                            return false;
                        }
                    }
                }
                routeData.Values.Add("nodeId", entity.NodeId);
                // The page number is read from the path after any department prefix was removed,
                // not from the original path.
                var match = Regex.Match(path, DradeZo.Foundation.Mvc.PowerRouteBase.MatchPageIdRegex);
                if (match.Success)
                {
                    // Only an empty match marks the list's index page; a non-empty match such as
                    // "_2" has its underscores trimmed to give pageid "2".
                    routeData.Values[IsListIndexPageRouteKey] = match.Value == string.Empty;
                    routeData.Values["pageid"] = match.Value == string.Empty ? "1" : match.Value.TrimStart('_');
                    if (Convert.ToInt32(routeData.Values["pageid"]) < 1)
                    {
                        return false;
                    }
                }
                else
                {
                    // Without a match IsListIndexPageRouteKey is not set, so IsListIndexPage
                    // returns false.
                    routeData.Values["pageid"] = 1;
                }
                return true;
            }
            return false;
        }
    }
}
