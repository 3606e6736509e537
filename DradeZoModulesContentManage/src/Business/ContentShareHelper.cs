/*
 * Picks the image URL used when a content item is shared and makes it absolute. All three services
 * come from the current request's container, so this only works inside an HTTP request. The
 * content config of the site in SiteContext decides between the configured default share image and
 * the item's own featured image; without a config the featured image is used as given. Any result
 * lacking a scheme is then turned into an absolute URL through the path helper and SiteHelper.
 */
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;


namespace DradeZo.Modules.ContentManage.Business;

/// <summary>
/// 内容分享业务逻辑
/// </summary>
public class ContentShareHelper
{
    /// <summary>
    /// 获取分享图片
    /// </summary>
    /// <param name="site">站点信息</param>
    /// <param name="featuredImage">内容本身图片</param>
    /// <returns></returns>
    public static string GetShareImage(Site site, string featuredImage)
    {
        var pathService = HttpContextTemp.Current.RequestServices.GetService<PathHelper>();
        var siteContentManageConfigService = HttpContextTemp.Current.RequestServices.GetService<SiteContentManageConfigService>();
        var siteService = HttpContextTemp.Current.RequestServices.GetService<SiteService>();

        var shareImage = string.Empty;
        // The config is looked up by the site in SiteContext, not by the site parameter, which is
        // only used later to build the absolute URL.
        var contentConfig = siteContentManageConfigService.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
        if (contentConfig != null)
        {
            // The default image also stands in when the featured image is empty; if the default is
            // empty too, the method returns an empty string.
            if (contentConfig.ShareImageType == ShareImageType.DefaultImage || string.IsNullOrEmpty(featuredImage))
            {
                shareImage = contentConfig.DefaultShareImage;
            }
            else
            {
                shareImage = featuredImage;
            }
        }
        else
        {
            shareImage = featuredImage;
        }

        if (!string.IsNullOrEmpty(shareImage))
        {
            //如果是相对路径兼容返回绝对路径
            if (!shareImage.Contains("://"))
            {
                // A value such as "/upload/a.jpg" is first mapped by GetContentUrl and then
                // prefixed with the site's address; values already containing "://" are returned
                // unchanged.
                shareImage = SiteHelper.GetAbsoluteUrl(site, siteService.GetSiteByDefaultSiteId,
                    pathService.GetContentUrl(shareImage, null, true), false);
            }
        }

        return shareImage;
    }

}
