using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	/// <summary>
	/// 公开信息使用控制器。
	/// </summary>
	[LicensedModule("ContentManage")]
	[Area("ContentManage")]
	[AdminAuthorize("Information", "InformationCenterPublicInformation", "Use")]
    public class PublicInformationUseController : BaseContentUseController<PublicInformation, PublicInformationUseLogic>
	{
        /// <summary>
        /// 公开信息使用控制器构造
        /// </summary>
        public PublicInformationUseController(
			PublicInformationUseLogic logic,
			ILogger<BaseContentUseController<PublicInformation, PublicInformationUseLogic>> logger,
			ContentApiHelper<PublicInformation> contentApiHelper,
            AdministratorLogic administratorLogic,
            SiteLogic siteLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic, 
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            StaticHtmlContentHelper staticHtmlContentHelper, 
            BaseContentPushLogic<PublicInformation> baseContentPushLogicTModel,
            BaseContentLogic<PublicInformation> baseContentLogicTModel) 
            : base(logic, logger, contentApiHelper,administratorLogic,siteLogic,nodeLogic,contentMoldLogic,siteAllowDesignatedSiteRelationLogic,staticHtmlContentHelper,baseContentPushLogicTModel,baseContentLogicTModel)
        {
        }
    }
}
