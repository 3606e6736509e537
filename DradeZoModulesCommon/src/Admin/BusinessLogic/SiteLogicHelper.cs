/*
 * Expires all cached output of one site through the injected output-cache provider.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 站点的缓存
    /// </summary>
    public class SiteLogicHelper : IInjectedService
    {
        /// <summary>
        /// The only dependency; this class just forwards to it.
        /// </summary>
        private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;

        public SiteLogicHelper(IDataBaseOutputCacheProvider dataBaseOutputCacheProvider)
        {
            this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
        }

        /// <summary>
        /// 清除站点全部页面的缓存
        /// </summary>
        public void ClearSiteViewCache(int siteId)
        {
            // Expiry is done by the provider per site id; this class keeps no state of its own.
            dataBaseOutputCacheProvider.CacheExpirationBySiteId(siteId);
        }
    }
}
