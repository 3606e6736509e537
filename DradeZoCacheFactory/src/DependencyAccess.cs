/*
 * Hands out item cache dependencies for Bank and Trademark data, each obtained by passing its name
 * to LoadInstance.
 */
using DradeZo.IDal;

namespace DradeZo.CacheFactory
{
    public static partial class DependencyAccess
    {
        /// <summary>
        /// Runs once, before the first use of either factory method.
        /// </summary>
        static DependencyAccess() { DradeZoSecurity.Startup(); }

        #region Item缓存依赖

        public static IItemCacheDependency CreateBankDependency()
        {
            return LoadInstance("Bank");
        }

        public static IItemCacheDependency CreateTrademarkDependency()
        {
            return LoadInstance("Trademark");
        }

        #endregion
    }
}
