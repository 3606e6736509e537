/*
 * Reads preview data cached under a token, rejects entries older than the given age, and
 * deserializes the stored JSON.
 */
using System;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using Newtonsoft.Json;

namespace DradeZo.Modules.Common.Services
{
    /// <summary>
    /// 前台读取预览数据
    /// </summary>
    public class TemporaryPreviewDataService : IInjectedService
    {
        private readonly IPowerCache powerCache;

        public TemporaryPreviewDataService(IPowerCache powerCache)
        {
            this.powerCache = powerCache;
        }

        /// <summary>
        /// 令牌对应的预览数据；没有或已超过 cacheMinutes 分钟时为 null
        /// </summary>
        public T GetTemporaryPreviewData<T>(string token, int cacheMinutes) where T : class
        {
            // The key is CacheKeyPrefix plus the token, so the writer and this reader must share
            // the prefix. An empty token or a cache miss yields null.
            if (string.IsNullOrEmpty(token) || !powerCache.TryGetValue<TemporaryPreviewData>(TemporaryPreviewDataLogic.CacheKeyPrefix + token, out var data))
            {
                return null;
            }
            // A cacheMinutes of zero or less disables the age check. For example, data created at
            // 10:00 with 30 minutes is rejected after 10:30, compared against local DateTime.Now.
            if (cacheMinutes > 0 && data.CreateTime.AddMinutes(cacheMinutes) < DateTime.Now)
            {
                return null;
            }
            return JsonConvert.DeserializeObject<T>(data.Data);
        }
    }
}
