/*
 * Builds an archive's display HTML and the key/value meta data for its page, both tied to the
 * current request. Content hands off to DealContent. DealContent finds the page number in the
 * route values or the request, gets that page of text from ArchiveService, and then transforms it:
 * it rewrites upload paths, HTML-decodes, sanitizes, and finally may mask sensitive words.
 * GetPageMetas combines the current site, the archive and the archive's node into fixed keys, and
 * falls back to the node name where SEO fields are empty. Both methods mask only when the global
 * switch is on and neither the archive nor its node has turned masking off.
 */
using System.Collections.Generic;

using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Web;

using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Routing;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 文章内容服务类
    /// </summary>
    public class ArchiveExtend : IInjectedService
    {
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly ArchiveService archiveService;
        private readonly SiteHelperBusiness siteHelperBusiness;
        private readonly PathHelper pathHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IMediaConverterProvider mediaConverterProvider;

        /// <summary>
        /// Only stores the collaborators; nothing is loaded until a method is called.
        /// </summary>
        public ArchiveExtend(SiteService siteService, NodeService nodeService, ArchiveService archiveService, PathHelper pathHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, SiteHelperBusiness siteHelperBusiness, IMediaConverterProvider mediaConverterProvider)
        {
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.archiveService = archiveService;
            this.siteHelperBusiness = siteHelperBusiness;
            this.pathHelper = pathHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.mediaConverterProvider = mediaConverterProvider;
        }

        /// <summary>
        /// 返回内容
        /// 该方法与Content属性返回一致
        /// 自动分页时，返回当前页码对应的内容
        /// </summary>
        public IHtmlContent Content(Archive model)
        {
            // HtmlString is written to the view without further encoding, so the markup on the
            // page is exactly what DealContent returns after its filtering.
            string content = DealContent(model);
            return new HtmlString(content);
        }


        /// <summary>
        /// 获取页面seo信息
        /// </summary>
        public Dictionary<string, string> GetPageMetas(Archive archive)
        {
            // The site comes from the current request's site context, not from the archive; a
            // missing site or a null archive yields null rather than an empty dictionary.
            var site = siteService.GetEntity(SiteContext.Current.SiteId);
            if (site == null || archive == null) return null;
            var siteDomain = SiteHelper.GetSiteDomainForMeta(site, siteService);

            // The node's fields are read below without a null check, so the archive's node must
            // exist.
            var node = nodeService.GetEntity(x => x.NodeId == archive.NodeId);
            //处理敏感词
            var intro = archive.Intro;
            // The masked intro is used only for Description, and only when the stored intro is not
            // blank.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    intro = intro.MaskingSensitiveInformation();
                }
            }
            var metas = new Dictionary<string, string>()
            {
                {"SiteName", site.SiteTitle },//网站名称
                {"SiteDomain",       siteDomain  },// 域名
                {"SiteIDCode",site.SiteIDCode },//备案号
                {"ColumnName", node.NodeName },//栏目名称
                {"ColumnDescription",string.IsNullOrEmpty(node.MetaDescription.RemoveHtml())? node.NodeName: node.MetaDescription.RemoveHtml() },//栏目SEO描述
                {"ColumnKeywords",string.IsNullOrEmpty(node.MetaKeywords)?node.NodeName:  node.MetaKeywords },//栏目SEO关键词
                {"ColumnType",string.IsNullOrEmpty(node.ColumnType)?node.NodeName: node.ColumnType },//栏目类型
                {"ArticleTitle" , archive.Title},//文章标题
                {"PubDate" , archive.PublishTime.ToString("yyyy-MM-dd HH:mm")},//发布日期
                {"ContentSource" , site.SiteTitle},//内容来源
                {"Keywords" , archive.Keyword},//文章关键词
                {"Author" , archive.Author},//作者
                {"Description" , string.IsNullOrWhiteSpace(archive.Intro)?archive.Title:intro}, //文章描述
                {"Image" , ContentShareHelper.GetShareImage(site, archive.FeaturedImage)},//分享的图片
                {"Url" , SiteHelper.GetAbsoluteUrl(site, siteService.GetSiteByDefaultSiteId, contentRouteUrlHelperExtend.ContentUrl(archive))} //文章地址
            };

            return metas;
        }

        private string DealContent(Archive archive)
        {
            var context = HttpContextTemp.Current;
            var request = context.Request;
            // A route value named pageid wins over a request value of the same name; the string is
            // passed unparsed to ArchiveContentPage, which picks the page of auto-paged content.
            var pageId = context.GetRouteData().Values.ContainsKey("pageid") ? context.GetRouteData().Values["pageid"].ToString() : request.Get("pageid");

            // The order of the steps below matters: sanitizing runs after decoding, so markup that
            // was entity-encoded in storage is filtered too, and masking sees only the sanitized
            // result.
            var content = archiveService.ArchiveContentPage(archive, pageId);

            //替换正确路径
            content = PathHelper.ReplaceUploadPath(content, false);
            // The decode below would turn "&lt;embed" into a live "<embed" tag. Escaping it first
            // means decoding gives back "&lt;embed", which stays visible text.
            content = content.Replace("&lt;embed", "&amp;lt;embed");
            // HTML解码
            content = HttpUtility.HtmlDecode(content);

            //html安全过滤
            content = HtmlSanitizerHelper.Sanitize(content);

            //敏感词过滤
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // NodeId.Value throws if the archive has no node id, but only when filtering is
                // enabled.
                var node = nodeService.GetEntity(archive.NodeId.Value);
                if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    content = content.MaskingSensitiveInformation();
                }
            }
            return content;
        }
    }
}
