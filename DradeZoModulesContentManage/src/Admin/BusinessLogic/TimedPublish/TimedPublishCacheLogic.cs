/*
 * Stores content ids with their scheduled publish times in the timed cache, under the
 * Power::TimedPublish key given to the base class. Each entry is tagged with a content type name,
 * which TimedPublishBusinessObject uses to read back only its own type's entries.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedCache;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish
{


    public class TimedPublishCacheLogic : TimedCacheLogic, IInjectedService
    {
        public TimedPublishCacheLogic()
            : base("Power::TimedPublish")
        {
        }

        /// <summary>
        /// 添加缓存
        /// </summary>
        /// <param name="contentModel"></param>
        public void AddCache<T>(T contentModel) where T : IContent, new()
        {
            // The tag is typeof(T) of the generic argument, so the call site's T must be the same
            // type whose name TimedPublishBusinessObject passes to GetCaches.
            TimedCacheHelper.AddCache(contentModel.ContentId, typeof(T).Name, contentModel.TimedPublishTime);
        }

        /// <summary>
        /// 添加缓存
        /// </summary>
        /// <param name="contentModelList"></param>
        public void AddCaches<T>(List<T> contentModelList) where T : IContent, new()
        {
            // The type name is computed once and shared by every entry in the batch.
            string key = typeof(T).Name;
            var list = new List<TimedCacheModel>();
            foreach (var model in contentModelList)
            {
                var timedCacheModel = new TimedCacheModel { ContentId = model.ContentId, MoldTypeName = key, Time = model.TimedPublishTime };
                list.Add(timedCacheModel);
            }
            // All entries are built first and then handed over in one AddCaches call.
            TimedCacheHelper.AddCaches(list);
        }
    }
}
