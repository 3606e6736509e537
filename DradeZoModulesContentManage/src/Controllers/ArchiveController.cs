/*
 * Serves archive content on the public site and adds archive-specific rules to the shared
 * back-office content actions. Index loads an archive, either from the request's Items bag or by
 * id, or swaps in temporary preview data. It checks that the archive is visible and belongs to the
 * requested node, then validates the page number, builds titles, paging URLs and related content,
 * and renders the chosen template. VisualizationViewIndex chooses an archive and hands off to
 * Index. CheckPassword and DownloadArchiveFile apply the same visibility, download and
 * RSA-password checks; the first returns a JSON verdict and the second streams the file.
 */
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    ///     档案控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [PreventCrossSite]
    [Area("ContentManage")]
    [FrontPageAuthorize]
    public class ArchiveController : BaseContentController<Archive, ArchiveService, ArchiveLogic>
    {
        /// <summary>
        /// Services used by this controller's own actions; many of the same instances are also
        /// handed to the base content controller.
        /// </summary>
        private readonly ArchiveService archiveService;
        private readonly ArticleCommentService articleCommentService;
        private readonly ArticleExtend articleExtend;
        private readonly ArchiveHistoryLogic archiveHistoryLogic;
        private readonly ContentManageExtendFieldService contentManageExtendFieldService;
        private readonly ContentMoldService contentMoldService;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly ContentServiceHelper contentServiceHelper;
        private readonly IDownloadProvider downloadProvider;
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;
        private readonly NodeReferenceRelationService nodeReferenceRelationService;
        private readonly NodeService nodeService;
        private readonly PathHelper pathHelper;
        private readonly SiteContentManageConfigService siteContentManageConfigService;
        private readonly SigninLogService signinLogService;
        private readonly TemporaryPreviewDataService temporaryPreviewDataService;
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        private readonly IUserProvider userProvider;

        #region 构造函数

        /// <summary>
        /// Most dependencies are forwarded to the base controller; only the ones this class calls
        /// directly are kept in fields below.
        /// </summary>
        public ArchiveController(FieldPermissionLogic fieldPermissionLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            ContentServiceHelper contentServiceHelper, TemporaryPreviewDataService temporaryPreviewDataService, SiteService siteService,
            NodeLogic nodeLogic, NodeService nodeService, UserLikesRecordService userLikesRecordService, UserFavoritesRecordService userFavoritesRecordService,
            ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, ArchiveService archiveService,
            ArticleCommentService articleCommentService, ArchiveHistoryLogic archiveHistoryLogic, SiteContentManageConfigService siteContentManageConfigService,
            ContentMoldService contentMoldService, NodePermissionSetLogic nodePermissionSetLogic, ContentBaseService<Archive> archiveContentBaseService, ArchiveLogic contentBaseLogic,
            VideoLogic videoLogic, ArticleLogic articleLogic, PublicInformationLogic publicInformationLogic,
            IManagerProvider managerProvider, PhotoLogic photoLogic, ArticleExtend articleExtend, NotificationManager notificationManager,
            IUrlCacheKeyProvider urlCacheKeyProvider, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IDownloadProvider downloadProvider, IMediaConverterProvider mediaConverterProvider, IUserProvider userProvider,
            IMessageManagerProvider messageManagerProvider, IPowerCache powerCache, ILogger<ArchiveController> logger, SigninLogService signinLogService,
            BaseContentLogicHelper baseContentLogicHelper, ContentLogic contentLogic, IIndexInstructionProviderFactory indexInstructionProviderFactory,
            StaticHtmlContentHelper staticHtmlContentHelper, RelatedContentRelationService relatedContentRelationService, PathHelper pathHelper, IGlobalDepartmentProvider globalDepartmentProvider,
            ArchiveLogic archiveLogic, SiteLogic siteLogic, NodeCollectRelationLogic nodeCollectRelationLogic, ContentManageExtendFieldService contentManageExtendFieldService,
            FieldUserPermissionLogic fieldUserPermissionLogic) : base(
                fieldPermissionLogic, contentExtendFieldLogic, siteService, nodeLogic, nodeService, userLikesRecordService, userFavoritesRecordService, contentExtendFieldService, nodeReferenceRelationService,
                contentMoldService, nodePermissionSetLogic,
                archiveContentBaseService, contentBaseLogic, videoLogic, articleLogic,
                publicInformationLogic, photoLogic, managerProvider,
                notificationManager, mediaConverterProvider, userProvider, messageManagerProvider, powerCache, logger,
                baseContentLogicHelper, contentLogic, indexInstructionProviderFactory,
                staticHtmlContentHelper, relatedContentRelationService,
                globalDepartmentProvider, archiveLogic, siteLogic, nodeCollectRelationLogic, contentManageExtendFieldService, fieldUserPermissionLogic)
        {
            this.contentServiceHelper = contentServiceHelper;
            this.temporaryPreviewDataService = temporaryPreviewDataService;
            this.nodeService = nodeService;
            this.archiveService = archiveService;
            this.articleCommentService = articleCommentService;
            this.archiveHistoryLogic = archiveHistoryLogic;
            this.siteContentManageConfigService = siteContentManageConfigService;
            this.contentMoldService = contentMoldService;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.articleExtend = articleExtend;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.downloadProvider = downloadProvider;
            this.userProvider = userProvider;
            this.signinLogService = signinLogService;
            this.nodeReferenceRelationService = nodeReferenceRelationService;
            this.pathHelper = pathHelper;
            this.contentManageExtendFieldService = contentManageExtendFieldService;
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
        }

        #endregion

        #region 前台首页

        /// <summary>
        ///     内容首页
        /// </summary>
        /// <param name="nodeId">栏目ID</param>
        /// <param name="contentId">文章ID</param>
        /// <param name="token">临时内容数据令牌</param>
        /// <param name="isTemporaryPreviewData">是否预览临时数据</param>
        /// <param name="pageId">页码</param>
        [ResponseCache(CacheProfileName = "ContentPage", VaryByQueryKeys = new[] { "all" }, VaryByHeader = "archive.index")]
        [HttpGet]
        public ActionResult Index(int nodeId, int contentId, string token, bool isTemporaryPreviewData = false, string pageId = "")
        {
            if (!string.IsNullOrEmpty(token))
            {
                // Any request carrying a preview token skips server-side caching, so output built
                // from that token's data is not cached for other visitors.
                SetNoServerCaching(HttpContext);
            }
            var service = archiveService;
            var contetModel = new Archive();
            // An archive already placed in the request's Items under "ContetModel" is reused
            // instead of loading it again by contentId.
            if (HttpContext.Items["ContetModel"] != null)
            {
                contetModel = HttpContext.Items["ContetModel"] as Archive;
            }
            else
            {
                contetModel = service.GetEntity(contentId);
            }
            // The node comes from the route's nodeId, not from the archive; the checks below
            // decide whether the archive may be shown under it.
            var node = nodeService.GetNodeWithExtendContent(nodeId);
            ViewBag.NodeIdentifier = node.Identifier;
            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);
            ViewBag.SiteId = node.SiteId;
            ViewBag.IsPreview = isTemporaryPreviewData;
            ViewData["NodeId"] = node.NodeId;
            //临时预览
            Archive tempContent = null;
            if (isTemporaryPreviewData)
            {
                // Preview data is looked up by token, using the configured front preview cache
                // time; if nothing comes back, the normal published-content path below is taken.
                tempContent =
                    temporaryPreviewDataService.GetTemporaryPreviewData<Archive>(token,
                        BaseConfig<ContentManageConfig>.Instance.FrontPreviewCacheTime);
            }
            if (tempContent != null)
            {
                tempContent.Node = node;
                // Preview data for an existing archive (ActualContentId set) that carries no body
                // borrows the stored archive's Content.
                if (tempContent is { ActualContentId: { }, Content: null })
                {
                    tempContent.Content = contetModel.Content;
                }
                contetModel = tempContent;
            }
            else
            {
                // A missing archive, or one that ShowOnFront rejects, gets a 404.
                if (contetModel == null || !contetModel.ShowOnFront())
                {
                    return NotFound();
                }
                if (!contetModel.ShowOnFront())
                {
                    return new ErrorResult("没有相关权限！");
                }
                // When the node references other nodes, an archive from a referenced node is
                // accepted and rewritten to the requested node. For example, an archive in node 7
                // requested through node 3, which references 7, is rendered with NodeId 3.
                if (node.NodeReferenceCount > 0)
                {
                    var extend = nodeReferenceRelationService.GetNodeReferenceRelation(node);
                    if (!extend.ContainsKey(contetModel.NodeId.Value) &&
                        contetModel.NodeId != node.NodeId)
                    {
                        return NotFound();
                    }
                    contetModel.NodeId = nodeId;
                    contetModel.Node = node;
                }
                else
                {
                    // Without references, the archive must sit directly in the requested node.
                    if (contetModel.NodeId != node.NodeId)
                    {
                        return NotFound();
                    }
                }
            }
            if (!string.IsNullOrEmpty(contetModel.Content))
            {
                // The editor's page-break tag splits the body, so the number of pieces is the
                // number of pages.
                var array = contetModel.Content.Split(new[] { "_ueditor_page_break_tag_" }, StringSplitOptions.None);
                // An empty pageId means page 1; a non-numeric pageId parses to 0 and gets 404.
                // Two page-break tags give 3 pieces, so
                // pageid 1 to 3 is valid and 4 is not.
                if (!int.TryParse(pageId, out var sid) && string.IsNullOrEmpty(pageId))
                {
                    sid = 1;
                }
                if (sid > array.Length || sid <= 0)
                {
                    return NotFound();
                }
            }
            // Title is the archive title, then the node names from GetNodeLevelDirectory in
            // reversed order, then the site title, all joined by underscores, e.g.
            // "Title_A_B_SiteTitle".
            ViewBag.PageTitle = contetModel.Title + "_" +
                                string.Join("_", nodeService.GetNodeLevelDirectory(node).Select(n => n.NodeName).Reverse()) + "_" +
                                HttpContext.GetCurrentSite().SiteTitle;
            // Extension field definitions come from the node's mold; with no mold, null is passed
            // and only the stored ExtendContent is available to InitExtendContent.
            var extdd = node.MoldId.HasValue
                ? ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value)
                : null;
            contetModel.ExtendContentObject.InitExtendContent(extdd, contetModel.ExtendContent);
            //分页URL处理
            if (isTemporaryPreviewData)
            {
                // For previews, the current URL becomes the paging template by replacing the exact
                // text "pageid=" plus the current pageId with "pageid={pageid}"; a URL without
                // that text is used unchanged.
                var url = Request.GetDisplayUrl().Replace("pageid=" + pageId, "pageid={pageid}");
                ViewBag.PagingUrl = url;
            }
            else
            {
                var contentUrlRule =
                contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, true);
                // Optional route segments of the form {?...{pageid}} are unwrapped, so
                // "a/{id}{?_{pageid}}.html" becomes "a/{id}_{pageid}.html", and
                // "/a/15_{pageid}.html" for content 15 below.
                contentUrlRule = Regex.Replace(contentUrlRule, @"{\?(.*?){pageid}}", "$1{pageid}",
                    RegexOptions.IgnoreCase);
                // Only a content route rule that contains {pageid} gets a concrete paging URL;
                // otherwise the "{pageurl}" placeholder is passed to the view.
                if (node.ContentPageRouteRule.Contains("{pageid}"))
                {
                    ViewBag.PagingUrl = "/" + contentUrlRule.Replace("{id}", contetModel.ContentId.ToString());
                }
                else
                {
                    ViewBag.PagingUrl = "{pageurl}";
                }
            }
            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);
            var mold = node.MoldId != null ? contentMoldService.GetEntity(node.MoldId.Value) : null;
            ViewBag.MoldType = mold?.MoldType;
            string viewName;
            // View priority: the archive's own ContentViewPath, used only when the node has no
            // references, then the node's ContentViewPath, then the mold's default view.
            if (!string.IsNullOrWhiteSpace(node.ContentViewPath))
                viewName = node.ContentViewPath;
            else
                viewName = mold?.DefaultContentViewPath;
            if (node.NodeReferenceCount == 0 && !string.IsNullOrWhiteSpace(contetModel.ContentViewPath))
            {
                viewName = contetModel.ContentViewPath;
            }
            var helper = GetPowerHelper();
            var dispatchDepartment = helper.DispatchDepartmentIdentifier;
            // With a dispatch department, the home link starts as the current node's URL and is
            // replaced by the parent node with the largest Right value, if any parents exist.
            if (dispatchDepartment != null)
            {
                var parentNodes =
                    nodeService.GetParentNodes(node).OrderBy(n => n.Right);
                ViewBag.dispatchDepartmentHomeUrl =
                    NodeExtendHelper.NodeUrl(node, Url, dispatchDepartment);
                if (parentNodes.Any())
                {
                    var kv = parentNodes.Last();
                    ViewBag.dispatchDepartmentHomeUrl =
                        NodeExtendHelper.NodeUrl(kv, Url, dispatchDepartment);
                }
            }
            // Related items whose node appears in this node's reference map get their route URL
            // prefixed with that map entry's NodeRouteUrl and "__".
            if (contetModel.RelationCount > 0)
            {
                var extend = nodeReferenceRelationService.GetNodeReferenceRelation(node);
                var list = contentServiceHelper.GetRelatedContentList(contetModel);
                foreach (var model in list)
                {
                    if (model.NodeId != null && extend.ContainsKey(model.NodeId.Value))
                        model.ContentRouteUrl = extend[model.NodeId.Value].NodeRouteUrl + "__" + model.ContentRouteUrl;
                }
                ViewBag.RelatedContentList = list;
            }
            // Masking runs only when the global setting is on and neither the archive nor the node
            // has opted out.
            if (BaseConfig<SecurityConfig>.Instance.SensitiveInformationFiltering)
            {
                if (!contetModel.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    contetModel.Content = contetModel.Content.MaskingSensitiveInformation();
                }
            }

            ViewBag.Mold = "Archive";
            // These Items entries tag the response with site, node, content and page level for
            // output caching.
            HttpContext.Items["OutputCache::SiteId"] = node.SiteId;
            HttpContext.Items["OutputCache::NodeId"] = nodeId;
            HttpContext.Items["OutputCache::ContentId"] = contetModel.ContentId;
            HttpContext.Items["OutputCache::PageLevel"] = PageLevel.ContentPage;
            return TemplateView(viewName, contetModel, node.PhoneViewEnabled, node.PadViewEnabled);
        }

        #endregion

        /// <summary>
        /// 可视化首页使用
        /// </summary>
        /// <param name="contentId">档案ID</param>
        [HttpGet]
        public ActionResult VisualizationViewIndex(int contentId = 0)
        {
            var content = new Archive();
            var service = archiveService;
            if (contentId > 0)
            {
                content = service.GetEntity(contentId);
                // An id that matches no archive is reset to 0, so the fallback lookup below runs.
                contentId = content?.ContentId ?? 0;
            }

            if (contentId == 0)
            {
                //没有传递ID 或者传递的ID不对获取第一条档案
                content = service.GetEntity(n => n.Status == Status.Approve && n.Node.PurviewType == PurviewType.Open && n.BelongSiteId == SiteContext.Current.SiteId && string.IsNullOrEmpty(n.Node.IPLimit) && n.Archived == false && n.Node.Archived == false);
                if (content == null)
                {
                    return NotFound();
                }
                contentId = content.ContentId;
            }
            // A null token sends Index down the published path; the archive is not stored in
            // Items, so Index loads it again by id.
            return Index(content.NodeId.Value, contentId, null);
        }

        /// <summary>
        ///     链接档案异步获取列表
        /// </summary>
        [OwnReferer]
        [DisableValidateAntiForgeryToken]
        public ActionResult AjaxArchiveList(string partialViewName, string parameters, int cacheMinutes = 0)
        {
            var helper = GetPowerHelper();
            // parameters must be a JSON object; an empty value gives an empty dictionary. The
            // rendered HTML and the helper's PageModel, read after rendering, are returned
            // together as JSON.
            var paras = string.IsNullOrEmpty(parameters)
                ? new Dictionary<string, object>()
                : JsonConvert.DeserializeObject<Dictionary<string, object>>(parameters);
            var output = ArticleExtendHelper.ArticleList(helper, partialViewName, paras, cacheMinutes, true);
            var htmlContent = output.ToString();
            var result = new { htmlContent, pageHelper = helper.PageModel };
            return new JsonResult(result);
        }

        #region 后台操作

        [HttpGet]
        public override ActionResult OnlineSubmission(int id = 0)
        {
            // LinkUrl is marked required on the submission form before the base action builds it;
            // the GET Modify below does the same.
            this.InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true });
            return base.OnlineSubmission(id);
        }

        [HttpGet]
        public override ActionResult Modify(int id)
        {
            this.InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true });
            return base.Modify(id);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public override ActionResult Modify(Archive model, string pos = "MySubmissionList")
        {
            //权限过滤
            var currentArchive = ContentBaseLogic.GetEntity(model.ContentId);  //数据库中的档案
            // Posted changes are applied only to an archive that is under audit or approved and
            // not in Filing status. Only Status, Title, Subheading, TitleIntact, Intro and LinkUrl
            // are copied onto the stored entity; all other stored fields are kept.
            if ((currentArchive.Status == Status.Audit || currentArchive.IsApprove()) && currentArchive.Status != Status.Filing)
            {
                currentArchive.Status = model.Status;
                currentArchive.Title = model.Title;
                currentArchive.Subheading = model.Subheading;
                currentArchive.TitleIntact = model.TitleIntact;
                currentArchive.Intro = model.Intro;
                currentArchive.LinkUrl = model.LinkUrl;
                return base.Modify(currentArchive, pos);
            }
            // In any other state the posted data is dropped and the edit form is shown again for
            // the stored archive.
            return Modify(currentArchive.ContentId);
        }

        #endregion

        /// <summary>
        ///     删除档案
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override bool AjaxDelete(int id)
        {
            var hlogic = archiveHistoryLogic;
            // GetEntity returns a single history record with SourceId equal to id; that record, if
            // found, is deleted before the base delete runs.
            var history = hlogic.GetEntity(x => x.SourceId == id);
            if (history != null)
            {
                hlogic.Delete(history.HistoryId); //删除档案历史记录
            }
            return base.AjaxDelete(id);
        }

        [HttpGet]
        public ActionResult Search(string fruit, string keyword, string nodeId)
        {
            // A nodeId that is not an integer gets a 404 before any lookup.
            if (!int.TryParse(nodeId, out var nId))
            {
                return NotFound();
            }
            var node = nodeService.GetEntity(nId);
            ViewData["IsSearch"] = true;
            // An empty fruit falls back to the fixed default shown; a null keyword becomes an
            // empty string for the view.
            ViewData["Fruit"] = string.IsNullOrEmpty(fruit) ? "文件名" : fruit;
            ViewData["Keyword"] = keyword ?? string.Empty;
            ViewData["NodeId"] = nodeId;
            ViewData["Node"] = node;
            ViewBag.PageTitle = "档案搜索结果";
            ViewBag.PagingUrl = "/contentmanage/archive/search?pageid={pageid}";
            // Search results always use this fixed list template, with phone and pad views
            // enabled.
            return TemplateView("_Common/ContentManage/Archive/档案-列表页.cshtml", node, true, true);
        }

        //校验档案下载密码
        [HttpPost]
        [ValidateAntiForgeryToken]
        public JsonResult CheckPassword(int id, string filePassword)
        {
            // Mirrors the checks in DownloadArchiveFile but only reports the outcome as JSON:
            // Success -1 with a message, or 0. A missing archive and a download-disabled one give
            // the same message.
            var archive = ContentBaseLogic.GetEntity(id);
            if (archive == null || !archive.ShowOnFront())
            {
                return Json(new { Success = -1, Data = "找不到相关资源！" });
            }
            if (!archive.EnableDownload)
            {
                return Json(new { Success = -1, Data = "找不到相关资源！" });
            }
            if (!string.IsNullOrEmpty(archive.Password))
            {
                if (string.IsNullOrEmpty(filePassword))
                {
                    return Json(new { Success = -1, Data = "输入的下载密码错误！" });
                }
                #region 检查下载密码
                var rsaKey = string.Empty;
                // filePassword is RSA ciphertext. It is decrypted with the private key kept in
                // session under "RsaEncrypt_PrivateKey", or an empty key when none is stored, and
                // compared as an exact string to the stored password.
                if (!string.IsNullOrEmpty(HttpContext.Session.GetString("RsaEncrypt_PrivateKey")))
                {
                    rsaKey = HttpContext.Session.GetString("RsaEncrypt_PrivateKey");
                }
                var decryptionPassword = RsaHelper.DecryptRSA(filePassword, rsaKey);
                if (archive.Password != decryptionPassword)
                {
                    return Json(new { Success = -1, Data = "输入的下载密码错误！" });
                }
                #endregion
            }
            return Json(new { Success = 0 });
        }

        [HttpGet]
        public ActionResult DownloadFile(int id)
        {
            // The GET route passes no password, so it can only succeed for a downloadable archive
            // that has no password set.
            return DownloadArchiveFile(id, null);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult DownloadFile(int id, string filePassword)
        {
            return DownloadArchiveFile(id, filePassword);
        }

        private ActionResult DownloadArchiveFile(int id, string filePassword)
        {
            var archive = ContentBaseLogic.GetEntity(id);
            if (archive == null || !archive.ShowOnFront())
            {
                return new ErrorResult("找不到相关资源！");
            }
            if (!archive.EnableDownload)
            {
                return new ErrorResult("资源不允许下载！");
            }
            string url, physicalPath;
            if (!string.IsNullOrEmpty(archive.Password))
            {
                if (string.IsNullOrEmpty(filePassword))
                {
                    return new ErrorResult("输入的下载密码错误");
                }
                #region 检查下载密码
                var rsaKey = string.Empty;
                if (!string.IsNullOrEmpty(HttpContext.Session.GetString("RsaEncrypt_PrivateKey")))
                {
                    rsaKey = HttpContext.Session.GetString("RsaEncrypt_PrivateKey");
                }
                var decryptionPassword = RsaHelper.DecryptRSA(filePassword, rsaKey);
                if (archive.Password != decryptionPassword)
                {
                    return new ErrorResult("输入的下载密码错误！");
                }
                #endregion
            }
            // FileUrl is turned into a content URL and then a physical path; any mapping exception
            // is reported to the user as a permission error.
            url = pathHelper.GetContentUrl(archive.FileUrl);
            physicalPath = string.Empty;
            try
            {
                physicalPath = ServerHelper.HttpContextMapPath(url);
            }
            catch
            {
                return new ErrorResult("没有相关权限！");
            }
            // The file is opened read-only and still readable by others. File() takes ownership of
            // the stream and disposes it after writing; the download name is the last segment of
            // the physical path.
            var fs = new FileStream(physicalPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            var fileInfo = new FileInfo(physicalPath);
            const string contentType = "application/octet-stream";
            return File(fs, contentType, fileInfo.Name);
        }
    }
}
