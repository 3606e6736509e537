/*
 * Builds article summaries and renders article lists for Razor views. The two Intro overloads use
 * the stored Intro when it is set. Otherwise they derive a summary from the HTML Content. When
 * sensitive-information filtering is on globally and neither the article nor its node opts out,
 * they mask the text, resolving NodeService from the current request to load the node. The
 * ArticleList overloads funnel into the dictionary version, which fetches articles through
 * ArticleService and renders them with PowerHelper.PartialForeach. AjaxArticleList hands a routed
 * action URL to PowerHelper.AjaxPartial.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文章扩展方法
    /// </summary>
    public static class ArticleExtendHelper
    {
        /// <summary>
        /// 文章摘要（完整摘要，包括敏感词过滤等）
        /// </summary>
        /// <param name="article">文章</param>
        public static string Intro(this Article article)
        {
            // Content is used only when Intro is empty. If both are empty, control falls to the
            // else branch, which returns string.Empty.
            if (string.IsNullOrEmpty(article.Intro) && !string.IsNullOrEmpty(article.Content))
            {
                HtmlDocument htmlDoc = new HtmlDocument();
                // HtmlAgilityPack parses the content so the summary can come from the first
                // paragraph rather than from the whole body.
                htmlDoc.LoadHtml(article.Content);

                string text = htmlDoc.DocumentNode.InnerText;
                // An empty InnerText (for example content made only of tags) skips extraction, and
                // the empty string still goes through filtering and trimming.
                if (!string.IsNullOrEmpty(text))
                {
                    // The first p element wins. For "<h1>T</h1><p>One</p><p>Two</p>" the text
                    // becomes "One", with no length limit applied.
                    var nodes = htmlDoc.DocumentNode.SelectNodes("//p");
                    if (nodes != null && nodes.Count > 0)
                        text = nodes[0].InnerText;
                    else
                    {
                        // Without any p element the tags are stripped and the text is cut to 200
                        // characters. The false argument is passed through to CutText as it
                        // stands.
                        text = article.Content.RemoveHtml();
                        text = text?.CutText(200, false).ToString();
                    }
                }

                // Masking needs the global switch on, and both the article and its node must not
                // opt out. The node is looked up by NodeId for each call.
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    Node node = nodeService.GetEntity(article.NodeId.Value);
                    if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                        text = text.MaskingSensitiveInformation();
                }

                // Leading whitespace is removed before TrimStarString is applied to the derived
                // summary.
                return text.TrimStart().TrimStarString();
            }
            else
            {
                // An empty Intro with empty Content also reaches this branch, skips masking and
                // returns string.Empty.
                if (!string.IsNullOrEmpty(article.Intro)
                    && SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    Node node = nodeService.GetEntity(article.NodeId.Value);
                    // The masked text is written back into article.Intro, so the article object
                    // holds the masked value after this call.
                    if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                        article.Intro = article.Intro.MaskingSensitiveInformation();
                }

                return article.Intro?.TrimStart().TrimStarString() ?? string.Empty;
            }
        }

        /// <summary>
        /// 文章摘要（完整摘要，包括敏感词过滤等）
        /// </summary>
        /// <param name="article">文章</param>
        /// <param name="length">长度，如果小于字符串长度（按每个汉字为一个字符）则截断，并用“ ”表示</param>
        /// <param name="substitute">截断后的替代字符串（在 maxlength 小于字符串长度时起作用，目前只允许使用一个字母或一个汉字）</param>
        /// <param name="clearSpacesDemand">是否去除空格和换行(使用此参数需手动添加引用：using DradeZo.Foundation.Power;)</param>
        public static IHtmlContent Intro(this Article article, int length, string substitute = "",
            bool clearSpacesDemand = false)
        {
            // The summary comes from Intro first, and Content is only the fallback. The result is
            // always cut to the requested length at the end.
            string intro = article.Intro;

            if (string.IsNullOrEmpty(intro) && string.IsNullOrEmpty(article.Content))
                return HtmlString.Empty;

            if (string.IsNullOrEmpty(intro) && !string.IsNullOrEmpty(article.Content))
            {
                intro = article.Content;
                // Decoding first turns encoded markup such as &lt;p&gt; into real tags, so
                // RemoveHtml strips it instead of leaving it as visible text.
                intro = HttpUtility.HtmlDecode(intro);
                // Unlike the parameterless overload, this path does not look for a p element. The
                // whole decoded body is stripped of tags and kept for the final CutText.
                intro = intro.RemoveHtml().TrimStart();

                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                    Node node = nodeService.GetEntity(article.NodeId.Value);
                    if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                        intro = intro.MaskingSensitiveInformation();
                }
            }

            // This block runs only when a stored Intro exists. With filtering off, intro keeps the
            // raw article.Intro value. With filtering on and no opt-out, it is replaced by the
            // masked copy, and article.Intro itself is left unchanged.
            if (!string.IsNullOrEmpty(article.Intro) && SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                var nodeService = HttpContextTemp.Current.RequestServices.GetService<NodeService>();
                Node node = nodeService.GetEntity(article.NodeId.Value);

                if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    intro = article.Intro.MaskingSensitiveInformation();
            }

            // The length, substitute and clearSpacesDemand arguments are all applied by CutText
            // after trimming. The result is wrapped as HtmlString, so it is written without
            // further encoding.
            return intro != null
                ? new HtmlString(intro.TrimStart().TrimStarString().CutText(length, substitute, clearSpacesDemand))
                : HtmlString.Empty;
        }

        /// <summary>
        /// 文章列表Html.Partial扩展方法，调用用户自定义部分视图展示，同时向部分视图传递当前文章集合实体。
        /// </summary>
        /// <param name="powerHelper">扩展this</param>
        /// <param name="partialViewName">部分视图与所在文件夹名称</param>
        /// <returns></returns>
        public static IHtmlContent ArticleList(this PowerHelper powerHelper, string partialViewName)
        {
            // Passing null parameters is forwarded to the object overload, with no caching and
            // simple models.
            return ArticleList(powerHelper, partialViewName, null);
        }

        /// <summary>
        /// 文章列表Html.Partial扩展方法，调用用户自定义部分视图展示，同时向部分视图传递当前文章集合实体。
        /// </summary>
        /// <param name="powerHelper">扩展this</param>
        /// <param name="partialViewName">部分视图与所在文件夹名称</param>
        /// <param name="parameters">调用参数</param>
        /// <param name="cacheMinutes">是否使用缓存，如为0则不使用（如果使用缓存，每一个根据"id"参数获取的结果都将被缓存起来，即含有同样参数的数据模型）</param>
        /// <param name="useSimpleModelList">是否在数据缓存中只保存简易数据模型（就是将 Content 字段设置为空，能够大幅度减少内存消耗）</param>
        /// <returns></returns>
        public static IHtmlContent ArticleList(this PowerHelper powerHelper, string partialViewName, object parameters,
            int cacheMinutes = 0, bool useSimpleModelList = true)
        {
            // An anonymous object such as new { id = 3 } is turned into a key/value dictionary, so
            // every overload ends in the dictionary version.
            var dicParameters = DynamicParameterDictionary.GetParameterDictionary(parameters);
            return powerHelper.ArticleList(partialViewName, dicParameters, cacheMinutes, useSimpleModelList);
        }

        /// <summary>
        /// 文章列表Html.Partial扩展方法，调用用户自定义部分视图展示，同时向部分视图传递当前文章集合实体。
        /// </summary>
        /// <param name="powerHelper">扩展this</param>
        /// <param name="partialViewName">部分视图与所在文件夹名称</param>
        /// <param name="parameters">调用参数</param>
        /// <param name="cacheMinutes">是否使用缓存，如为0则不使用（如果使用缓存，每一个根据"id"参数获取的结果都将被缓存起来，即含有同样参数的数据模型）</param>
        /// <param name="useSimpleModelList">是否在数据缓存中只保存简易数据模型（就是将 Content 字段设置为空，能够大幅度减少内存消耗）</param>
        /// <returns></returns>
        public static IHtmlContent ArticleList(this PowerHelper powerHelper, string partialViewName,
            Dictionary<string, object> parameters, int cacheMinutes = 0, bool useSimpleModelList = true)
        {
            IEnumerable<Article> list = null;

            // ArticleService is resolved from the view's request services. The partial view name
            // is passed along with the parameters and cache settings, so the service can select
            // and cache the list for that view.
            list = powerHelper.HtmlHelper.ViewContext.HttpContext.RequestServices
                .GetService<ArticleService>()
                .GetList(partialViewName, parameters, cacheMinutes, useSimpleModelList);

            // The fetched list and a fresh Article instance are handed to PartialForeach along
            // with the view name and parameters.
            return powerHelper.PartialForeach(null, partialViewName, parameters, list, new Article());
        }

        /// <summary>
        /// 向局部视图传递文章列表实体，刷新局部视图
        /// </summary>
        /// <param name="powerHelper">扩展this</param>
        /// <param name="partialViewName">部分视图与所在文件夹名称</param>
        /// <param name="parameters">调用参数</param>
        /// <param name="ajaxOptions">ajax选项配置</param>
        /// <param name="htmlAttributes">DOM 对象的属性，在它的作用是设置类 “class” 等 (这个参数可以为null/可以使用this.GetType().GetProperties()方式传递DOM属性/new { @class = "htmlAttributes_Other" }方式传递DOM属性)</param>
        /// <param name="cacheMinutes">缓存来自 ViewModel 实例的指定分钟（缓存方案：当使用 id 键访问时，会将模型缓存）</param>
        public static IHtmlContent AjaxArticleList(this PowerHelper powerHelper, string partialViewName,
            object parameters, AjaxOptions ajaxOptions, object htmlAttributes = null, int cacheMinutes = 0)
        {
            // The UrlHelper is built from the current ViewContext, so the route is resolved
            // against the current request.
            var urlHelper = new UrlHelper(powerHelper.HtmlHelper.ViewContext);
            var ajaxUrl = urlHelper.RouteUrl(new
            {
                area = "ContentManage",
                controller = "Article",
                action = "AjaxArticleList"
            });

            // The routed URL to the ContentManage area's Article controller AjaxArticleList action
            // is passed to AjaxPartial with the caller's options, attributes and cache minutes.
            return powerHelper.AjaxPartial(partialViewName, parameters, ajaxUrl, ajaxOptions, htmlAttributes,
                cacheMinutes);
        }
    }
}
