using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Module_ContentManage_ShareData
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PlatformDataCenterVideoController : BasePlatformDataCenterController<Video, ShareVideoViewModel, VideoLogic>
    {
        public PlatformDataCenterVideoController(VideoLogic videoLogic, CategoryLogic categoryLogic,
            ExternalSiteLogic externalSiteLogic, SharedDataLogic sharedDataLogic,
            SiteInterfaceLogic siteInterfaceLogic, CategoryRelationLogic categoryRelationLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic,
            AdministratorLogic administratorLogic, ContentMoldLogic contentMoldLogic,
            Common.Admin.BusinessLogic.SiteLogic siteLogic, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache,
            ILogger<PlatformDataCenterVideoController> logger, WebApiHelper webApiHelper)
            : base(videoLogic, categoryLogic, externalSiteLogic, sharedDataLogic, siteInterfaceLogic
                 , categoryRelationLogic, externalCategoryRelationLogic, administratorLogic
                 , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic,
                indexInstructionProviderFactory, powerCache, logger, webApiHelper)
        { }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override void ReplaceFullPath(Video model)
        {
            var siteUrl = PathHelper.GetDefaultSiteAbsoluteUrl();
            //第一步：视频的路径。
            if (model.VideoUrl.IsNotNullOrEmpty())
            {
                model.VideoUrl = siteUrl + PathHelper.GetContentUrlAsync(model.VideoUrl);
            }
            //第二步：如果预览图片不为空，则将其加上域名。
            if (model.FeaturedImage.IsNotNullOrEmpty())
            {
                model.FeaturedImage = siteUrl + PathHelper.GetContentUrlAsync(model.FeaturedImage);
            }
        }
    }
#endif
}
