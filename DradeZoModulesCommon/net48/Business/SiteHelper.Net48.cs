/*
 * Builds a site's front-end base URL without a trailing slash. It prefers the site's first bound
 * domain, and otherwise falls back to the address of the current web request.
 */
using System;
using System.Linq;
using System.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 站点的前台地址（.NET Framework 版）：站点绑定的第一个域名；没有时为当前请求的地址（宿主只有一个站点时）
    /// </summary>
    public static class SiteHelper
    {
        /// <summary>
        /// 站点的前台地址（不以 / 结尾）
        /// </summary>
        public static string GetSiteUrl(int siteId)
        {
            Site site = new SiteLogic().GetEntity(s => s.SiteId == siteId);
            // Domains may hold several entries separated by commas, semicolons, line breaks or
            // spaces. For example, "a.com; b.com" yields "a.com". A missing site or an empty list
            // leaves domain null.
            string domain = site?.Domains?.Split(new[] { ',', ';', '\r', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
            Uri request = HttpContext.Current?.Request.Url;
            if (domain != null)
            {
                // The scheme comes from the current request, or is "http" when there is none.
                return (request?.Scheme ?? "http") + "://" + domain;
            }
            return request == null ? string.Empty : request.Scheme + "://" + request.Authority + HttpRuntime.AppDomainAppVirtualPath?.TrimEnd('/');
        }
    }
}
