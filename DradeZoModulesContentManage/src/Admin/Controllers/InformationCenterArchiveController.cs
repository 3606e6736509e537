/*
 * Serves the admin pages for archive content by specializing the generic information-center
 * controller for the Archive entity, its view model and ArchiveLogic. The constructor forwards the
 * shared services to the base class and keeps only the archive lookup logics and the Weibo logics
 * for itself. Before the manage page runs, the lookup logics fill six dropdowns. Before the
 * details page runs, the Weibo logics decide whether the view may offer a Weibo push for the
 * archive's site, and five fields are shown or hidden depending on whether the archive is an
 * external link. A separate POST action starts a background recount of archive word quantities.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Search;
using DradeZo.Modules.Common.Business;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Config;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Models;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// The class-level attributes make every action depend on the ContentManage module being
    /// licensed and on the Manage permission for InformationCenterArchive.
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterArchive", "Manage")]
    [Area("ContentManage")]
    public class InformationCenterArchiveController : BaseInformationCenterController<Archive, InformationCenterArchiveViewModel, ArchiveLogic>
    {
        /// <summary>
        /// Used with weiboAccountLogic only by IsAuthorizePushWeibo, where it supplies the optional
        /// list of account ids that limits the Weibo check.
        /// </summary>
        private readonly WeiboAccountRelationLogic weiboAccountRelationLogic;

        private readonly WeiboAccountLogic weiboAccountLogic;

        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// These lookup logics supply the select-list items that OnManageExecuting binds to the
        /// archive's matching foreign-key fields.
        /// </summary>
        private readonly ArchiveCategoryLogic archiveCategoryLogic;
        private readonly TyposChecker typosChecker;

        private readonly UndertakeOfficeLogic undertakeOfficeLogic;
        private readonly ConfidentialityLevelLogic confidentialityLevelLogic;
        private readonly FileCategoryLogic fileCategoryLogic;
        private readonly ConfidentialityPeriodLogic confidentialityPeriodLogic;
        private readonly EmergencyLevelLogic emergencyLevelLogic;

        /// <summary>
        /// Base constructor arguments are positional and must follow the base signature, not this
        /// parameter list; for example, dispatchDepartmentLogic goes before administratorLogic
        /// there, and siteHelperBusiness before baseContentLogicHelper.
        /// </summary>
        public InformationCenterArchiveController(ArchiveLogic logic
            , ArchiveCategoryLogic archiveCategoryLogic
            , UndertakeOfficeLogic undertakeOfficeLogic
            , ConfidentialityLevelLogic confidentialityLevelLogic
            , FileCategoryLogic fileCategoryLogic
            , ConfidentialityPeriodLogic confidentialityPeriodLogic
            , EmergencyLevelLogic emergencyLevelLogic

            , ExternalSiteLogic externalSiteLogic
            , SharedDataLogic sharedDataLogic
            , CategoryRelationLogic categoryRelationLogic
            , CategoryLogic categoryLogic
            , CategorySiteLogic categorySiteLogic
            , DataExchangeInterfaceLogic dataExchangeInterfaceLogic
            , TemporaryPreviewDataLogic temporaryPreviewDataLogic
            , NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic
            , WeiboAccountRelationLogic weiboAccountRelationLogic
            , WeiboAccountLogic weiboAccountLogic
            , AdministratorLogic administratorLogic
            , DispatchDepartmentLogic dispatchDepartmentLogic
            , AuditProcessLogic auditProcessLogic
            , AuditProcessStepLogic auditProcessStepLogic
            , NodeLogic nodeLogic
            , ContentMoldLogic contentMoldLogic
            , SiteLogic siteLogic
            , RelatedContentRelationLogic relatedContentRelationLogic
            , ContentExtendFieldLogic contentExtendFieldLogic
            , NodeInformationPermissionHelper nodeInformationPermissionHelper
            , BaseContentLogic<Archive> baseContentLogicArchive
            , BaseContentLogicHelper baseContentLogicHelper
            , SiteHelperBusiness siteHelperBusiness
            , ICollectionHistoryProvider collectionHistoryProvider
            , ContentRouteUrlHelperExtend contentRouteUrlHelperExtend
            , IIndexInstructionProviderFactory indexInstructionProviderFactory
            , ContentManageViewCacheManager contentManageViewCacheManager
            , ILogger<InformationCenterArchiveController> logger
            , StaticHtmlContentHelper staticHtmlContentHelper
            , SpecialSectionContentLogic specialSectionContentLogic
            , NodeLogicHelper nodeLogicHelper
            , ContentApiHelper<Archive> contentApiHelper
            , GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic
            , TyposChecker typosChecker
            , TimedPublishCacheLogic timedPublishCacheLogic
            , SiteContentManageConfigLogic siteContentManageConfigLogic
            , PurviewHelper purviewHelper
            , IUserProvider userProvider
            ) : base(logic
            , externalSiteLogic
            , sharedDataLogic
            , categoryRelationLogic
            , categoryLogic
            , categorySiteLogic
            , dataExchangeInterfaceLogic
            , temporaryPreviewDataLogic
            , nodeUpdateCycleStatisticsLogic
            , dispatchDepartmentLogic
            , administratorLogic
            , auditProcessLogic
            , auditProcessStepLogic
            , nodeLogic
            , contentMoldLogic
            , siteLogic
            , relatedContentRelationLogic
            , contentExtendFieldLogic
            , nodeInformationPermissionHelper
            , baseContentLogicArchive
            , siteHelperBusiness
            , baseContentLogicHelper
            , collectionHistoryProvider
            , contentRouteUrlHelperExtend
            , indexInstructionProviderFactory
            , contentManageViewCacheManager
            , logger
            , staticHtmlContentHelper
            , specialSectionContentLogic
            , nodeLogicHelper
            , contentApiHelper
            , globalDepartmentCategoryLogic
              , timedPublishCacheLogic
            , siteContentManageConfigLogic
            , purviewHelper
            , userProvider)
        {
            // Only the archive-specific services are stored here; everything else is reachable
            // through the base class.
            this.archiveCategoryLogic = archiveCategoryLogic;
            this.undertakeOfficeLogic = undertakeOfficeLogic;
            this.confidentialityLevelLogic = confidentialityLevelLogic;
            this.fileCategoryLogic = fileCategoryLogic;
            this.confidentialityPeriodLogic = confidentialityPeriodLogic;
            this.emergencyLevelLogic = emergencyLevelLogic;
            this.weiboAccountRelationLogic = weiboAccountRelationLogic;
            this.weiboAccountLogic = weiboAccountLogic;
            this.nodeLogic = nodeLogic;
            this.typosChecker = typosChecker;
        }

        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult AsyncUpdateArchiveWordQuantity()
        {
            // The recount runs on the thread pool and is not awaited, so this request does not
            // wait for it and does not see any exception it throws.
            Task.Run(() => Logic.AsyncUpdateArchiveWordQuantity());
            // Blocks the request thread for one second before replying, so the recount has that
            // long to run before the response is sent.
            System.Threading.Thread.Sleep(1000);

            // Reports success and gives the Manage page as the URL to go to, whether or not the
            // background recount has finished.
            return SuccessMessage(message: "重新统计档案内容字数成功！",
                url: Url.AdminAction(nameof(Manage)));
        }

        /// <summary>
        /// Repeats the class-level permission on this action and passes the paged search parameters
        /// unchanged to the base list query.
        /// </summary>
        [AdminAuthorize("Information", "InformationCenterArchive", "Manage")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            return base.GetList(searchParameters);
        }

        /// <summary>
        /// Binds the dropdown data for the six lookup fields before the base hook runs, so the base
        /// manage setup runs after these sources are in place.
        /// </summary>
        protected override void OnManageExecuting()
        {
            InjectDataSource(n => n.ArchiveCategoryId, archiveCategoryLogic.GetSelectListItems());
            InjectDataSource(n => n.UndertakeOfficeId, undertakeOfficeLogic.GetSelectListItems());
            InjectDataSource(n => n.ConfidentialityLevelId, confidentialityLevelLogic.GetSelectListItems());
            InjectDataSource(n => n.FileCategoryId, fileCategoryLogic.GetSelectListItems());
            InjectDataSource(n => n.ConfidentialityPeriodId, confidentialityPeriodLogic.GetSelectListItems());
            InjectDataSource(n => n.EmergencyLevelId, emergencyLevelLogic.GetSelectListItems());
            base.OnManageExecuting();
        }

        protected override void OnDetailsExecuting(Archive model)
        {
            // A non-empty LinkUrl marks the archive as an external link, so details show the link
            // and hide the body content, author, history id and external sync status. Otherwise
            // the display is reversed: the link is hidden and those four fields are shown.
            if (!string.IsNullOrEmpty(model.LinkUrl))
            {
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });
            }

            // A null BelongSiteId becomes 0 through GetValueOrDefault, so the Weibo check then
            // looks for accounts whose SiteId is 0.
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo(model.BelongSiteId.GetValueOrDefault());
            // The config value is converted to lowercase text before it is handed to the view.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnDetailsExecuting(model);
        }

        /// <summary>
        /// Returns true when at least one Weibo account for the site matches all of these: it is
        /// authorized, its access token expires later than the server's local current time, and its
        /// WeiboAccountState is 0. Dereferencing AccessTokenExpiresDate.Value assumes the date is
        /// present on rows that reach this comparison.
        /// </summary>
        private bool IsAuthorizePushWeibo(int siteId)
        {
            Expression<Func<WeiboAccount, bool>> predicate = x => x.IsAuthorize && x.SiteId == siteId && x.AccessTokenExpiresDate.Value > DateTime.Now
                  && x.WeiboAccountState == 0;

            // A null result adds no restriction by account id. An empty list, by contrast, matches
            // no account, so the method returns false.
            var authorizedWeiboAccountIds = weiboAccountRelationLogic.GetAuthorizedWeiboAccountIds();
            if (authorizedWeiboAccountIds != null)
            {
                // The Contains condition is combined with the base conditions into one expression,
                // so all of them are evaluated together in the single Exists query.
                predicate = predicate.And(x => authorizedWeiboAccountIds.Contains(x.WeiboAccountId));
            }

            // Exists only checks whether a matching account exists and loads no account data.
            return weiboAccountLogic.Exists(predicate);
        }

    }
}
