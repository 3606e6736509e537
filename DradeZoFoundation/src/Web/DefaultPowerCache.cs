/*
 * Adapts the static PowerCache to the IPowerCache interface, and each member forwards to the
 * matching PowerCache call.
 */
using System;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// <see cref="IPowerCache"/> over the process-wide <see cref="PowerCache"/>.
    /// </summary>
    public class DefaultPowerCache : IPowerCache
    {
        public bool Contains(string key)
        {
            return PowerCache.Contains(key);
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            // An absent entry and a value of another type both give false with default(T), so a
            // stored null reads as missing.
            if (PowerCache.Get(key) is T cached)
            {
                value = cached;
                return true;
            }
            value = default;
            return false;
        }

        public T GetOrCreate<T>(string key, Func<T> factory, int cacheMinutes = 0)
        {
            return PowerCache.Get(key, factory, cacheMinutes);
        }

        public void Set<T>(string key, T value, int cacheMinutes = 0)
        {
            PowerCache.Set(key, value, cacheMinutes);
        }

        public void Remove(string key)
        {
            PowerCache.Remove(key);
        }
    }
}
