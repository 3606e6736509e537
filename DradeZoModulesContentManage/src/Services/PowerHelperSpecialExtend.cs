/*
 * Renders an HTML anchor for a special, found either from a passed Special or by looking up its
 * identifier on the current site. Each public overload fills in a missing text with an empty
 * string and missing parameters with null, and hands off to the identifier-based
 * CreateSpecialLink. That method fetches the entity and passes it to the entity-based
 * CreateSpecialLink, which builds the tag. When neither a special nor a text is available, the
 * result is empty HTML instead of an anchor.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// PowerHelper专题扩展类
    /// </summary>
    public static class PowerHelperSpecialExtend
    {
        /// <summary>
        /// 根据“专题标识”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, string identifier)
        {
            // An empty string, not null, stands for "no text", so the builder falls back to the
            // special's name.
            return SpecialLink(powerUrlHelper, identifier, string.Empty, null);
        }

        /// <summary>
        /// 根据“专题标识”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, string identifier, object parameters)
        {
            return SpecialLink(powerUrlHelper, identifier, string.Empty, parameters);
        }

        /// <summary>
        /// 根据“专题标识”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, string identifier, string text)
        {
            return SpecialLink(powerUrlHelper, identifier, text, null);
        }

        /// <summary>
        /// 根据“专题标识”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <param name="text"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, string identifier, string text, object parameters)
        {
            return CreateSpecialLink(powerUrlHelper, identifier, text, parameters);
        }

        /// <summary>
        /// 根据“专题”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="special"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, Special special)
        {
            // The Special overloads end up lookup-based too, because only special.Identifier is
            // passed on and the entity is fetched again.
            return SpecialLink(powerUrlHelper, special, string.Empty, null);
        }

        /// <summary>
        /// 根据“专题”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="special"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, Special special, object parameters)
        {
            return SpecialLink(powerUrlHelper, special, string.Empty, parameters);
        }

        /// <summary>
        /// 根据“专题”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="special"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, Special special, string text)
        {
            return SpecialLink(powerUrlHelper, special, text, null);
        }

        /// <summary>
        /// 根据“专题”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="special"></param>
        /// <param name="text"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialLink(this PowerUrlHelper powerUrlHelper, Special special, string text, object parameters)
        {
            // A null special throws here, before any lookup happens.
            return CreateSpecialLink(powerUrlHelper, special.Identifier, text, parameters);
        }

        private static IHtmlContent CreateSpecialLink(this PowerUrlHelper powerUrlHelper, string identifier, string text, object parameters)
        {
            // The service is resolved from the current request's container, so this helper works
            // only while a view is being rendered.
            SpecialService service = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<SpecialService>();
            // Both conditions must match, so an identifier that exists only on another site gives
            // null. With no text, that renders nothing.
            Special special = service.GetEntity(c => c.Identifier == identifier && c.SiteId == SiteContext.Current.SiteId);
            return CreateSpecialLink(powerUrlHelper, special, text, parameters);
        }

        private static IHtmlContent CreateSpecialLink(this PowerUrlHelper powerUrlHelper, Special special, string text, object parameters)
        {
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            // Example outcomes: special found gives a linked name; special missing with text
            // "More" gives <a href="javascript:;">More</a>; special missing with no text gives
            // empty output.
            if (special != null || !string.IsNullOrEmpty(text))
            {
                TagBuilder tagBuilder = new TagBuilder("a");
                if (string.IsNullOrEmpty(text))
                {
                    // This runs only when the caller gave no text. The special's name becomes the
                    // link label.
                    text = special?.SpecialName;
                }
                // SetHtmlContent writes the string as HTML without encoding, so markup in the text
                // or name is rendered as markup.
                tagBuilder.InnerHtml.SetHtmlContent(text);
                // Caller parameters become attributes before the target check. For example, new {
                // target = "_self" } keeps the link in the same window.
                var parameterDictionary = DynamicParameterDictionary.GetParameterDictionary(parameters);
                if (parameterDictionary != null)
                {
                    foreach (var parameter in parameterDictionary)
                    {
                        tagBuilder.Attributes.Add(parameter.Key, parameter.Value.ToString());
                    }
                }
                // A default new-window target is added only for real specials. A text-only
                // placeholder link gets none.
                if (!tagBuilder.Attributes.ContainsKey("target") && special != null)
                {
                    tagBuilder.Attributes.Add("target", "_blank");
                }
                // The special's route URL is turned into a full content URL through PathHelper.
                // Without a special, the href does nothing when clicked.
                string url = special != null ? PathHelper.GetCatalogDomainContentUrl(powerUrlHelper.UrlHelper, contentRouteUrlHelperExtend.SpecialUrl(special), null) : "javascript:;";
                tagBuilder.Attributes.Add("href", url);

                return tagBuilder;
            }
            else
            {
                return HtmlString.Empty;
            }
        }
    }
}
