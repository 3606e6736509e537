/*
 * Process-wide registry from module names to deletion-record providers. It is backed by a
 * concurrent dictionary so that registration and lookup can run on several threads.
 */
using System.Collections.Concurrent;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 各模块的删除记录提供者（按模块名注册）
    /// </summary>
    public static class DeletedRecordProviders
    {
        private static readonly ConcurrentDictionary<string, IDeletedRecordProvider> Providers = new ConcurrentDictionary<string, IDeletedRecordProvider>();

        public static void Register(string moduleName, IDeletedRecordProvider provider)
        {
            // Registering the same name again replaces the earlier provider.
            Providers[moduleName] = provider;
        }

        public static IDeletedRecordProvider Get(string moduleName)
        {
            // An unknown name returns null instead of throwing.
            return Providers.TryGetValue(moduleName, out var provider) ? provider : null;
        }
    }
}
