/*
 * Exposes the content-use admin pages for the plain Content type, with all behaviour coming from
 * BaseContentUseController.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// The attributes tie the controller to the ContentManage module and area and to an admin
    /// permission check.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterContent", "Use")]
    public class ContentUseController : BaseContentUseController<Content, ContentUseLogic>
    {
        /// <summary>
        /// Every dependency goes to the base constructor unchanged, with Content as the model type
        /// for the push, content and API helpers; this class adds no state or logic of its own.
        /// </summary>
        public ContentUseController(ContentUseLogic logic, ILogger<BaseContentUseController<Content, ContentUseLogic>> logger,ContentApiHelper<Content> contentApiHelper, AdministratorLogic administratorLogic, SiteLogic siteLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, StaticHtmlContentHelper staticHtmlContentHelper, BaseContentPushLogic<Content> baseContentPushLogicTModel, BaseContentLogic<Content> baseContentLogicTModel) : base(logic, logger, contentApiHelper, administratorLogic, siteLogic, nodeLogic, contentMoldLogic, siteAllowDesignatedSiteRelationLogic, staticHtmlContentHelper, baseContentPushLogicTModel, baseContentLogicTModel)
        {
        }
    }
}
