/*
 * Base class for schedule caches. It creates one TimedCacheHelper for the given key and exposes
 * deletion and reading of entries, while subclasses add entries through the protected helper.
 */
using System.Collections.Generic;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedCache
{
    /// <summary>
    /// 发布管理
    /// </summary>
    public class TimedCacheLogic
    {
        /// <summary>
        /// 发布管理
        /// </summary>
        /// <param name="cacheKey">待发布缓存键名</param>
        public TimedCacheLogic(string cacheKey)
        {
            TimedCacheHelper = new TimedCacheHelper(cacheKey);
        }

        /// <summary>
        /// Assigned only in the constructor, so every call on this object uses the same key and the
        /// same store choice.
        /// </summary>
        protected TimedCacheHelper TimedCacheHelper { get; private set; }

        /// <summary>
        /// 删除缓存
        /// </summary>
        public void DeleteCache<T>(T contentModel) where T : IContent, new()
        {
            // Uses the name of the compile-time type T, which is the same name AddCache<T> uses
            // when it adds the entry.
            TimedCacheHelper.DeleteCache(contentModel.ContentId, typeof(T).Name);
        }

        /// <summary>
        /// 删除缓存
        /// </summary>
        /// <param name="contentIdList">内容ID</param>
        /// <param name="moldTypeName">模型名称</param>
        public void BatchDeleteCache(IEnumerable<int> contentIdList, string moldTypeName)
        {
            TimedCacheHelper.BatchDeleteCache(contentIdList, moldTypeName);
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        /// <param name="moldTypeName">模型名称</param>
        public List<TimedCacheModel> GetCaches(string moldTypeName)
        {
            return TimedCacheHelper.GetCaches(moldTypeName);
        }

        /// <summary>
        /// 获取缓存
        /// </summary>
        public List<TimedCacheModel> GetCaches()
        {
            return TimedCacheHelper.GetCaches();
        }
    }
}
