/*
 * Item cache dependency whose GetDependency returns null, giving callers no expiration to attach.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using DradeZo.IDal;

namespace DradeZo.CacheFactory
{
    public class NoCacheDependency : IItemCacheDependency
    {
        static NoCacheDependency() { DradeZoSecurity.Startup(); }

        #region IItemCacheDependency 成员

        public ICacheItemExpiration GetDependency()
        {
            // Null stands for no expiration, so callers must handle it.
            return null;
        }

        #endregion
    }
}
