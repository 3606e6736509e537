using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Security;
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
    public class PlatformDataCenterContentController : BasePlatformDataCenterController<Content, ShareContentViewModel, ContentLogic>
    {
        public PlatformDataCenterContentController(ContentLogic contentLogic, CategoryLogic categoryLogic,
            ExternalSiteLogic externalSiteLogic, SharedDataLogic sharedDataLogic,
            SiteInterfaceLogic siteInterfaceLogic, CategoryRelationLogic categoryRelationLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic,
            AdministratorLogic administratorLogic, ContentMoldLogic contentMoldLogic,
            Common.Admin.BusinessLogic.SiteLogic siteLogic, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache,
            ILogger<PlatformDataCenterContentController> logger, WebApiHelper webApiHelper)
            : base(contentLogic, categoryLogic, externalSiteLogic, sharedDataLogic, siteInterfaceLogic,
                 categoryRelationLogic, externalCategoryRelationLogic, administratorLogic
                 , contentMoldLogic, siteLogic, nodeLogic, contentExtendFieldLogic,
                indexInstructionProviderFactory, powerCache, logger, webApiHelper)
        { }
    }
#endif
}
