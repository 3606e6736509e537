using System;

namespace DradeZo.Foundation.Web
{
    /// <summary>
    /// 缓存服务：以字符串为键，全站共用一份（<see cref="PowerCache"/>）
    /// </summary>
    public interface IPowerCache
    {
        /// <summary>
        /// 是否存在缓存项
        /// </summary>
        bool Contains(string key);

        /// <summary>
        /// 取缓存项，不存在或类型不符时返回 false
        /// </summary>
        bool TryGetValue<T>(string key, out T value);

        /// <summary>
        /// 取缓存项，不存在时由 factory 创建并缓存；cacheMinutes 大于 0 时按分钟过期，否则不过期
        /// </summary>
        T GetOrCreate<T>(string key, Func<T> factory, int cacheMinutes = 0);

        /// <summary>
        /// 设置缓存项
        /// </summary>
        void Set<T>(string key, T value, int cacheMinutes = 0);

        /// <summary>
        /// 移除缓存项
        /// </summary>
        void Remove(string key);
    }
}
