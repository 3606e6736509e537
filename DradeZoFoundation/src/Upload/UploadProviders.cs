/*
 * Process-wide registry for upload providers: Register stores ready instances under each
 * provider's own key, RegisterType stores factory delegates under a given key, and the lookups
 * read either table. Both tables ignore key case and are concurrent dictionaries, so registering
 * and reading from several threads is allowed.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace DradeZo.Foundation.Upload
{
    /// <summary>
    /// 全站的上传提供者注册表：模块启动时登记的提供者实例（按上传键），以及按上传键创建提供者的委托
    /// </summary>
    public static class UploadProviders
    {
        private static readonly ConcurrentDictionary<string, IUploadProvider> Providers = new ConcurrentDictionary<string, IUploadProvider>(StringComparer.OrdinalIgnoreCase);
        private static readonly ConcurrentDictionary<string, Func<IServiceProvider, IUploadProvider>> Factories = new ConcurrentDictionary<string, Func<IServiceProvider, IUploadProvider>>(StringComparer.OrdinalIgnoreCase);

        public static void Register(IEnumerable<IUploadProvider> uploadProviders)
        {
            foreach (var provider in uploadProviders ?? Array.Empty<IUploadProvider>())
            {
                if (provider != null)
                {
                    // A later provider with the same key, in any case, replaces the earlier one;
                    // null entries are skipped.
                    Providers[provider.GetUploadProviderKey()] = provider;
                }
            }
        }

        public static void RegisterType(string uploadProviderKey, Func<IServiceProvider, IUploadProvider> factory)
        {
            // Also replaces any delegate already stored under this key.
            Factories[uploadProviderKey] = factory;
        }

        /// <summary>
        /// 是否登记了该上传键的提供者实例
        /// </summary>
        public static bool SelfContainsKey(string uploadProviderKey)
        {
            // The null check matters because ConcurrentDictionary.ContainsKey throws on a null
            // key.
            return uploadProviderKey != null && Providers.ContainsKey(uploadProviderKey);
        }

        /// <summary>
        /// 是否登记了该上传键的创建委托
        /// </summary>
        public static bool TypeContainsKey(string uploadProviderKey)
        {
            return uploadProviderKey != null && Factories.ContainsKey(uploadProviderKey);
        }

        /// <summary>
        /// 登记的提供者实例
        /// </summary>
        public static IUploadProvider GetNoLogicProvider(string uploadProviderKey)
        {
            // Returns null when no instance is registered for the key.
            return Providers.TryGetValue(uploadProviderKey, out var provider) ? provider : null;
        }

        public static Func<IServiceProvider, IUploadProvider> GetIUploadProviderFunc(string uploadProviderKey)
        {
            return Factories.TryGetValue(uploadProviderKey, out var factory) ? factory : null;
        }
    }
}
