/*
 * Renders an HTML anchor for a special section, using a passed SpecialSection or one looked up by
 * identifier within the current site. The overloads replace a missing text with an empty string
 * and missing parameters with null. They all reach the identifier-based CreateSpecialSectionLink,
 * which loads the section and delegates to the entity-based builder. The builder returns the
 * anchor, or empty HTML when there is neither a section nor a text.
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
    /// PowerHelper专题栏目扩展类
    /// </summary>
    public static class PowerHelperSpecialSectionExtend
    {
        /// <summary>
        /// 根据“专题栏目的标识名”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, string identifier)
        {
            // Passing string.Empty means the section's own name is used as the label later.
            return SpecialSectionLink(powerUrlHelper, identifier, string.Empty, null);
        }

        /// <summary>
        /// 根据“专题栏目的标识名”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, string identifier, object parameters)
        {
            return SpecialSectionLink(powerUrlHelper, identifier, string.Empty, parameters);
        }

        /// <summary>
        /// 根据“专题栏目的标识名”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, string identifier, string text)
        {
            return SpecialSectionLink(powerUrlHelper, identifier, text, null);
        }

        /// <summary>
        /// 根据“专题栏目的标识名”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="identifier"></param>
        /// <param name="text"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, string identifier, string text, object parameters)
        {
            return CreateSpecialSectionLink(powerUrlHelper, identifier, text, parameters);
        }

        /// <summary>
        /// 根据“专题栏目”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="specialSection"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, SpecialSection specialSection)
        {
            // These overloads do not render the passed object directly; they reload the section by
            // its Identifier.
            return SpecialSectionLink(powerUrlHelper, specialSection, string.Empty, null);
        }

        /// <summary>
        /// 根据“专题栏目”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="specialSection"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, SpecialSection specialSection, object parameters)
        {
            return SpecialSectionLink(powerUrlHelper, specialSection, string.Empty, parameters);
        }

        /// <summary>
        /// 根据“专题栏目”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="specialSection"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, SpecialSection specialSection, string text)
        {
            return SpecialSectionLink(powerUrlHelper, specialSection, text, null);
        }

        /// <summary>
        /// 根据“专题栏目”，获取HTML超链接
        /// </summary>
        /// <param name="powerUrlHelper"></param>
        /// <param name="specialSection"></param>
        /// <param name="text"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public static IHtmlContent SpecialSectionLink(this PowerUrlHelper powerUrlHelper, SpecialSection specialSection, string text, object parameters)
        {
            // specialSection must not be null, because its Identifier is read before any check.
            return CreateSpecialSectionLink(powerUrlHelper, specialSection.Identifier, text, parameters);
        }

        private static IHtmlContent CreateSpecialSectionLink(this PowerUrlHelper powerUrlHelper, string identifier, string text, object parameters)
        {
            // The service is resolved from the request scope of the view being rendered.
            SpecialSectionService service = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<SpecialSectionService>();
            // A section has no site of its own here; the site is checked through its parent
            // special's SiteId. A matching identifier under another site's special therefore gives
            // null.
            SpecialSection specialSection = service.GetEntity(c => c.Identifier == identifier && c.Special.SiteId == SiteContext.Current.SiteId);
            return CreateSpecialSectionLink(powerUrlHelper, specialSection, text, parameters);
        }

        private static IHtmlContent CreateSpecialSectionLink(this PowerUrlHelper powerUrlHelper, SpecialSection specialSection, string text, object parameters)
        {
            // The URL helper is resolved before the null check, even when no URL is built.
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend = powerUrlHelper.ViewContext.HttpContext.RequestServices.GetService<ContentRouteUrlHelperExtend>();
            // Example outcomes: section found renders its name with a real URL; no section but
            // text "Sections" renders a link with href "javascript:;"; neither renders nothing.
            if (specialSection != null || !string.IsNullOrEmpty(text))
            {
                TagBuilder tagBuilder = new TagBuilder("a");
                if (string.IsNullOrEmpty(text))
                {
                    // The section's name is used only when the caller's text is null or empty.
                    text = specialSection?.SpecialSectionName;
                }
                // The label is inserted as raw HTML, not encoded text.
                tagBuilder.InnerHtml.SetHtmlContent(text);
                // An anonymous object such as new { @class = "nav" } becomes class="nav". It is
                // applied before the target default so the caller can override it.
                var parameterDictionary = DynamicParameterDictionary.GetParameterDictionary(parameters);
                if (parameterDictionary != null)
                {
                    foreach (var parameter in parameterDictionary)
                    {
                        tagBuilder.Attributes.Add(parameter.Key, parameter.Value.ToString());
                    }
                }
                // target="_blank" is the default only when a section exists and no target was
                // supplied. A placeholder link without a section keeps no target.
                if (!tagBuilder.Attributes.ContainsKey("target") && specialSection != null)
                {
                    tagBuilder.Attributes.Add("target", "_blank");
                }
                // The section route URL is passed through PathHelper so it carries the catalog
                // domain. The placeholder href makes a clicked text-only link do nothing.
                string url = specialSection != null ? PathHelper.GetCatalogDomainContentUrl(powerUrlHelper.UrlHelper, contentRouteUrlHelperExtend.SpecialSectionUrl(specialSection), null) : "javascript:;";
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
