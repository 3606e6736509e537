/*
 * BaseContentLogic<T> is the shared business logic for content entities. It adds content-specific
 * steps around the generic repository operations before handing the entity to the base class.
 * Adding content runs under a lock: the new ContentId comes from the current maximum key, the
 * external sync status is reset, and the owning node is resolved. When that node exists, its root
 * and master ids and pending-audit flags are set. Update and Modify split on whether the entity
 * has a NodeId, while the image-download save writes straight to the DbContext and retries on
 * concurrency conflicts. Every collaborator arrives through the constructor and is kept in
 * readonly fields or settable properties for the rest of the partial class.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容管理模型通用的业务逻辑
    /// 实现相应增加修改等通用方法
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        protected const string ModuleName = "ContentManage";

        /// <summary>
        /// Resolves the owning Node by NodeId in Add, AddByCollection, Update and Modify when the
        /// entity's Node navigation property is null.
        /// </summary>
        private readonly NodeLogic contentNodeLogic;
        /// <summary>
        /// Filled from the constructor parameter named contentExtendFieldLogic, so searches for
        /// that name will not find this field directly.
        /// </summary>
        private readonly ContentExtendFieldLogic extendFieldLogic;

        /// <summary>
        /// 文档交换接口逻辑辑
        /// </summary>
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;

        /// <summary>
        /// 栏目关系交换逻辑辑
        /// </summary>
        private readonly CategoryRelationLogic categoryRelationLogic;

        private readonly CategorySiteLogic categorySiteLogic;

        /// <summary>
        /// 公共数据的业务逻辑类
        /// </summary>
        private readonly SharedDataLogic sharedDataLogic;

        private readonly CategoryLogic categoryLogic;
        /// <summary>
        /// 稿件接收单位
        /// </summary>
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;

        private readonly ExternalCategoryRelationLogic externalCategoryRelationLogic;

        /// <summary>
        /// 管理员逻辑类
        /// </summary>
        private readonly AdministratorLogic administratorLogic;

        /// <summary>
        /// 文章审核记录逻辑辑
        /// </summary>
        private readonly ArticleAuditRecordLogic articleAuditRecordLogic;

        /// <summary>
        /// 产品审核记录逻辑辑
        /// </summary>
        private readonly ContentAuditRecordLogic contentAuditRecordLogic;

        /// <summary>
        /// 图库审核记录逻辑辑
        /// </summary>
        private readonly PhotoAuditRecordLogic photoAuditRecordLogic;

        /// <summary>
        /// 视频审核记录逻辑辑
        /// </summary>
        private readonly VideoAuditRecordLogic videoAuditRecordLogic;

        /// <summary>
        /// 文章审核不通过意见逻辑辑
        /// </summary>
        private readonly ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic;

        /// <summary>
        /// 图库审核不通过意见逻辑辑
        /// </summary>
        private readonly PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic;

        /// <summary>
        /// 产品审核不通过意见逻辑辑
        /// </summary>
        private readonly ContentNotApproveOpinionLogic contentNotApproveOpinionLogic;

        /// <summary>
        /// 视频审核不通过意见逻辑辑
        /// </summary>
        private readonly VideoNotApproveOpinionLogic videoNotApproveOpinionLogic;

        /// <summary>
        /// 公共信息审核不通过意见逻辑辑
        /// </summary>
        private readonly PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic;

        /// <summary>
        /// 资料附件审核不通过意见逻辑辑
        /// </summary>
        private readonly ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic;
        /// <summary>
        /// 公共信息审核记录逻辑辑
        /// </summary>
        private readonly PublicInformationAuditRecordLogic publicInformationAuditRecordLogic;
        /// <summary>
        /// 资料附件审核记录逻辑辑
        /// </summary>
        private readonly ArchiveAuditRecordLogic archiveAuditRecordLogic;

        /// <summary>
        /// 文章各个审核流程的不通过意见逻辑类
        /// </summary>
        private readonly ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic;

        /// <summary>
        /// 产品各个审核流程的不通过意见逻辑类
        /// </summary>
        private readonly ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic;
        /// <summary>
        /// 图库各个审核流程的不通过意见逻辑类
        /// </summary>
        private readonly PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic;
        /// <summary>
        /// 视频各个审核流程的不通过意见逻辑类
        /// </summary>
        private readonly VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic;
        /// <summary>
        /// 公共信息各个审核流程的不通过意见逻辑类
        /// </summary>
        private readonly PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic;
        /// <summary>
        /// 资料附件各个审核流程的不通过意见逻辑类
        /// </summary>
        private readonly ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic;

        private readonly FieldPermissionLogic fieldPermissionLogic;

        private readonly AuditProcessLogic auditProcessLogic;

        private readonly AuditProcessStepLogic auditProcessStepLogic;

        private readonly SiteLogic siteLogic;

        /// <summary>
        /// 文章历史记录的业务逻辑类
        /// </summary>
        public ArticleHistoryLogic ArticleHistoryLogic { get; set; }

        /// <summary>
        /// 产品历史记录的业务逻辑类
        /// </summary>
        public ContentHistoryLogic ContentHistoryLogic { get; set; }

        /// <summary>
        /// 视频历史记录的业务逻辑类
        /// </summary>
        public VideoHistoryLogic VideoHistoryLogic { get; set; }

        /// <summary>
        /// 图库历史记录的业务逻辑类
        /// </summary>
        public PhotoHistoryLogic PhotoHistoryLogic { get; set; }

        /// <summary>
        /// 公共信息历史记录的业务逻辑类
        /// </summary>
        public PublicInformationHistoryLogic PublicInformationHistoryLogic { get; set; }

        /// <summary>
        /// 资料附件历史记录的业务逻辑类
        /// </summary>
        public ArchiveHistoryLogic ArchiveHistoryLogic { get; set; }
        /// <summary>
        /// 相关文档逻辑辑
        /// </summary>
        private readonly RelatedContentRelationLogic relatedContentRelationLogic;
        /// <summary>
        /// 节点权限集逻辑辑
        /// </summary>
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        /// <summary>
        /// 节点引用关系逻辑辑
        /// </summary>
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        /// <summary>
        /// 节点权限集关系逻辑辑
        /// </summary>
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        /// <summary>
        /// 节点权限集关系逻辑辑
        /// </summary>
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        /// <summary>
        /// 内容模型逻辑辑助类
        /// </summary>
        private readonly ContentMoldLogicHelper contentMoldLogicHelper;
        /// <summary>
        /// Rabbit MQ 辅助类
        /// </summary>
        private readonly RabbitMQHelper rabbitMqHelper;

        /// <summary>
        /// Url辅助类
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;

        /// <summary>
        /// 通知提醒辅助类
        /// </summary>
        private readonly NoticeRemindHelper noticeRemindHelper;

        /// <summary>
        /// 删除记录器
        /// </summary>
        private readonly DeletedInfoRecorder deletedInfoRecorder;

        /// <summary>
        /// 通知管理器
        /// </summary>
        private readonly NotificationManager notificationManager;

        /// <summary>
        /// 缓存键变动
        /// </summary>
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;

        /// <summary>
        /// 路径辅助类
        /// </summary>
        private readonly PathHelper pathHelper;

        /// <summary>
        /// 站点提供器
        /// </summary>
        private readonly ISiteProvider siteProvider;

        /// <summary>
        /// 管理员提供器
        /// </summary>
        private readonly IManagerProvider managerProvider;

        /// <summary>
        /// 消息器
        /// </summary>
        private readonly IMessageManagerProvider messageManagerProvider;

        /// <summary>
        /// 索引指令提供器
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;

        /// <summary>
        /// 内存缓存
        /// </summary>
        private readonly IPowerCache powerCache;

        /// <summary>
        /// 日志
        /// </summary>
        private readonly ILogger<BaseContentLogic<T>> logger;

        /// <summary>
        /// 数据库缓存提供器
        /// </summary>
        private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;

        private readonly ContentMoldLogic contentMoldLogic;

        /// <summary>
        /// 邮件器
        /// </summary>
        private readonly Mailer mailer;

        /// <summary>
        /// 内容字段权限帮助类
        /// </summary>
        private readonly PurviewHelper purviewHelper;

        /// <summary>
        /// 全局与部门关系业务逻辑类
        /// </summary>
        private readonly GlobalDepartmentRelationLogic globalDepartmentRelationLogic;

        /// <summary>
        /// 服务范围工厂
        /// </summary>
        private readonly IServiceScopeFactory serviceScopeFactory;

        /// <summary>
        /// WebApiHelper
        /// </summary>
        private readonly WebApiHelper webApiHelper;
        
        /// <summary>
        /// 用户信息提供器
        /// </summary>
        private readonly IUserProvider userProvider;
        
        /// <summary>
        /// 手机消息处理器
        /// </summary>
        private readonly IPhoneMessageHandleProvider phoneMessageHandleProvider;
        
        /// <summary>
        /// 站点服务
        /// </summary>
        private readonly SiteService siteService;

        /// <summary>
        /// All dependencies come in through this constructor, and the repository goes to the base
        /// class, which exposes it as Repository. Each argument is stored unchanged except the
        /// index instruction factory, which is used once and then dropped. Because of that, the
        /// provider instance it creates stays fixed for the lifetime of this logic object.
        /// </summary>
        public BaseContentLogic(GenericRepository<T, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, CategoryRelationLogic categoryRelationLogic, CategorySiteLogic categorySiteLogic, SharedDataLogic sharedDataLogic, CategoryLogic categoryLogic, DispatchDepartmentLogic dispatchDepartmentLogic, ExternalCategoryRelationLogic externalCategoryRelationLogic, AdministratorLogic administratorLogic, ArticleAuditRecordLogic articleAuditRecordLogic, ContentAuditRecordLogic contentAuditRecordLogic, PhotoAuditRecordLogic photoAuditRecordLogic, VideoAuditRecordLogic videoAuditRecordLogic, PublicInformationAuditRecordLogic publicInformationAuditRecordLogic, ArchiveAuditRecordLogic archiveAuditRecordLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic, ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic, PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic, VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic, PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic, NodeLogic contentNodeLogic, FieldPermissionLogic fieldPermissionLogic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, SiteLogic siteLogic, ArticleHistoryLogic articleHistoryLogic, ContentHistoryLogic contentHistoryLogic, VideoHistoryLogic videoHistoryLogic, PhotoHistoryLogic photoHistoryLogic, PublicInformationHistoryLogic publicInformationHistoryLogic, ArchiveHistoryLogic archiveHistoryLogic, RelatedContentRelationLogic relatedContentRelationLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentMoldLogicHelper contentMoldLogicHelper, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, ISiteProvider siteProvider, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, PathHelper pathHelper, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<BaseContentLogic<T>> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, ContentMoldLogic contentMoldLogic, Mailer mailer, PurviewHelper purviewHelper, GlobalDepartmentRelationLogic globalDepartmentRelationLogic, IServiceScopeFactory serviceScopeFactory, WebApiHelper webApiHelper, IUserProvider userProvider, IPhoneMessageHandleProvider phoneMessageHandleProvider, SiteService siteService) : base(repository)
        {
            // Plain assignments follow, and their order does not matter since none of them reads
            // another field.
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.categoryRelationLogic = categoryRelationLogic;
            this.categorySiteLogic = categorySiteLogic;
            this.sharedDataLogic = sharedDataLogic;
            this.categoryLogic = categoryLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.externalCategoryRelationLogic = externalCategoryRelationLogic;

            this.administratorLogic = administratorLogic;
            this.articleAuditRecordLogic = articleAuditRecordLogic;
            this.contentAuditRecordLogic = contentAuditRecordLogic;
            this.photoAuditRecordLogic = photoAuditRecordLogic;
            this.videoAuditRecordLogic = videoAuditRecordLogic;
            this.articleNotApproveOpinionLogic = articleNotApproveOpinionLogic;
            this.photoNotApproveOpinionLogic = photoNotApproveOpinionLogic;
            this.contentNotApproveOpinionLogic = contentNotApproveOpinionLogic;
            this.videoNotApproveOpinionLogic = videoNotApproveOpinionLogic;
            this.publicInformationNotApproveOpinionLogic = publicInformationNotApproveOpinionLogic;
            this.archiveNotApproveOpinionLogic = archiveNotApproveOpinionLogic;
            this.publicInformationAuditRecordLogic = publicInformationAuditRecordLogic;
            this.archiveAuditRecordLogic = archiveAuditRecordLogic;

            this.articleAuditProcessNotApproveOpinionLogic = articleAuditProcessNotApproveOpinionLogic;
            this.contentAuditProcessNotApproveOpinionLogic = contentAuditProcessNotApproveOpinionLogic;
            this.photoAuditProcessNotApproveOpinionLogic = photoAuditProcessNotApproveOpinionLogic;
            this.videoAuditProcessNotApproveOpinionLogic = videoAuditProcessNotApproveOpinionLogic;
            this.publicInformationAuditProcessNotApproveOpinionLogic = publicInformationAuditProcessNotApproveOpinionLogic;
            this.archiveAuditProcessNotApproveOpinionLogic = archiveAuditProcessNotApproveOpinionLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.fieldPermissionLogic = fieldPermissionLogic;
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.siteLogic = siteLogic;

            // Unlike the other collaborators, the six history logics are public properties with
            // setters, so code outside this class can read or replace them after construction.
            this.ArticleHistoryLogic = articleHistoryLogic;
            this.ContentHistoryLogic = contentHistoryLogic;
            this.VideoHistoryLogic = videoHistoryLogic;
            this.PhotoHistoryLogic = photoHistoryLogic;
            this.PublicInformationHistoryLogic = publicInformationHistoryLogic;
            this.ArchiveHistoryLogic = archiveHistoryLogic;
            this.relatedContentRelationLogic = relatedContentRelationLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            // The field name differs from the parameter name here, which is why this assignment
            // sits apart from the other node-related lines.
            this.extendFieldLogic = contentExtendFieldLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.contentMoldLogicHelper = contentMoldLogicHelper;
            // The parameter is spelled rabbitMQHelper and the field rabbitMqHelper; both refer to
            // the same injected helper.
            this.rabbitMqHelper = rabbitMQHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.noticeRemindHelper = noticeRemindHelper;
            this.deletedInfoRecorder = deletedInfoRecorder;
            this.notificationManager = notificationManager;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.pathHelper = pathHelper;
            this.siteProvider = siteProvider;
            this.managerProvider = managerProvider;
            this.messageManagerProvider = messageManagerProvider;
            // Only the Database implementation of the index instruction provider is requested, so
            // every index instruction issued through this instance goes to that implementation.
            // The factory itself is not stored.
            this.indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.powerCache = powerCache;
            this.logger = logger;
            this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
            this.contentMoldLogic = contentMoldLogic;
            this.mailer = mailer;
            this.purviewHelper = purviewHelper;
            this.globalDepartmentRelationLogic = globalDepartmentRelationLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.webApiHelper = webApiHelper;
            this.userProvider = userProvider;
            this.phoneMessageHandleProvider = phoneMessageHandleProvider;
            this.siteService = siteService;
        }

        #region 实现基础接口

        /// <summary>
        /// 添加实体模型
        /// </summary>
        /// <param name="entity"></param>
        public override void Add(T entity)
        {
            // The lock spans both the key computation and base.Add, so two callers sharing Locker
            // cannot read the same maximum ContentId and insert duplicate keys. Any work added
            // between these steps lengthens the time other adders wait.
            lock (Locker)
            {
                // The key must be assigned before the sync status and node steps run, because
                // those steps receive the same entity and may use its ContentId.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, x => x.ContentId);

                //新添加的内容需要设置为未对外接口同步状态
                new ExternalSyncStatusLogic<T>().ModifyExternalSyncStatusToNot(entity);

                //节点
                Node node = entity.Node ?? contentNodeLogic.GetEntity(x => x.NodeId == (entity.NodeId ?? 0));

                // When Node is null and no node matches NodeId, both node steps are skipped, but
                // the entity is still added. A null NodeId is looked up as NodeId == 0.
                if (node != null)
                {
                    //设置栏目ID和根栏目ID
                    SetRootNodeIdAndMasterNodeId(entity, node);

                    //设置所属节点及其父节点存在待审项
                    SetNodeExistsPendingAudit(entity, node);
                }

                // base.Add runs last and still inside the lock, so the stored entity already
                // carries its new ContentId and any node ids set above.
                base.Add(entity);

            }
        }

        /// <summary>
        /// 添加实体模型
        /// </summary>
        /// <param name="entity"></param>
        public virtual void AddByCollection(T entity, bool isUpdatePendingAudit = true)
        {
            // Does the same work as Add, with one difference: isUpdatePendingAudit, which defaults
            // to true, lets bulk collection imports skip marking the node tree as having pending
            // items. Calling with only the entity behaves the same as Add.
            lock (Locker)
            {
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, x => x.ContentId);

                //新添加的内容需要设置为未对外接口同步状态
                new ExternalSyncStatusLogic<T>().ModifyExternalSyncStatusToNot(entity);

                //节点
                Node node = entity.Node ?? contentNodeLogic.GetEntity(x => x.NodeId == (entity.NodeId ?? 0));

                if (node != null)
                {
                    //设置栏目ID和根栏目ID
                    SetRootNodeIdAndMasterNodeId(entity, node);

                    //设置所属节点及其父节点存在待审项
                    if (isUpdatePendingAudit)
                    {
                        // With isUpdatePendingAudit false, the node and its parents keep their
                        // current pending-audit state even though new content was inserted under
                        // them.
                        SetNodeExistsPendingAudit(entity, node);
                    }

                }

                // Key assignment and insertion again happen under the same lock, for the same
                // duplicate-key reason as in Add.
                base.Add(entity);

            }
        }

        /// <summary>
        /// 是否为栏目下的内容（有所属栏目）
        /// </summary>
        private static bool IsNodeEntitySubmit(T entity)
        {
            // Tests only whether NodeId has a value. It does not check whether that node exists,
            // so an entity pointing at a missing node still takes the node branch in Update and
            // Modify.
            return entity.NodeId.HasValue;
        }

        /// <summary>
        /// 更新实体模型
        /// </summary>
        /// <param name="entity"></param>
        public override void Update(T entity)
        {
            //如果是此节点内容提交
            if (IsNodeEntitySubmit(entity))
            {
                // The entity's loaded Node is preferred over a lookup. If neither yields a node,
                // the whole node branch is skipped and base.Update runs with no extra changes.
                Node node = entity.Node ?? contentNodeLogic.GetEntity(x => x.NodeId == (entity.NodeId ?? 0));
                if (node != null)
                {
                    // The stored version is read by ContentId and passed alongside the incoming
                    // entity, so the three-argument SetNodeExistsPendingAudit can compare the old
                    // state with the new one. Without this read, that comparison would have no
                    // previous state to work from.
                    T oldEntity = GetEntityAsNoTracking(entity.ContentId);
                    SetNodeExistsPendingAudit(entity, node, oldEntity);
                }
            }
            else
            {
                // This branch handles only content without a NodeId, which always has its external
                // sync status reset to not-synced here before saving.
                new ExternalSyncStatusLogic<T>().ModifyExternalSyncStatusToNot(entity);
            }
            // base.Update runs on every path, including a node-bound entity whose node could not
            // be found.
            base.Update(entity);
        }

        /// <summary>
        /// 修改内容
        /// 用于修改实体，同时设置相关的信息。
        /// </summary>
        /// <param name="entity">被修改的内容实体</param>
        public override void Modify(T entity)
        {
            //如果是此节点内容提交
            if (IsNodeEntitySubmit(entity))
            {
                // Modify follows the same branching as Update, with the same node lookup and the
                // same fallback when the node is missing. Only the final base call differs.
                Node node = entity.Node ?? contentNodeLogic.GetEntity(x => x.NodeId == (entity.NodeId ?? 0));
                if (node != null)
                {
                    // The untracked previous copy is fetched by ContentId, so
                    // SetNodeExistsPendingAudit sees both the stored state and the modified state.
                    T oldEntity = GetEntityAsNoTracking(entity.ContentId);
                    SetNodeExistsPendingAudit(entity, node, oldEntity);
                }
            }
            else
            {
                // Content that is not bound to a node is marked as not externally synced before
                // the modification is saved.
                new ExternalSyncStatusLogic<T>().ModifyExternalSyncStatusToNot(entity);
            }

            // base.Modify is reached whether or not a node was found, so a missing node never
            // blocks the modification itself.
            base.Modify(entity);
        }

        public virtual void ModifyAsync(T entity, string currentAdministratorName)
        {

        }


        #endregion

        /// <summary>
        /// 根据参数获取列表（只是取得实体模型，属性值都是实体里的，不涉及到关联对象。）
        /// </summary>
        /// <returns></returns>
        public IEnumerable<T> GetMany(int outputCount, Expression<Func<T, bool>> where, string orderBy)
        {
            // The base query receives outputCount, the filter expression and an orderBy string,
            // and the result stays an IQueryable until conversion.
            IQueryable<T> list = base.GetMany(outputCount, where, orderBy);

            // ConvertToSimpleModelList turns the query into entities with plain property values
            // and no related objects. list is already an IQueryable, so the AsQueryable call does
            // not change its type.
            return ConvertToSimpleModelList(list.AsQueryable());
        }


        /// <summary>
        /// 修改内容(供下载编辑器图片使用，将下载的图片保存后，保存内容)
        /// </summary>
        public void ModifyForDownUEditorImageAsync(T entity)
        {
            // needToDoAgain drives the retry loop. It is cleared at the start of each pass and set
            // only when a concurrency conflict is caught.
            bool needToDoAgain;
            do
            {
                //第一次进来，设置循环控制状态为不需要重试
                needToDoAgain = false;
                // Each pass resets the sync status, marks the entity modified and saves. Any
                // exception other than DbUpdateConcurrencyException leaves the loop and reaches
                // the caller.
                try
                {
                    //将此实体对外接口同步状态状态修改为未同步
                    new ExternalSyncStatusLogic<T>().ModifyExternalSyncStatusToNot(entity);

                    // Changes are committed immediately with the DbContext's own SaveChanges
                    // instead of through a wrapping transaction. The existing comment says a
                    // transaction here leads to deadlock while external images are downloaded.
                    Repository.Modify(entity);

                    //下载外部链接图片内容，不能使用事务。导致事务死锁。
                    Repository.DbContext.SaveChanges();
                }
                catch (DbUpdateConcurrencyException ex)
                {
                    // A concurrency conflict means the row changed after it was read, so the loop
                    // runs again with refreshed original values.
                    needToDoAgain = true;
                    // Single expects exactly one conflicting entry. If the exception reports none
                    // or several, Single throws InvalidOperationException and the retry stops.
                    var entroy = ex.Entries.Single();
                    // GetDatabaseValues reads the row's current values from the database, so the
                    // next save compares against what is stored now instead of the stale snapshot.
                    var databaseValues = entroy.GetDatabaseValues();
                    // Copying the database values into OriginalValues makes the next SaveChanges
                    // concurrency check match the stored row, so the entity's edited values
                    // overwrite the other writer's values. For example, if a token read as 5 is
                    // now 6 in the database, the originals become 6, the retry's check on 6
                    // matches, and the save succeeds. The loop only ends after a successful save
                    // or an exception that escapes.
                    entroy.OriginalValues.SetValues(databaseValues);
                }
            } while (needToDoAgain);
        }
    }
}
