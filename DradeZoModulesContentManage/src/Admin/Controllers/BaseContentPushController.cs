/*
 * Serves as a generic, abstract admin MVC controller base for pushing content items of type
 * TModel, guarded by module licensing and the "BaseContentPush"/"Manage" admin permission. The
 * constructor passes the push logic and logger to AdminSubordinateController and keeps every other
 * injected service in a readonly field for the controller's actions. It names the data-permission
 * controller and action, and turns the index instruction factory into a single provider. The two
 * GET actions implement the site constraint interfaces for TModel. One finds the site that owns
 * the content's node. The other picks the source site id, preferring the content's own site when
 * that is the current site.
 */
using DradeZo.Foundation;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 基础内容推送控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("BaseContentPush", "Manage")]
    [Area("ContentManage")]
    public abstract partial class
        BaseContentPushController<TModel, TLogic, TBaseContentLogic> :
        AdminSubordinateController<TModel, TLogic>,
        ICustomSiteConstraint<TModel>,
        ICustomSourceSiteIdConstraint<TModel>
        where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        #region constructor

        /// <summary>
        /// 初始化基础内容推送控制器类的新实例
        /// </summary>
        /// <param name="logic">逻辑层对象</param>
        /// <param name="dataExchangeInterfaceLogic">数据交换接口逻辑层</param>
        /// <param name="externalSiteLogic">外部站点逻辑层</param>
        /// <param name="siteAllowDesignatedSiteRelationLogic">站点允许交换的站点关系</param>
        /// <param name="dispatchDepartmentLogic">调度部门</param>
        /// <param name="interfaceAllowPushSiteRelationLogic">站点推送策略对应关系</param>
        /// <param name="administratorLogic">管理员逻辑层</param>
        /// <param name="auditProcessStepLogic">审核步骤逻辑层</param>
        /// <param name="contentNodeLogic">内容节点逻辑层</param>
        /// <param name="siteLogic">站点逻辑层</param>
        /// <param name="nodeAllowDesignatedSiteRelationLogic">栏目允许投递的站点逻辑层</param>
        /// <param name="nodePermissionSetLogic">节点权限集合</param>
        /// <param name="videoLogic">视频逻辑层</param>
        /// <param name="publicInformationLogic">公共信息逻辑层</param>
        /// <param name="archiveLogic">存档逻辑层</param>
        /// <param name="photoLogic">图片逻辑层</param>
        /// <param name="nodePermissionSetRelationLogic">节点权限集合关系逻辑层</param>
        /// <param name="contentLogic">基础信息逻辑层</param>
        /// <param name="noticeRemindHelper">推送提醒实体类</param>
        /// <param name="baseContentLogicTModel">公用逻辑类</param>
        /// <param name="contentManager">内容管理集线器</param>
        /// <param name="siteProvider">站点提供程序</param>
        /// <param name="purviewHelper">权限辅助类</param>
        /// <param name="indexInstructionProviderFactory">索引指令提供程序工厂</param>
        /// <param name="logger">日志记录器</param>
        /// <param name="staticHtmlContentHelper">静态化内容辅助类</param>
        /// <param name="contentMoldLogic">内容模型逻辑层</param>
        /// <param name="extendFieldLogic">扩展字段逻辑层</param>
        /// <param name="serviceScopeFactory">服务范围工厂</param>
        /// <param name="articleLogic">文章逻辑层</param>
        /// <param name="baseContentLogicHelper">基础内容逻辑帮助类</param>
        /// <param name="allowCrossMoldPushTargetContentMoldLogic">内容模型允许跨模型推送的内容模型</param>
        /// <param name="baseContentPushLogicHelper">基础内容推送逻辑帮助类</param>
        /// <param name="asyncHelper">异步辅助类</param>
        /// <param name="interfaceAllowDesignatedSiteRelationLogic">数据交换接口允许交换的站点关系</param>
        public BaseContentPushController(
            TLogic logic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ExternalSiteLogic externalSiteLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic,
            AdministratorLogic administratorLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic contentNodeLogic,
            SiteLogic siteLogic,
            NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic,
            PhotoLogic photoLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentLogic contentLogic,
            NoticeRemindHelper noticeRemindHelper,
            BaseContentLogic<TModel> baseContentLogicTModel,
            ContentManager contentManager, ISiteProvider siteProvider, PurviewHelper purviewHelper,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ILogger<BaseContentPushController<TModel, TLogic, TBaseContentLogic>> logger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            ContentMoldLogic contentMoldLogic,
            ContentExtendFieldLogic extendFieldLogic,
            IServiceScopeFactory serviceScopeFactory,
            ArticleLogic articleLogic,
            BaseContentLogicHelper baseContentLogicHelper,
            AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic,
            BaseContentPushLogicHelper baseContentPushLogicHelper,
            AsyncHelper asyncHelper, 
            InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic)
            : base(logic, logger)
        {
            // These two names match the arguments of the AdminAuthorize attribute on the class, so
            // data-level permission checks use the same controller/action pair as the access check
            // on the class.
            DataPurviewControllerName = "BaseContentPush";
            DataPurviewActionName = "Manage";
            // Each remaining constructor argument is copied into a readonly field of the same
            // name. The `logic` argument is the exception: it goes to the base constructor and
            // gets no field here.
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.externalSiteLogic = externalSiteLogic;
            this.siteAllowDesignatedSiteRelationLogic = siteAllowDesignatedSiteRelationLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.interfaceAllowPushSiteRelationLogic = interfaceAllowPushSiteRelationLogic;
            this.administratorLogic = administratorLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.siteLogic = siteLogic;
            this.nodeAllowDesignatedSiteRelationLogic = nodeAllowDesignatedSiteRelationLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.articleLogic = articleLogic;
            this.videoLogic = videoLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.baseContentLogicTModel = baseContentLogicTModel;
            this.noticeRemindHelper = noticeRemindHelper;
            this.contentManager = contentManager;
            this.siteProvider = siteProvider;
            this.purviewHelper = purviewHelper;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            // The factory is called once per controller instance, and only the provider it returns
            // is kept. The factory itself is not stored, so every later index instruction from
            // this controller goes through this one provider.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider();
            this.contentMoldLogic = contentMoldLogic;
            // ExtendFieldLogic is a get-only auto-property rather than a private field, so it can
            // only be set here in the constructor. Derived controllers can read it because it is
            // protected.
            ExtendFieldLogic = extendFieldLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.baseContentLogicHelper = baseContentLogicHelper;
            // The logger also goes to the base constructor. This copy keeps it available to this
            // class under its own closed generic logger type.
            this.logger = logger;
            this.allowCrossMoldPushTargetContentMoldLogic = allowCrossMoldPushTargetContentMoldLogic;
            this.baseContentPushLogicHelper = baseContentPushLogicHelper;
            this.asyncHelper = asyncHelper;
            this.interfaceAllowDesignatedSiteRelationLogic = interfaceAllowDesignatedSiteRelationLogic;
        }

        #endregion constructor

        #region private members

        /// <summary>
        /// All injected collaborators are readonly and assigned only in the constructor, so none of
        /// them can be replaced after construction. Each controller instance keeps the instances
        /// handed to it by dependency injection.
        /// </summary>
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;
        private readonly ExternalSiteLogic externalSiteLogic;
        private readonly SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic;
        private readonly AdministratorLogic administratorLogic;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;
        private readonly ArticleLogic articleLogic;
        private readonly BaseContentLogic<TModel> baseContentLogicTModel;
        private readonly NoticeRemindHelper noticeRemindHelper;
        private readonly ContentManager contentManager;
        private readonly ISiteProvider siteProvider;
        private readonly PurviewHelper purviewHelper;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly BaseContentPushLogicHelper baseContentPushLogicHelper;
        private readonly InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic;
        private readonly NodeLogic contentNodeLogic;
        private readonly SiteLogic siteLogic;
        private readonly NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly VideoLogic videoLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        /// <summary>
        /// This holds the provider built from the factory at construction time, not the factory.
        /// Replacing the provider means changing how the factory is called in the constructor.
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly ILogger<BaseContentPushController<TModel, TLogic, TBaseContentLogic>> logger;
        private readonly AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic;
        private readonly AsyncHelper asyncHelper;
        #endregion private members

        #region 公用常量和字段

        /// <summary>
        /// 内部内容
        /// </summary>
        public const int SendWithinWebsite = 0;

        /// <summary>
        /// 站群缓存的键名
        /// </summary>
        public const string SiteGroupCacheKeyName = "Power::SiteGroupCacheKeyName";

        /// <summary>
        /// 节点缓存的键名
        /// </summary>
        public const string NodeCacheKeyName = "Power::NodeCacheKeyName";

        /// <summary>
        /// 全部投递
        /// </summary>
        public const string AllPushed = "99";

        /// <summary>
        /// 模块名称
        /// </summary>
        protected const string ModuleName = "ContentManage";

        /// <summary>
        /// 节点权限错误信息
        /// </summary>
        protected const string NodePermissionErrorMessage = "没有相关的操作权限！";

        #endregion 公用常量和字段


        #region public method

        /// <summary>
        /// 内容扩展字段逻辑层
        /// </summary>
        protected ContentExtendFieldLogic ExtendFieldLogic { get; }

        /// <summary>
        /// 获取自定义站点Id
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns></returns>
        [HttpGet]
        public int CustomGetSiteConstraint(TModel model)
        {
            // TModel is constrained to IContent, so this cast only yields null when the model
            // itself is null. The check on the next line is therefore what guards against a null
            // model.
            var contentModel = model as IContent;
            // The node lookup runs only when there is a model with a NodeId. In every other case
            // `node` stays null, and no node query is made.
            var node = contentModel != null && contentModel.NodeId != null ? this.contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value) : null;
            // The result falls back to site 1 when the model is null, the model has no NodeId, or
            // no node matches. For example, NodeId 5 stored under site 3 returns 3, while NodeId
            // null returns 1 without a lookup.
            return node?.SiteId ?? 1;

        }

        /// <summary>
        /// 获取自定义源站点Id
        /// </summary>
        /// <param name="model">模型</param>
        /// <returns></returns>
        [HttpGet]
        public int CustomGetSourceSiteIdConstraint(TModel model)
        {
            // This branch is taken only when the content belongs to the site in the current
            // request context, as given by SiteContext.Current. In that case the content's own
            // site is reported as its source.
            if (SiteContext.Current.SiteId == model.BelongSiteId)
            {
                // The equality just checked means BelongSiteId holds the current site's id. The
                // cast therefore returns exactly that id. For example, with current site 2 and
                // BelongSiteId 2, the result is 2.
                return (int)model.BelongSiteId;
            }
            else
            {
                // For content belonging to another site, the source is chosen in this order:
                // SourceSiteId, then ExternalSourceSiteId, then 0. For example, with current site
                // 2, BelongSiteId 4, SourceSiteId null and ExternalSourceSiteId 7, the result is
                // 7. With both ids null, it is 0.
                return model?.SourceSiteId ?? model?.ExternalSourceSiteId ?? 0;
            }
        }


        #endregion public method
    }
}
