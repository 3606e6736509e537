/*
 * Admin controller for article use that binds the Article type and its use logic to the generic
 * base content use controller, which supplies all the actions. Access requires the licensed
 * ContentManage module and the Information / InformationCenterArticle / Use admin permission.
 */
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
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterArticle", "Use")]
    public class ArticleUseController : BaseContentUseController<Article, ArticleUseLogic>
    {
        /// <summary>
        /// Forwards every injected service to the base constructor unchanged and in the same order.
        /// The logger is typed for the generic base controller rather than for this class, matching
        /// the type the base constructor takes.
        /// </summary>
        public ArticleUseController(
            ArticleUseLogic logic,
            ILogger<BaseContentUseController<Article, ArticleUseLogic>> logger,
            ContentApiHelper<Article> contentApiHelper,
            AdministratorLogic administratorLogic,
            SiteLogic siteLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            StaticHtmlContentHelper staticHtmlContentHelper,
            BaseContentPushLogic<Article> baseContentPushLogicTModel,
            BaseContentLogic<Article> baseContentLogicTModel
            ) : base(
                logic,
                logger,
                contentApiHelper,
                administratorLogic,
                siteLogic,
                nodeLogic,
                contentMoldLogic,
                siteAllowDesignatedSiteRelationLogic,
                staticHtmlContentHelper,
                baseContentPushLogicTModel,
                baseContentLogicTModel
            )
        {
        }
    }

}
