/*
 * Wraps cached access to Site rows. It resolves the current site from SiteContext and the default
 * site by a fixed id with a fallback, and removes one site's front-end view cache entry through
 * IPowerCache.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 站点
    /// </summary>
    public class SiteLogic : CachedBaseLogic<Site, GenericCachedRepository<Site, CommonDbContext>>
    {
        /// <summary>
        /// 默认站点的Id
        /// </summary>
        public const int DefaultSiteId = 1;

        /// <summary>
        /// 站点前台视图缓存的键前缀
        /// </summary>
        public const string SiteViewCachePrefix = "Power::SiteView::";

        /// <summary>
        /// Used only to remove view-cache entries; reading sites goes through the base repository.
        /// </summary>
        private readonly IPowerCache powerCache;

        public SiteLogic(GenericCachedRepository<Site, CommonDbContext> repository, IPowerCache powerCache) : base(repository)
        {
            this.powerCache = powerCache;
        }

        /// <summary>
        /// 当前请求的站点
        /// </summary>
        public Site CurrentSite()
        {
            // The id comes from the ambient SiteContext, not from a parameter; an unknown id
            // yields whatever GetEntity returns for it.
            return GetEntity(SiteContext.Current.SiteId);
        }

        /// <summary>
        /// 默认站点（Id 为 1 的站点，没有时为 Id 最小的站点）
        /// </summary>
        public Site GetDefaultSite()
        {
            // When site 1 is missing, the site with the smallest id is used instead, for example 3
            // out of {3, 7}. With no sites at all the result is null.
            return GetEntity(DefaultSiteId) ?? GetAll().OrderBy(s => s.SiteId).FirstOrDefault();
        }

        /// <summary>
        /// 同 <see cref="GetDefaultSite"/>
        /// </summary>
        public Site GetSiteByDefaultSiteId()
        {
            // Delegates directly, so both methods always agree.
            return GetDefaultSite();
        }

        public IEnumerable<Site> GetEnableSites()
        {
            // Only sites whose Enable flag is true are returned.
            return GetMany(s => s.Enable);
        }

        public string GetSiteName(int siteId)
        {
            // Returns null instead of throwing when the site does not exist.
            return GetEntity(siteId)?.SiteName;
        }

        /// <summary>
        /// 清除站点的前台视图缓存
        /// </summary>
        public void ClearSiteViewCache(int siteId)
        {
            // For siteId 5 the key removed is "Power::SiteView::5".
            powerCache.Remove(SiteViewCachePrefix + siteId);
        }
    }
}
