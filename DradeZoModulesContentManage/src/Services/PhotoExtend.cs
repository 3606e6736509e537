/*
 * Builds page metadata and thumbnail URLs for photo content. GetPageMetas looks up the current
 * site and the photo's column, strips HTML from the intro, and masks sensitive information when
 * global filtering is on and neither the photo nor its column opts out. It then fills a dictionary
 * of site, column and photo fields, with the image and page URLs made absolute through SiteHelper.
 * The two featured-image methods prefer the explicit featured image, then the first gallery photo,
 * then a fixed placeholder. CoverPhotoUrl resolves the first gallery photo and supplies the Image
 * entry of GetPageMetas.
 */
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Services
{
    /// <summary>
    /// Holds only the six services set in the constructor and keeps no per-call state.
    /// </summary>
    public class PhotoExtend : DradeZo.Foundation.Abstractions.IInjectedService
    {
        private readonly SiteService siteService;
        private readonly NodeService nodeService;
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly DradeZo.Foundation.Utilities.PathHelper pathHelper;
        private readonly DradeZo.Foundation.Utilities.ImageHelperExtend imageHelperExtend;


        public PhotoExtend(SiteService siteService,
                          NodeService nodeService,
                          StringExtensionsHelper stringExtensionsHelper,
                          ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
                          DradeZo.Foundation.Utilities.PathHelper pathHelper,
                          DradeZo.Foundation.Utilities.ImageHelperExtend imageHelperExtend)
        {
            this.siteService = siteService;
            this.nodeService = nodeService;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.pathHelper = pathHelper;
            this.imageHelperExtend = imageHelperExtend;
        }


        /// <summary>
        /// 获取图片详细元数据
        /// </summary>
        /// <param name="photo">图片对象</param>
        /// <returns></returns>
        public Dictionary<string, string> GetPageMetas(Photo photo, IUrlHelper urlHelper)
        {
            // The site comes from SiteContext.Current, so this needs an active site context. A
            // missing site or a null photo returns null rather than an empty dictionary, so
            // callers must check for null.
            var site = siteService.GetEntity(SiteContext.Current.SiteId);
            if (site == null || photo == null)
            {
                return null;
            }
            var siteDomain = site.GetSiteDomainForMeta(siteService);
            // The column is the node whose NodeId equals the photo's. Its fields feed every Column
            // entry, and its opt-out flag takes part in the masking decision.
            var columnModel = nodeService.GetEntity(x => x.NodeId == photo.NodeId);

            // The stripped intro is computed even when blank, but the Description entry uses it
            // only when Intro has non-whitespace text.
            var description = photo.Intro.RemoveHtml();
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // Masking needs both flags clear: setting the opt-out on either the photo or its
                // column leaves the description unmasked.
                if (!photo.IsCloseSensitiveInformationFiltering && !columnModel.IsCloseSensitiveInformationFiltering)
                {
                    description = description.MaskingSensitiveInformation();
                }
            }
            var metaTags = new Dictionary<string, string>{
                    { "SiteName"            , site.SiteTitle  },
                    { "SiteDomain"        ,siteDomain},
                    { "SiteIDCode"         , site.SiteIDCode  } ,
                    { "ColumnName"        ,columnModel.NodeName },
                    { "ColumnDescription" ,string.IsNullOrEmpty(columnModel.MetaDescription.RemoveHtml()) ? columnModel.NodeName : columnModel.MetaDescription.RemoveHtml() },
                    { "ColumnKeywords"    ,string.IsNullOrEmpty(columnModel.MetaKeywords) ? columnModel.NodeName : columnModel.MetaKeywords },
                    { "ColumnType"        ,string.IsNullOrEmpty(columnModel.ColumnType) ? columnModel.NodeName : columnModel.ColumnType },
                    { "ArticleTitle"      ,photo.Title },
                    { "PubDate"           ,photo.PublishTime.ToString("yyyy-MM-dd HH:mm") },
                    { "ContentSource"     ,string.IsNullOrEmpty(photo.CopyFrom) ? "本站发布" : photo.CopyFrom },
                    { "Keywords"          ,photo.Keyword},
                    { "Author"            ,photo.Author},
                    { "Description"       ,string.IsNullOrWhiteSpace(photo.Intro) ? photo.Title : description },
                     //图片不做分站需求
                    { "Image"             ,SiteHelper.GetAbsoluteUrl(site,siteService.GetSiteByDefaultSiteId, pathHelper.GetContentUrl(CoverPhotoUrl(photo, urlHelper)),false )},
                    { "Url"               ,SiteHelper.GetAbsoluteUrl(site,siteService.GetSiteByDefaultSiteId,contentRouteUrlHelperExtend.ContentUrl(photo),false)}
                };

            return metaTags;
        }

        /// <summary>
        /// Precedence is FeaturedImage, then the first entry of PhotosList, then a placeholder.
        /// Both real images go through the same thumbnail call with the HWSub resize mode. For
        /// example, with no featured image and an empty list, the app-relative "~/…/nopic.gif" path
        /// is returned as is, without thumbnailing.
        /// </summary>
        public string GetFeaturedImageUrl(Photo photo, int imageWidth, int imageHeight)
        {
            var imageUrl = string.Empty;
            if (!string.IsNullOrEmpty(photo.FeaturedImage))
            {
                imageUrl = imageHelperExtend.Thumbnail(stringExtensionsHelper.ToUrl(photo.FeaturedImage), imageWidth, imageHeight, ResizeModelType.HWSub, false).ToString();
            }
            else
            {
                imageUrl = photo.PhotosList == null || photo.PhotosList.Count == 0 ? "~/content/_common/base/img/nopic.gif" : imageHelperExtend.Thumbnail(stringExtensionsHelper.ToUrl(photo.PhotosList[0].PhotoUrl), imageWidth, imageHeight, ResizeModelType.HWSub, false).ToString();
            }
            return imageUrl;
        }

        /// <summary>
        /// Same precedence as GetFeaturedImageUrl, but reads a ContentRecordViewModel. Its
        /// placeholder is the root-relative default_pic_16x9.jpg rather than the "~" nopic.gif
        /// path.
        /// </summary>
        public string GetPhotoFeaturedImageUrl(ContentRecordViewModel model, int imageWidth, int imageHeight)
        {
            var imageUrl = string.Empty;
            if (!string.IsNullOrEmpty(model.FeaturedImage))
            {
                imageUrl = imageHelperExtend.Thumbnail(stringExtensionsHelper.ToUrl(model.FeaturedImage), imageWidth, imageHeight, ResizeModelType.HWSub, false).ToString();
            }
            else
            {
                imageUrl = model.PhotosList == null || model.PhotosList.Count == 0 ? "/content/_common/base/img/default_pic_16x9.jpg" : imageHelperExtend.Thumbnail(stringExtensionsHelper.ToUrl(model.PhotosList[0].PhotoUrl), imageWidth, imageHeight, ResizeModelType.HWSub, false).ToString();
            }
            return imageUrl;
        }
        /// <summary>
        /// 封面图片
        /// </summary>
        /// <param name="photo"></param>
        /// <param name="urlHelper"></param>
        /// <returns></returns>
        public string CoverPhotoUrl(Photo photo, IUrlHelper urlHelper)
        {
            // The null-conditionals pass null to GetContentUrl when PhotosList is null or empty.
            // The result in that case depends on PowerUrlHelper.GetContentUrl.
            var powerUrlHelper = new PowerUrlHelper(urlHelper);
            return powerUrlHelper.GetContentUrl(photo.PhotosList?.FirstOrDefault()?.PhotoUrl);
        }
    }
}
