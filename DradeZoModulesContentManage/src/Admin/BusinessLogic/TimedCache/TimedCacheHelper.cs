/*
 * Keeps one list of schedule entries under a single cache key. The list lives in Redis when Redis
 * is enabled and up at construction, and otherwise in the local PowerCache. Each change reads the
 * whole list, edits it in memory and writes the whole list back, under a static lock that covers
 * this process only. Entries are identified by the pair of content id and type name. Reads are not
 * locked, and a missing key reads as an empty list.
 */
using DradeZo.Foundation.Redis;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedCache
{
    /// <summary>
    /// 发布管理缓存类
    /// </summary>
    public partial class TimedCacheHelper
    {
        private string cacheKey;
        /// <summary>
        /// Evaluated once per instance, so the choice of store is fixed for that instance's
        /// lifetime.
        /// </summary>
        private readonly bool isRedis = RedisHelper.IsEnable() && !RedisHelper.RedisIsDown();
        /// <summary>
        /// Serialises the read-change-write of the scheduled list within this process.
        /// </summary>
        private static readonly object cacheLock = new object();

        /// <summary>
        /// 发布管理缓存类
        /// </summary>
        /// <param name="cacheKey">待发布缓存键名</param>
        public TimedCacheHelper(string cacheKey)
        {
            this.cacheKey = cacheKey;
        }

        /// <summary>
        /// 按Types获取待发布缓存
        /// </summary>
        /// <param name="moldTypeName">模型名称</param>
        public List<TimedCacheModel> GetCaches(string moldTypeName)
        {
            var dbList = GetCaches();
            return dbList.Where(x => x.MoldTypeName == moldTypeName).ToList();
        }

        /// <summary>
        /// 新增缓存(无缓存则新增，有缓存则更新)
        /// </summary>
        /// <param name="contentId">添加内容主ID</param>
        /// <param name="moldTypeName">模型名称</param>
        /// <param name="timedTime">定时时间</param>
        public void AddCache(int contentId, string moldTypeName, System.DateTime? timedTime)
        {
            lock (cacheLock)
            {
                var dbList = GetCaches();
                // This is an upsert. For example, with (5, "Article") already stored at 10:00,
                // adding (5, "Article", 12:00) changes its time to 12:00, while adding (5,
                // "Photo") creates a new entry.
                if (!dbList.Exists(x => x.ContentId == contentId && x.MoldTypeName == moldTypeName))
                {
                    var timedCacheModel = new TimedCacheModel
                    {
                        ContentId = contentId,
                        MoldTypeName = moldTypeName,
                        Time = timedTime
                    };

                    dbList.Add(timedCacheModel);
                }
                else
                {
                    var timedCacheModel = dbList.Where(x => x.ContentId == contentId && x.MoldTypeName == moldTypeName).FirstOrDefault();
                    timedCacheModel.Time = timedTime;
                }
                // Writing back while still holding the lock stops another writer in this process
                // from replacing the list between the read and the write.
                SetCaches(dbList);
            }
        }

        /// <summary>
        /// 新增缓存
        /// </summary>
        /// <param name="timedPublishCacheModelList">待发布的缓存数据</param>
        public void AddCaches(List<TimedCacheModel> timedPublishCacheModelList)
        {
            lock (cacheLock)
            {
                var dbList = GetCaches();
                foreach (var cacheModel in timedPublishCacheModelList)
                {
                    // Duplicates inside the input are handled in order: the first one is added,
                    // and later ones find it and overwrite its Time, so the last time wins.
                    if (!dbList.Exists(x => x.ContentId == cacheModel.ContentId && x.MoldTypeName == cacheModel.MoldTypeName))
                    {
                        dbList.Add(cacheModel);
                    }
                    else
                    {
                        var timedCacheModel = dbList.Where(x => x.ContentId == cacheModel.ContentId && x.MoldTypeName == cacheModel.MoldTypeName).FirstOrDefault();
                        timedCacheModel.Time = cacheModel.Time;
                    }
                }
                SetCaches(dbList);
            }
        }

        /// <summary>
        /// 删除缓存
        /// </summary>
        /// <param name="contentId">内容主ID</param>
        /// <param name="moldTypeName">模型名称</param>
        public void DeleteCache(int contentId, string moldTypeName)
        {
            lock (cacheLock)
            {
                var dbList = GetCaches();
                // Keeps every entry unless both id and type match, so deleting (5, "Article")
                // leaves (5, "Photo") in place. The list is written back even if nothing was
                // removed.
                var destList = dbList.Where(x => x.ContentId != contentId || x.MoldTypeName != moldTypeName).ToList();
                SetCaches(destList);
            }
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        /// <param name="contentIdList">内容ID列表</param>
        /// <param name="moldTypeName">模型名称</param>
        public void BatchDeleteCache(IEnumerable<int> contentIdList, string moldTypeName)
        {
            lock (cacheLock)
            {
                var dbList = GetCaches();
                // Applies the same rule over a set of ids. An empty id list removes nothing.
                var destList = dbList.Where(x => !contentIdList.Contains(x.ContentId) || x.MoldTypeName != moldTypeName).ToList();
                SetCaches(destList);
            }
        }

        /// <summary>
        /// 删除部分缓存策略的缓存
        /// </summary>
        public void DeleteCache()
        {
            // Removes the whole list for every type at once, without taking the lock.
            if (isRedis)
            {
                RedisHelper.Delete(cacheKey);
            }
            else
            {
                PowerCache.Remove(cacheKey);
            }
        }

        /// <summary>
        /// 获取所有缓存
        /// </summary>
        public List<TimedCacheModel> GetCaches()
        {
            List<TimedCacheModel> dbList = null;
            if (isRedis)
            {
                dbList = RedisHelper.GetObject<List<TimedCacheModel>>(cacheKey);
            }
            else
            {
                dbList = PowerCache.Get(cacheKey) as List<TimedCacheModel>;
            }

            // Callers never receive null.
            return dbList ?? new List<TimedCacheModel>();
        }



        /// <summary>
        /// 保存所有缓存
        /// </summary>
        public void SetCaches(List<TimedCacheModel> caches)
        {
            if (isRedis)
            {
                // Replaces the stored list entirely with the given one.
                RedisHelper.SetObject(cacheKey, caches);
            }
            else
            {
                PowerCache.Set(cacheKey, caches);
            }
        }
    }
}
