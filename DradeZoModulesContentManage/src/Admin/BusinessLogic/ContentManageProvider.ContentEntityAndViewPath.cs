/*
 * Finds a content entity by its route URL, and turns a view file path into a path relative to the
 * Views folder. For the lookup, the mold type picks one of six per-type logic fields of this
 * class, and the same route URL match is run against that field. The path method works on the
 * string alone and uses no shared state.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Provider;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容管理提供者
    /// </summary>
    public partial class ContentManageProvider : IContentManageProvider, IInjectedService
    {
        #region 获取内容实体

        /// <summary>
        /// 获取内容实体
        /// </summary>
        /// <param name="contentRouteUrl">内容实体的Url</param>
        /// <param name="moldType">模型类型</param>
        /// <returns></returns>
        DradeZo.Modules.ContentManage.Models.IContent GetContentEntity(string contentRouteUrl, Models.MoldType moldType)
        {
            // Stays null when the mold type matches no case, so callers must handle a null result.
            ContentManage.Models.IContent entity = null;
            switch (moldType)
            {
                case Models.MoldType.Article:
                    entity = articleLogic.GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;
                case Models.MoldType.Photo:
                    entity = photoLogic.GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;
                case Models.MoldType.Video:
                    entity = videoLogic.GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;
                case Models.MoldType.Content:
                    entity = contentLogic.GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;
                case Models.MoldType.PublicInformation:
                    entity = publicInformationLogic.GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;
                case Models.MoldType.Archive:
                    entity = archiveLogic.GetEntity(x => x.ContentRouteUrl == contentRouteUrl);
                    break;
                default:
                    break;
            }
            return entity;
        }

        #endregion 获取内容实体

        #region 生成HTML时，运用"{SiteIdentifier}"标识符

        /// <summary>
        /// 生成HTML时，运用"{SiteIdentifier}"标识符
        /// </summary>
        /// <param name="viewPath"></param>
        /// <returns></returns>
        string ReplaceViewPathForIdentifierSymbol(string viewPath)
        {
            // Adding 6 skips "Views" and the separator after it. For example,
            // "D:\site\Views\Main\Article\Detail.cshtml" becomes "Main\Article\Detail.cshtml",
            // then "Main/Article/Detail.cshtml", and the branch below makes it
            // "{SiteIdentifier}/Article/Detail.cshtml".
            viewPath = viewPath.Substring(viewPath.IndexOf("Views") + 6);
            viewPath = viewPath.Replace("\\", "/");
            // Paths under "_Common" keep their real folder. A result with no folder (no '/' after
            // the first character) is returned as it is.
            if (!(viewPath.StartsWith("_Common")) && viewPath.IndexOf('/') > 0)
            {
                //替换为标识符
                viewPath = "{SiteIdentifier}" + viewPath.Substring(viewPath.IndexOf('/'));
            }
            return viewPath;
        }

        #endregion 生成HTML时，运用"{SiteIdentifier}"标识符
    }
}
