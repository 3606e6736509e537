/*
 * Extension helpers for public-information items in views. Two Intro methods produce a summary,
 * using the stored Intro when present or deriving one from Content. Both mask sensitive text under
 * the same global and per-item/per-node switches. The PublicInformationList overloads turn
 * parameters into a dictionary, query the list through PublicInformationService and render each
 * item with a partial view. AjaxPublicInformationList passes a route URL to AjaxPartial rather
 * than querying anything itself. Services come from the current request's container.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// “公共信息”辅助类
    /// </summary>
    public static class PublicInformationExtendHelper
    {
        /// <summary>
        /// 内容提要
        /// </summary>
        /// <param name="publicInformation"></param>
        /// <returns></returns>
        public static string Intro(this PublicInformation publicInformation)
        {
            // NodeService is taken from the ambient request context, so these extensions depend on
            // a live HTTP request.
            NodeService nodeService = Foundation.Compatible.HttpContextTemp.Current.RequestServices.GetService<NodeService>();
            if (string.IsNullOrEmpty(publicInformation.Intro) && !string.IsNullOrEmpty(publicInformation.Content))
            {
                // 使用HtmlAgilityPack来解析HTML
                HtmlDocument html = new HtmlDocument();
                html.LoadHtml(publicInformation.Content);

                // InnerText is used only to test whether the markup has any text at all. Content
                // made only of tags leaves s empty and skips summary selection.
                string s = html.DocumentNode.InnerText;
                if (!string.IsNullOrEmpty(s))
                {
                    HtmlNodeCollection paragraphs = html.DocumentNode.SelectNodes("//p");
                    if (paragraphs != null && paragraphs.Count > 0)
                    {
                        // The first <p> text is used in full without the 200-length cut. Only the
                        // no-paragraph fallback is shortened.
                        s = (paragraphs[0]).InnerText;
                    }
                    else
                    {
                        s = publicInformation.Content.RemoveHtml();
                        // Example: content with no <p> but 500 characters of text yields its first
                        // 200 characters after HTML is removed.
                        s = s?.CutText(200, false).ToString();
                    }
                }

                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    // The node is loaded only when filtering is on, to read its opt-out flag.
                    Node node = nodeService.GetEntity(publicInformation.NodeId.Value);
                    if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        s = s.MaskingSensitiveInformation();
                    }
                }

                // Leading whitespace is trimmed first, then the leading "&nbsp;" is handled by
                // TrimStarString.
                return s.TrimStart().TrimStarString("&nbsp;", string.Empty);
            }
            else
            {
                // This branch also covers both Intro and Content being empty, which returns an
                // empty string below.
                if (!string.IsNullOrEmpty(publicInformation.Intro) && SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    Node node = nodeService.GetEntity(publicInformation.NodeId.Value);
                    if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        // The masked text is written back onto the model, so later reads of
                        // publicInformation.Intro in the same request see the masked value.
                        publicInformation.Intro = publicInformation.Intro.MaskingSensitiveInformation();
                    }
                }
                return publicInformation.Intro == null ? string.Empty : publicInformation.Intro.TrimStart().TrimStarString("&nbsp;", string.Empty);
            }
        }

        /// <summary>
        /// 内容提要
        /// </summary>
        /// <param name="publicInformation"></param>
        /// <param name="length"></param>
        /// <param name="substitute"></param>
        /// <param name="clearSpacesDemand"></param>
        /// <returns></returns>
        public static IHtmlContent Intro(this PublicInformation publicInformation, int length, string substitute = "", bool clearSpacesDemand = false)
        {
            string intro = publicInformation.Intro;
            // With no Intro and no Content there is nothing to summarize, and NodeService is never
            // resolved.
            if (string.IsNullOrEmpty(intro) && string.IsNullOrEmpty(publicInformation.Content))
            {
                return HtmlString.Empty;
            }
            NodeService nodeService = Foundation.Compatible.HttpContextTemp.Current.RequestServices.GetService<NodeService>();
            if (string.IsNullOrEmpty(intro) && !string.IsNullOrEmpty(publicInformation.Content))
            {
                intro = publicInformation.Content;
                // Entities are decoded before tags are removed, so encoded markup such as
                // &lt;p&gt; is also stripped.
                intro = System.Web.HttpUtility.HtmlDecode(intro);
                intro = intro.RemoveHtml().TrimStart();
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    Node node = nodeService.GetEntity(publicInformation.NodeId.Value);
                    if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        intro = intro.MaskingSensitiveInformation();
                    }
                }
            }
            // When a stored Intro exists, this replaces intro with its masked form. When filtering
            // is off, the unmasked Intro from the top of the method is kept.
            if (!string.IsNullOrEmpty(publicInformation.Intro) && SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                Node node = nodeService.GetEntity(publicInformation.NodeId.Value);
                if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    intro = publicInformation.Intro.MaskingSensitiveInformation();
                }
            }
            // Leading whitespace and a leading "&nbsp;" are removed before CutText applies length,
            // substitute and clearSpacesDemand.
            return intro == null ? HtmlString.Empty : new HtmlString(intro.TrimStart().TrimStarString("&nbsp;", string.Empty).CutText(length, substitute, clearSpacesDemand));
        }


        /// <summary>
        /// 获取指定父类型内容数据列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName"></param>
        public static IHtmlContent PublicInformationList(this PowerHelper powerHelper, string partialViewName)
        {
            // A null parameters object leads to the dictionary overload with cacheMinutes 0.
            return PublicInformationList(powerHelper, partialViewName, null);
        }

        /// <summary>
        /// 获取指定父类型内容数据列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName"></param>
        /// <param name="parameters">参数</param>
        /// <param name="cacheMinutes"></param>
        public static IHtmlContent PublicInformationList(this PowerHelper powerHelper, string partialViewName, object parameters, int cacheMinutes = 0)
        {
            // Anonymous-object parameters are converted to a dictionary so all list calls share
            // one query path.
            var parameterDictionary = DynamicParameterDictionary.GetParameterDictionary(parameters);
            return PublicInformationList(powerHelper, partialViewName, parameterDictionary, cacheMinutes);
        }

        /// <summary>
        /// 获取指定父类型内容数据列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName"></param>
        /// <param name="parameters">参数</param>
        /// <param name="cacheMinutes"></param>
        public static IHtmlContent PublicInformationList(this PowerHelper powerHelper, string partialViewName, Dictionary<string, object> parameters, int cacheMinutes = 0)
        {
            PublicInformationService publicInformationService = powerHelper.HtmlHelper.ViewContext.HttpContext.RequestServices.GetService<PublicInformationService>();
            // The partial view name and the parameters are both passed to the query, together with
            // cacheMinutes.
            var list = publicInformationService.GetList(partialViewName, parameters, cacheMinutes, true);
            // PartialForeach renders the named partial once per item, with the same parameter
            // dictionary.
            return powerHelper.PartialForeach(null, partialViewName, parameters, list, new PublicInformation());
        }


        /// <summary>
        /// 获取内容列表AJAX动态加载
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName"></param>
        /// <param name="parameters"></param>
        /// <param name="ajaxOptions"></param>
        /// <param name="htmlAttributes"></param>
        public static IHtmlContent AjaxPublicInformationList(this PowerHelper powerHelper, string partialViewName, object parameters, AjaxOptions ajaxOptions, object htmlAttributes = null)
        {
            var urlHelper = powerHelper.Url.UrlHelper;
            // The URL is built for the AjaxPublicInformationList action in the ContentManage
            // area's PublicInformation controller.
            string url = urlHelper.RouteUrl(new { area = "ContentManage", controller = "PublicInformation", action = "AjaxPublicInformationList" });
            // No list is queried here, unlike PublicInformationList. The route URL, the options
            // and the attributes go to AjaxPartial.
            return powerHelper.AjaxPartial(partialViewName, parameters, url, ajaxOptions, htmlAttributes);
        }
    }
}
