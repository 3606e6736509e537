/*
 * Handles the data-access side of archive content, reusing the generic content behaviour of
 * BaseContentLogic<Archive> and adding archive-specific steps. The constructor receives a long
 * list of injected services, forwards almost all of them to the base class and keeps a few in its
 * own fields. Both add paths take Locker, assign the ContentId from the repository, and only then
 * call the base add, so the key is set before the base logic sees the entity. Modify first hands
 * the content to ArchiveHistoryLogic.Create and then calls ModifyModel to save the change.
 */
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Foundation.Utilities;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Http;
using DradeZo.Foundation;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;
using static DradeZo.Modules.Common.Admin.BusinessLogic.GlobalDepartmentRelationLogic;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.DepartmentManage.Admin;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
  /// <summary>
  /// 档案内容业务逻辑类
  ///</summary>
  public partial class ArchiveLogic : BaseContentLogic<Archive>
  {
    #region 构造函数

    /// <summary>
    /// These fields hold the same instances as the matching constructor parameters. Except for
    /// globalDepartmentLogic, each is also passed to the base constructor. globalDepartmentLogic is
    /// not in the base call, so it is reachable only through this field.
    /// </summary>
    private readonly ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic;
    private readonly IServiceScopeFactory serviceScopeFactory;
    private readonly GlobalDepartmentLogic globalDepartmentLogic;
    private readonly Modules.Common.Services.SiteService siteService;
    private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
    private readonly SiteLogic siteLogic;
    private readonly NodeLogic contentNodeLogic;
    /// <summary>
    /// The base call lists the dependencies in a different order from this parameter list, for
    /// example dispatchDepartmentLogic comes right after categoryLogic. When adding or removing a
    /// dependency, match the base constructor's signature rather than copying this order.
    /// </summary>
    public ArchiveLogic(GenericRepository<Archive, ContentManageDbContext> repository,
      DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
      CategoryRelationLogic categoryRelationLogic, CategorySiteLogic categorySiteLogic,
      SharedDataLogic sharedDataLogic,
      CategoryLogic categoryLogic,
      ExternalCategoryRelationLogic externalCategoryRelationLogic,
      AdministratorLogic administratorLogic,
      ArticleAuditRecordLogic articleAuditRecordLogic,
      ContentAuditRecordLogic contentAuditRecordLogic,
      PhotoAuditRecordLogic photoAuditRecordLogic,
      VideoAuditRecordLogic videoAuditRecordLogic,
      PublicInformationAuditRecordLogic publicInformationAuditRecordLogic,
      ArchiveAuditRecordLogic archiveAuditRecordLogic,
      ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
      PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
      ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
      VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
      PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
      ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,
      ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic,
      ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic,
      PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic,
      VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic,
      PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic,
      DispatchDepartmentLogic dispatchDepartmentLogic, NodeLogic contentNodeLogic,
      FieldPermissionLogic fieldPermissionLogic, AuditProcessLogic auditProcessLogic,
      AuditProcessStepLogic auditProcessStepLogic, SiteLogic siteLogic,
      ArticleHistoryLogic articleHistoryLogic, ContentHistoryLogic contentHistoryLogic, VideoHistoryLogic videoHistoryLogic,
      PhotoHistoryLogic photoHistoryLogic,
      PublicInformationHistoryLogic publicInformationHistoryLogic,
      ArchiveHistoryLogic archiveHistoryLogic,
      RelatedContentRelationLogic relatedContentRelationLogic,
      NodeReferenceRelationLogic nodeReferenceRelationLogic,
      NodePermissionSetLogic nodePermissionSetLogic,
      NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
      NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
      ContentExtendFieldLogic contentExtendFieldLogic,
      ContentMoldLogicHelper contentMoldLogicHelper,
      RabbitMQHelper rabbitMQHelper,
      ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
      NoticeRemindHelper noticeRemindHelper,
      DeletedInfoRecorder deletedInfoRecorder,
      NotificationManager notificationManager,
      ISiteProvider siteProvider,
      IManagerProvider managerProvider,
      IUrlCacheKeyProvider urlCacheKeyProvider,
      PathHelper pathHelper,
      IMessageManagerProvider messageManagerProvider,
      IIndexInstructionProviderFactory indexInstructionProviderFactory,
      IPowerCache powerCache,
      ILogger<ArchiveLogic> logger,
      IDataBaseOutputCacheProvider dataBaseOutputCacheProvider,
      ContentMoldLogic contentMoldLogic,
      Mailer mailer,
      PurviewHelper purviewHelper,
      GlobalDepartmentRelationLogic globalDepartmentRelationLogic,
      IServiceScopeFactory serviceScopeFactory,
      GlobalDepartmentLogic globalDepartmentLogic,
      WebApiHelper webApiHelper, IUserProvider userProvider,
      IPhoneMessageHandleProvider phoneMessageHandleProvider,
    Modules.Common.Services.SiteService siteService)
      : base(repository, dataExchangeInterfaceLogic, categoryRelationLogic, categorySiteLogic, sharedDataLogic, categoryLogic, dispatchDepartmentLogic, externalCategoryRelationLogic, administratorLogic, articleAuditRecordLogic, contentAuditRecordLogic, photoAuditRecordLogic, videoAuditRecordLogic, publicInformationAuditRecordLogic, archiveAuditRecordLogic, articleNotApproveOpinionLogic, photoNotApproveOpinionLogic, contentNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, siteLogic, articleHistoryLogic, contentHistoryLogic, videoHistoryLogic, photoHistoryLogic, publicInformationHistoryLogic, archiveHistoryLogic, relatedContentRelationLogic, nodeReferenceRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic, nodePermissionSetRelationLogic, contentExtendFieldLogic, contentMoldLogicHelper, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, siteProvider, managerProvider, notificationManager, urlCacheKeyProvider, pathHelper, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, contentMoldLogic, mailer, purviewHelper, globalDepartmentRelationLogic, serviceScopeFactory, webApiHelper, userProvider, phoneMessageHandleProvider, siteService)
    {
      // These lines only store references and nothing here checks for null. A missing registration
      // therefore shows up when a member first uses the field, not at construction.
      this.archiveNotApproveOpinionLogic = archiveNotApproveOpinionLogic;
      this.contentNodeLogic = contentNodeLogic;
      this.serviceScopeFactory = serviceScopeFactory;
      this.globalDepartmentLogic = globalDepartmentLogic;
      this.siteService = siteService;
      this.dispatchDepartmentLogic = dispatchDepartmentLogic;
      this.siteLogic = siteLogic;
    }

    #endregion

    #region 方法

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="entity">实体</param>
    public override void Add(Archive entity)
    {
      // The key is computed and the entity inserted while holding Locker. Any other add that takes
      // the same Locker has to wait, so two concurrent adds cannot both compute the same ContentId
      // before either row exists.
      lock (Locker)
      {
        // ContentId is taken from the repository's current ContentId values through
        // AddHelpers.GetCurrentMaxPrimaryKey, with null as the second argument. It is set before
        // base.Add, so the base logic and anything it triggers already see the final key.
        entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);
        base.Add(entity);
      }
    }

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="entity">实体</param>
    /// <param name="isUpdatePendingAudit">是否更新待审核状态</param>
    public override void AddByCollection(Archive entity, bool isUpdatePendingAudit = true)
    {
      // This uses the same Locker as Add, so collection imports and ordinary adds are serialized
      // against each other as well as among themselves.
      lock (Locker)
      {
        // This follows the same key rule as Add. isUpdatePendingAudit is passed on unchanged and
        // defaults to true, so callers that omit it get the base class's pending-audit update.
        entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);
        base.AddByCollection(entity, isUpdatePendingAudit);
      }
    }

    /// <summary>
    /// 修改
    /// </summary>
    /// <param name="content">内容</param>
    public override void Modify(Archive content)
    {
      // The history entry is created from the incoming object before ModifyModel runs. If Create
      // throws, the modification is never attempted. If ModifyModel throws, Create has already
      // run, so this order decides which of the two steps can happen without the other.
      ArchiveHistoryLogic.Create(content);
      // Saving goes through ModifyModel rather than base.Modify, so only the history step above is
      // added to the base save path.
      ModifyModel(content);
    }
    #endregion
  }
}
