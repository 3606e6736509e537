/*
 * Specializes the shared content logic for PublicInformation records. The constructor hands nearly
 * all of its dependencies to BaseContentLogic and keeps five of them in its own fields. Add and
 * AddByCollection take the Locker object, set ContentId from AddHelpers.GetCurrentMaxPrimaryKey
 * over the repository's ContentId values, and then delegate to the matching base method. Modify
 * first creates a history entry through PublicInformationHistoryLogic and only then applies the
 * change through ModifyModel.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Business;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 公共信息逻辑处理类
    /// </summary>
    public partial class PublicInformationLogic : BaseContentLogic<PublicInformation>
    {
        private readonly PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic;
        private readonly IServiceScopeFactory serviceScopeFactory;
        /// <summary>
        /// This is the only one of the five stored dependencies that the constructor does not also
        /// pass to the base constructor, so code in this class reaches it only through this field.
        /// </summary>
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        private readonly SiteService siteService;
        /// <summary>
        /// The base constructor receives this same NodeLogic instance. This field keeps it under
        /// the name contentNodeLogic for members of this partial class.
        /// </summary>
        private readonly NodeLogic contentNodeLogic;

        /// <summary>
        /// The base call binds its arguments by position in the base constructor's own order, which
        /// differs from this signature. For example, dispatchDepartmentLogic moves to just after
        /// categoryLogic, and siteProvider and managerProvider come before notificationManager. A
        /// parameter added here must be placed to match the base order, not this list.
        /// </summary>
        public PublicInformationLogic(GenericRepository<PublicInformation, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, CategoryRelationLogic categoryRelationLogic, CategorySiteLogic categorySiteLogic, SharedDataLogic sharedDataLogic, CategoryLogic categoryLogic, ExternalCategoryRelationLogic externalCategoryRelationLogic, AdministratorLogic administratorLogic, ArticleAuditRecordLogic articleAuditRecordLogic, ContentAuditRecordLogic contentAuditRecordLogic, PhotoAuditRecordLogic photoAuditRecordLogic, VideoAuditRecordLogic videoAuditRecordLogic, PublicInformationAuditRecordLogic publicInformationAuditRecordLogic, ArchiveAuditRecordLogic archiveAuditRecordLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic, ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic, PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic, VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic, PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, NodeLogic contentNodeLogic, FieldPermissionLogic fieldPermissionLogic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, SiteLogic siteLogic, ArticleHistoryLogic articleHistoryLogic, ContentHistoryLogic contentHistoryLogic, VideoHistoryLogic videoHistoryLogic, PhotoHistoryLogic photoHistoryLogic, PublicInformationHistoryLogic publicInformationHistoryLogic, ArchiveHistoryLogic archiveHistoryLogic, RelatedContentRelationLogic relatedContentRelationLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentMoldLogicHelper contentMoldLogicHelper, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, NotificationManager notificationManager, ISiteProvider siteProvider, IManagerProvider managerProvider, IUrlCacheKeyProvider urlCacheKeyProvider, PathHelper pathHelper, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<PublicInformationLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, ContentMoldLogic contentMoldLogic, Mailer mailer, PurviewHelper purviewHelper, GlobalDepartmentRelationLogic globalDepartmentRelationLogic, IServiceScopeFactory serviceScopeFactory, GlobalDepartmentLogic globalDepartmentLogic, WebApiHelper webApiHelper, IUserProvider userProvider, IPhoneMessageHandleProvider phoneMessageHandleProvider, SiteService siteService) : base(repository, dataExchangeInterfaceLogic, categoryRelationLogic, categorySiteLogic, sharedDataLogic, categoryLogic, dispatchDepartmentLogic, externalCategoryRelationLogic, administratorLogic, articleAuditRecordLogic, contentAuditRecordLogic, photoAuditRecordLogic, videoAuditRecordLogic, publicInformationAuditRecordLogic, archiveAuditRecordLogic, articleNotApproveOpinionLogic, photoNotApproveOpinionLogic, contentNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, siteLogic, articleHistoryLogic, contentHistoryLogic, videoHistoryLogic, photoHistoryLogic, publicInformationHistoryLogic, archiveHistoryLogic, relatedContentRelationLogic, nodeReferenceRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic, nodePermissionSetRelationLogic, contentExtendFieldLogic, contentMoldLogicHelper, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, siteProvider, managerProvider, notificationManager, urlCacheKeyProvider, pathHelper, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, contentMoldLogic, mailer, purviewHelper, globalDepartmentRelationLogic, serviceScopeFactory, webApiHelper, userProvider, phoneMessageHandleProvider, siteService)
        {
            // Each assignment stores the same instance that was passed in, including the ones also
            // forwarded to the base constructor.
            this.publicInformationNotApproveOpinionLogic = publicInformationNotApproveOpinionLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.siteService = siteService;
        }


        /// <summary>
        /// 新增单个对象
        /// </summary>
        /// <param name="entity">要新增的对象</param>
        public override void Add(PublicInformation entity)
        {
            // Computing the key and inserting run inside one lock for every caller that locks the
            // same object. If the lock were released between the two steps, two concurrent adds
            // could read the same ContentId values and get the same key.
            lock (Locker)
            {
                // Any ContentId the caller already set is overwritten. The new value comes from
                // the repository's existing ContentId values and the selector o => o.ContentId,
                // with null passed as the helper's second argument.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<PublicInformation>(base.Repository, null, o => o.ContentId);
                // The base add runs with ContentId already assigned and still inside the lock.
                base.Add(entity);
            }
        }

        /// <summary>
        /// 采集内容后，新增内容
        /// </summary>
        /// <param name="entity">要新增的对象</param>
        /// <param name="isUpdatePendingAudit">是否更新之前的采集待审核数据</param>
        public override void AddByCollection(PublicInformation entity, bool isUpdatePendingAudit = true)
        {
            // This takes the same lock as Add, so collected and manually added records cannot
            // compute their keys at the same time.
            lock (Locker)
            {
                // The key is assigned the same way as in Add, replacing any ContentId the
                // collected entity carried.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<PublicInformation>(base.Repository, null, o => o.ContentId);
                // isUpdatePendingAudit is passed through unchanged. It defaults to true, which per
                // its description updates earlier collected data that is waiting for audit.
                base.AddByCollection(entity, isUpdatePendingAudit);
            }
        }

        /// <summary>
        /// Overrides the base modify for this content type by adding a history step in front of the
        /// model update.
        /// </summary>
        public override void Modify(PublicInformation content)
        {
            // The history entry is created from the incoming content before ModifyModel runs. If
            // Create throws, the modification is never applied.
            this.PublicInformationHistoryLogic.Create(content);
            // This calls ModifyModel directly rather than base.Modify, so only ModifyModel's steps
            // follow the history entry.
            ModifyModel(content);
        }
    }
}
