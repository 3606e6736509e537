/*
 * Extension methods and C# extension properties that turn content records into values for views:
 * the title as sanitized HTML or encoded plain text, the title rendered as an image with a text
 * fallback, and read-only list fields for the member center. The injected helper class builds a
 * span whose data attributes carry the hit-count endpoint, the mold name, the ids and the current
 * count, so page script can request and update hits. Title writes its sanitized text back onto the
 * content object, so later reads of TitleIntact see the converted value.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Razor.TagHelpers;
using Microsoft.AspNetCore.Mvc.Infrastructure;
using System.Net;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 内容接口扩展
    /// </summary>
    public static class ContentInterfaceExtend
    {
        #region 单点扩展

        /// <summary>
        /// 点击数
        /// </summary>
        /// <returns></returns>
        public static int Hits(this BaseContentViewModel content)
        {
            // Returns the stored count as is; the helper class below renders the same value inside
            // a span for script-driven updating.
            return content.Hits;
        }

        /// <summary>
        /// 标题
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public static IHtmlContent Title(this IContent content)
        {
            // Only TitleIntact is sanitized; when it is null, empty or whitespace, the plain Title
            // is HTML-encoded.
            if (!string.IsNullOrWhiteSpace(content.TitleIntact))
            {
                // The sanitized value is assigned back to TitleIntact on the passed object rather
                // than to a local, so the change stays on the content instance after this call.
                content.TitleIntact = HtmlSanitizerHelper.Sanitize(content.TitleIntact);
                // Line breaks become br tags only after sanitizing, so the tags added here are not
                // passed through the sanitizer.
                content.TitleIntact = content.TitleIntact.Replace("\n", "<br/>");
                return new HtmlString(content.TitleIntact);
            }
            else return new HtmlString(WebUtility.HtmlEncode(content.Title));
        }

        /// <summary>
        /// 图片标题
        /// </summary>
        /// <param name="content"></param>
        /// <param name="size"></param>
        /// <param name="font"></param>
        /// <param name="color"></param>
        /// <param name="style"></param>
        /// <returns></returns>
        public static IHtmlContent ImgTitle(this IContent content, int size = 12, int font = 0, string color = "#000000", FontStyle style = FontStyle.Normal)
        {
            // Starts from the plain Title and switches to the sanitized TitleIntact only when that
            // field has visible text.
            string imgTitle = content.Title;

            if (!string.IsNullOrWhiteSpace(content.TitleIntact))
            {
                imgTitle = HtmlSanitizerHelper.Sanitize(content.TitleIntact);
            }

            // An empty or null result from ToImg means no image could be produced, and the method
            // falls back to returning the title as text.
            string url = imgTitle.ToImg(size, font, color, style);
            if (!string.IsNullOrEmpty(url))
            {
                // Every image title gets the fixed id imgTitle, so two of them on one page share
                // the same id.
                TagBuilder image = new TagBuilder("img");
                image.Attributes.Add("id", "imgTitle");
                image.Attributes.Add("src", url);
                return image;
            }
            else if (string.IsNullOrWhiteSpace(content.TitleIntact)) return new HtmlString(WebUtility.HtmlEncode(imgTitle));
            else return new HtmlString(imgTitle);
        }

        #endregion

        #region 会员中心列表用

        /// <summary>
        /// Extension properties on IContent for member-center lists; each one reads or maps a
        /// single field, and PageTitle prefers TitleIntact, using Title when TitleIntact is blank.
        /// </summary>
        extension(IContent content)
        {
            /// <summary>
            /// 内容ID
            /// </summary>
            public int Id => content.ContentId;

            /// <summary>
            /// 页面URL
            /// </summary>
            public string Url => content.ContentRouteUrl;

            /// <summary>
            /// 页面标题：完整标题，没有时为标题
            /// </summary>
            public string PageTitle => string.IsNullOrWhiteSpace(content.TitleIntact) ? content.Title : content.TitleIntact;

            /// <summary>
            /// 标题是否加粗
            /// </summary>
            public bool Bold => content.TitleFontStyle == FontStyle.Bold;

            /// <summary>
            /// 自定义链接
            /// </summary>
            public string CustomLink => content.LinkUrl;

            /// <summary>
            /// 是否已审核通过
            /// </summary>
            public bool Verified => content.Status == Status.Approve;

            /// <summary>
            /// 投稿会员的名称（昵称）
            /// </summary>
            public string UserName => content.UserNickName;

            /// <summary>
            /// 摘要：去掉 HTML 的导读
            /// </summary>
            public string GetSummary() => StringExtensions.RemoveHtml(content.Intro);
        }

        #endregion
    }

    /// <summary>
    /// Service form of the hits helper, since building the Ajax URL needs the node and mold
    /// services plus the current action context.
    /// </summary>
    public class ContentInterfaceExtendHelper : IInjectedService
    {
        private readonly NodeService nodeService;
        private readonly ContentMoldService contentMoldService;
        private readonly IUrlHelperFactory urlHelperFactory;
        private readonly IActionContextAccessor actionContextAccessor;


        public ContentInterfaceExtendHelper(NodeService nodeService, ContentMoldService contentMoldService,
            IUrlHelperFactory urlHelperFactory, IActionContextAccessor actionContextAccessor)
        {
            this.nodeService = nodeService;
            this.contentMoldService = contentMoldService;
            this.urlHelperFactory = urlHelperFactory;
            this.actionContextAccessor = actionContextAccessor;
        }

        /// <summary>
        /// 点击数
        /// </summary>
        /// <param name="content"></param>
        /// <param name="isShowHit"></param>
        /// <returns></returns>
        public IHtmlContent Hits(IContent content, bool isShowHit = true)
        {
            // NodeId is nullable, so calling .Value throws InvalidOperationException for content
            // that has no node.
            Node node = nodeService.GetEntity(content.NodeId.Value);
            // The mold is looked up only when the node has a MoldId; otherwise moldName stays null
            // and the mold attribute receives a null value.
            var contentMold = node.MoldId == null ? null : contentMoldService.GetEntity(node.MoldId.Value);
            string moldName = contentMold?.MoldType.ToString();

            TagBuilder span = new TagBuilder("span");
            // The URL helper is built from the current action context, so this method depends on
            // being called during a request.
            var url = urlHelperFactory.GetUrlHelper(actionContextAccessor.ActionContext);
            span.Attributes.Add("data-power-hits-action", url.Action("GetAndUpdate", "Ajax", new { area = "ContentManage" }));
            span.Attributes.Add("data-power-hits-mold", moldName?.ToLower());
            span.Attributes.Add("data-power-hits-id", content.ContentId.ToString());
            span.Attributes.Add("data-power-hits-count", content.Hits.ToString());
            // bool.ToString gives "True" or "False"; lowercasing yields "true" or "false" for the
            // script that reads the attribute.
            span.Attributes.Add("data-power-hits-open", isShowHit.ToString().ToLower());
            span.Attributes.Add("data-power-hits-nodeid", content.NodeId.ToString());
            return span;
        }
    }
}
