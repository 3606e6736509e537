using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System.Collections.Generic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Module_ContentManage_ShareData
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PlatformDataCenterPhotoController : BasePlatformDataCenterController<Photo, SharePhotoViewModel, PhotoLogic>
    {
        public PlatformDataCenterPhotoController(PhotoLogic photoLogic, CategoryLogic categoryLogic,
            ExternalSiteLogic externalSiteLogic, SharedDataLogic sharedDataLogic,
            SiteInterfaceLogic siteInterfaceLogic, CategoryRelationLogic categoryRelationLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic,
            AdministratorLogic administratorLogic, ContentMoldLogic contentMoldLogic,
            Common.Admin.BusinessLogic.SiteLogic siteLogic, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache,
            ILogger<PlatformDataCenterPhotoController> logger, WebApiHelper webApiHelper)
            : base(photoLogic, categoryLogic, externalSiteLogic, sharedDataLogic, siteInterfaceLogic
                 , categoryRelationLogic, externalCategoryRelationLogic, administratorLogic
                 , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic,
                indexInstructionProviderFactory, powerCache, logger, webApiHelper)
        { }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override void ReplaceFullPath(Photo model)
        {
            var siteUrl = PathHelper.GetDefaultSiteAbsoluteUrl();
            //第一步：图片的图集。
            if (model.Photos.IsNotNullOrEmpty())
            {
                var photos = JsonConvert.DeserializeObject<List<PhotoParameters>>(model.Photos);
                model.PhotosListFullUrl = new List<PhotoParameters>();
                foreach (var photo in photos)
                {
                    photo.PhotoUrl = siteUrl + PathHelper.GetContentUrlAsync(photo.PhotoUrl);
                    model.PhotosListFullUrl.Add(photo);
                }
            }
            return;
        }
    }
#endif
}
