/*
 * Serves the admin screens for video items in the information center, with nearly all behaviour
 * inherited from the generic base information-center controller, typed here to Video, its view
 * model and VideoLogic. The constructor only hands its injected logic, helper and provider objects
 * to the base constructor. The list action re-declares POST, anti-forgery and permission
 * attributes and then delegates to the base. Before the details view is produced, the controller
 * decides which Video fields are displayed, depending on whether the item carries a link URL, and
 * puts a security-config value into ViewBag before handing over to the base hook.
 */
using System;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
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
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Provider;
using VideoLogic = DradeZo.Modules.ContentManage.Admin.BusinessLogic.VideoLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 视频控制器类
    /// </summary>
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterVideo", "Manage")]
    public class InformationCenterVideoController : BaseInformationCenterController<Video, InformationCenterVideoViewModel, VideoLogic>
    {
        #region 构造函数

        /// <summary>
        /// 初始化一个<see cref="InformationCenterVideoController"/>类型的新实例
        /// </summary>
        public InformationCenterVideoController(
            VideoLogic logic, ExternalSiteLogic externalSiteLogic, SharedDataLogic sharedDataLogic, CategoryRelationLogic categoryRelationLogic, CategoryLogic categoryLogic, CategorySiteLogic categorySiteLogic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, TemporaryPreviewDataLogic temporaryPreviewDataLogic, NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic, AdministratorLogic administratorLogic, DispatchDepartmentLogic dispatchDepartmentLogic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, RelatedContentRelationLogic relatedContentRelationLogic, ContentExtendFieldLogic contentExtendFieldLogic, NodeInformationPermissionHelper nodeInformationPermissionHelper, BaseContentLogic<Video> baseContentLogicVideo, BaseContentLogicHelper baseContentLogicHelper, SiteHelperBusiness siteHelperBusiness, ICollectionHistoryProvider collectionHistoryProvider, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IIndexInstructionProviderFactory indexInstructionProviderFactory, ContentManageViewCacheManager contentManageViewCacheManager, ILogger<InformationCenterVideoController> logger, StaticHtmlContentHelper staticHtmlContentHelper, SpecialSectionContentLogic specialSectionContentLogic, NodeLogicHelper nodeLogicHelper, ContentApiHelper<Video> contentApiHelper, GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic, TimedPublishCacheLogic timedPublishCacheLogic, SiteContentManageConfigLogic siteContentManageConfigLogic, PurviewHelper purviewHelper, IUserProvider userProvider)
            : base(logic, externalSiteLogic, sharedDataLogic, categoryRelationLogic, categoryLogic, categorySiteLogic, dataExchangeInterfaceLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic, dispatchDepartmentLogic, administratorLogic, auditProcessLogic, auditProcessStepLogic, nodeLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic, contentExtendFieldLogic, nodeInformationPermissionHelper, baseContentLogicVideo, siteHelperBusiness, baseContentLogicHelper, collectionHistoryProvider, contentRouteUrlHelperExtend, indexInstructionProviderFactory, contentManageViewCacheManager, logger, staticHtmlContentHelper, specialSectionContentLogic, nodeLogicHelper, contentApiHelper, globalDepartmentCategoryLogic, timedPublishCacheLogic, siteContentManageConfigLogic, purviewHelper, userProvider)
        {
        }

        #endregion

        #region Action

        /// <summary>
        /// 获取控制器分类内容的列表
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("Information", "InformationCenterVideo", "Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            // The override adds no logic of its own; the result, including paging driven by
            // searchParameters, comes from the base implementation.
            return base.GetList(searchParameters);
        }

        /// <summary>
        /// Hook called by the base controller while preparing a details view for one Video; the
        /// display flags set here go through InjectPropertyDynamicMetadata, which takes a property
        /// selector plus a DynamicPropertySetting.
        /// </summary>
        protected override void OnDetailsExecuting(Video model)
        {
            // A non-empty LinkUrl makes the item a link entry: only LinkUrl is shown, and
            // VideoUrl, CopyFrom, HistoryId and ExternalSyncStatus are hidden. Both null and ""
            // take the else branch.
            if (!string.IsNullOrEmpty(model.LinkUrl))
            {
                // The generic argument follows the selected property's type, so string here, int
                // for HistoryId and the ExternalSyncStatus enum further down.
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.VideoUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                // Without a link the flags are reversed: LinkUrl is hidden and the other four
                // fields are shown. Every one of the five properties gets an explicit setting in
                // both branches, so the display of each is decided here for every model.
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.VideoUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });
            }


            // The SecretTips setting is sent to the view as a lowercased string, so a value whose
            // ToString gives "True" reaches the view as "true".
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            // Base processing runs last, once the display metadata and the ViewBag value are
            // already in place.
            base.OnDetailsExecuting(model);
        }

        #endregion
    }
}
