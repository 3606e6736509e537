/*
 * Keeps a shared, process-wide list of data center category providers.
 */
using System.Collections.Generic;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 各模块登记的数据中心分类提供程序
    /// </summary>
    public static class DataCenterCategoryProvider
    {
        private static readonly List<IDataCenterCategoryProvider> Providers = new List<IDataCenterCategoryProvider>();

        public static void AddDataCenterCategoryProvider(IDataCenterCategoryProvider provider)
        {
            lock (Providers)
            {
                // Locking the list makes registrations from several threads run one at a time.
                // Null providers and providers already in the list are ignored, so each appears
                // once.
                if (provider != null && !Providers.Contains(provider)) Providers.Add(provider);
            }
        }
    }
}
