/*
 * Shared base for the content, node and special routes. GetRouteData lets PowerRouteBase match the
 * catch-all template and reads the captured path under the subclass's RoutePath key. It normalizes
 * that path and asks the subclass's MatchUrlBySite to resolve it against the site's data,
 * returning the route data only when that succeeds.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage.Route
{
    /// <summary>
    /// 一个静态路由解析基类
    /// </summary>
    /// <seealso cref="DradeZo.Foundation.Mvc.PowerRouteBase" />
    public abstract class PermaLinkRoute : PowerRouteBase
    {
        /// <summary>
        /// 初始化一个<see cref="PermaLinkRoute" />类型的新实例
        /// </summary>
        protected PermaLinkRoute(IRouter target, string routeName, string routeTemplate, object defaults, object dataTokens, IInlineConstraintResolver inlineConstraintResolver, bool isDomainResolve = true, bool isLowerCaseResolve = true)
            : base(target, routeName, routeTemplate, defaults, dataTokens, null, inlineConstraintResolver, isDomainResolve, isLowerCaseResolve)
        {

        }

        /// <summary>
        ///  Gets Path字符串
        /// </summary>
        internal string RoutePath { get; set; }

        /// <summary>
        /// 取Path字符串
        /// </summary>
        /// <param name="context">A route context</param>
        /// <returns>路由数据</returns>
        public override RouteData GetRouteData(RouteContext context)
        {
            var httpContext = context.HttpContext;
            var routeData = base.GetRouteData(context);
            if (routeData == null)
            {
                return null;
            }
            // RoutePath is set in each subclass constructor to its catch-all parameter name; a
            // missing or null value means nothing was captured.
            if (!routeData.Values.TryGetValue(RoutePath, out var obj))
            {
                return null; // 404
            }
            if (obj == null)
            {
                return null; // 404
            }
            // A SiteId missing from the values reads as null, which Convert.ToInt32 turns into 0.
            var siteId = Convert.ToInt32(routeData.Values["SiteId"]);
            var path = obj as string;
            // Trailing slashes are removed, so "news/" and "news" resolve alike.
            path = path?.TrimEnd('/');
            path = GetMatchPath(httpContext, routeData, path);
            // Subclasses may already have added values to routeData when they return false; those
            // values are not returned, because the result is then null.
            var config = MatchUrlBySite(path, siteId, routeData, httpContext);
            if (!config)
            {
                return null;
            }
            return routeData;
        }

        /// <summary>
        /// 匹配路由地址
        /// </summary>
        /// <param name="path">地址</param>
        /// <param name="siteId">站点标识</param>
        /// <param name="routeData">路由数据</param>
        /// <param name="httpContext">Http上下文</param>
        /// <returns></returns>
        protected abstract bool MatchUrlBySite(string path, int siteId, RouteData routeData, HttpContext httpContext = null);
    }
}
