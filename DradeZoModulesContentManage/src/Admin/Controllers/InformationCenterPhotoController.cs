/*
 * Does the same admin work as the content controller, but for photo items, through
 * BaseInformationCenterController typed with Photo, its view model and PhotoLogic. The constructor
 * passes its dependencies to the base and also keeps its own reference to NodeLogic. GetList only
 * adds POST, antiforgery and permission attributes before calling the base. OnDetailsExecuting
 * switches a larger group of fields on whether LinkUrl is set. It then hides three more fields in
 * every case and calls the base details step last.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Infrastructure.FulltextSearch;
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
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// Uses the same licensed-module and Area setup as the content controller. The permission
    /// checked is "Manage" on "InformationCenterPhoto" under "Information", and GetList repeats it.
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterPhoto", "Manage")]
    [Area("ContentManage")]
    public class InformationCenterPhotoController
        : BaseInformationCenterController
            <Photo, InformationCenterPhotoViewModel, PhotoLogic>
    {
        /// <summary>
        /// Holds the same NodeLogic instance that the constructor also gives to the base.
        /// </summary>
        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// userProvider is the last parameter here and is also passed last to the base.
        /// dispatchDepartmentLogic and administratorLogic swap places in the base call, as do
        /// siteHelperBusiness and baseContentLogicHelper. Edits must follow the base constructor's
        /// order.
        /// </summary>
        public InformationCenterPhotoController(PhotoLogic logic,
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
            BaseContentLogic<Photo> baseContentLogicPhoto,
            BaseContentLogicHelper baseContentLogicHelper,
            SiteHelperBusiness siteHelperBusiness,
            ICollectionHistoryProvider collectionHistoryProvider,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ContentManageViewCacheManager contentManageViewCacheManager,
            ILogger<InformationCenterPhotoController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            SpecialSectionContentLogic specialSectionContentLogic,
            NodeLogicHelper nodeLogicHelper,
            ContentApiHelper<Photo> contentApiHelper,
            GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic,
            TimedPublishCacheLogic timedPublishCacheLogic,
            SiteContentManageConfigLogic siteContentManageConfigLogic,
            PurviewHelper purviewHelper,
            IUserProvider userProvider
            )
            : base(logic,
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
            baseContentLogicPhoto,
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
            // This line runs only after the base constructor has finished, so the field is still
            // null during base construction.
            this.nodeLogic = nodeLogic;
        }

        /// <summary>
        /// This override exists for its attributes. It requires POST, a valid antiforgery token and
        /// the photo Manage permission before the base lists the items.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("Information", "InformationCenterPhoto", "Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            // The search parameters are forwarded unchanged to the base listing.
            return base.GetList(searchParameters);
        }

        /// <summary>
        /// A photo item with a LinkUrl shows only the link and hides Photos, CopyFrom, HistoryId
        /// and ExternalSyncStatus. Without a LinkUrl the visibility flips. For example, LinkUrl
        /// null takes the else branch and shows those four fields. A null model would throw when
        /// LinkUrl is read.
        /// </summary>
        protected override void OnDetailsExecuting(Photo model)
        {
            //将需要显示的状态项信息
            if (!string.IsNullOrEmpty(model.LinkUrl))
            {

                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                // Photos is set with a string type argument; it must match the property's declared
                // type.
                InjectPropertyDynamicMetadata<string>(n => n.Photos, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = false });
                // HistoryId is the one int property in this group, so its type argument differs
                // from the string ones.
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                // The else branch covers both null and empty LinkUrl, so the four fields hidden
                // above are shown here.
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.Photos, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });
            }
            // These three settings sit outside the if/else, so PublicationForm, SecretMatters and
            // Department are hidden whatever LinkUrl holds. None of them appears in the branches,
            // so the order of these calls against the branch calls does not matter.
            InjectPropertyDynamicMetadata<string>(n => n.PublicationForm, new DynamicPropertySetting { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<string>(n => n.SecretMatters, new DynamicPropertySetting { ShowForDisplay = false });
            InjectPropertyDynamicMetadata<string>(n => n.Department, new DynamicPropertySetting { ShowForDisplay = false });

            // The base runs after all display settings are set, so every injected setting is in
            // place before the base details logic runs.
            base.OnDetailsExecuting(model);
        }

    }
}
