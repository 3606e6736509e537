/*
 * Generic front-end content controller that derived controllers specialize with a content model,
 * its service and its logic class. The constructor keeps most injected dependencies in private
 * readonly fields and exposes a few as protected properties for subclasses. It also builds the
 * index instruction provider itself from a factory. AddContent lets a logged-in user with
 * contribute permission choose a content type: it collects the distinct mold types of open,
 * unarchived content nodes in the current site, leaving out public-information molds, and renders
 * a selection page. Small private helpers read the member-center position from the request's pos
 * value and the action name from route data, each falling back to a caller-given default.
 */
using System;
using System.Dynamic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DepartmentManage.Services;
using DradeZo.Foundation.Principal;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.Weibo;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.Common.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 内容控制器
    /// 通过继承此类获得常用CURD的Action方法
    /// </summary>
    /// <typeparam name="TModel">对应的模型类型</typeparam>
    /// <typeparam name="TService">对应的服务类</typeparam>
    /// <typeparam name="TLogic">对应的逻辑类</typeparam>
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    [FrontPageAuthorize]
    public partial class BaseContentController<TModel, TService, TLogic> : FrontController where TModel : class, IContent, new()
        where TService : ContentBaseService<TModel>
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// 内容扩展属性逻辑层
        /// </summary>
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;

        /// <summary>
        /// 站点服务类
        /// </summary>
        private readonly SiteService siteService;

        /// <summary>
        /// 节点逻辑类
        /// </summary>
        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// 节点服务类
        /// </summary>
        private readonly NodeService nodeService;

        /// <summary>
        /// 内容模型服务类
        /// </summary>
        private readonly ContentMoldService contentMoldService;

        /// <summary>
        /// 节点权限集逻辑类
        /// </summary>
        private readonly NodePermissionSetLogic nodePermissionSetLogic;

        /// <summary>
        /// 内容基本服务类
        /// </summary>
        private readonly ContentBaseService<TModel> contentBaseService;

        /// <summary>
        /// 视频逻辑类
        /// </summary>
        private readonly VideoLogic videoLogic;

        /// <summary>
        /// 文章
        /// </summary>
        private readonly ArticleLogic articleLogic;

        /// <summary>
        /// 信息公开逻辑层
        /// </summary>
        private readonly PublicInformationLogic publicInformationLogic;

        /// <summary>
        /// 档案逻辑层
        /// </summary>
        private readonly ArchiveLogic archiveLogic;

        /// <summary>
        /// 管理员服务提供类
        /// </summary>
        private readonly IManagerProvider managerProvider;
        /// <summary>
        /// 通知管理
        /// </summary>
        private readonly NotificationManager notificationManager;
        /// <summary>
        /// 音视频转换服务
        /// </summary>
        private readonly IMediaConverterProvider mediaConverterProvider;
        /// <summary>
        /// 用户提供类
        /// </summary>
        private readonly IUserProvider userProvider;
        /// <summary>
        /// 消息管理
        /// </summary>
        private readonly IMessageManagerProvider messageManagerProvider;
        /// <summary>
        /// 栏目字段权限表逻辑层
        /// </summary>
        private readonly FieldPermissionLogic fieldPermissionLogic;

        /// <summary>
        /// 图片逻辑类
        /// </summary>
        private readonly PhotoLogic photoLogic;

        /// <summary>
        /// 内容基础逻辑辅助类
        /// </summary>
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly ContentLogic contentLogic;
        /// <summary>
        /// Not injected directly; the constructor creates it from the injected factory using the
        /// database implementation type.
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;
        /// <summary>
        /// 内容静态化辅助逻辑工具
        /// </summary>
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly RelatedContentRelationService relatedContentRelationService;
        /// <summary>
        /// The same logger instance is also passed to the base controller; this field keeps a
        /// reference typed to this class.
        /// </summary>
        private readonly ILogger<BaseContentController<TModel, TService, TLogic>> logger;
        private readonly IGlobalDepartmentProvider globalDepartmentProvider;
        /// <summary>
        /// 网站逻辑层
        /// </summary>
        private readonly SiteLogic siteLogic;
        /// <summary>
        /// 节点收录关系逻辑层
        /// </summary>
        private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
        /// <summary>
        /// 内容管理扩展字段服务类
        /// </summary>
        private readonly ContentManageExtendFieldService contentManageExtendFieldService;

        /// <summary>
        /// 字段用户限制表逻辑层
        /// </summary>
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public BaseContentController(FieldPermissionLogic fieldPermissionLogic,
            ContentExtendFieldLogic contentExtendFieldLogic, SiteService siteService, NodeLogic nodeLogic,
            NodeService nodeService, UserLikesRecordService userLikesRecordService,
            UserFavoritesRecordService userFavoritesRecordService,
            ContentExtendFieldService contentExtendFieldService,
            NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService,
            NodePermissionSetLogic nodePermissionSetLogic, ContentBaseService<TModel> contentBaseService,
            TLogic contentBaseLogic, VideoLogic videoLogic, ArticleLogic articleLogic,
            PublicInformationLogic publicInformationLogic, PhotoLogic photoLogic,
            IManagerProvider managerProvider, NotificationManager notificationManager,
            IMediaConverterProvider mediaConverterProvider, IUserProvider userProvider,
            IMessageManagerProvider messageManagerProvider, IPowerCache powerCache,
            ILogger<BaseContentController<TModel, TService, TLogic>> logger,
            BaseContentLogicHelper baseContentLogicHelper, ContentLogic contentLogic,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            StaticHtmlContentHelper staticHtmlContentHelper, RelatedContentRelationService relatedContentRelationService, IGlobalDepartmentProvider globalDepartmentProvider, ArchiveLogic archiveLogic, SiteLogic siteLogic, NodeCollectRelationLogic nodeCollectRelationLogic, ContentManageExtendFieldService contentManageExtendFieldService, FieldUserPermissionLogic fieldUserPermissionLogic)
            : base(powerCache, logger)
        {
            // These four dependencies, plus the TLogic instance at ContentBaseLogic, are stored in
            // protected get-only properties so derived controllers can use them; every other
            // dependency stays in a private field.
            UserLikesRecordService = userLikesRecordService;
            UserFavoritesRecordService = userFavoritesRecordService;
            ContentExtendFieldService = contentExtendFieldService;
            NodeReferenceRelationService = nodeReferenceRelationService;
            this.fieldPermissionLogic = fieldPermissionLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.siteService = siteService;
            this.nodeLogic = nodeLogic;
            this.nodeService = nodeService;
            this.contentMoldService = contentMoldService;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.contentBaseService = contentBaseService;
            // Exposed with the subclass's own TLogic type, so derived actions can call members
            // beyond those of BaseContentLogic<TModel> without casting.
            ContentBaseLogic = contentBaseLogic;
            this.videoLogic = videoLogic;
            this.articleLogic = articleLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.photoLogic = photoLogic;
            this.managerProvider = managerProvider;
            this.notificationManager = notificationManager;
            this.mediaConverterProvider = mediaConverterProvider;
            this.userProvider = userProvider;
            this.messageManagerProvider = messageManagerProvider;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.contentLogic = contentLogic;
            // The factory call runs once per controller instance, and only the resulting provider
            // is kept; the factory itself is not stored.
            this.indexInstructionProvider =
                indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.relatedContentRelationService = relatedContentRelationService;
            this.logger = logger;
            this.globalDepartmentProvider = globalDepartmentProvider;
            this.archiveLogic = archiveLogic;
            this.siteLogic = siteLogic;
            this.nodeCollectRelationLogic = nodeCollectRelationLogic;
            this.contentManageExtendFieldService = contentManageExtendFieldService;
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
        }
        #endregion 构造函数

        #region 常用属性

        /// <summary>
        /// 用户赞记录服务
        /// </summary>
        protected UserLikesRecordService UserLikesRecordService { get; }

        /// <summary>
        /// 用户收藏记录服务
        /// </summary>
        protected UserFavoritesRecordService UserFavoritesRecordService { get; }

        /// <summary>
        /// 内容扩展属性服务
        /// </summary>
        protected ContentExtendFieldService ContentExtendFieldService { get; }

        /// <summary>
        /// 节点引用关系服务类
        /// </summary>
        protected NodeReferenceRelationService NodeReferenceRelationService { get; }

        /// <summary>
        /// 内容基础逻辑类
        /// </summary>
        protected TLogic ContentBaseLogic { get; }

        #endregion 常用属性
        /// <summary>
        /// 请求添加内容
        /// </summary>
        /// <returns></returns>
        [UserLoginAuthentication, HttpGet]
        public ActionResult AddContent()
        {
            // A user without contribute permission gets a 404 response rather than the type
            // selection page.
            if (!contentBaseService.CheckUserContributePermission())
            {
                return NotFound();
            }
            // Only nodes of the current site are considered; the filter below compares each node's
            // SiteId with this value.
            var siteId = SiteContext.Current.SiteId;
            // First pass over molds: the ids of every mold that is not of the public-information
            // type, used only to look up Mold objects for the nodes.
            var moldIds = contentMoldService.GetMany(o => o.MoldType != MoldType.PublicInformation)
                .Select(m => m.MoldId)
                .ToArray();
            // Starts from an always-true predicate so each following condition can be And-ed onto
            // it.
            var filter = PredicateBuilder.True<Node>();
            // Keeps content nodes of this site that are open and not archived.
            filter = filter.And(n => n.SiteId == siteId && n.NodeType == NodeType.Content && n.NodeStatus == NodeStatus.Open && n.Archived == false);
            // Also drops nodes flagged IsParentAndContentChangeless and nodes with no mold, so
            // every remaining node has a MoldId.
            filter = filter.And(n => n.IsParentAndContentChangeless == false && n.MoldId != null);
            // The combined filter is applied to the collection returned by GetAll and materialized
            // into a list that the next steps change.
            var nodes = nodeService.GetAll().AsQueryable().Where(filter).ToList();
            // Loads the mold objects for the ids from the first pass, so public-information molds
            // are absent from this set.
            var moldListData = contentMoldService.GetMany(m => moldIds.Contains(m.MoldId));
            // Every node still has a MoldId after the filter, so each one gets a Mold attached
            // here.
            nodes.Where(n => n.MoldId.HasValue).ToList()
                .ForEach(n =>
                {
                    // A node whose mold is of the public-information type, or whose mold was not
                    // loaded, finds no match and gets a null Mold.
                    n.Mold = moldListData.FirstOrDefault(o => o.MoldId == n.MoldId.Value);
                });

            // moldIds is reassigned to the molds actually used by eligible nodes; nodes with a
            // null Mold are skipped. Several nodes sharing one mold repeat its id, which the
            // Contains check below tolerates.
            moldIds = nodes.Where(m => m.MoldId.HasValue && m.Mold != null && m.Mold.MoldType != MoldType.PublicInformation).Select(i => i.MoldId.Value).ToArray();
            // Second lookup, so only molds reachable through an eligible node remain.
            var moldList = contentMoldService.GetMany(x => moldIds.Contains(x.MoldId)).ToList();
            // Reduces molds to their type and orders by the enum's integer value. For example,
            // three nodes whose molds are M1, M2 and M3, where M1 and M3 share a type, yield two
            // entries.
            var moldTypeList = moldList.Select(n => n.MoldType).Distinct().OrderBy(n => (int)n).ToList();
            // The view receives only mold types, not node or mold ids.
            ViewBag.MoldList = moldTypeList;
            // Pos is the raw request value and is null when the request has no pos.
            ViewBag.Pos = Request.Get("pos");
            // Unlike Pos, the identifier always has a value, using MySubmissionList when pos is
            // absent.
            ViewBag.NodeIdentifier = Request.Get("pos") ?? "MySubmissionList";
            // Fixed shared template path for every content type that derives from this controller.
            return TemplateView("_Common/ContentManage/Shared/投稿类型选择页.cshtml");
        }

        /// <summary>
        /// 会员中心的当前位置：请求的 pos，没有时为 defaultPos
        /// </summary>
        private string GetPosString(string defaultPos)
        {
            // Reads the same pos key as GetNodeIdString; the two differ only in the default the
            // caller passes.
            return Request.Get("pos") ?? defaultPos;
        }

        /// <summary>
        /// 会员中心的栏目标识：请求的 pos，没有时为 defaultIdentifier
        /// </summary>
        private string GetNodeIdString(string defaultIdentifier)
        {
            // Returns the request's pos value when present; otherwise defaultIdentifier.
            return Request.Get("pos") ?? defaultIdentifier;
        }

        /// <summary>
        /// 当前操作名，没有时为 defaultActionName
        /// </summary>
        private string GetActionName(string defaultActionName)
        {
            // The as cast gives null when the route has no action value or it is not a string, and
            // the default is then returned.
            return RouteData.Values["action"] as string ?? defaultActionName;
        }
    }
}
