/*
 * Stores the whole list of one filtering model type as a single entry in the injected IPowerCache,
 * so callers read or replace the full list at once.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;

namespace DradeZo.Foundation.RequestFiltering
{
    /// <summary>
    /// 请求过滤的缓存：一种缓存项的全部列表，存于全站缓存（键 RequestFiltering::{类型名}）
    /// </summary>
    public class RequestFilteringCacheHelper<T> : IInjectedService where T : RequestFilteringCacheModel
    {
        private readonly IPowerCache powerCache;

        public RequestFilteringCacheHelper(IPowerCache powerCache)
        {
            this.powerCache = powerCache;
        }

        /// <summary>
        /// 缓存键
        /// </summary>
        public static string CacheKey => "RequestFiltering::" + typeof(T).Name;

        /// <summary>
        /// 缓存的列表；没有时为 null
        /// </summary>
        public List<T> GetCaches()
        {
            // null means nothing is cached, as distinct from a stored empty list; e.g. for T =
            // RequestFilteringCacheModel the key is RequestFiltering::RequestFilteringCacheModel.
            return powerCache.TryGetValue<List<T>>(CacheKey, out var caches) ? caches : null;
        }

        public void SetCaches(List<T> caches)
        {
            powerCache.Set(CacheKey, caches);
        }

        public void DeleteCache()
        {
            powerCache.Remove(CacheKey);
        }
    }
}
