/*
 * Razor-side helpers for videos. Intro prepares the summary text, and the VideoList overloads
 * fetch videos through VideoService and hand them to PartialForeach with the named partial view.
 * AjaxVideoList emits a partial whose URL points at the ContentManage Video controller's
 * AjaxVideoList action. The VideoList overloads funnel into the dictionary form, converting an
 * anonymous parameters object first.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 视频扩展函数服务
    /// </summary>
    public static class VideoExtendHelper
    {
        /// <summary>
        /// 视频简介
        /// </summary>
        /// <param name="video"></param>
        /// <param name="isHoldHtml">是否保持Html</param>
        /// <returns></returns>
        public static string Intro(this Models.Video video, bool isHoldHtml = false)
        {
            // A null or empty intro returns an empty string and skips all filtering.
            if (!string.IsNullOrEmpty(video.Intro))
            {
                // The processed text is written back to video.Intro, so later calls on the same
                // instance start from already stripped or masked text; a later call with
                // isHoldHtml true cannot bring back HTML that was removed.
                video.Intro = isHoldHtml ? video.Intro : video.Intro.RemoveHtml();
                // Masking applies only when the site-wide setting is on and neither the video nor
                // its node opts out; the node is read through the current request's NodeService,
                // and NodeId.Value needs a node id.
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    var node = nodeService.GetEntity(video.NodeId.Value);
                    if (!video.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        video.Intro = video.Intro.MaskingSensitiveInformation();
                    }
                }
                return video.Intro;
            }
            return string.Empty;
        }

        /// <summary>
        /// 视频列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">视图名称</param>
        /// <returns></returns>
        public static IHtmlContent VideoList(this PowerHelper powerHelper, string partialViewName)
        {
            // Passes a null parameters object and no caching.
            return VideoList(powerHelper, partialViewName, null);
        }

        /// <summary>
        /// 视频列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">视图名称</param>
        /// <param name="parameters">视图参数</param>
        /// <param name="cacheMinutes">配置项缓存时间(单位:分钟)</param>
        /// <returns></returns>
        public static IHtmlContent VideoList(this PowerHelper powerHelper, string partialViewName, object parameters, int cacheMinutes = 0)
        {
            // An anonymous parameters object is turned into a dictionary before the lookup.
            var parameterDictionary = DynamicParameterDictionary.GetParameterDictionary(parameters);
            return VideoList(powerHelper, partialViewName, parameterDictionary, cacheMinutes);
        }

        /// <summary>
        /// 视频列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">视图名称</param>
        /// <param name="parameters">视图参数</param>
        /// <param name="cacheMinutes">配置项缓存时间(单位:分钟)</param>
        /// <returns></returns>
        public static IHtmlContent VideoList(this PowerHelper powerHelper, string partialViewName, Dictionary<string, object> parameters, int cacheMinutes = 0)
        {
            var videoService = powerHelper.HtmlHelper.ViewContext.HttpContext.RequestServices.GetService<VideoService>();
            // The service comes from the view's request services, and its data source is handed to
            // PartialForeach together with the view name and the same parameters.
            var dataSource = videoService.GetList(partialViewName, parameters, cacheMinutes, true);
            return powerHelper.PartialForeach(null, partialViewName, parameters, dataSource, new Video());
        }

        /// <summary>
        /// 移动端Ajax视频列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">视图名称</param>
        /// <param name="parameters">视图参数</param>
        /// <param name="ajaxOptions">ajax配置</param>
        /// <param name="htmlAttributes">节点属性</param>
        /// <returns></returns>
        public static IHtmlContent AjaxVideoList(this PowerHelper powerHelper, string partialViewName, object parameters, AjaxOptions ajaxOptions, object htmlAttributes = null)
        {
            var urlHelper = new UrlHelper(powerHelper.HtmlHelper.ViewContext);
            // The URL is generated from route values, so it follows whichever route maps the
            // ContentManage area's Video controller AjaxVideoList action; parameters go to
            // AjaxPartial unchanged.
            var ajaxUrl = urlHelper.RouteUrl(new { area = "ContentManage", controller = "Video", action = "AjaxVideoList" });
            return powerHelper.AjaxPartial(partialViewName, parameters, ajaxUrl, ajaxOptions, htmlAttributes);
        }

    }
}
