/*
 * Serves the admin pages for plain content items in the information center. Listing, editing and
 * details handling come from BaseInformationCenterController, typed here with Content, its view
 * model and ContentLogic. The constructor only passes its dependencies to the base. GetList adds
 * request attributes and then hands the call to the base. OnDetailsExecuting decides which link,
 * source and sync fields show on the details view, based on whether the item has a LinkUrl, and
 * then calls the base details step.
 */
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using DradeZo.Infrastructure.FulltextSearch;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Security;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Authorization;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// To reach this controller a request must pass the licensed-module check and hold the "Manage"
    /// right on "InformationCenterContent" under "Information". GetList repeats the same permission
    /// triple.
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterContent", "Manage")]
    [Area("ContentManage")]
    public class InformationCenterContentController : BaseInformationCenterController<Content, InformationCenterContentViewModel, ContentLogic>
    {
        /// <summary>
        /// Nothing is stored here; every dependency goes to the base constructor. The base argument
        /// order does not match this parameter list: dispatchDepartmentLogic comes before
        /// administratorLogic, siteHelperBusiness before baseContentLogicHelper, and userProvider
        /// comes last. Any edit must follow the base constructor's signature, not this one.
        /// </summary>
        public InformationCenterContentController(ContentLogic logic,
            ExternalSiteLogic externalSiteLogic,
            SharedDataLogic sharedDataLogic,
            CategoryRelationLogic categoryRelationLogic,
            CategoryLogic categoryLogic,
            CategorySiteLogic categorySiteLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            TemporaryPreviewDataLogic temporaryPreviewDataLogic,
            NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic,
            AdministratorLogic administratorLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic,
            SiteLogic siteLogic,
            RelatedContentRelationLogic relatedContentRelationLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            NodeInformationPermissionHelper nodeInformationPermissionHelper,
            BaseContentLogic<Content> baseContentLogicContent,
            BaseContentLogicHelper baseContentLogicHelper,
            SiteHelperBusiness siteHelperBusiness,
            ICollectionHistoryProvider collectionHistoryProvider,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ContentManageViewCacheManager contentManageViewCacheManager,
            IUserProvider userProvider,
            ILogger<InformationCenterContentController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            SpecialSectionContentLogic specialSectionContentLogic,
            NodeLogicHelper nodeLogicHelper,
            ContentApiHelper<Content> contentApiHelper,
            GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic,
            TimedPublishCacheLogic timedPublishCacheLogic,
            SiteContentManageConfigLogic siteContentManageConfigLogic,
            PurviewHelper purviewHelper) : base(logic,
                externalSiteLogic,
                sharedDataLogic,
                categoryRelationLogic,
                categoryLogic,
                categorySiteLogic,
                dataExchangeInterfaceLogic,
                temporaryPreviewDataLogic,
                nodeUpdateCycleStatisticsLogic,
                dispatchDepartmentLogic,
                administratorLogic,
                auditProcessLogic,
                auditProcessStepLogic,
                nodeLogic,
                contentMoldLogic,
                siteLogic,
                relatedContentRelationLogic,
                contentExtendFieldLogic,
                nodeInformationPermissionHelper,
                baseContentLogicContent,
                siteHelperBusiness,
                baseContentLogicHelper,
                collectionHistoryProvider,
                contentRouteUrlHelperExtend,
                indexInstructionProviderFactory,
                contentManageViewCacheManager,
                logger,
                staticHtmlContentHelper,
                specialSectionContentLogic,
                nodeLogicHelper,
                contentApiHelper,
                globalDepartmentCategoryLogic,
                timedPublishCacheLogic,
                siteContentManageConfigLogic,
                purviewHelper,
                userProvider)
        {
        }
        /// <summary>
        /// This override adds no logic of its own. It exists to require an HTTP POST with a valid
        /// antiforgery token and the Manage permission on this action.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("Information", "InformationCenterContent", "Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            // The search parameters reach the base unchanged, so paging and filtering are handled
            // there.
            return base.GetList(searchParameters);
        }

        /// <summary>
        /// A content item with a LinkUrl is shown as an external link: the link is displayed and
        /// the source and sync fields are hidden. Any other item gets the reverse. For example,
        /// LinkUrl "" or null counts as empty and takes the else branch. A null model would throw
        /// when LinkUrl is read.
        /// </summary>
        protected override void OnDetailsExecuting(Content model)
        {
            //将需要显示的状态项信息
            if (!string.IsNullOrEmpty(model.LinkUrl))
            {

                // Each lambda picks the property to configure. The generic argument must match
                // that property's type: string for LinkUrl and CopyFrom, the enum for
                // ExternalSyncStatus.
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                // Here both null and empty LinkUrl values land. LinkUrl is hidden and CopyFrom and
                // ExternalSyncStatus are shown, so exactly one of the two groups is visible.
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });
            }
            // The base runs last, after both branches have set their display settings, so those
            // settings are already in place when the base details logic runs.
            base.OnDetailsExecuting(model);
        }
    }
}
