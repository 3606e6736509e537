/*
 * Serves the site data-center admin actions for general content by closing the generic base
 * controller over Content, ShareContentViewModel and ContentLogic. It declares no action of its
 * own; each request runs base-class code, which receives all thirteen dependencies from injection.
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
    /// The Area attribute routes the inherited actions under the ContentManage area.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SiteDataCenterContentController : BaseSiteDataCenterController<Content, ShareContentViewModel, ContentLogic>
    {

        /// <summary>
        /// Each argument is passed to the base in the order it arrives, so a change to the base
        /// constructor's parameters must be mirrored here; the logger category is this controller.
        /// </summary>
        public SiteDataCenterContentController(ContentLogic contentLogic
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
          , ILogger<SiteDataCenterContentController> logger)
          : base(contentLogic, categoryLogic, externalSiteLogic, categorySiteLogic, sharedDataLogic
                , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic, baseContentLogicHelper
                , managerProvider, indexInstructionProviderFactory, logger)
        {

        }
    }
}
