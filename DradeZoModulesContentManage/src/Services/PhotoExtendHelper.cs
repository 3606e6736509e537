/*
 * Extension methods for showing photo content in views. Intro and CoverPhoto read from a Photo,
 * and Intro also writes the cleaned, possibly masked text back into photo.Intro before returning
 * it, so later calls see already-processed text. The PhotoList overloads all funnel into the
 * dictionary overload. That overload fetches records from a PhotoService resolved from the
 * request's services and renders them through PartialForeach. AjaxPhotoList instead builds the
 * route to the Photo controller's AjaxPhotoList action and hands it to AjaxPartial for loading by
 * request.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    public static class PhotoExtendHelper
    {
        #region 扩展信息方法

        /// <summary>
        /// 在text标签内展示文本
        /// </summary>
        /// <returns></returns>
        public static string Intro(this Photo photo,bool isHoldHtml = false)
        {
            // A null or empty Intro returns an empty string and skips stripping and filtering.
            if (!string.IsNullOrEmpty(photo.Intro))
            {
                // The result is assigned back to the Photo, so the object itself is changed. With
                // isHoldHtml true, the HTML is kept but masking can still apply.
                photo.Intro = isHoldHtml ? photo.Intro : photo.Intro.RemoveHtml();
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    // NodeService is taken from the current request's services, so this path only
                    // works inside an HTTP request.
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    var columnModel = nodeService.GetEntity((int)photo.NodeId);
                    if (!photo.IsCloseSensitiveInformationFiltering && !columnModel.IsCloseSensitiveInformationFiltering)
                    {
                        photo.Intro = photo.Intro.MaskingSensitiveInformation();
                    }
                }
                return photo.Intro;
            }
            else return string.Empty;
        }

        /// <summary>
        /// 封面图片
        /// </summary>
        /// <returns> </returns>
        public static PhotoParameters CoverPhoto(this Photo photo)
        {
            // Returns null when PhotosList is null or empty.
            return photo.PhotosList?.FirstOrDefault();
        }

        #endregion 扩展信息方法

        /// <summary>
        /// 图片列表视图
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">分部视图名称</param>
        /// <returns></returns>
        public static IHtmlContent PhotoList(this PowerHelper powerHelper, string partialViewName)
        {
            // The cast makes the null pick the dictionary overload instead of the object overload.
            // It renders with no parameters and a cache time of 0.
            return PhotoList(powerHelper, partialViewName, (Dictionary<string, object>)null, 0);
        }

        /// <summary>
        /// 图片列表视图
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">分部视图名称</param>
        /// <param name="parameters">调用参数</param>
        /// <param name="cacheMinutes">缓存时间（分钟）</param>
        /// <returns></returns>
        public static IHtmlContent PhotoList(this PowerHelper powerHelper, string partialViewName, object parameters, int cacheMinutes = 0)
        {
            // Turns the parameters object into a name/value dictionary so both public overloads
            // share one rendering path.
            var parameterDictionary = parameters.GetParameterDictionary();
            return PhotoList(powerHelper, partialViewName, parameterDictionary, cacheMinutes);
        }

        /// <summary>
        /// 图片列表视图
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">分部视图名称</param>
        /// <param name="parameters">调用参数</param>
        /// <param name="cacheMinutes">缓存时间（分钟）</param>
        /// <returns></returns>
        public static IHtmlContent PhotoList(this PowerHelper powerHelper, string partialViewName,
                                            Dictionary<string, object> parameters, int cacheMinutes = 0)
        {
            var photoService = powerHelper.HtmlHelper.ViewContext.HttpContext.RequestServices.GetService<PhotoService>();
            // The partial view name and cache minutes go to GetList as well as to rendering, and
            // the final true is passed as is. A new, empty Photo is handed to PartialForeach
            // alongside the fetched list.
            var recordList = photoService.GetList(partialViewName, parameters, cacheMinutes, true);
            return powerHelper.PartialForeach(null, partialViewName, parameters, recordList, new Photo());
        }


        /// <summary>
        /// 分页Ajax加载运行时自定义Partial
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">Partial名称，支持@区域进行调用</param>
        /// <param name="parameters">js调用传递的参数</param>
        /// <param name="ajaxOptions">Ajax请求参数</param>
        /// <param name="htmlAttributes">html属性</param>
        /// <returns></returns>
        public static IHtmlContent AjaxPhotoList(this PowerHelper powerHelper, string partialViewName, object parameters, AjaxOptions ajaxOptions, object htmlAttributes = null)
        {
            var urlHelper = new UrlHelper(powerHelper.HtmlHelper.ViewContext);
            // The route values are fixed, so every call targets the same action. The caller's
            // parameters are not put into this URL but passed to AjaxPartial separately.
            var url = urlHelper.RouteUrl(new {area = "ContentManage", controller = "Photo", action = "AjaxPhotoList" });

            return powerHelper.AjaxPartial(partialViewName, parameters, url, ajaxOptions, htmlAttributes);
        }
    }
}
