/*
 * Stores and updates the schedule entries used to revert approved content. Each entry is keyed by
 * content id and the content type's name and is kept in a cache under a fixed key passed to the
 * base class.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedCache;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait
{
    /// <summary>
    /// 待审核通过发布缓存
    /// </summary>
    public class TimedApproveWaitCacheLogic : TimedCacheLogic, IInjectedService
    {
        /// <summary>
        /// 待审核通过发布缓存
        /// </summary>
        public TimedApproveWaitCacheLogic() : base("Power::TimedApproveWait")
        {
        }

        /// <summary>
        /// 新增缓存
        /// </summary>
        /// <param name="contentModel">内容主模型</param>
        public void AddCache<T>(T contentModel) where T : IContent, new()
        {
            // Uses T's type name, so entries match the GetCaches(typeof(T).Name) lookup. A null
            // TimedApproveWaitTime is stored as a null time.
            TimedCacheHelper.AddCache(contentModel.ContentId, typeof(T).Name, contentModel.TimedApproveWaitTime);
        }

        /// <summary>
        /// 新增缓存
        /// </summary>
        /// <param name="contentModelList">待审核通过发布的缓存数据</param>
        public void AddCaches<T>(List<T> contentModelList) where T : IContent, new()
        {
            // Builds all entries first, so the helper can upsert them under one lock and write the
            // list back once.
            var moldName = typeof(T).Name;
            var list = new List<TimedCacheModel>();
            foreach (var contentModel in contentModelList)
            {
                var timedCacheModel = new TimedCacheModel
                {
                    ContentId = contentModel.ContentId,
                    MoldTypeName = moldName,
                    Time = contentModel.TimedApproveWaitTime
                };
                list.Add(timedCacheModel);
            }
            TimedCacheHelper.AddCaches(list);
        }
    }
}
