/*
 * Serves the content-management admin home area: it renders the home page with the current site's
 * record, the statistics page and the column navigation views, and sends a column to the admin
 * controller for its content model. Most redirect actions follow one path: nodeId goes to
 * nodeLogic.GetEntity, the node's MoldId (or an explicit moldId) goes to
 * contentMoldLogic.GetEntity, and the model's MoldType enum name becomes the target controller of
 * RedirectToAdminAction. Request values such as pagesourcetype are read here and forwarded
 * unchanged as route values. All dependencies are injected once through the constructor and kept
 * in readonly fields shared by every action of this partial class.
 */
using System;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using System.Linq.Expressions;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容管理模块的内容后台首页
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("BaseContent", "Manage")]
    [Area("ContentManage")]
    public partial class ContentHomeController : AdminBaseController
    {
        /// <summary>
        /// Used by InitUpdateStatisticData to reset the stored statistic values for the whole data
        /// set.
        /// </summary>
        private readonly StatisticalRecordLogic statisticalRecordLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        /// <summary>
        /// Resolves a content model id to its record, whose MoldType picks the controller that
        /// redirect actions target.
        /// </summary>
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly SiteLogic siteLogic;
        /// <summary>
        /// Loads columns (nodes) by id or by predicate; a node's MoldId links it to its bound
        /// content model.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly ArticleLogic articleLogic;
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly VideoLogic videoLogic;
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;

        /// <summary>
        /// One generic content logic per content model type (article, photo, video, generic
        /// content, public information, archive), each closed over its own entity type.
        /// </summary>
        private readonly BaseContentLogic<Article> baseContentLogicArticle;
        private readonly BaseContentLogic<Photo> baseContentLogicPhoto;
        private readonly BaseContentLogic<Video> baseContentLogicVideo;
        private readonly BaseContentLogic<Content> baseContentLogicContent;
        private readonly BaseContentLogic<PublicInformation> baseContentLogicPublicInformation;
        private readonly BaseContentLogic<Archive> baseContentLogicArchive;

        private readonly NodeLogicHelper nodeLogicHelper;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly RabbitMQHelper rabbitMqHelper;
        private readonly KnowledgeRepositoryHelper knowledgeRepositoryHelper;
        private readonly IManagerProvider managerProvider;
        private readonly ISiteProvider siteProvider;
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        /// <summary>
        /// Answers site-level permission checks given as a module, resource and action triple, used
        /// by Navigation to set view flags.
        /// </summary>
        private readonly PurviewHelper purviewHelper;
        private readonly IStaticHtmlProvider staticHtmlProvider;
        private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly AsyncHelper asyncHelper;
        private readonly NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic;
        private readonly NodeExistsPendingAuditLogic nodeExistsPendingAuditLogic;
        

        /// <summary>
        /// Every parameter comes from the dependency container; the logger goes to
        /// AdminBaseController and each other argument is stored in the field of the same name.
        /// </summary>
        public ContentHomeController(
            StatisticalRecordLogic statisticalRecordLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            ContentMoldLogic contentMoldLogic,
            SiteLogic siteLogic,
            NodeLogic nodeLogic,
            ArticleLogic articleLogic,
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic,
            PhotoLogic photoLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentLogic contentLogic,
            BaseContentLogic<Article> baseContentLogicArticle,
            BaseContentLogic<Photo> baseContentLogicPhoto,
            BaseContentLogic<Video> baseContentLogicVideo,
            BaseContentLogic<Content> baseContentLogicContent,
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            BaseContentLogic<Archive> baseContentLogicArchive,
            NodeLogicHelper nodeLogicHelper,
            BaseContentLogicHelper baseContentLogicHelper,
            RabbitMQHelper rabbitMQHelper,
            KnowledgeRepositoryHelper knowledgeRepositoryHelper,
            IManagerProvider managerProvider,
            ISiteProvider siteProvider,
            IUrlCacheKeyProvider urlCacheKeyProvider,
            PurviewHelper purviewHelper,
            IStaticHtmlProvider staticHtmlProvider,
            ILogger<ContentHomeController> logger,
            IDataBaseOutputCacheProvider dataBaseOutputCacheProvider
            ,NodePermissionSetLogic nodePermissionSetLogic
            , AsyncHelper asyncHelper
            , NodeExistsPendingAuditCommentLogic nodeExistsPendingAuditCommentLogic
            , NodeExistsPendingAuditLogic nodeExistsPendingAuditLogic

            ) : base(logger)
        {
            this.statisticalRecordLogic = statisticalRecordLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.nodeLogic = nodeLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.videoLogic = videoLogic;
            this.articleLogic = articleLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;

            this.baseContentLogicArticle = baseContentLogicArticle;
            this.baseContentLogicPhoto = baseContentLogicPhoto;
            this.baseContentLogicVideo = baseContentLogicVideo;
            this.baseContentLogicContent = baseContentLogicContent;
            this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
            this.baseContentLogicArchive = baseContentLogicArchive;

            this.nodeLogicHelper = nodeLogicHelper;
            this.baseContentLogicHelper = baseContentLogicHelper;
            // The parameter name differs from the field name only in letter case, so the
            // assignment needs no this. qualifier to tell them apart.
            rabbitMqHelper = rabbitMQHelper;
            this.knowledgeRepositoryHelper = knowledgeRepositoryHelper;
            this.managerProvider = managerProvider;
            this.siteProvider = siteProvider;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.purviewHelper = purviewHelper;
            this.staticHtmlProvider = staticHtmlProvider;
            this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.asyncHelper = asyncHelper;
            this.nodeExistsPendingAuditCommentLogic = nodeExistsPendingAuditCommentLogic;
            this.nodeExistsPendingAuditLogic = nodeExistsPendingAuditLogic;
            
        }

        /// <summary>
        /// 内容管理后台首页
        /// </summary>
        [HttpGet]
        public ActionResult Index()
        {
            // GetIndexPermission is defined elsewhere in this partial class; its result is passed
            // to the view through ViewBag.IsPermission.
            ViewBag.IsPermission = GetIndexPermission();
            // The site id comes from the ambient SiteContext of the current request, so the page
            // always shows the site the administrator is working in.
            var siteId = SiteContext.Current.SiteId;
            var siteConfig = siteLogic.GetEntity(siteId);
            // The site record returned by siteLogic is the view model; no separate view-model type
            // is built.
            return View(siteConfig);
        }


        /// <summary>
        /// 统计数据管理页面
        /// </summary>
        [AdminAuthorize]
        [HttpGet]
        public ActionResult StatisticData()
        {
            return View();
        }

        /// <summary>
        /// 重新初始化内容统计数据：将所有记录的统计数据类型的统计值设为 0 或 1
        /// </summary>
        [AdminAuthorize]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult InitUpdateStatisticData()
        {
            // The reset runs synchronously inside the request, and the plain text "success" is
            // what the page script receives once it finishes.
            statisticalRecordLogic.InitUpdateStatisticData();
            return Content("success");
        }

        /// <summary>
        /// 栏目资源管理器
        /// </summary>
        /// <param name="nodeId">根据栏目编号展开相应的内容栏目的子级列表</param>
        /// <param name="includeArchivedNode">节点是否包含已归档栏目</param>
        /// <param name="onlyOpenStatusNode">仅包含开放状态栏目</param>
        [HttpGet]
        public ActionResult Navigation(int? nodeId, string viewName, bool includeArchivedNode = true, bool onlyOpenStatusNode = false)
        {
            // ViewBag.nodeId is set only when a column id is supplied, so the view can tell an
            // explicit starting column from none.
            if (nodeId != null)
            {
                ViewBag.nodeId = nodeId;
            }

            // Both checks run against the current site; the view uses the two booleans to decide
            // whether to offer the shared data center and the special-topic sections.
            var isDataCenterAuthorized = purviewHelper.SiteAuthorize("DataCenter", "SiteSharedData", "Collection");
            var specialAuthorize = purviewHelper.SiteAuthorize("ContentManage", "Special", "Manage");


            ViewBag.IsDataCenterAuthorized = isDataCenterAuthorized;
            ViewBag.IsSpecialAuthorized = specialAuthorize;
            // The two filter switches are passed straight to the view, which applies them when it
            // loads the tree; by default archived columns are shown and closed columns are not
            // filtered out.
            ViewBag.IncludeArchivedNode = includeArchivedNode;
            ViewBag.onlyOpenStatusNode = onlyOpenStatusNode;


            // A non-empty viewName renders that alternate view with the same ViewBag data; null or
            // empty falls back to the view named after the action.
            return !string.IsNullOrEmpty(viewName) ? View(viewName) : View();
        }

        /// <summary>
        /// 关联内容栏目列表
        /// </summary>
        /// <param name="nodeId">根据栏目编号展开相应的内容栏目的子级列表</param>
        /// <param name="includeArchivedNode">节点是否包含已归档栏目</param>
        /// <param name="onlyOpenStatusNode">仅包含开放状态栏目</param>
        [HttpGet]
        public ActionResult RelatedContentNavigation(int? nodeId, string viewName, bool includeArchivedNode = true, bool onlyOpenStatusNode = false)
        {
            if (nodeId != null)
            {
                // Only the optional starting column reaches the view; the view choice works as in
                // Navigation.
                ViewBag.nodeId = nodeId;
            }

            return !string.IsNullOrEmpty(viewName) ? View(viewName) : View();
        }


        /// <summary>
        /// 关联知识库栏目列表
        /// </summary>
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [HttpGet]
        public ActionResult RelatedKnowledgeRepositoryNavigation()
        {
            return View();
        }

        /// <summary>
        /// 转发栏目资源管理器
        /// </summary>
        /// <param name="nodeId">根据栏目编号展开相应的内容栏目的子级列表</param>
        [HttpGet]
        public ActionResult SendNavigation(int nodeId)
        {
            // viewName is forced empty, so the default Navigation view is used, while
            // includeArchivedNode and onlyOpenStatusNode take their defaults of true and false.
            return RedirectToAdminAction("Navigation", new { nodeId = nodeId, viewName = string.Empty });
        }

        /// <summary>
        /// 创建内容跳转
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        /// <param name="isLink">链接类型为“转向内部地址”时是否需要转向</param>
        [ExistsNode]
        [HttpGet]
        public ActionResult CreateContent(int nodeId, bool? isLink)
        {
            // pagesourcetype is read from the request rather than bound as a parameter and is
            // forwarded unchanged so the target page knows where the user came from.
            string pagesourcetype = Request.Get("pagesourcetype");
            var node = nodeLogic.GetEntity(nodeId);
            // When the node has no bound model the model lookup is skipped, and a null model ends
            // the request with 404 instead of a redirect.
            var moldtype = node.MoldId == null ? null : contentMoldLogic.GetEntity(node.MoldId.Value);
            if (moldtype == null)
            {
                return NotFound();
            }
            // The enum member name of MoldType becomes the controller name: a node bound to model
            // type X is sent to X's Create action with nodeId, isLink and pagesourcetype.
            return RedirectToAdminAction("Create", moldtype.MoldType.ToString(), new { nodeId = nodeId, isLink = isLink, pagesourcetype = pagesourcetype });
        }

        /// <summary>
        /// 内容列表跳转
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        /// <param name="moldId">当前栏目绑定的发布模型编号</param>
        /// <param name="moldType">当前栏目绑定的发布模型类型</param>
        [ExistsNode]
        [HttpGet]
        public ActionResult ContentList(int nodeId, string moldId, string moldType)
        {
            // No lookup is done here: the caller's moldType string is used directly as the
            // controller name and moldId is forwarded as a string.
            return RedirectToAdminAction("SelectContent", moldType, new { nodeId = nodeId, moldId = moldId });
        }

        /// <summary>
        /// 管理内容跳转
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        /// <param name="moldId">当前栏目绑定的发布模型编号</param>
        /// <param name="status">内容状态</param>
        [ExistsNode]
        [HttpGet]
        public ActionResult ManageContent(int nodeId, int moldId, int? status)
        {
            var node = nodeLogic.GetEntity(x => x.NodeId == nodeId);
            // A positive moldId selects that model; zero or a negative value falls back to the
            // node's own MoldId, whose Value requires the node to have a bound model.
            var moldtype = moldId > 0 ? contentMoldLogic.GetEntity(x => x.MoldId == moldId) : contentMoldLogic.GetEntity(x => x.MoldId == node.MoldId.Value);
            string pagesourcetype = Request.Get("pagesourcetype");
            // The resolved model's id is forwarded, not the raw argument: for moldId=0 on a node
            // bound to model 7 the redirect carries moldId=7.
            return RedirectToAdminAction("Manage", moldtype.MoldType.ToString(), new { nodeId = nodeId, status = status, moldId = moldtype.MoldId, pagesourcetype = pagesourcetype });
        }


        /// <summary>
        /// 关联内容栏目列表，用于从其他栏目中筛选跟当前栏目模型相同的内容
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        /// <param name="moldId">当前栏目绑定的发布模型编号(不传入此参数,则根据栏目编号来查)</param>
        /// <param name="status">内容状态</param>
        [ExistsNode]
        [HttpGet]
        public ActionResult RelatedManageContent(int nodeId, int moldId, int? status)
        {
            var node = nodeLogic.GetEntity(nodeId);
            // Same resolution as ManageContent, but through the id overloads of GetEntity instead
            // of predicates.
            var moldtype = moldId > 0 ? contentMoldLogic.GetEntity(moldId) : contentMoldLogic.GetEntity(node.MoldId.Value);

            string pagesourcetype = Request.Get("pagesourcetype");

            // Both values stay raw strings and are forwarded as is; they name content the target
            // list should leave out, such as the item being edited.
            string noDisplayContentId = Request.Get("noDisplayContentId");
            string noDisplayBaseMoldId = Request.Get("noDisplayBaseMoldId");
          
            // The enum is sent twice: its name selects the controller and its integer value
            // travels as the moldType route value; the shorthand members take their route names
            // from the local variables.
            return RedirectToAdminAction("RelatedContentManage", moldtype.MoldType.ToString(), new { nodeId = nodeId, status = status, moldId = moldtype.MoldId, moldType=(int)moldtype.MoldType,pagesourcetype, noDisplayContentId, noDisplayBaseMoldId});
        }

        /// <summary>
        /// 内容导出页面跳转
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        [ExistsNode]
        [HttpGet]
        public ActionResult ExportExcelManage(int nodeId)
        {
            var node = nodeLogic.GetEntity(nodeId);
            // Unlike ManageContent there is no moldId argument, so the node's own bound model is
            // always used and must be set.
            var moldtype = contentMoldLogic.GetEntity(node.MoldId.Value);
            return RedirectToAdminAction(
                "ExportExcelManage",
                moldtype.MoldType.ToString(),
                new
                {
                    nodeId = nodeId,
                    moldId = moldtype.MoldId
                });
        }

        /// <summary>
        /// 知识库管理跳转
        /// </summary>
        /// <param name="nodeId">栏目编号</param>
        /// <param name="moldId">当前栏目绑定的发布模型编号</param>
        /// <param name="status">内容状态</param>
        [NotSiteConstraintDataPurview]
        [AllowAnyRole]
        [HttpGet]
        public ActionResult KnowledgeRepositoryList(int nodeId, int moldId, int? status)
        {
            var node = nodeLogic.GetEntity(nodeId);
            // A positive moldId again overrides the node's own model, as in RelatedManageContent.
            var moldtype = moldId > 0 ? contentMoldLogic.GetEntity(moldId) : contentMoldLogic.GetEntity(node.MoldId.Value);
            string pagesourcetype = Request.Get("pagesourcetype");
            string noDisplayContentId = Request.Get("noDisplayContentId");
            string noDisplayBaseMoldId = Request.Get("noDisplayBaseMoldId");
            // A missing ShowNodeData becomes "false"; a present value is parsed with bool.Parse,
            // which accepts only true or false in any letter case and throws FormatException for
            // anything else, such as "1".
            bool showNodeData = bool.Parse(Request.Get("ShowNodeData") ?? "false");
            // Forwards the same values as RelatedManageContent plus showNodeData to the model
            // controller's KnowledgeRepositoryRetrieval action.
            return RedirectToAdminAction("KnowledgeRepositoryRetrieval", moldtype.MoldType.ToString(), new { nodeId = nodeId, status = status, moldId = moldtype.MoldId, moldType=(int)moldtype.MoldType,pagesourcetype, noDisplayContentId, noDisplayBaseMoldId,showNodeData});
        }
    }
}
