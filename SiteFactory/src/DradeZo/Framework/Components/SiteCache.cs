using System;
using System.Web;
using System.Web.Caching;

namespace DradeZo.Framework.Components
{
    /// <summary>
    /// 站点缓存，保存在 HttpRuntime.Cache 中。
    /// </summary>
    public static class SiteCache
    {
        /// <summary>
        /// 取得缓存项，没有时返回 null。
        /// </summary>
        public static object Get(string key)
        {
            return HttpRuntime.Cache.Get(key);
        }

        /// <summary>
        /// 加入缓存项，依赖项（如文件）改变时移除。
        /// </summary>
        public static void Insert(string key, object obj, CacheDependency dep)
        {
            HttpRuntime.Cache.Insert(key, obj, dep);
        }

        /// <summary>
        /// 加入缓存项，seconds 秒后移除。
        /// </summary>
        public static void Insert(string key, object obj, int seconds)
        {
            HttpRuntime.Cache.Insert(key, obj, null, DateTime.Now.AddSeconds(seconds), System.Web.Caching.Cache.NoSlidingExpiration);
        }

        /// <summary>
        /// 移除缓存项。
        /// </summary>
        public static void Remove(string key)
        {
            HttpRuntime.Cache.Remove(key);
        }
    }
}
