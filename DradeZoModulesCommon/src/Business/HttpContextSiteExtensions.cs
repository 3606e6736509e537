/*
 * Adds a HttpContext extension that loads the current request's site through the request's service
 * container.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 当前请求的站点
    /// </summary>
    public static class HttpContextSiteExtensions
    {
        /// <summary>
        /// 当前请求所在的站点（SiteContext 的站点）；站点不存在时为 null
        /// </summary>
        public static Site GetCurrentSite(this HttpContext httpContext)
        {
            // httpContext is only used to resolve SiteService, and GetRequiredService throws if it
            // is not registered. The site id comes from the ambient SiteContext.Current.
            return httpContext.RequestServices.GetRequiredService<SiteService>().GetEntity(SiteContext.Current.SiteId);
        }
    }
}
