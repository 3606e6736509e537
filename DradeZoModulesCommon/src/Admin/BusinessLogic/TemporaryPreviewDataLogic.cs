/*
 * Serializes unsaved content to JSON, stores it in the cache under a random token, and returns the
 * token so that the front end can render a preview. The entries live only in IPowerCache and are
 * never written to the database.
 */
using System;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Web;
using Newtonsoft.Json;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 预览：保存还未保存的内容，以令牌在前台预览（<see cref="Services.TemporaryPreviewDataService"/>）
    /// </summary>
    public class TemporaryPreviewDataLogic : IInjectedService
    {
        /// <summary>
        /// 缓存键前缀
        /// </summary>
        public const string CacheKeyPrefix = "TemporaryPreviewData::";

        private readonly IPowerCache powerCache;

        public TemporaryPreviewDataLogic(IPowerCache powerCache)
        {
            this.powerCache = powerCache;
        }

        /// <summary>
        /// 保存预览数据，返回令牌
        /// </summary>
        public string AddPreviewData<TModel>(TModel model)
        {
            // The "N" format gives 32 hex digits without hyphens, which fit into a URL.
            var token = Guid.NewGuid().ToString("N");
            var data = new TemporaryPreviewData { CreateTime = DateTime.Now, Data = JsonConvert.SerializeObject(model) };
            // The stored key is the prefix plus the token; the third argument works out to 24 * 60
            // = 1440.
            powerCache.Set(CacheKeyPrefix + token, data, 24 * 60);
            return token;
        }
    }

    /// <summary>
    /// 一份预览数据
    /// </summary>
    public class TemporaryPreviewData
    {
        /// <summary>
        /// Local server time at which the preview was stored.
        /// </summary>
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 内容的 JSON
        /// </summary>
        public string Data { get; set; }
    }
}
