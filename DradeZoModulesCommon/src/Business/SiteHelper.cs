/*
 * Builds front-end URLs for sites from SiteConfig and each Site's bound domains. A site with a
 * bound domain uses its first entry plus the foreground port. A site without one falls back to the
 * default site's URL, with its Subdomain appended as a directory. The GetAbsoluteUrl overloads
 * then join that base, an optional department directory and a relative path; the request-based
 * overload uses the current HTTP request's scheme and host instead. The default site is loaded
 * through a Func<Site> callback, which may be null.
 */
using System;
using System.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 站点的前台地址：站点绑定的第一个域名；没有绑定域名的站点为默认站点域名下的目录（/{子目录名}）
    /// </summary>
    public static class SiteHelper
    {
        /// <summary>
        /// 默认站点的域名（不含协议）；withPort 为 true 时含前台端口
        /// </summary>
        public static string GetDefaultDomain(bool withPort = true)
        {
            return SiteConfig.Instance.DefaultDomain + (withPort ? SiteConfig.Instance.GetForegroundPort() : string.Empty);
        }

        /// <summary>
        /// 默认站点的地址（默认站点绑定了域名时用该域名）
        /// </summary>
        public static string GetDefaultSiteUrl(Func<Site> getDefaultSite)
        {
            var domain = FirstDomain(getDefaultSite?.Invoke());
            return domain == null ? SiteConfig.Instance.GetDefaultSiteUrl() : SiteConfig.Instance.GetForegroundScheme() + "://" + domain + SiteConfig.Instance.GetForegroundPort();
        }

        /// <summary>
        /// 站点的前台地址（不以 / 结尾）
        /// </summary>
        public static string GetSiteUrl(Site site, bool withScheme, Func<Site> getDefaultSite, bool catalogDomain = true)
        {
            // Example: Domains "a.gov.cn; b.gov.cn" gives "a.gov.cn". With withScheme set, the
            // result is the foreground scheme, "://a.gov.cn", then the port.
            var domain = FirstDomain(site);
            if (domain != null)
            {
                domain += SiteConfig.Instance.GetForegroundPort();
                return withScheme ? SiteConfig.Instance.GetForegroundScheme() + "://" + domain : domain;
            }
            var url = GetDefaultSiteUrl(getDefaultSite);
            if (!withScheme)
            {
                url = url.Substring(url.IndexOf("://", StringComparison.Ordinal) + 3);
            }
            var defaultSite = getDefaultSite?.Invoke();
            // The directory is appended only for a non-null, non-default site that has a
            // Subdomain, and only when catalogDomain is true. For example, Subdomain "edu" gives
            // "<default url>/edu".
            return site == null || (defaultSite != null && site.SiteId == defaultSite.SiteId) || !catalogDomain || string.IsNullOrEmpty(site.Subdomain)
                ? url
                : url + "/" + site.Subdomain;
        }

        /// <summary>
        /// 站点中的路径转为绝对地址；已是绝对地址的不变。domainToDefaultSiteId 为 true 时用默认站点的地址，department 为部门目录
        /// </summary>
        public static string GetAbsoluteUrl(Site site, Func<Site> getDefaultSite, string url, bool domainToDefaultSiteId = false, string department = null, string query = "")
        {
            // Null, empty and already absolute http(s) URLs come back unchanged; the prefix check
            // ignores case.
            if (string.IsNullOrEmpty(url) || url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                return url;
            }
            var baseUrl = domainToDefaultSiteId ? GetDefaultSiteUrl(getDefaultSite) : GetSiteUrl(site, true, getDefaultSite);
            if (!string.IsNullOrEmpty(department))
            {
                baseUrl += "/" + department.Trim('/');
            }
            return baseUrl + "/" + url.TrimStart('~').TrimStart('/') + (query ?? string.Empty);
        }

        /// <summary>
        /// 站点中的路径转为绝对地址：nginx 为 true 时为经前端代理访问的地址，否则为当前请求到达本程序的地址（没有请求时同前者）
        /// </summary>
        public static string GetAbsoluteUrl(Site site, Func<Site> getDefaultSite, bool nginx, string url, bool domainToDefaultSiteId = false, string department = null)
        {
            var request = Foundation.Compatible.HttpContextTemp.Current?.Request;
            // Defers to the site-based overload when nginx is set, when there is no current
            // request, or when the URL is empty or already absolute.
            if (nginx || request == null || string.IsNullOrEmpty(url) || url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase))
            {
                return GetAbsoluteUrl(site, getDefaultSite, url, domainToDefaultSiteId, department);
            }
            // Leading "~" and "/" are trimmed from url and both slashes from department. The
            // request's scheme and Host, which includes any port, are then put in front.
            var path = string.IsNullOrEmpty(department) ? url.TrimStart('~').TrimStart('/') : department.Trim('/') + "/" + url.TrimStart('~').TrimStart('/');
            return GetAbsoluteUrl(request.Scheme, request.Host.Value, path);
        }

        /// <summary>
        /// 应用内路径转为站点根相对路径；absolute 为 true 时为站点 site 下的绝对地址（department 为部门目录；没有 site 时为默认站点下的）
        /// </summary>
        public static string GetContentUrl(this PathHelper pathHelper, string url, string department = null, bool absolute = false, Site site = null)
        {
            // Without a site, or when absolute is false, this defers to the PathHelper instance
            // method. Otherwise it passes a null default-site callback, so a site without a domain
            // resolves against SiteConfig's default URL.
            return site == null || !absolute ? pathHelper.GetContentUrl(url, department, absolute) : GetAbsoluteUrl(site, null, PathHelper.GetContentUrlAsync(url), false, department);
        }

        public static string GetAbsoluteUrl(string scheme, string domain, string url)
        {
            return scheme + "://" + domain.TrimEnd('/') + "/" + (url ?? string.Empty).TrimStart('~').TrimStart('/');
        }

        /// <summary>
        /// 页面 meta 中的站点域名
        /// </summary>
        public static string GetSiteDomainForMeta(this Site site, SiteService siteService)
        {
            // Host-only address without a scheme, resolved with the service's default-site lookup.
            return GetSiteUrl(site, false, siteService.GetSiteByDefaultSiteId);
        }

        private static string FirstDomain(Site site)
        {
            // Splits on comma, semicolon, CR, LF or space and skips empty entries. A null site,
            // null Domains, or no entries yield null, which sends callers down the default-site
            // path.
            return site?.Domains?.Split(new[] { ',', ';', '\r', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        }
    }
}
