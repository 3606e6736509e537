/*
 * Static shortcuts that resolve ISiteProvider from the current request's services on each call and
 * delegate to it. Every member throws InvalidOperationException outside a request.
 */
using System;
using System.Collections.Generic;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 当前请求的站点提供者（<see cref="ISiteProvider"/>）的静态入口
    /// </summary>
    public static class SiteManager
    {
        private static ISiteProvider Provider
        {
            get
            {
                // Resolved on each access, so each call uses the provider of whichever request is
                // current. GetRequiredService throws if no provider is registered.
                var services = HttpContextTemp.Current?.RequestServices
                    ?? throw new InvalidOperationException("SiteManager 只能在请求中使用。");
                return services.GetRequiredService<ISiteProvider>();
            }
        }

        /// <summary>
        /// 当前管理员在当前站点的身份
        /// </summary>
        public static SiteUserIdentity SiteAuthorize()
        {
            return Provider.SiteAuthorize();
        }

        /// <summary>
        /// 管理员在站点中的身份
        /// </summary>
        public static SiteUserIdentity SiteAuthorize(string administratorName, int siteId)
        {
            return Provider.SiteAuthorize(administratorName, siteId);
        }

        public static string GetSiteName(int siteId)
        {
            return Provider.GetSiteName(siteId);
        }

        /// <summary>
        /// 站点的超级管理员Id
        /// </summary>
        public static IEnumerable<int> GetSiteSupperAdminIds(int siteId)
        {
            return Provider.GetSiteSupperAdminIds(siteId);
        }

        /// <summary>
        /// 所有站点
        /// </summary>
        public static object GetAllSite()
        {
            // The return type is object, so callers must cast to what the provider returns.
            return Provider.GetAllSite();
        }
    }
}
