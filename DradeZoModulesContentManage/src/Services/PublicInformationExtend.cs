/*
 * Prepares a public-information item for a page: its body as ready-to-render HTML, and a set of
 * meta values. Content runs DealContent, which loads the page of content selected by the request's
 * pageid, then rewrites upload paths, decodes, sanitizes and may mask sensitive text. GetPageMetas
 * builds name/value pairs from the current site, the item's node and the item. Both paths mask
 * text only when the global filtering switch is on and neither the item nor its node opts out.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Html;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// “公共信息“
    /// </summary>
    public class PublicInformationExtend : IInjectedService
    {
        /// <summary>
        /// These services come in through the constructor and are reused for every call on this
        /// instance.
        /// </summary>
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly PublicInformationService publicInformationService;
        private readonly SiteHelperBusiness siteHelperBusiness;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        public PublicInformationExtend(SiteService siteService, NodeService nodeService, PublicInformationService publicInformationService,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, SiteHelperBusiness siteHelperBusiness)
        {
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.publicInformationService = publicInformationService;
            this.siteHelperBusiness = siteHelperBusiness;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
        }

        /// <summary>
        /// 内容
        /// </summary>
        public IHtmlContent Content(PublicInformation model)
        {
            // Wrapping in HtmlString stops Razor from encoding the processed markup again.
            string result = DealContent(model);
            return new HtmlString(result);
        }

        /// <summary>
        /// 获取内容页Meta相关信息
        /// </summary>
        /// <param name="publicInformation"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetPageMetas(PublicInformation publicInformation)
        {
            Site site = siteService.GetEntity(SiteContext.Current.SiteId);
            // A missing site or a null item gives null, not an empty dictionary, so callers must
            // check for it.
            if (site == null || publicInformation == null)
            {
                return null;
            }
            string siteDomain = SiteHelper.GetSiteDomainForMeta(site, siteService);
            Node node = nodeService.GetEntity(x => x.NodeId == publicInformation.NodeId);
            string intro = publicInformation.Intro;
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // Masking needs all three: global filtering on, the item not opted out and the
                // node not opted out.
                if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    intro = intro.MaskingSensitiveInformation();
                }
            }
            return new Dictionary<string, string>()
            {
                {"SiteName",site.SiteTitle },
                {"SiteDomain",siteDomain },
                {"SiteIDCode",site.SiteIDCode },
                {"ColumnName",node.NodeName },
                {"ColumnDescription",string.IsNullOrEmpty(node.MetaDescription.RemoveHtml()) ? node.NodeName : node.MetaDescription.RemoveHtml()},
                {"ColumnKeywords",string.IsNullOrEmpty(node.MetaKeywords)  ? node.NodeName : node.MetaKeywords },
                {"ColumnType",string.IsNullOrEmpty(node.ColumnType)  ? node.NodeName : node.ColumnType },
                {"ArticleTitle",publicInformation.Title },
                {"PubDate",publicInformation.PublishTime.ToString("yyyy-MM-dd HH:mm") },
                {"ContentSource",site.SiteTitle },
                {"Keywords",publicInformation.Keyword},
                {"Author",publicInformation.Author },
                {"Description",string.IsNullOrWhiteSpace(publicInformation.Intro) ? publicInformation.Title : intro },
                { "Image",ContentShareHelper.GetShareImage(site,publicInformation.FeaturedImage) },
                { "Url",SiteHelper.GetAbsoluteUrl(site, siteService.GetSiteByDefaultSiteId, contentRouteUrlHelperExtend.ContentUrl(publicInformation)) },
            };
        }

        private string DealContent(PublicInformation publicInformation)
        {
            //基本信息
            Node node = nodeService.GetEntity(publicInformation.NodeId.Value);
            // This base URL is for the node's own site, which is used for the final upload-path
            // rewrite.
            string url = siteHelperBusiness.GetSiteUrl(node.SiteId);
            var httpContext = Foundation.Compatible.HttpContextTemp.Current;
            var httpRequest = httpContext.Request;
            // A pageid route value takes precedence over the request lookup. This value selects
            // which page of the content is returned.
            string pageid = httpContext.Request.RouteValues.ContainsKey("pageid") ? httpContext.Request.RouteValues["pageid"].ToString() : httpRequest.Get("pageid");
            string content = publicInformationService.PublicInformationContentPage(publicInformation, pageid);
            //替换
            content = PathHelper.ReplaceUploadPath(content, false);
            // Order matters here. An escaped "&lt;embed" becomes "&amp;lt;embed", so the
            // HtmlDecode below yields the text "&lt;embed" rather than a live <embed> tag.
            content = content.Replace("&lt;embed", "&amp;lt;embed");
            content = System.Web.HttpUtility.HtmlDecode(content);
            // Sanitizing comes after decoding, so tags that were only entity-encoded are still
            // checked by the sanitizer.
            content = HtmlSanitizerHelper.Sanitize(content);
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // This uses the same opt-out rules as GetPageMetas, so the body and the meta
                // description are masked under the same conditions.
                if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    content = content.MaskingSensitiveInformation();
                }
            }
            // This overload runs last with the site URL, after sanitizing and masking, and is
            // applied to the final markup.
            content = PathHelper.ReplaceUploadPath(url, content);
            return content;
        }
    }
}
