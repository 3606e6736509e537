/*
 * Serves the site data-center admin actions for articles by closing the generic base controller
 * over Article, ShareArticleViewModel and ArticleLogic. No action is declared here, so every
 * request is handled by the base class, which receives all thirteen injected dependencies.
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
    /// The Area attribute places the inherited actions under the ContentManage area's routes.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class SiteDataCenterArticleController : BaseSiteDataCenterController<Article, ShareArticleViewModel, ArticleLogic>
    {

        /// <summary>
        /// All arguments go to the base unchanged and in the same order, so this list must track
        /// the base constructor's parameter order; the logger is typed to this controller.
        /// </summary>
        public SiteDataCenterArticleController(ArticleLogic articleLogic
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
          , ILogger<SiteDataCenterArticleController> logger)
          : base(articleLogic, categoryLogic, externalSiteLogic, categorySiteLogic, sharedDataLogic
                , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic, baseContentLogicHelper
                , managerProvider, indexInstructionProviderFactory, logger)
        {

        }
    }
}
