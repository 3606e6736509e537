/*
 * Injectable wrapper that feeds SiteHelper with sites and the default-site lookup taken from
 * SiteLogic.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 站点地址
    /// </summary>
    public class SiteHelperBusiness : IInjectedService
    {
        private readonly SiteLogic siteLogic;

        public SiteHelperBusiness(SiteLogic siteLogic)
        {
            this.siteLogic = siteLogic;
        }

        /// <summary>
        /// 站点的前台地址
        /// </summary>
        public string GetSiteUrl(int siteId)
        {
            // If no site has this Id, SiteHelper receives null and returns the default site's URL.
            return SiteHelper.GetSiteUrl(siteLogic.GetEntity(siteId), true, siteLogic.GetSiteByDefaultSiteId);
        }

        /// <summary>
        /// 站点的前台访问地址：站点设置了访问地址时用它，否则为站点地址
        /// </summary>
        public string GetForegroundAccessUrl(Site site, bool withScheme = true, bool catalogDomain = true)
        {
            // A non-empty ForegroundAccessUrl is returned verbatim, ignoring withScheme and
            // catalogDomain; a null site falls through to SiteHelper.
            if (!string.IsNullOrEmpty(site?.ForegroundAccessUrl))
            {
                return site.ForegroundAccessUrl;
            }
            return SiteHelper.GetSiteUrl(site, withScheme, siteLogic.GetSiteByDefaultSiteId, catalogDomain);
        }
    }
}
