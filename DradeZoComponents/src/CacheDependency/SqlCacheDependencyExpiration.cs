/*
 * Lets an ASP.NET AggregateCacheDependency serve as an Enterprise Library cache item expiration,
 * so an item stored with it counts as expired once any of the aggregated dependencies reports a
 * change; the static constructor calls DradeZoSecurity.Startup before first use.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Expirations;
using System.Web.Caching;
namespace DradeZo.Components.CacheDependency
{
    public class SqlCacheDependencyExpiration : ICacheItemExpiration
    {
        static SqlCacheDependencyExpiration()
        {
            DradeZoSecurity.Startup();
        }
        AggregateCacheDependency myCacheDependency;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="cacheDependency"></param>
        public SqlCacheDependencyExpiration(AggregateCacheDependency cacheDependency)
        {
            myCacheDependency = cacheDependency;
        }
 
        #region ICacheItemExpiration Members

        /// <summary>
        /// 
        /// </summary>
        /// <returns></returns>
        public bool HasExpired()
        {
            // HasChanged is read on every poll, so no result is stored here and a change shows up
            // at the next check.
            return myCacheDependency.HasChanged;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="owningCacheItem"></param>
        public void Initialize(CacheItem owningCacheItem)
        {
        }

        public void Notify()
        {
        }

        #endregion
    }
 
}
