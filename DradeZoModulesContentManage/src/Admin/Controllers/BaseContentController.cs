/*
 * Provides the shared admin controller base for the content types. Its type parameters tie a
 * content model to its business logic, its history record type and its history logic. The class
 * carries the ContentManage license and area and the BaseContent/Manage admin permission. Its
 * constructor takes every collaborator from dependency injection and stores each one in a
 * read-only field or protected property. It also sets the data-permission names and takes the
 * per-type history logics from the main logic object. The actions shown here are thin: the site
 * constraint maps a model to its node's site, the statistics actions hand off to the statistical
 * record logic, and the node permission action removes duplicate ids before asking the node logic.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MediatR;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.PetitionPush;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容控制器的基类
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("BaseContent", "Manage")]
    [Area("ContentManage")]
    public abstract partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : AdminSubordinateController<TModel, TLogic> , ICustomSiteConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// History logic for the concrete content type, typed by THistoryLogic so derived
        /// controllers can call its members without casting. It is assigned once, from the
        /// historyLogic constructor parameter, and is not taken from the main logic object the way
        /// the per-type history properties below are.
        /// </summary>
        protected THistoryLogic HistoryLogic { get; set; }
        /// <summary>
        /// Content mold logic, kept as a protected property rather than a private field so derived
        /// controllers can reach it. It is assigned from the contentMoldLogic constructor
        /// parameter.
        /// </summary>
        protected ContentMoldLogic ContentMoldLogic { get; set; }

        /// <summary>
        /// 保存时外链图片下载失败的说明；为空时都已下载
        /// </summary>
        protected string DownloadImageExceptionMessage { get; set; }
        /// <summary>
        /// Per-type history logics for articles and generic content. Unlike HistoryLogic, these are
        /// not injected separately: the constructor copies each one from the matching property of
        /// the logic object passed in. They therefore point at whatever instances that logic object
        /// holds.
        /// </summary>
        protected ArticleHistoryLogic ArticleHistoryLogic { get; set; }
        protected ContentHistoryLogic ContentHistoryLogic { get; set; }

        /// <summary>
        /// Video history logic, copied from the logic object's VideoHistoryLogic property during
        /// construction.
        /// </summary>
        protected VideoHistoryLogic VideoHistoryLogic { get; set; }

        /// <summary>
        /// Photo history logic, copied from the logic object's PhotoHistoryLogic property during
        /// construction.
        /// </summary>
        protected PhotoHistoryLogic PhotoHistoryLogic { get; set; }

        /// <summary>
        /// Public information history logic, copied from the logic object's
        /// PublicInformationHistoryLogic property during construction.
        /// </summary>
        protected PublicInformationHistoryLogic PublicInformationHistoryLogic { get; set; }

        /// <summary>
        /// Archive history logic, copied from the logic object's ArchiveHistoryLogic property
        /// during construction.
        /// </summary>
        protected ArchiveHistoryLogic ArchiveHistoryLogic { get; set; }

        /// <summary>
        /// Module name string. It equals the value given to the LicensedModule and Area attributes
        /// on this class, so changing one without the others would make them disagree.
        /// </summary>
        protected const string ModuleName = "ContentManage";

        /// <summary>
        /// Every private read-only field from here on is assigned exactly once in the constructor.
        /// All but indexInstructionProvider come straight from the constructor parameter of the
        /// same name.
        /// </summary>
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;
        private readonly SharedDataLogic sharedDataLogic;
        private readonly ExternalCategoryRelationLogic externalCategoryRelationLogic;
        private readonly CategorySiteLogic categorySiteLogic;
        private readonly CategoryLogic categoryLogic;
        private readonly CategoryRelationLogic categoryRelationLogic;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly GlobalDepartmentRelationLogic globalDepartmentRelationLogic;
        private readonly TemporaryPreviewDataLogic temporaryPreviewDataLogic;
        private readonly NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic;
        private readonly StatisticalRecordLogic statisticalRecordLogic;
        private readonly ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic;
        private readonly ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic;
        private readonly PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic;
        private readonly VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic;
        private readonly PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic;
        private readonly ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic;
        /// <summary>
        /// Node logic, stored under the name contentNodeLogic. CustomGetSiteConstraint uses it to
        /// map a node id to its site, and GetNodesPurviewList uses it to build the node permission
        /// list.
        /// </summary>
        private readonly NodeLogic contentNodeLogic;
        private readonly AdministratorLogic administratorLogic;
        private readonly FieldPermissionLogic fieldPermissionLogic;
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly SiteLogic siteLogic;
        private readonly RelatedContentRelationLogic relatedContentRelationLogic;
        private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly NodeInformationPermission nodeInformationPermission;
        private readonly VideoLogic videoLogic;
        private readonly ArticleLogic articleLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ContentLogic contentLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly PhotoLogic photoLogic;
        /// <summary>
        /// A second reference of the base logic type for TModel. The container resolves it
        /// separately from the TLogic logic parameter, which the constructor hands to the base
        /// class instead.
        /// </summary>
        private readonly BaseContentLogic<TModel> baseContentLogicTModel;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        private readonly KnowledgeRepositoryHelper knowledgeRepositoryHelper;
        private readonly NodeLogicHelper nodeLogicHelper;
        private readonly IManagerProvider managerProvider;
        private readonly ArticleExtend articleExtend;
        private readonly NotificationManager notificationManager;
        private readonly ISiteProvider siteProvider;
        private readonly SiteHelperBusiness siteHelperBusiness;
        private readonly IFulltextSearchProvider fulltextSearchProvider;
        private readonly ICollectionHistoryProvider collectionHistoryProvider;
        private readonly UEditorDownHelper uEditorDownHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IPetitionPushHelper petitionPushHelper;
        private readonly IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider;
        private readonly IMediaConverterProvider mediaConverterProvider;
        private readonly IMessageManagerProvider messageManagerProvider;
        private readonly PurviewHelper purviewHelper;
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly ContentManageViewCacheManager contentManageViewCacheManager;
        private readonly IUserProvider userProvider;
        /// <summary>
        /// Logger typed to this generic controller. The constructor passes the same instance to the
        /// base constructor and also keeps it here.
        /// </summary>
        private readonly ILogger<BaseContentController<TModel, TLogic, THistory, THistoryLogic>> logger;
        private readonly IMediator mediator;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic;
        private readonly SpecialSectionContentLogic specialSectionContentLogic;
        private readonly SpecialLogic specialLogic;
        private readonly IPhoneMessageHandleProvider phoneMessageHandleProvider;
        private readonly TimedPublishCacheLogic timedPublishCacheLogic;
        private readonly SiteContentManageConfigLogic siteContentManageConfigLogic;
        private readonly TimedApproveWaitCacheLogic timedApproveWaitCacheLogic;
        private readonly AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic;
        private readonly ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic;
        private readonly ContentNotApproveOpinionLogic contentNotApproveOpinionLogic;
        private readonly PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic;
        private readonly VideoNotApproveOpinionLogic videoNotApproveOpinionLogic;

        #region 构造函数

        /// <summary>
        /// 构造
        /// </summary>
        public BaseContentController(
            TLogic logic, THistoryLogic historyLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic, SharedDataLogic sharedDataLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic, CategorySiteLogic categorySiteLogic,
            CategoryLogic categoryLogic, CategoryRelationLogic categoryRelationLogic,
            GlobalDepartmentLogic globalDepartmentLogic, DispatchDepartmentLogic dispatchDepartmentLogic,
            GlobalDepartmentRelationLogic globalDepartmentRelationLogic, TemporaryPreviewDataLogic temporaryPreviewDataLogic,
            NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic, StatisticalRecordLogic statisticalRecordLogic,
            ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic, ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic,
            PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic, VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic,
            PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic,
            NodeLogic contentNodeLogic,
            AdministratorLogic administratorLogic, FieldPermissionLogic fieldPermissionLogic,
            AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic,ContentExtendFieldLogic contentExtendFieldLogic,
            ContentMoldLogic contentMoldLogic,

            SiteLogic siteLogic,
            RelatedContentRelationLogic relatedContentRelationLogic, NodeCollectRelationLogic nodeCollectRelationLogic,
            NodePermissionSetLogic nodePermissionSetLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            PhotoLogic photoLogic, VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentLogic contentLogic,ArticleLogic articleLogic,
            NodeInformationPermission nodeInformationPermission, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            BaseContentLogic<TModel> baseContentLogicTModel,BaseContentLogicHelper baseContentLogicHelper,NodeInformationPermissionHelper nodeInformationPermissionHelper,
            KnowledgeRepositoryHelper knowledgeRepositoryHelper ,NodeLogicHelper nodeLogicHelper,

             IManagerProvider managerProvider,
             ArticleExtend articleExtend,
             NotificationManager notificationManager, 
             ISiteProvider siteProvider,
             SiteHelperBusiness siteHelperBusiness,
             IFulltextSearchProvider fulltextSearchProvider,
             ICollectionHistoryProvider collectionHistoryProvider,
             UEditorDownHelper uEditorDownHelper,
             ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
             IPetitionPushHelper petitionPushHelper,
             IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider,
             IMediaConverterProvider mediaConverterProvider,
             IMessageManagerProvider messageManagerProvider,
             PurviewHelper purviewHelper,
             IIndexInstructionProviderFactory indexInstructionProviderFactory,
             ContentManageViewCacheManager contentManageViewCacheManager,
             IUserProvider userProvider,
             ILogger< BaseContentController<TModel, TLogic, THistory, THistoryLogic>> logger,
             IMediator mediator
             , StaticHtmlContentHelper staticHtmlContentHelper, IServiceScopeFactory serviceScopeFactory,
            InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic, SpecialSectionContentLogic specialSectionContentLogic, SpecialLogic specialLogic, IPhoneMessageHandleProvider phoneMessageHandleProvider, TimedPublishCacheLogic timedPublishCacheLogic, TimedApproveWaitCacheLogic timedApproveWaitCacheLogic, SiteContentManageConfigLogic siteContentManageConfigLogic, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic)
            : base(logic,logger)
        {
            //设置主要权限
            DataPurviewControllerName = "BaseContent";
            // The controller and action names are set as a pair, BaseContent and Manage. They
            // match the AdminAuthorize attribute on the class, so both checks refer to the same
            // permission.
            DataPurviewActionName = "Manage";

            // HistoryLogic is assigned before the per-type history properties. It holds the
            // injected THistoryLogic rather than one of the logic object's history logics.
            HistoryLogic = historyLogic;

            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.sharedDataLogic = sharedDataLogic;

            this.externalCategoryRelationLogic = externalCategoryRelationLogic;
            this.categorySiteLogic = categorySiteLogic;
            this.categoryLogic = categoryLogic;
            this.categoryRelationLogic = categoryRelationLogic;

            this.globalDepartmentLogic = globalDepartmentLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.globalDepartmentRelationLogic = globalDepartmentRelationLogic;

            this.temporaryPreviewDataLogic = temporaryPreviewDataLogic;

            this.nodeUpdateCycleStatisticsLogic = nodeUpdateCycleStatisticsLogic;
            this.statisticalRecordLogic = statisticalRecordLogic;

            this.articleAuditProcessNotApproveOpinionLogic = articleAuditProcessNotApproveOpinionLogic;
            this.contentAuditProcessNotApproveOpinionLogic = contentAuditProcessNotApproveOpinionLogic;
            this.photoAuditProcessNotApproveOpinionLogic = photoAuditProcessNotApproveOpinionLogic;
            this.videoAuditProcessNotApproveOpinionLogic = videoAuditProcessNotApproveOpinionLogic;
            this.publicInformationAuditProcessNotApproveOpinionLogic = publicInformationAuditProcessNotApproveOpinionLogic;
            this.archiveAuditProcessNotApproveOpinionLogic = archiveAuditProcessNotApproveOpinionLogic;

            this.contentNodeLogic = contentNodeLogic;
            this.administratorLogic = administratorLogic;
            this.fieldPermissionLogic = fieldPermissionLogic;
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            ContentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.relatedContentRelationLogic = relatedContentRelationLogic;

            // The per-type history logics are read from the TLogic instance passed in. If any of
            // those properties on logic is null, the matching property here is null too.
            ArticleHistoryLogic = logic.ArticleHistoryLogic;
            ContentHistoryLogic = logic.ContentHistoryLogic;
            PhotoHistoryLogic = logic.PhotoHistoryLogic;
            VideoHistoryLogic = logic.VideoHistoryLogic;
            PublicInformationHistoryLogic = logic.PublicInformationHistoryLogic;
            ArchiveHistoryLogic = logic.ArchiveHistoryLogic;

            this.nodeCollectRelationLogic = nodeCollectRelationLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodeInformationPermission = nodeInformationPermission;
            this.videoLogic = videoLogic;          
            this.articleLogic = articleLogic;          
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;            
            
            this.contentLogic = contentLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.photoLogic = photoLogic;


            this.baseContentLogicTModel = baseContentLogicTModel;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
            this.knowledgeRepositoryHelper = knowledgeRepositoryHelper;
            this.nodeLogicHelper = nodeLogicHelper;
            this.managerProvider = managerProvider;
            this.articleExtend = articleExtend;
            this.notificationManager = notificationManager;
            this.siteProvider = siteProvider;
            this.siteHelperBusiness = siteHelperBusiness;

            this.fulltextSearchProvider = fulltextSearchProvider;
            this.collectionHistoryProvider = collectionHistoryProvider;
            this.uEditorDownHelper = uEditorDownHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.petitionPushHelper = petitionPushHelper;
            this.knowledgeRepositorySearchProvider = knowledgeRepositorySearchProvider;
            this.mediaConverterProvider = mediaConverterProvider;
            this.messageManagerProvider = messageManagerProvider;
            this.purviewHelper = purviewHelper;
            // The factory is used once and not stored. Only the provider it creates for the
            // Database implementation type is kept, so every later use of indexInstructionProvider
            // goes through that single instance.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.contentManageViewCacheManager = contentManageViewCacheManager;
            this.userProvider = userProvider;
            this.logger = logger;
            this.mediator = mediator;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.serviceScopeFactory = serviceScopeFactory;
            this.interfaceAllowDesignatedSiteRelationLogic = interfaceAllowDesignatedSiteRelationLogic;
            this.specialSectionContentLogic = specialSectionContentLogic;
            this.specialLogic = specialLogic;
            this.phoneMessageHandleProvider = phoneMessageHandleProvider;
            this.timedPublishCacheLogic = timedPublishCacheLogic;
            this.timedApproveWaitCacheLogic = timedApproveWaitCacheLogic;
            this.siteContentManageConfigLogic = siteContentManageConfigLogic;
            this.allowCrossMoldPushTargetContentMoldLogic = allowCrossMoldPushTargetContentMoldLogic;
            this.articleNotApproveOpinionLogic = articleNotApproveOpinionLogic;
            this.contentNotApproveOpinionLogic = contentNotApproveOpinionLogic;
            this.photoNotApproveOpinionLogic = photoNotApproveOpinionLogic;
            this.videoNotApproveOpinionLogic = videoNotApproveOpinionLogic;
        }
        #endregion

      

        #region ICustomSiteConstraint成员

        /// <summary>
        /// 获取当前 数据 的站点id，无法获取时返回0
        /// </summary>
        [HttpGet]
        public int CustomGetSiteConstraint(TModel model)
        {
            // A model without a node id cannot be tied to a site. In that case the method returns
            // 0, which the summary above documents as the value for an unknown site.
            if (!model.NodeId.HasValue)
            {
                return 0;
            }
            // With a node id present, the node is loaded and its SiteId is returned. For example,
            // NodeId 12 looks up node 12 and returns the site id stored on that node.
            return contentNodeLogic.GetEntity(model.NodeId.Value).SiteId;
        }

        #endregion

        /// <summary>
        /// 节点权限错误信息
        /// </summary>
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";




        #region 统计数据

        /// <summary>
        /// 初始化更新全部 统计数据
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult InitUpdateStatisticData()
        {
            // The work is delegated to the statistical record logic with no arguments. The action
            // then answers with a fixed success message; no result value from the call is checked
            // here.
            statisticalRecordLogic.InitUpdateStatisticData();

            return SuccessMessage("初始化更新全部 统计数据 完成！");
        }

        /// <summary>
        /// 更新 统计数据
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult UpdateStatisticData()
        {
            // The current local time from DateTime.Now is passed as the reference time for the
            // update. The success message is returned after the call completes.
            statisticalRecordLogic.UpdateStatisticData(DateTime.Now);

            return SuccessMessage("更新 统计数据 完成！");
        }

        #endregion

        /// <summary>
        /// Requires POST with an anti-forgery token. It also carries the
        /// NotSiteConstraintDataPurview attribute, which sets it apart from the other actions in
        /// this class, none of which carry it.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult GetNodesPurviewList(ICollection<int> nodeIds)
        {
            // A null id collection gives a null result and the node logic is not called. Otherwise
            // duplicate ids are removed before the lookup; for example, the ids 3, 3 and 5 become
            // a list of 3 and 5.
            var result = nodeIds==null?null:contentNodeLogic.GetNodesPurviewList(nodeIds.Distinct().ToList());
            // The same result, null included, is placed in ViewBag.NodePurviewList as well as
            // being returned below.
            ViewBag.NodePurviewList = result;
            // The result is returned through this.Content, so a request with no node ids reaches
            // Content with a null value.
            return this.Content(result);
        }

      

    }

}
