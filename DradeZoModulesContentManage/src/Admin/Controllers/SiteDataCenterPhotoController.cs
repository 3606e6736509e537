/*
 * Serves the site data-center admin actions for photos by closing the generic base controller over
 * Photo, SharePhotoViewModel and PhotoLogic. Nothing is declared beyond the constructor, so every
 * request runs base-class code, fed with all thirteen dependencies resolved by injection.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// The Area attribute places the inherited photo actions under the ContentManage area route.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SiteDataCenterPhotoController : BaseSiteDataCenterController<Photo, SharePhotoViewModel, PhotoLogic>
    {

        /// <summary>
        /// The thirteen parameters are forwarded one to one, in order, to the base constructor, so
        /// the two lists have to change together; only the logic type and the logger's category
        /// differ from the sibling controllers.
        /// </summary>
        public SiteDataCenterPhotoController(PhotoLogic photoLogic
          , CategoryLogic categoryLogic
          , ExternalSiteLogic externalSiteLogic
          , CategorySiteLogic categorySiteLogic
          , SharedDataLogic sharedDataLogic
          , ContentMoldLogic contentMoldLogic
          , SiteLogic siteLogic
          , NodeLogic nodeLogic
          , ContentExtendFieldLogic contentExtendFieldLogic
          , BaseContentLogicHelper baseContentLogicHelper
          , IManagerProvider managerProvider
          , IIndexInstructionProviderFactory indexInstructionProviderFactory
          , ILogger<SiteDataCenterPhotoController> logger)
          : base(photoLogic, categoryLogic, externalSiteLogic, categorySiteLogic, sharedDataLogic
                , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic, baseContentLogicHelper
                , managerProvider, indexInstructionProviderFactory, logger)
        {

        }
    }
}
