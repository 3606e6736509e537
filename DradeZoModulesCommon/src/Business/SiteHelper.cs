using System;
using System.Linq;
using DradeZo.Foundation.Config;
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
            return site == null || (defaultSite != null && site.SiteId == defaultSite.SiteId) || !catalogDomain || string.IsNullOrEmpty(site.Subdomain)
                ? url
                : url + "/" + site.Subdomain;
        }

        /// <summary>
        /// 站点中的路径转为绝对地址；已是绝对地址的不变。domainToDefaultSiteId 为 true 时用默认站点的地址，department 为部门目录
        /// </summary>
        public static string GetAbsoluteUrl(Site site, Func<Site> getDefaultSite, string url, bool domainToDefaultSiteId = false, string department = null, string query = "")
        {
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

        public static string GetAbsoluteUrl(string scheme, string domain, string url)
        {
            return scheme + "://" + domain.TrimEnd('/') + "/" + (url ?? string.Empty).TrimStart('~').TrimStart('/');
        }

        /// <summary>
        /// 页面 meta 中的站点域名
        /// </summary>
        public static string GetSiteDomainForMeta(this Site site, SiteService siteService)
        {
            return GetSiteUrl(site, false, siteService.GetSiteByDefaultSiteId);
        }

        private static string FirstDomain(Site site)
        {
            return site?.Domains?.Split(new[] { ',', ';', '\r', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
        }
    }
}
