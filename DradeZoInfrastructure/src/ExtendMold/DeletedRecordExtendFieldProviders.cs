/*
 * Process-wide registry mapping a module name to the provider of extend fields for restoring
 * deleted records; it is safe to register and look up from several threads.
 */
using System.Collections.Concurrent;

namespace DradeZo.Infrastructure.ExtendMold
{
    /// <summary>
    /// 各模块的删除记录扩展字段提供者（按模块名注册）
    /// </summary>
    public static class DeletedRecordExtendFieldProviders
    {
        private static readonly ConcurrentDictionary<string, IDeletedRecordExtendFieldProvider> Providers = new ConcurrentDictionary<string, IDeletedRecordExtendFieldProvider>();

        public static void Register(string moduleName, IDeletedRecordExtendFieldProvider provider)
        {
            if (provider != null)
            {
                // Registering the same name again replaces the earlier provider. Names match
                // case-sensitively.
                Providers[moduleName] = provider;
            }
        }

        public static IDeletedRecordExtendFieldProvider Get(string moduleName)
        {
            // Null means no module registered under that name.
            return Providers.TryGetValue(moduleName, out var provider) ? provider : null;
        }
    }
}
