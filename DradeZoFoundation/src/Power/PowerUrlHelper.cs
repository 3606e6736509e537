/*
 * Wraps an MVC IUrlHelper for front-end templates. GetContentUrl passes a stored address through
 * PathHelper.ReplaceUploadPath and then PathHelper.GetContentUrlAsync to get a page address.
 * CreateLink builds an anchor tag whose href comes from GetContentUrl.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Utilities;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Routing;

namespace DradeZo.Foundation.Power
{
    /// <summary>
    /// 前台模板中的地址帮助
    /// </summary>
    public class PowerUrlHelper
    {
        public PowerUrlHelper(IUrlHelper urlHelper)
        {
            UrlHelper = urlHelper;
        }

        public IUrlHelper UrlHelper { get; }

        /// <summary>
        /// Null when the helper's ActionContext is not a ViewContext, because the as-cast does not
        /// throw.
        /// </summary>
        public ViewContext ViewContext => UrlHelper.ActionContext as ViewContext;

        /// <summary>
        /// 存储的地址（$/ 上传路径、~/ 路径）转为页面地址
        /// </summary>
        public string GetContentUrl(string url)
        {
            // Null or empty input is returned unchanged without calling PathHelper.
            return string.IsNullOrEmpty(url) ? url : PathHelper.GetContentUrlAsync(PathHelper.ReplaceUploadPath(url));
        }

        /// <summary>
        /// 链接，parameters 的属性作为链接的属性
        /// </summary>
        public IHtmlContent CreateLink(string text, string url, bool openInNewWindow, object parameters)
        {
            var tag = new TagBuilder("a");
            // Each public property of parameters becomes an attribute, and a null parameters adds
            // none. This runs before href and target are set, so those two overwrite any
            // attributes of the same name.
            tag.MergeAttributes(new RouteValueDictionary(parameters ?? new object()));
            tag.Attributes["href"] = GetContentUrl(url);
            if (openInNewWindow)
            {
                tag.Attributes["target"] = "_blank";
            }
            // Append HTML-encodes the string, so markup in text is shown as literal characters.
            tag.InnerHtml.Append(text ?? string.Empty);
            return tag;
        }
    }
}
