/*
 * Serves the site data-center admin actions for videos by closing the generic base controller over
 * Video, ShareVideoViewModel and VideoLogic. It adds no action, so every request runs base-class
 * code with the thirteen dependencies injected here.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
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
    /// The Area attribute routes the inherited video actions under the ContentManage area.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SiteDataCenterVideoController : BaseSiteDataCenterController<Video, ShareVideoViewModel, VideoLogic>
    {

        /// <summary>
        /// Arguments reach the base in the same order they arrive, so this list must follow the
        /// base constructor's parameter order; the logger is typed to this controller.
        /// </summary>
        public SiteDataCenterVideoController(VideoLogic videoLogic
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
          , ILogger<SiteDataCenterVideoController> logger)
          : base(videoLogic, categoryLogic, externalSiteLogic, categorySiteLogic, sharedDataLogic
                , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic, baseContentLogicHelper
                , managerProvider, indexInstructionProviderFactory, logger)
        {

        }
    }
}
