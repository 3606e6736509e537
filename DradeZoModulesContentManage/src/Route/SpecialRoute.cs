/*
 * Resolves a special-topic page URL for a site. The path must start with the configured special
 * route prefix, and once the prefix and page suffix are removed, the remainder is looked up as a
 * special's route URL within the site. A match adds specialId and pageid to the route values.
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
    /// 一个用来做专题页路由解析的类
    /// </summary>
    /// <seealso cref="PermaLinkRoute" />
    public class SpecialRoute : PermaLinkRoute
    {
        private const string DefaultPath = "{*ContentManage-SpecialRoutePath}";
        /// <summary>
        /// 初始化一个<see cref="SpecialRoute" />类型的新实例
        /// </summary>
        public SpecialRoute(IRouter target, string routeName, object defaults, object dataTokens, IInlineConstraintResolver inlineConstraintResolver)
            : base(target, routeName, DefaultPath, defaults, dataTokens, inlineConstraintResolver)
        {
            RoutePath = "ContentManage-SpecialRoutePath";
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
            // A null prefix becomes empty, which lets every path pass the StartsWith check.
            var specialRoutePrefix = ContentManageConfig.Instance.SpecialRoutePrefix ?? string.Empty;
            if (path.StartsWith(specialRoutePrefix.ToLower(), StringComparison.CurrentCultureIgnoreCase))
            {
                path = path.ToLower();
                // With prefix "special", "special/topic" becomes "topic"; Replace removes every
                // occurrence of the prefix followed by "/", not only the leading one.
                var specialRouteUrl = Regex.Replace(path, Business.NodeProvider.ReplacePageIdRegex, string.Empty).Replace(specialRoutePrefix.ToLower() + "/", string.Empty);
                var special = httpContext.RequestServices.GetService<SpecialLogic>().GetEntity(x => x.SiteId == siteId && x.SpecialRouteUrl == specialRouteUrl);
                if (special != null)
                {
                    routeData.Values.Add("specialId", special.SpecialId);
                    var match = Regex.Match(path, DradeZo.Foundation.Mvc.PowerRouteBase.MatchPageIdRegex);
                    if (match.Success)
                    {
                        // An empty match means page 1; otherwise leading underscores are trimmed
                        // from the match, so "_2" gives "2".
                        routeData.Values["pageid"] = match.Value == string.Empty ? "1" : match.Value.TrimStart('_');
                    }
                    else
                    {
                        routeData.Values["pageid"] = 1;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
