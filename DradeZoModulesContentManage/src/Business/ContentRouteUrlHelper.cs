/*
 * Builds the URL and route strings for content items, special topics and their sections by
 * swapping placeholder tokens in route rules. ContentUrlAsync prefers an item's explicit link and
 * otherwise passes its route URL to PathHelper. The two Analyze methods use ParseRouteRule for the
 * swapping. The two regex methods strip paging fragments from a route.
 */
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace DradeZo.Modules.ContentManage.Business
{
    public static class ContentRouteUrlHelper
    {
        public static Boolean UpgradeContentManageRoute { get; set; }
        public static Boolean UpgradeContentManageStatistics { get; set; }
        public const string ReferenceNodeRouteSeparator = "__";
        public static string ContentUrlAsync(this IContent model)
        {
            // An empty or null LinkUrl means the route URL is used.
            return String.IsNullOrEmpty(model.LinkUrl) ? PathHelper.GetContentUrlAsync(model.ContentRouteUrl) : model.LinkUrl;
        }
        public static String ParseRouteRule(String routeRule, String routeVariable, String replaceValue)
        {
            // A null routeRule throws here; if the variable is absent, the rule comes back as is.
            if (routeRule.Contains(routeVariable))
            {
                routeRule = routeRule.Replace(routeVariable, replaceValue);
            }
            return routeRule;
        }
        /// <summary>
        ///  当 pageIndex为1 时返回空
        /// </summary>
        /// <param name="route"></param>
        /// <returns></returns>
        public static String ReplaceRouteParameterToEmpty(String route)
        {
            // The escaped pattern matches literal text, so "news/(list(?<page>-?\d+))?" becomes
            // "news/"; greedy .* reaches from the first "(" to the last such suffix.
            route = Regex.Replace(route, @"\((.*)\(\?<page>-\?\\d\+\)\)\?", String.Empty);
            return route;
        }
        /// <summary>
        ///  替换页面传入的路由参数
        /// </summary>
        /// <param name="routeRule"></param>
        /// <returns></returns>
        public static String ReplaceRouteRuleVariableToEmpty(string routeRule)
        {
            // For example, "list{?_{pageid}}" becomes "list".
            return Regex.Replace(routeRule, @"\{\?(.*)\{pageid}}", String.Empty);
        }
        /// <summary>
        /// 特殊专题路由规则分析
        /// </summary>
        /// <param name="special"></param>
        /// <returns></returns>
        public static string AnalyzeSpecialRoute(Special special)
        {
            // The fallback is written back onto special, so later reads of SpecialPageRoute see
            // the identifier.
            if (String.IsNullOrEmpty(special.SpecialPageRoute)) { special.SpecialPageRoute = special.Identifier; }
            return ParseRouteRule(special.SpecialPageRoute, "{Identifier}", special.Identifier);
        }
        public static string AnalyzeSpecialSectionRoute(SpecialSection specialSection)
        {
            // The fallback is kept local, so each section uses its own identifier as the rule.
            var sectionRule = String.IsNullOrEmpty(specialSection.Special.SpecialSectionPageRouteRule) ? specialSection.Identifier : specialSection.Special.SpecialSectionPageRouteRule;//确保sectionRule 不为空
            // The parent special's identifier fills {Identifier} first; then the section's fills
            // its own token, so "{Identifier}/{SpecialSectionIdentifier}" with "s1" and "a" gives
            // "s1/a".
            var pageRoute = ParseRouteRule(sectionRule, "{Identifier}", specialSection.Special.Identifier);
            pageRoute = ParseRouteRule(pageRoute, "{SpecialSectionIdentifier}", specialSection.Identifier);
            return pageRoute;
        }
    }
}
