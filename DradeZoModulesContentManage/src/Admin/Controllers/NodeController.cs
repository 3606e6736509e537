/*
 * Declares the state and wiring of the admin controller that manages nodes in the ContentManage
 * area, built on AdminTreeSubordinateController for Node with NodeLogic. The class attributes ask
 * for logging of the create and modify actions on POST and of the delete action, and tie the
 * controller to the ContentManage licensed module. The constructor takes every collaborator
 * through dependency injection. It passes the NodeLogic and the logger to the base class, stores
 * the rest in readonly fields, and builds its own index instruction provider from an injected
 * factory. Only the static counter and the two non-readonly instance fields can change after
 * construction.
 */
using AutoMapper;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Primitives;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System.Data.SqlClient;
using System.Web;
using Npgsql;
using DradeZo.Foundation.Data;



namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 节点控制器
    /// </summary>
    [Area("ContentManage"), ControllerActionLog("创建节点", "Create", HttpVerbs.Post), ControllerActionLog("修改节点", "Modify", HttpVerbs.Post), ControllerActionLog("删除节点", "Delete"), LicensedModule("ContentManage")]
    public partial class NodeController : AdminTreeSubordinateController<Node, NodeLogic>
    {
        #region 字段

        /// <summary>
        /// Static, so one value is shared by every NodeController instance in the process rather
        /// than kept per request; it starts as null, and any code that reads it has to handle that
        /// null.
        /// </summary>
        private static int? noUpdateSiteCount;
        private readonly CategoryLogic categoryLogic;
        private readonly CategoryRelationLogic categoryRelationLogic;
        private readonly CategorySiteLogic categorySiteLogic;
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;
        private readonly InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly ArticleLogic articleLogic;
        private readonly VideoLogic videoLogic;
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic;
        private readonly GlobalDepartmentRelationLogic globalDepartmentRelationLogic;
        private readonly SiteContentManageConfigLogic siteContentManageConfigLogic;
        private readonly NodeUpdateCycleLogic nodeUpdateCycleLogic;
        private readonly AdministratorGroupLogic administratorGroupLogic;
        private readonly AdministratorLogic administratorLogic;
        private readonly ContentMoldLogic contentMoldLogic;
        /// <summary>
        /// Kept apart from the NodeLogic the constructor hands to the base class; the two arrive as
        /// separate parameters, so whether they are the same object depends on how the container
        /// registers NodeLogic.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic;
        private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
        private readonly NodeExtendFieldLogic nodeExtendFieldLogic;
        /// <summary>
        /// A separate logging abstraction from the ILogger the constructor receives; that logger
        /// goes only to the base class and is not stored in this declaration.
        /// </summary>
        private readonly ILogProvider logProvider;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        /// <summary>
        /// One generic BaseContentLogic per content type, covering Article, Photo, Video, Content,
        /// PublicInformation and Archive. They sit beside the typed logic classes, such as
        /// ArticleLogic, so shared behaviour can be reached per type.
        /// </summary>
        private readonly BaseContentLogic<Article> baseContentLogicArticle;
        private readonly BaseContentLogic<Photo> baseContentLogicPhoto;
        private readonly BaseContentLogic<Video> baseContentLogicVideo;
        private readonly BaseContentLogic<Content> baseContentLogicContent;
        private readonly BaseContentLogic<PublicInformation> baseContentLogicPublicInformation;
        private readonly BaseContentLogic<Archive> baseContentLogicArchive;
        private readonly NodeService nodeService;
        private readonly NodeLogicHelper nodeLogicHelper;
        /// <summary>
        /// The field is spelled rabbitMqHelper while the constructor parameter is rabbitMQHelper,
        /// so searches for one spelling will miss the other.
        /// </summary>
        private readonly RabbitMQHelper rabbitMqHelper;
        private readonly KnowledgeRepositoryHelper knowledgeRepositoryHelper;
        private readonly IManagerProvider managerProvider;
        private readonly NodeExtend nodeExtend;
        private readonly ISiteProvider siteProvider;
        private readonly SiteHelperBusiness siteHelperBusiness;
        private readonly RouteHelper routeHelper;
        private readonly NotificationManager notificationManager;
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        private readonly SiteLogicHelper siteLogicHelper;
        /// <summary>
        /// Named with the suffix Extension although its type is ContentRouteUrlHelperExtend, and
        /// the constructor assigns it under that name.
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtension;
        private readonly PathHelper pathHelper;
        private readonly PurviewHelper purviewHelper;
        private readonly IUserProvider userProvider;
        private readonly IMessageManagerProvider messageManagerProvider;
        private readonly IStaticHtmlProvider staticHtmlProvider;
        private readonly StaticHtmlNodeHelper staticHtmlNodeHelper;
        private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly AsyncHelper asyncHelper;
        private readonly IMapper mapper;
        /// <summary>
        /// Not injected directly. The constructor builds it from IIndexInstructionProviderFactory
        /// with the Database implementation type, so every controller instance gets its own
        /// provider of that kind.
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly ContentManageViewCacheManager contentManageViewCacheManager;
        private readonly ContentManager contentManager;
        private readonly AdministratorSiteRelationLogic administratorSiteRelationLogic;
        /// <summary>
        /// Neither this field nor administratorId is set by the constructor, so they start at false
        /// and 0. Code that reads them before assigning them would see a non-admin with id 0.
        /// </summary>
        private bool isSuperAdmin;
        /// <summary>
        /// Per-instance and mutable, unlike the injected fields above, so its value lasts only as
        /// long as this controller instance.
        /// </summary>
        private int administratorId;

        #endregion

        #region 构造函数


        /// <summary>
        /// 构造函数
        /// </summary>
        public NodeController(NodeLogic logic, CategoryLogic categoryLogic, CategoryRelationLogic categoryRelationLogic, CategorySiteLogic categorySiteLogic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic, GlobalDepartmentLogic globalDepartmentLogic, GlobalDepartmentRelationLogic globalDepartmentRelationLogic, SiteContentManageConfigLogic siteContentManageConfigLogic, NodeUpdateCycleLogic nodeUpdateCycleLogic, AdministratorGroupLogic administratorGroupLogic, AdministratorLogic administratorLogic, DispatchDepartmentLogic dispatchDepartmentLogic, ArticleLogic articleLogic, VideoLogic videoLogic, AuditProcessLogic auditProcessLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, NodeUserGroupPurviewLogic nodeUserGroupPurviewLogic, NodeLogic nodeLogic, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, NodeCollectRelationLogic nodeCollectRelationLogic, NodeExtendFieldLogic nodeExtendFieldLogic, ILogProvider logProvider,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
             NodePermissionSetLogic nodePermissionSetLogic, PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic, PhotoLogic photoLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentLogic contentLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, BaseContentLogic<Article> baseContentLogicArticle, BaseContentLogic<Photo> baseContentLogicPhoto, BaseContentLogic<Video> baseContentLogicVideo, BaseContentLogic<Content> baseContentLogicContent, BaseContentLogic<PublicInformation> baseContentLogicPublicInformation, BaseContentLogic<Archive> baseContentLogicArchive, NodeService nodeService, NodeLogicHelper nodeLogicHelper, RabbitMQHelper rabbitMQHelper, KnowledgeRepositoryHelper knowledgeRepositoryHelper, IManagerProvider managerProvider, NodeExtend nodeExtend, ISiteProvider siteProvider, SiteHelperBusiness siteHelperBusiness, RouteHelper routeHelper, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, SiteLogicHelper siteLogicHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtension, PathHelper pathHelper, PurviewHelper purviewHelper, IUserProvider userProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, ContentManageViewCacheManager contentManageViewCacheManager, IStaticHtmlProvider staticHtmlProvider, StaticHtmlNodeHelper staticHtmlNodeHelper, ILogger<NodeController> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IServiceScopeFactory serviceScopeFactory, AsyncHelper asyncHelper, IMapper mapper, ContentManager contentManager, AdministratorSiteRelationLogic administratorSiteRelationLogic) : base(logic, logger)
        {
            // Each readonly field has to be assigned here, because readonly fields can only be set
            // in a constructor or initializer. Adding a dependency takes three matching edits: a
            // constructor parameter, a field and an assignment. The assignments are independent of
            // each other, so their order has no effect.
            this.categoryLogic = categoryLogic;
            this.categoryRelationLogic = categoryRelationLogic;
            this.categorySiteLogic = categorySiteLogic;
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.interfaceAllowDesignatedSiteRelationLogic = interfaceAllowDesignatedSiteRelationLogic;
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.articleLogic = articleLogic;
            this.videoLogic = videoLogic;
            this.auditProcessLogic = auditProcessLogic;
            this.siteLogic = siteLogic;
            this.nodeUserGroupPurviewLogic = nodeUserGroupPurviewLogic;
            this.globalDepartmentRelationLogic = globalDepartmentRelationLogic;
            this.siteContentManageConfigLogic = siteContentManageConfigLogic;
            this.nodeUpdateCycleLogic = nodeUpdateCycleLogic;
            this.administratorGroupLogic = administratorGroupLogic;
            this.administratorLogic = administratorLogic;
            this.contentMoldLogic = contentMoldLogic;
            // Stores the second NodeLogic parameter. The first one, named logic, goes only to the
            // base constructor and is reached through the base class.
            this.nodeLogic = nodeLogic;
            this.nodeAllowDesignatedSiteRelationLogic = nodeAllowDesignatedSiteRelationLogic;
            this.nodeCollectRelationLogic = nodeCollectRelationLogic;
            this.nodeExtendFieldLogic = nodeExtendFieldLogic;
            // Stored for this class's own use, while the ILogger<NodeController> parameter is not
            // stored here and reaches only the base class.
            this.logProvider = logProvider;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            // Stored before the generic content logics, but nothing here depends on that order,
            // since every assignment only copies an injected reference.
            this.nodeService = nodeService;
            this.baseContentLogicArticle = baseContentLogicArticle;
            this.baseContentLogicPhoto = baseContentLogicPhoto;
            this.baseContentLogicVideo = baseContentLogicVideo;
            this.baseContentLogicContent = baseContentLogicContent;
            this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
            this.baseContentLogicArchive = baseContentLogicArchive;
            this.nodeLogicHelper = nodeLogicHelper;
            // The names differ only in the casing of MQ, so the this qualifier keeps the field and
            // parameter apart, as in the other assignments.
            this.rabbitMqHelper = rabbitMQHelper;
            this.knowledgeRepositoryHelper = knowledgeRepositoryHelper;
            this.managerProvider = managerProvider;
            this.nodeExtend = nodeExtend;
            this.siteProvider = siteProvider;
            this.siteHelperBusiness = siteHelperBusiness;
            this.routeHelper = routeHelper;
            this.notificationManager = notificationManager;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.siteLogicHelper = siteLogicHelper;
            // The field keeps the name contentRouteUrlHelperExtension, matching its parameter
            // rather than its type name ContentRouteUrlHelperExtend.
            this.contentRouteUrlHelperExtension = contentRouteUrlHelperExtension;
            this.pathHelper = pathHelper;
            this.purviewHelper = purviewHelper;
            this.userProvider = userProvider;
            this.messageManagerProvider = messageManagerProvider;
            this.staticHtmlProvider = staticHtmlProvider;
            this.staticHtmlNodeHelper = staticHtmlNodeHelper;
            this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
            this.serviceScopeFactory = serviceScopeFactory;
            this.asyncHelper = asyncHelper;
            this.mapper = mapper;
            // The only line that does work beyond copying a reference. It asks the factory for a
            // provider of IndexInstructionProviderImplementationType.Database when the controller
            // is constructed. Any failure in CreateProvider therefore surfaces when the controller
            // is created, before any action runs. The factory itself is not kept, so no other
            // provider type can be requested later through this controller. No this qualifier is
            // needed because no parameter shares the field's name.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            // The view cache manager is injected directly and stored unchanged, unlike the index
            // provider above, which is created through a factory.
            this.contentManageViewCacheManager = contentManageViewCacheManager;
            this.contentManager = contentManager;
            // The last dependency. After this the constructor ends without setting isSuperAdmin,
            // administratorId or the static counter, so those keep their defaults until other code
            // assigns them.
            this.administratorSiteRelationLogic = administratorSiteRelationLogic;
        }
        #endregion




    }
}
