/*
 * Prepares an article for page rendering: the body HTML through one pipeline, and the title and
 * meta tag values as a string dictionary. Every body variant passes through DealContent. It picks
 * the page from the current request, pages the content via ArticleService, rewrites upload paths
 * and sanitizes the HTML. When the global filtering switch is on and neither the article nor its
 * column opts out, it also masks sensitive information, and the same opt-out rule applies to the
 * meta description. Both meta methods read the current site from SiteContext and return null when
 * it is not found.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Routing;
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.Common.Services;
using System;
using System.Collections.Generic;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Common.Business;

namespace DradeZo.Modules.ContentManage.Services
{
    public class ArticleExtend:IInjectedService
    {
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly ArticleService articleService;
        

        private readonly SiteHelperBusiness siteHelperBusiness;
        private readonly PathHelper pathHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IMediaConverterProvider mediaConverterProvider;

        public ArticleExtend(SiteService siteService, NodeService nodeService,
            ArticleService articleService,
            PathHelper pathHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, SiteHelperBusiness siteHelperBusiness, IMediaConverterProvider mediaConverterProvider)
        {
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.articleService = articleService;
            this.siteHelperBusiness = siteHelperBusiness;
            this.pathHelper = pathHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.mediaConverterProvider = mediaConverterProvider;
        }

        /// <summary>
        /// 返回最终输出的内容（已处理分页、已替换上传路径）。
        /// </summary>
        /// <param name="article"></param>
        /// <returns></returns>
        public IHtmlContent Content(Article article)
        {
            // A call with only the article binds to this overload rather than the videoRate one,
            // because C# prefers the candidate that needs no default argument.
            var str = DealContent(article);
            return new HtmlString(str);
        }

        /// <summary>
        /// Like Content, but after the relative upload-path rewrite in DealContent it rewrites
        /// paths again using the URL of the site that owns the article's column, not the current
        /// site.
        /// </summary>
        public IHtmlContent ContentReplaceUploadPath(Article article)
        {
            var str = DealContent(article);
            var node = nodeService.GetEntity(article.NodeId.Value);
            string url = siteHelperBusiness.GetSiteUrl(node.SiteId);
            str = PathHelper.ReplaceUploadPath(url, str);
            return new HtmlString(str);
        }

        /// <summary>
        /// Video sources on the article are switched to the requested rate before rendering; a
        /// blank or null rate leaves the article unchanged.
        /// </summary>
        public IHtmlContent Content(Article article, string videoRate = null)
        {
            if (!string.IsNullOrWhiteSpace(videoRate))
            {
                //替换视频清晰度
                mediaConverterProvider.ReplaceVideoRate(article, videoRate);
            }
            return Content(article);
        }

        /// <summary>
        /// 获取Title、Meta标签中的数据
        /// </summary>
        /// <param name="article"></param>
        /// <returns></returns>
        public Dictionary<string, string> GetPageMetas(Article article)
        {
            var site = siteService.GetEntity(SiteContext.Current.SiteId);
            // Returns null rather than a partial dictionary when the site or article is missing.
            if (site == null || article == null) return null;

            var siteDomain = SiteHelper.GetSiteDomainForMeta(site, siteService);

            var node = nodeService.GetEntity(x => x.NodeId == article.NodeId);

            var description = article.Intro;
            // Only the copy used for Description is masked; article.Intro itself is left unmasked.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    description = description.MaskingSensitiveInformation();
                }
            }

            // Column values fall back to the column name when their own field is empty, the
            // description after stripping HTML. ContentSource falls back to a fixed label for
            // content published by this site. Description uses the title when the intro is blank,
            // PubDate is formatted to the minute, and Url is made absolute from the article's
            // content route.
            return new Dictionary<string, string>
            {
                {"SiteName", site.SiteTitle},
                {"SiteDomain", siteDomain },
                {"SiteIDCode", site.SiteIDCode},
                {"ColumnName", node.NodeName},
                {"ColumnDescription", string.IsNullOrEmpty(node.MetaDescription.RemoveHtml())?node.NodeName: node.MetaDescription.RemoveHtml()},
                {"ColumnKeywords", string.IsNullOrEmpty(node.MetaKeywords)?node.NodeName:node.MetaKeywords},
                {"ColumnType", string.IsNullOrEmpty(node.ColumnType)?node.NodeName :node.ColumnType},
                {"ArticleTitle", article.Title},
                {"PubDate", article.PublishTime.ToString("yyyy-MM-dd HH:mm")},
                {"ContentSource", string.IsNullOrEmpty(article.CopyFrom) ? "本站发布" : article.CopyFrom},
                {"Keywords", article.Keyword},
                {"Author", article.Author},
                {
                    "Description",
                    string.IsNullOrWhiteSpace(article.Intro) ? article.Title : description
                },
                {"Image", ContentShareHelper.GetShareImage(site, article.FeaturedImage)},
                {
                    "Url",
                    SiteHelper.GetAbsoluteUrl(site, siteService.GetSiteByDefaultSiteId,
                        contentRouteUrlHelperExtend.ContentUrl(article))
                }
            };
        }

        /// <summary>
        /// Site-only subset of GetPageMetas for pages without an article, also returning null when
        /// the site is missing.
        /// </summary>
        public Dictionary<string, string> GetPageMetasSimple()
        {
            var site = siteService.GetEntity(SiteContext.Current.SiteId);
            if (site == null)
            {
                return null;
            }

            var siteDomain = SiteHelper.GetSiteDomainForMeta(site, siteService);

            return new Dictionary<string, string>
            {
                {"SiteName", site.SiteTitle},
                {"SiteDomain", siteDomain},
                {"SiteIDCode", site.SiteIDCode}
            };
        }

        private string DealContent(Article article)
        {
            var httpContext = HttpContextTemp.Current;
            var request = httpContext.Request;
            // The page number comes from the route value pageid when the route defines it,
            // otherwise from the request's pageid parameter, and is passed on as a string.
            string pageIndex = httpContext.GetRouteData().Values.ContainsKey("pageid")
                ? httpContext.GetRouteData().Values["pageid"].ToString()
                : request.Get("pageid");
            var str = articleService.ArticleContentPage(article, pageIndex);
            // Upload paths are rewritten before sanitizing, so the sanitizer sees the final URLs.
            str = PathHelper.ReplaceUploadPath(str, false);
            // This replacement runs before the sanitizer, so the sanitizer receives the
            // double-escaped embed text.
            str = str.Replace("&lt;embed", "&amp;lt;embed");
            str = DradeZo.Foundation.Utilities.HtmlSanitizerHelper.Sanitize(str);

            // Masking runs last, on the sanitized HTML; the column is loaded only when the global
            // switch is on.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                var node = nodeService.GetEntity(article.NodeId.Value);
                if (!article.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    str = str.MaskingSensitiveInformation();
                }
            }

            return str;
        }
    }
}
