/*
 * Admin controller for using archive records through the generic content-use flow of its base
 * class, marked with AdminAuthorize naming Information, InformationCenterArchive and Use. Its only
 * behavior of its own is clearing six archive-only fields before each save; the constructor just
 * forwards its dependencies.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 档案稿件
    /// </summary>
    [Foundation.Security.LicensedModuleAttribute("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterArchive", "Use")]
    public class ArchiveUseController : BaseContentUseController<Archive, ArchiveUseLogic>
    {
        public ArchiveUseController(ArchiveUseLogic logic, ILogger<BaseContentUseController<Archive, ArchiveUseLogic>> logger, ContentApiHelper<Archive> contentApiHelper, AdministratorLogic administratorLogic, SiteLogic siteLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, StaticHtmlContentHelper staticHtmlContentHelper, BaseContentPushLogic<Archive> baseContentPushLogicTModel, BaseContentLogic<Archive> baseContentLogicTModel) : base(logic, logger, contentApiHelper, administratorLogic, siteLogic, nodeLogic, contentMoldLogic, siteAllowDesignatedSiteRelationLogic, staticHtmlContentHelper, baseContentPushLogicTModel, baseContentLogicTModel)
        {
        }


        /// <summary>
        /// Nulls confidentiality level, file category, confidentiality period, emergency level,
        /// archive category and undertaking office, then lets the base finish its preparation, so
        /// these are saved empty unless the base sets them again.
        /// </summary>
        protected override void BeforeModelSave(Archive model)
        {
            model.ConfidentialityLevel = null;
            model.FileCategory = null;
            model.ConfidentialityPeriod = null;
            model.EmergencyLevel = null;
            model.ArchiveCategory = null;
            model.UndertakeOffice = null;
            base.BeforeModelSave(model);
        }
    }
}
