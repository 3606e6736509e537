/*
 * Wraps one process-wide named MemoryCache behind string keys. Set evaluates a factory and stores
 * its result with an optional absolute expiry, while Get, Contains and Remove act on the same
 * instance.
 */
using System;
using System.Runtime.Caching;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 进程内缓存（.NET Framework 版，System.Runtime.Caching）
    /// </summary>
    public static class PowerCache
    {
        private static readonly MemoryCache Cache = new MemoryCache("DradeZo.PowerCache");

        public static bool Contains(string key)
        {
            return Cache.Contains(key);
        }

        public static object Get(string key)
        {
            // Returns null for a missing or expired key.
            return Cache.Get(key);
        }

        /// <summary>
        /// 缓存 factory 的结果；expiredMinutes 为 0 时不过期
        /// </summary>
        public static T Set<T>(string key, Func<T> factory, int expiredMinutes = 0)
        {
            // The factory runs on every call, even if the key is already cached; checking Contains
            // or Get first is the caller's job.
            T value = factory();
            var policy = new CacheItemPolicy();
            // Zero or negative minutes leave the policy empty, so the item stays until removed or
            // evicted.
            if (expiredMinutes > 0)
            {
                policy.AbsoluteExpiration = DateTimeOffset.Now.AddMinutes(expiredMinutes);
            }
            // Set overwrites an existing entry with the same key.
            Cache.Set(key, value, policy);
            return value;
        }

        public static void Remove(string key)
        {
            Cache.Remove(key);
        }
    }
}
