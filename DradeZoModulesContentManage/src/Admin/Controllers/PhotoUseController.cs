using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
#if Module_ContentManage
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterPhoto", "Use")]
    public class PhotoUseController : BaseContentUseController<DradeZo.Modules.ContentManage.Models.Photo, PhotoUseLogic>
    {
        public PhotoUseController(PhotoUseLogic logic,
            ILogger<BaseContentUseController<DradeZo.Modules.ContentManage.Models.Photo, PhotoUseLogic>> logger,
            ContentApiHelper<Photo> contentApiHelper,
            AdministratorLogic administratorLogic,
            SiteLogic siteLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            StaticHtmlContentHelper staticHtmlContentHelper,
            BaseContentPushLogic<Photo> baseContentPushLogicTModel,
            BaseContentLogic<Photo> baseContentLogicTModel)
            : base(logic, logger, contentApiHelper, administratorLogic, siteLogic, nodeLogic,
                contentMoldLogic, siteAllowDesignatedSiteRelationLogic,
                staticHtmlContentHelper, baseContentPushLogicTModel, baseContentLogicTModel)
        {

        }
    }
#endif
}
