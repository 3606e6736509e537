/*
 * Keeps a process-wide, thread-safe map from handler name to handler, filled at module startup and
 * read by the consumer's Dispatch.
 */
using System;
using System.Collections.Concurrent;

namespace DradeZo.Foundation.RabbitMQ
{
    /// <summary>
    /// 模块启动时登记的消息处理程序（按名称）
    /// </summary>
    public static class MessageProcessProviders
    {
        /// <summary>
        /// The ordinal comparer makes names match case-sensitively.
        /// </summary>
        private static readonly ConcurrentDictionary<string, IMessageProcessProvider> Providers = new ConcurrentDictionary<string, IMessageProcessProvider>(StringComparer.Ordinal);

        public static void AddMessageProcessProvider(IMessageProcessProvider provider)
        {
            if (provider != null)
            {
                // Indexer assignment means a later registration under the same name replaces the
                // earlier one; a null name would make the dictionary throw.
                Providers[provider.MessageProcessProviderName] = provider;
            }
        }

        public static IMessageProcessProvider GetMessageProcessProvider(string name)
        {
            // The null check is needed because ConcurrentDictionary throws on a null key.
            return name != null && Providers.TryGetValue(name, out var provider) ? provider : null;
        }

        /// <summary>
        /// 交给名为 name 的处理程序；没有这个处理程序时返回 false
        /// </summary>
        public static bool Process(string name, string message)
        {
            var provider = GetMessageProcessProvider(name);
            if (provider == null)
            {
                return false;
            }
            provider.MessageProcess(message);
            return true;
        }
    }
}
