/*
 * A process-wide memory cache with a per-key lock, so Get runs its factory once while a key is
 * absent. Entries set with a positive minute count expire that long after being set; others have
 * no expiration.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.Extensions.Caching.Memory;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 进程内的全站缓存；<see cref="IPowerCache"/> 的默认实现 <see cref="DefaultPowerCache"/> 也读写这里
    /// </summary>
    public static class PowerCache
    {
        private static readonly MemoryCache Cache = new MemoryCache(new MemoryCacheOptions());
        /// <summary>
        /// One lock object per key, created on first use by GetOrAdd.
        /// </summary>
        private static readonly ConcurrentDictionary<string, object> Locks = new ConcurrentDictionary<string, object>();

        public static bool Contains(string key)
        {
            return Cache.TryGetValue(key, out _);
        }

        public static object Get(string key)
        {
            return Cache.TryGetValue(key, out var value) ? value : null;
        }

        public static T Get<T>(string key, Func<T> factory, int cacheMinutes = 0)
        {
            // Lock-free fast path. A cached value of another type counts as a miss and is
            // overwritten.
            if (Cache.TryGetValue(key, out var value) && value is T cached)
            {
                return cached;
            }
            lock (Locks.GetOrAdd(key, _ => new object()))
            {
                // Checked again under the lock, because another thread may have created the entry
                // while this one waited.
                if (Cache.TryGetValue(key, out value) && value is T again)
                {
                    return again;
                }
                var created = factory();
                Set(key, created, cacheMinutes);
                return created;
            }
        }

        public static void Set<T>(string key, T value, int cacheMinutes = 0)
        {
            if (cacheMinutes > 0)
            {
                // Absolute expiration from now; for example, 5 gives five minutes.
                Cache.Set(key, (object)value, TimeSpan.FromMinutes(cacheMinutes));
            }
            else
            {
                Cache.Set(key, (object)value);
            }
        }

        public static void Remove(string key)
        {
            Cache.Remove(key);
        }
    }
}
