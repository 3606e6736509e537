/*
 * Decides whether a host name belongs to this site group: either the configured default domain, or
 * a subdomain or bound domain of any site. SiteContextMiddleware also uses MatchesHost to pick the
 * site for a request.
 */
using System;
using System.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 站点路由分析：主机名是站点群的默认域名（SiteConfig.DefaultDomain）或某站点的子域名、绑定域名
    /// </summary>
    public class SiteRouteAnalyzer : ISiteRouteAnalyzer
    {
        private readonly CommonDbContext dbContext;

        public SiteRouteAnalyzer(CommonDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public bool CheckIsInsideUrl(string host)
        {
            // Loads all sites, disabled ones included, and matches them in memory, because
            // MatchesHost splits strings.
            return string.Equals(host, SiteConfig.Instance.DefaultDomain, StringComparison.OrdinalIgnoreCase)
                   || dbContext.Sites.ToList().Any(s => MatchesHost(s, host));
        }

        /// <summary>
        /// 主机名是站点的子域名或绑定域名之一（逗号、分号或换行分隔）
        /// </summary>
        public static bool MatchesHost(Site site, string host)
        {
            // The comparison ignores case and any whitespace around the list entries; for example
            // Domains "a.com; b.com" matches the host "B.COM".
            return string.Equals(site.Subdomain, host, StringComparison.OrdinalIgnoreCase)
                   || (site.Domains ?? string.Empty).Split(',', ';', '\n').Any(d => string.Equals(d.Trim(), host, StringComparison.OrdinalIgnoreCase));
        }
    }
}
