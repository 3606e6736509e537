/*
 * Builds view values for a video: the playable source address, the poster image path and a
 * dictionary of page meta fields. Stored source and poster paths go through the media converter
 * provider, which resolves them against the upload file context. Sources that are already http or
 * https addresses pass through unchanged. The meta dictionary draws on the current site, the
 * video's node and the video itself. Empty fields fall back to the node name or the video title,
 * and the intro may be masked for sensitive information.
 */
using Microsoft.AspNetCore.Html;
using Newtonsoft.Json;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// 视频相关
    /// </summary>
    public class VideoExtend : IInjectedService
    {
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly PathHelper pathHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IMediaConverterProvider mediaConverterProvider;
        public VideoExtend(SiteService siteService,
            NodeService nodeService,
            PathHelper pathHelper, 
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, 
            IMediaConverterProvider mediaConverterProvider)
        {
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.pathHelper = pathHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.mediaConverterProvider = mediaConverterProvider;
        }

        /// <summary>
        /// 视频地址
        /// </summary>
        public IHtmlContent Content(Video video, string videoRate)
        {
            // A VideoUrl wrapped in square brackets is read as a JSON array of VideoParameters and
            // replaced by the first entry's URL. This overwrites the property on the video object
            // that was passed in.
            if (video.VideoUrl.StartsWith("[") && video.VideoUrl.EndsWith("]"))
            {
                var list = JsonConvert.DeserializeObject<List<VideoParameters>>(video.VideoUrl);
                video.VideoUrl = list[0].VideoUrl;
            }
            else
            {
                video.VideoUrl = video.VideoUrl;
            }
            // The rate replacement runs before src is read, so any change it makes to the video's
            // URL is what gets returned.
            if (!string.IsNullOrWhiteSpace(videoRate))
            {
                mediaConverterProvider.ReplaceVideoRate(video, videoRate);
            }
            var src = video.VideoUrl;
            // Only addresses starting with http: or https: are returned as stored; anything else
            // is resolved against the upload file context.
            if (!src.StartsWith("http:") && !src.StartsWith("https:"))
            {
                src = mediaConverterProvider.GetRelativePath(video.VideoUrl, mediaConverterProvider.GetUploadFileContext());
            }
            return new HtmlString(src);
        }

        /// <summary>
        /// 视频文件预览图
        /// </summary>
        public string Poster(Video video)
        {
            // A blank or whitespace poster value gives an empty string instead of a resolved path.
            if (string.IsNullOrWhiteSpace(video.WaitPlayPhoto))
            {
                return string.Empty;
            }
            return mediaConverterProvider.GetRelativePath(video.WaitPlayPhoto, mediaConverterProvider.GetUploadFileContext());
        }

        /// <summary>
        /// 视频详情页面Meta 
        /// </summary>
        /// <param name="video">当前视频对象</param>
        public Dictionary<string, string> GetPageMetas(Video video)
        {
            // The site is loaded before the video null check, and if either is missing the method
            // returns null instead of a dictionary.
            var site = siteService.GetEntity(SiteContext.Current.SiteId);
            if (site == null)
            {
                return null;
            }
            if (video == null)
            {
                return null;
            }
            var siteDomain = Common.Business.SiteHelper.GetSiteDomainForMeta(site, siteService);
            var node = nodeService.GetEntity(x => x.NodeId == video.NodeId);
            var description = video.Intro;
            // Masking applies only when the global security setting is on and neither the video
            // nor its node has opted out. The masked text is used only when Intro is not blank;
            // otherwise the title is used.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                if (!video.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    description = description.MaskingSensitiveInformation();
                }
            }
            // Column fields fall back to the node name when empty, and MetaDescription is checked
            // after its HTML is removed. PubDate is formatted to the minute, and ContentSource
            // falls back to a fixed label. Image and Url are turned into absolute addresses from
            // content paths, using the site and the default-site lookup.
            return new Dictionary<string, string>()
            {
                //站群
                { "SiteName", site.SiteTitle },
                { "SiteDomain", siteDomain },
                { "SiteIDCode", site.SiteIDCode },

                 //栏目
                { "ColumnName", node.NodeName },
                { "ColumnDescription", string.IsNullOrEmpty(node.MetaDescription.RemoveHtml()) ? node.NodeName : node.MetaDescription.RemoveHtml() },
                { "ColumnKeywords",string.IsNullOrEmpty(node.MetaKeywords) ? node.NodeName : node.MetaKeywords },
                { "ColumnType",string.IsNullOrEmpty(node.ColumnType) ? node.NodeName : node.ColumnType },

                //文章
                { "ArticleTitle", video.Title },
                { "PubDate", video.PublishTime.ToString("yyyy-MM-dd HH:mm") },
                { "Keywords", video.Keyword },
                { "description", string.IsNullOrWhiteSpace(video.Intro) ? video.Title : description },
                { "ContentSource", string.IsNullOrEmpty(video.CopyFrom)?"本站发布":video.CopyFrom },
                { "Image", SiteHelper.GetAbsoluteUrl(
                    site,siteService.GetSiteByDefaultSiteId,
                    pathHelper.GetContentUrl(video.FeaturedImage)) },
                { "Url", SiteHelper.GetAbsoluteUrl(
                    site,siteService.GetSiteByDefaultSiteId,
                    contentRouteUrlHelperExtend.ContentUrl(video)) }
            };
        }
    }
}
