/*
 * Extension methods used by views to show archives. The parameterless Intro returns the stored
 * intro, or else derives one from the content: the first p element, or the first 200 characters of
 * stripped text. The other Intro overload returns a trimmed and length-cut HtmlString. Both run
 * the same sensitive-word rule, resolving NodeService from the current request's services because
 * static methods get no injection. The ArchiveList overloads all end in the dictionary overload,
 * which queries ArchiveService and renders a partial over the results. AjaxArchiveList only builds
 * the route URL of the Archive/AjaxArchiveList action and passes it to AjaxPartial.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Web;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文章扩展方法
    /// </summary>
    public static class ArchiveExtendHelper
    {

        /// <summary>
        /// 返回简介
        /// </summary>
        public static string Intro(this Archive archive)
        {
            //自动从内容中截取简介
            if (string.IsNullOrEmpty(archive.Intro) && !string.IsNullOrEmpty(archive.Content))
            {
                HtmlDocument doc = new HtmlDocument();
                doc.LoadHtml(archive.Content);

                // The whole document's text is used only to test for visible text; content made
                // only of tags, such as a lone image, ends with an empty intro.
                string intro = doc.DocumentNode.InnerText;

                //提取第一段
                if (!string.IsNullOrEmpty(intro))
                {
                    //尝试提取p段落
                    HtmlNodeCollection pNodes = doc.DocumentNode.SelectNodes("//p");
                    // SelectNodes returns null rather than an empty collection when nothing
                    // matches, hence both checks.
                    if (pNodes != null && pNodes.Count > 0)
                    {
                        // The first paragraph is used whole, with no length limit. InnerText keeps
                        // entities, so it may still start with "&nbsp;".
                        intro = pNodes[0].InnerText;
                    }
                    else
                    {
                        intro = archive.Content.RemoveHtml();
                        // The null-conditional guards a null from RemoveHtml; this fallback is cut
                        // to 200 by CutText, unlike the paragraph path.
                        intro = intro?.CutText(200, false).ToString();
                    }
                }
                //敏感词过滤
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    // Resolved per call from the request's service provider, so this needs a live
                    // HTTP context.
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    var node = nodeService.GetEntity(archive.NodeId.Value);
                    if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        intro = intro.MaskingSensitiveInformation();
                    }
                }
                //去除段落开头的空格
                return intro.TrimStart().TrimStarString("&nbsp;");
            }
            else
            {

                //敏感词过滤
                if (!string.IsNullOrEmpty(archive.Intro) && SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    var node = nodeService.GetEntity(archive.NodeId.Value);
                    if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        // This branch writes the masked text back into archive.Intro, so the model
                        // itself is changed and later reads see the masked intro.
                        archive.Intro = archive.Intro.MaskingSensitiveInformation();
                    }
                }

                //去除段落开头的空格
                return archive.Intro == null ? string.Empty : archive.Intro.TrimStart().TrimStarString("&nbsp;");
            }
        }

        /// <summary>
        ///截断当前编辑好的简介
        /// </summary>
        /// <param name="archive"></param>
        /// <param name="length">简介截断长度</param>
        /// <param name="substitute">替代符</param>
        /// <param name="clearSpacesDemand">去除起始的空格（全角就分）</param>
        /// <returns></returns>

        public static IHtmlContent Intro(this Archive archive, int length, string substitute = "",
            bool clearSpacesDemand = false)
        {
            // Starts from the stored intro; the content is used only when it is empty.
            string intro = archive.Intro;

            //简介和内容都没有
            if (string.IsNullOrEmpty(intro) && string.IsNullOrEmpty(archive.Content))
            {
                return HtmlString.Empty;
            }

            //自动从内容中截取简介
            if (string.IsNullOrEmpty(intro) && !string.IsNullOrEmpty(archive.Content))
            {
                intro = archive.Content;
                // Decoding before stripping means entity-encoded tags are removed too:
                // "&lt;b&gt;x" decodes to "<b>x" and strips to "x". The whole content is kept
                // here; the cut happens at the end.
                intro = HttpUtility.HtmlDecode(intro);
                intro = intro.RemoveHtml().TrimStart();
                //敏感词过滤
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    var node = nodeService.GetEntity(archive.NodeId.Value);
                    if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        intro = intro.MaskingSensitiveInformation();
                    }
                }
            }

            //敏感词过滤
            if (!string.IsNullOrEmpty(archive.Intro) && SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // This tests the stored intro, so it does not run for text derived from content
                // above, and that text is not masked twice.
                var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                var node = nodeService.GetEntity(archive.NodeId.Value);
                if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    // Reads archive.Intro again, leaving the model unchanged, unlike the
                    // parameterless overload.
                    intro = archive.Intro.MaskingSensitiveInformation();
                }
            }

            // Guards a null intro before trimming and cutting.
            if (intro == null)
                return HtmlString.Empty;

            // Leading spaces and "&nbsp;" are removed before cutting, so they do not count toward
            // length.
            return new HtmlString(intro.TrimStart().TrimStarString("&nbsp;").CutText(length, substitute, clearSpacesDemand));
        }


        /// <summary>
        /// 返回文章列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">PartialVie名称</param>
        public static IHtmlContent ArchiveList(this PowerHelper powerHelper, string partialViewName)
        {
            // The cast makes the call bind to the dictionary overload instead of the object
            // overload, with no parameters, no caching and the simple model list.
            return ArchiveList(powerHelper, partialViewName, (Dictionary<string, object>)null);
        }


        /// <summary>
        /// 返回文章列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">PartialVie名称</param>
        /// <param name="parameters">文章查询参数</param>
        /// <param name="cacheMinutes">缓存时间</param>
        public static IHtmlContent ArchiveList(this PowerHelper powerHelper, string partialViewName, object parameters, int cacheMinutes = 0)
        {
            // Turns an anonymous object or similar into a name/value dictionary for the query.
            var parameterDict = DynamicParameterDictionary.GetParameterDictionary(parameters);
            return ArchiveList(powerHelper, partialViewName, parameterDict, cacheMinutes, useSimpleModelList: true);
        }

        /// <summary>
        /// 返回文章列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">PartialVie名称</param>
        /// <param name="parameters">文章查询参数</param>
        /// <param name="useSimpleModelList">
        /// 使用精简模型集合，性能高，但许多属性为空，如Content，Sort，ReleaseUserName等。
        /// 执行GetImageList()操作时一定要关闭该配置
        /// </param>
        /// <param name="cacheMinutes">缓存时间</param>
        public static IHtmlContent ArchiveList(this PowerHelper powerHelper, string partialViewName, Dictionary<string, object> parameters, int cacheMinutes = 0, bool useSimpleModelList = true)
        {
            var service = powerHelper.HtmlHelper.ViewContext.HttpContext.RequestServices.GetService<ArchiveService>();
            // The partial view name is passed to GetList along with the query parameters, cache
            // minutes and model choice.
            var collection = service.GetList(partialViewName, parameters, cacheMinutes, useSimpleModelList);

            // Renders the partial view over the returned collection with the same parameters; an
            // empty Archive instance is passed as well.
            return powerHelper.PartialForeach(null, partialViewName, parameters, collection, new Archive());
        }


        /// <summary>
        /// 返回Ajax获取的文章列表
        /// </summary>
        /// <param name="powerHelper"></param>
        /// <param name="partialViewName">PartialVie名称</param>
        /// <param name="parameters">文章查询参数</param>
        /// <param name="ajaxOptions">Ajax更新模式</param>
        /// <param name="htmlAttributes">HTML属性</param>
        public static IHtmlContent AjaxArchiveList(this PowerHelper powerHelper, string partialViewName,
            object parameters, AjaxOptions ajaxOptions, object htmlAttributes = null)
        {
            // Built from the current view context, so RouteUrl resolves against the live routing
            // data.
            var url = new Microsoft.AspNetCore.Mvc.Routing.UrlHelper(powerHelper.HtmlHelper.ViewContext);
            string getUrl = url.RouteUrl(new
            {
                area = "ContentManage",
                controller = "Archive",
                action = "AjaxArchiveList"
            });
            // No list is queried here; the archive query runs only when the generated URL is
            // requested.
            return powerHelper.AjaxPartial(partialViewName, parameters, getUrl, ajaxOptions, htmlAttributes);

        }


    }
}
