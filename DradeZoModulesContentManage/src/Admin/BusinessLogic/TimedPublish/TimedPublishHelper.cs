/*
 * Applies the scheduled publish time sent with an admin request to a content model and keeps the
 * timed-publish cache in step with it. The time is read from the timedpublishtime request value
 * each time it is accessed. Setting a time adds a cache entry; cancelling clears the model's time
 * and deletes its entry. None of these methods saves the model, so the caller must persist it.
 */
using System;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish
{
    /// <summary>
    /// 定时发布 辅助类
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    /// <typeparam name="TLogic"></typeparam>
    public class TimedPublishHelper<TModel, TLogic> where TModel : class, IContent, new()
            where TLogic : BaseContentLogic<TModel>
    {
        private readonly TimedPublishCacheLogic timedPublishCacheLogic;
        #region 初始化

        /// <param name="httpContext"></param>
        /// <param name="timedPublishCacheLogic"></param>
        public TimedPublishHelper(HttpContext httpContext, TimedPublishCacheLogic timedPublishCacheLogic)
        {
            HttpContent = httpContext;
            this.timedPublishCacheLogic = timedPublishCacheLogic;
        }

        #endregion
        #region 属性
        // http内容对象
        private HttpContext HttpContent { get; set; }
        // 当前管理逻辑对象
        private TLogic ContentLogic { get; set; }

        // 请求中的定时发布时间
        private string TimedPublishTime => HttpContent.Request.Get("timedpublishtime");
        #endregion

        #region 定时发布
        /// <summary>
        /// 审核与定时发布
        /// </summary>
        /// <param name="model"></param>
        public void ManageApproveAndTimedPublish(TModel model)
        {
            // Schedules only when the request carries a non-empty time; otherwise the model and
            // the cache are left unchanged.
            if (!string.IsNullOrEmpty(TimedPublishTime))
            {
                model.TimedPublishTime = Convert.ToDateTime(TimedPublishTime);
                timedPublishCacheLogic.AddCache(model);
            }
        }

        /// <summary>
        /// 定时发布
        /// </summary>
        /// <param name="model"></param>
        public void ManageTimedPublish(TModel model)
        {
            // Converts without checking first, so a value Convert.ToDateTime cannot parse throws
            // FormatException before the cache is touched.
            model.TimedPublishTime = Convert.ToDateTime(TimedPublishTime);
            timedPublishCacheLogic.AddCache(model);
        }

        /// <summary>
        /// 取消定时发布
        /// </summary>
        /// <param name="model"></param>
        public void ManageCancelTimedPublish(TModel model)
        {
            // The time is cleared on the model and the entry is removed from the cache, so the
            // batch run no longer sees this item as due.
            model.TimedPublishTime = null;
            timedPublishCacheLogic.DeleteCache(model);
        }
        #endregion
    }
}
