/*
 * Serves the front end for articles: it renders the detail page, lists articles and submits
 * comments, and it handles user submission and editing, signing for articles, and publishing
 * statistics. Index resolves an article from the request cache, a temporary preview or the
 * database, and checks it against the requested node. It then picks a view and fills ViewBag and
 * the HttpContext.Items keys that output caching reads. Comment and signing actions write a record
 * and then recompute summary flags on the article and its nodes, so counters and pending-review
 * markers stay in step. Submission and editing reuse the base content controller, first localising
 * remote featured images.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// Front-end article controller built on BaseContentController, which provides the shared
    /// submission, modify and delete flows that several actions here override.
    /// </summary>
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    [PreventCrossSite]
    [FrontPageAuthorize]
    public class ArticleController : BaseContentController<Article, ArticleService, ArticleLogic>
    {
        private readonly ContentServiceHelper contentServiceHelper;
        private readonly TemporaryPreviewDataService temporaryPreviewDataService;
        private readonly NodeService nodeService;
        private readonly ArticleService articleService;
        private readonly ArticleCommentService articleCommentService;
        private readonly ArticleHistoryLogic articleHistoryLogic;
        private readonly SiteContentManageConfigService siteContentManageConfigService;
        private readonly ContentMoldService contentMoldService;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly ArticleExtend articleExtend;
        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;
        private readonly IDownloadProvider downloadProvider;
        private readonly IUserProvider userProvider;
        private readonly SigninLogService signinLogService;
        private readonly ContentManageExtendFieldService contentManageExtendFieldService;
        private readonly ICaptchaClient captchaClient;
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;
        private readonly ContentBaseService<Article> contentBaseService;
        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// Most dependencies go straight to the base constructor; only the services this class
        /// calls itself are also kept in its own fields.
        /// </summary>
        public ArticleController(FieldPermissionLogic fieldPermissionLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            ContentServiceHelper contentServiceHelper, TemporaryPreviewDataService temporaryPreviewDataService,
            SiteService siteService, NodeLogic nodeLogic, NodeService nodeService,
            UserLikesRecordService userLikesRecordService, UserFavoritesRecordService userFavoritesRecordService,
            ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, ArticleService articleService
            , ArticleCommentService articleCommentService, ArticleHistoryLogic articleHistoryLogic, SiteContentManageConfigService siteContentManageConfigService
            , ContentMoldService contentMoldService, NodePermissionSetLogic nodePermissionSetLogic,
            ContentBaseService<Article> articleContentBaseService, ArticleLogic contentBaseLogic, VideoLogic videoLogic, ArticleLogic articleLogic,
            PublicInformationLogic publicInformationLogic, IManagerProvider managerProvider, PhotoLogic photoLogic
            , ArticleExtend articleExtend, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider
            , ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IDownloadProvider downloadProvider, IMediaConverterProvider mediaConverterProvider
            , IUserProvider userProvider, IMessageManagerProvider messageManagerProvider, IPowerCache powerCache, ILogger<ArticleController> logger, SigninLogService signinLogService, BaseContentLogicHelper baseContentLogicHelper,
            ContentLogic contentLogic, IIndexInstructionProviderFactory indexInstructionProviderFactory, StaticHtmlContentHelper staticHtmlContentHelper, RelatedContentRelationService relatedContentRelationService, IGlobalDepartmentProvider globalDepartmentProvider, ArchiveLogic archiveLogic, SiteLogic siteLogic, NodeCollectRelationLogic nodeCollectRelationLogic, ContentManageExtendFieldService contentManageExtendFieldService
            , ICaptchaClient captchaClient, FieldUserPermissionLogic fieldUserPermissionLogic)
            : base(fieldPermissionLogic, contentExtendFieldLogic, siteService, nodeLogic, nodeService, userLikesRecordService, userFavoritesRecordService, contentExtendFieldService, nodeReferenceRelationService, contentMoldService, nodePermissionSetLogic, articleContentBaseService, contentBaseLogic, videoLogic, articleLogic, publicInformationLogic, photoLogic, managerProvider, notificationManager, mediaConverterProvider, userProvider, messageManagerProvider, powerCache, logger, baseContentLogicHelper, contentLogic, indexInstructionProviderFactory, staticHtmlContentHelper, relatedContentRelationService, globalDepartmentProvider, archiveLogic, siteLogic, nodeCollectRelationLogic, contentManageExtendFieldService, fieldUserPermissionLogic)
        {
            this.contentServiceHelper = contentServiceHelper;
            this.temporaryPreviewDataService = temporaryPreviewDataService;
            this.nodeService = nodeService;
            this.articleService = articleService;
            this.articleCommentService = articleCommentService;
            this.articleHistoryLogic = articleHistoryLogic;
            this.siteContentManageConfigService = siteContentManageConfigService;
            this.contentMoldService = contentMoldService;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.articleExtend = articleExtend;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.downloadProvider = downloadProvider;
            this.userProvider = userProvider;
            this.signinLogService = signinLogService;
            this.contentManageExtendFieldService = contentManageExtendFieldService;
            this.captchaClient = captchaClient;
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
            contentBaseService = articleContentBaseService;
            this.nodeLogic = nodeLogic;
        }

        /// <summary>
        /// The response cache varies by the all query key and the content.index header, so pages
        /// that differ only in those values are cached apart.
        /// </summary>
        [ResponseCache(CacheProfileName = "ContentPage", VaryByQueryKeys = new[] { "all" }, VaryByHeader = "content.index"), HttpGet]
        public ActionResult Index(int nodeId, int contentId, string token, string pageId, string all, bool isPreview = false, bool isTemporaryPreviewData = false)
        {
            // all may be blank or true, in any letter case; any other value gives 404 and so never
            // creates a separate cache entry.
            if (!string.IsNullOrWhiteSpace(all) && all.ToLower() != "true")
            {
                return NotFound();
            }
            if (Convert.ToBoolean(HttpContext.Items["IPLimit"]) || !string.IsNullOrEmpty(token))
            {
                //增加IP限制时，不缓存服务器端
                SetNoServerCaching(HttpContext);
            }
            // An article already placed in HttpContext.Items under ContetModel is used before the
            // database is queried by contentId.
            var article = HttpContext.Items["ContetModel"] != null ? HttpContext.Items["ContetModel"] as Article : articleService.GetEntity(contentId);
            var node = (nodeService.GetNodeWithExtendContent(nodeId));

            ViewBag.NodeIdentifier = node.Identifier;
            ViewBag.SiteId = node.SiteId;
            ViewBag.IsPreview = isPreview;
            // A temporary preview is looked up by token only when isTemporaryPreviewData is set,
            // using the configured front preview cache time.
            var tempContent = isTemporaryPreviewData ? temporaryPreviewDataService.GetTemporaryPreviewData<Article>(token, BaseConfig<ContentManageConfig>.Instance.FrontPreviewCacheTime) : null;
            if (tempContent != null)
            {
                // The preview is bound to the requested node, and a preview of an existing content
                // with no body takes the stored article's body.
                tempContent.Node = node;
                if (tempContent?.ActualContentId != null && tempContent.Content == null)
                {
                    tempContent.Content = article.Content;
                }
                article = tempContent;
            }
            else
            {
                if (article == null || !article.ShowOnFront())
                    return NotFound();
                if (!article.ShowOnFront())
                    return new ErrorResult("没有相关权限！");

                // For a node that references other nodes, the article may belong to any referenced
                // node or to this node itself. It is then re-homed to the requested node, so later
                // lookups and the view use that node.
                if (node.NodeReferenceCount > 0)
                {
                    var referenceNode = NodeReferenceRelationService.GetNodeReferenceRelation(node);
                    if (!referenceNode.ContainsKey(article.NodeId.Value) && article.NodeId != node.NodeId)
                        return NotFound();

                    article.NodeId = nodeId;
                    article.Node = node;
                }
                else if (article.NodeId != node.NodeId)
                {
                    return NotFound();
                }
            }

            if (!string.IsNullOrEmpty(article.Content))
            {
                // The body is split on the editor page-break tag, and pageId must name an existing
                // page. Example: a body with two tags has 3 pages, so pageId 3 renders, 4 gives
                // 404, and a missing or non-numeric pageId parses to 0 and gives 404. An empty
                // body skips this check.
                string[] contents = article.Content.Split(new[] { "_ueditor_page_break_tag_" }, StringSplitOptions.None);
                int.TryParse(pageId, out int curPageId);
                if (curPageId > contents.Length || curPageId <= 0)
                {
                    return NotFound();
                }
            }

            ViewBag.PageMetas = articleExtend.GetPageMetas(article);
            // Title is the article title, then the node names from GetNodeLevelDirectory in
            // reverse order, then the site title, all joined by underscores.
            ViewBag.PageTitle = $"{article.Title}_{string.Join("_", nodeService.GetNodeLevelDirectory(node).Select(n => n.NodeName).Reverse())}_{HttpContext.GetCurrentSite().SiteTitle}";
            // Mold and its extend fields are loaded only when the node has a MoldId. The fields
            // are used to fill the article's extend-content object from its stored ExtendContent.
            var mold = node.MoldId == null ? null : contentMoldService.GetEntity(n => n.MoldId == node.MoldId);
            ViewBag.MoldType = mold?.MoldType;
            var contentExtendFieldList = node.MoldId == null ? null : ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
            article.ExtendContentObject.InitExtendContent(contentExtendFieldList, article.ExtendContent);
            if (isPreview)
            {
                // In preview the current URL becomes the paging template by turning pageid=3, for
                // example, into pageid={pageid}. The match is case-sensitive and literal.
                var url = Request.GetDisplayUrl().Replace($"pageid={pageId}", "pageid={pageid}");
                ViewBag.PagingUrl = url;
            }
            else
            {
                string contentPageRoute = contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, true);
                // The optional paging group of the route is made mandatory. Example: a route
                // ending {id}{?_{pageid}} becomes {id}_{pageid}, because the lazy group captures
                // the underscore.
                contentPageRoute = Regex.Replace(contentPageRoute, @"{\?(.*?){pageid}}", "$1{pageid}", RegexOptions.IgnoreCase);
                // When the node's content route rule has a page slot, the paging URL is the route
                // with the article id filled in. Otherwise the {pageurl} placeholder is left for
                // later replacement.
                if (node.ContentPageRouteRule.Contains("{pageid}"))
                {
                    //因为【pageurl】需要调用内容详细页的Url得到，会跳过当前方法，直接乱成规则，此处为处理方法，设置内容详细页的【pageurl】默认值，如果是【pageurl】需要被替换
                    ViewBag.PagingUrl = $"/{contentPageRoute.Replace("{id}", article.ContentId.ToString())}";
                }
                else
                {
                    ViewBag.PagingUrl = "{pageurl}";
                }
            }

            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);
            // View choice: the node's content view, or else the mold default. An article's own
            // view wins only when the node has no references.
            var viewPath = string.IsNullOrWhiteSpace(node.ContentViewPath) ? mold.DefaultContentViewPath : node.ContentViewPath;
            if (node.NodeReferenceCount == 0 && !string.IsNullOrWhiteSpace(article.ContentViewPath))
            {
                viewPath = article.ContentViewPath;
            }
            #region 处理发布部门子站首页菜单焦点
            // When a dispatching department identifier is present, the home link starts as the
            // current node's URL. It is replaced by the URL of the parent with the largest Right
            // value if any parents exist.
            var powerHelper = GetPowerHelper();
            var dispatchDepartmentIdentifier = powerHelper.DispatchDepartmentIdentifier;
            if (dispatchDepartmentIdentifier != null)
            {
                var parentsNodes = nodeService.GetParentNodes(node).OrderBy(n => n.Right);
                ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(node, Url, dispatchDepartmentIdentifier);
                if (parentsNodes.Any())
                {
                    var pNode = parentsNodes.Last();
                    ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(pNode, Url, dispatchDepartmentIdentifier);
                }
            }
            #endregion
            // An article with no CopyFrom displays the configured default source text.
            if (string.IsNullOrWhiteSpace(article.CopyFrom))
            {
                article.CopyFrom = BaseConfig<ContentManageConfig>.Instance.DisplayCopyFrom;
            }

            // Related content is queried only when the article records at least one relation.
            if (article.RelationCount > 0)
            {
                ViewBag.RelatedContentList = contentServiceHelper.GetRelatedContentList(article);
            }

            ViewBag.Mold = "Article";

            //缓存时需将内容的根节点写进文件
            HttpContext.Items["OutputCache::SiteId"] = node.SiteId;
            // These keys tell the output cache which site, node, content and page level the
            // rendered file belongs to.
            HttpContext.Items["OutputCache::NodeId"] = nodeId;
            //用于获取首图
            HttpContext.Items["OutputCache::ContentId"] = article.ContentId;

            HttpContext.Items["OutputCache::PageLevel"] = PageLevel.ContentPage;
            // The phone and pad view flags come from the node the article now points to, which
            // after re-homing is the requested node.
            var currentNode = nodeService.GetEntity(n => n.NodeId == article.NodeId);
            // Study time is resolved here, so the view sees the article value or the node default.
            article.StudyMaterialTime = GetStudyMaterialTime(node, article);
            return TemplateView(viewPath, article, currentNode.PhoneViewEnabled, currentNode.PadViewEnabled);
        }

        /// <summary>
        /// Renders a sample article page, reusing Index on page 1 with no token.
        /// </summary>
        [HttpGet]
        public ActionResult VisualizationViewIndex(int contentId = 0)
        {
            var article = new Article();
            // A positive id must exist. Zero picks any approved article of the current site whose
            // node is open, has no IP limit and is not archived.
            if (contentId > 0)
            {
                article = articleService.GetEntity(contentId);
                if (article == null)
                    return NotFound();
                contentId = article.ContentId;
            }
            if (contentId == 0)
            {
                article = articleService.GetEntity(n => n.Status == Status.Approve && n.Node.PurviewType == PurviewType.Open
                                                        && n.BelongSiteId == SiteContext.Current.SiteId && string.IsNullOrEmpty(n.Node.IPLimit) && n.Archived == false && n.Node.Archived == false);
                if (article == null)
                    return NotFound();
                contentId = article.ContentId;
            }
            return this.Index((int)article.NodeId, contentId, null, "1", null);
        }

        /// <summary>
        /// Returns an article list partial as JSON for in-page loading; it accepts only requests
        /// from its own referer and skips anti-forgery checking.
        /// </summary>
        [OwnReferer]
        [DisableValidateAntiForgeryToken]
        public ActionResult AjaxArticleList(string partialViewName, string parameters, int cacheMinutes = 0)
        {
            var powerHelper = GetPowerHelper();
            // parameters is a JSON object of list options; blank means an empty option set.
            var para = string.IsNullOrEmpty(parameters) ? new Dictionary<string, object>() : JsonConvert.DeserializeObject<Dictionary<string, object>>(parameters);
            var viewModel = ContentManage.Services.ArticleExtendHelper.ArticleList(powerHelper, partialViewName, para, cacheMinutes, true);
            // The rendered partial is sent as a string together with the paging model that the
            // list call left on the power helper.
            var data = new { ViewModel = viewModel.ToString(), PageModel = powerHelper.PageModel };
            return new JsonResult(data);
        }

        [HttpGet]
        public string GetPublishedStatisticsForEchart(int searchSiteId, DateTime? start = null, DateTime? end = null)
        {
            var now = DateTime.Today;
            return articleService.GetPublishedStatisticsForEchart(searchSiteId, start ?? now.AddDays(-7), end ?? now);
        }

        #region 文章评论

        [HttpGet]
        public ActionResult Comment(int id)
        {
            // The comment page is offered only when the comment service reports comments enabled
            // for this content, with 0 as its second argument.
            bool enabledComment = this.articleCommentService.EnabledComment(id, 0);
            if (!enabledComment)
            {
                return NotFound();
            }
            ViewBag.SourceId = id;
            var model = articleService.GetEntity(m => m.ContentId == id);
            ViewBag.Title = model.Title;
            var siteConfig =
                siteContentManageConfigService.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            ViewBag.PageMetas = articleExtend.GetPageMetas(model);
            // The site configuration may override the comment list view; otherwise the common
            // template path is used.
            var viewPath = string.IsNullOrWhiteSpace(siteConfig.ArticleCommentListViewPath) ? "_Common/ContentManage/Article/文章评论列表页.cshtml" : siteConfig.ArticleCommentListViewPath;
            return TemplateView(viewPath);

        }

        /// <summary>
        /// Adds a comment or a reply and returns Code 0 on success or Code -1 with a message.
        /// Checks run in order: model state, sensitive words, captcha, login, then non-blank
        /// content.
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken, UserLoginAuthentication]
        public async Task<ActionResult> AjaxAddComment(ArticleComment model, int replyId)
        {
            if (!ModelState.IsValid)
            {
                return Json(new { Code = -1, Message = ValidationErrorResult().ErrorMessage });
            }
            if (SensitiveWordConfig.Instance.Enable)
            {
                // When the filter is enabled, every sensitive word found is listed in the message,
                // joined by the Chinese enumeration comma.
                var sensitiveWords = GlobalProvider.SensitiveWordProvider.GetSensitiveWords(model.Content);
                if (sensitiveWords.Any())
                {
                    string sensitiveWordsStr = string.Join("、", sensitiveWords);
                    return Json(new { Code = -1, Message = "评论内容含有敏感词“" + sensitiveWordsStr + "”，请重新输入。" });
                }
            }
            
            // The captcha is checked against the posted form before any data is written.
            var captchaResult = await captchaClient.VerifyAsync(Request.Form);
            if (!captchaResult.Succeed)
            {
                return Json(new { Code = -1, Message = "输入的验证码和系统产生的不一致，请重新验证。" });
            }

            if (!HttpContext.User.Identity.IsAuthenticated)
            {
                return Json(new { Code = -1, Message = "请登录后操作。" });
            }

            if ((model.Content.Trim() == "")
                || string.IsNullOrEmpty(model.Content.Trim()))
            {
                return Json(new { Code = -1, Message = "评论内容不能为空。" });
            }

            // Server-side values replace any posted ones: client IP, current user, time, site and
            // zeroed counters. Status 0 is the value that UpdateArticleAnyPendingAuditComment
            // counts as pending.
            model.IpAddress = IPHelper.GetClientIP();
            model.UserId = SiteContext.Current.User.Id;
            model.CreateTime = DateTime.Now;
            model.SiteId = SiteContext.Current.SiteId;
            model.Status = 0;
            model.RecommendedLevel = 0;
            model.ReplyCount = 0;
            model.AuditIP = null;

            var commentService = articleCommentService;
            // The comment service can still reject the comment; a non-empty message is returned as
            // is.
            var message = commentService.CheckComment(model);
            if (!message.IsEmpty())
            {
                return Json(new { Code = -1, Message = message });
            }
            // A reply target must belong to the same source content, or the request is refused.
            var comment = commentService.GetEntity(replyId);

            if (comment != null && comment.SourceId != model.SourceId)
            {
                return Json(new { Code = -1, Message = "越权操作！" });
            }
            // ReplyIds holds the ancestor chain as a slash-delimited path. Example: replying to
            // comment 12 whose path is /5/ stores /5/12/, while a top-level comment stores /.
            model.ReplyIds = comment == null ? "/" : $"{comment.ReplyIds}{comment.CommentId}/";

            commentService.Add(model);
            //更新评论总数
            var articleService = this.articleService;
            var article = articleService.GetEntity(model.SourceId);
            // The article count and latest time are updated and the article is flagged as having a
            // comment waiting for review. Its node chain is then flagged, and the cached page file
            // is cleared so the new count appears.
            article.CommentCount = article.CommentCount + 1;
            article.LatestCommentTime = DateTime.Now;
            article.AnyPendingAuditComment = true;
            articleService.Modify(article);
            nodeService.BatchUpdateAnyPendingAuditComment(article.NodeId.Value);
            urlCacheKeyProvider.ClearFileCache(article.ContentRouteUrl, SiteContext.Current.SiteId);

            return Json(new { Code = 0 });

        }

        [HttpPost, ValidateAntiForgeryToken, UserLoginAuthentication]
        public JsonResult AjaxDeleteComment(int id)
        {
            // Only the comment's author may delete it. Deletion only sets the status to Deleted
            // and keeps the row.
            var model = articleCommentService.GetEntity(id);
            if (model.UserId != SiteContext.Current.User.Id)
            {
                return Json(new { Message = "越权操作！" });
            }
            model.Status = CommentStatus.Deleted;
            articleCommentService.Modify(model);

            //更新评论总数
            var articleService = this.articleService;
            var article = articleService.GetEntity(model.SourceId);
            // The comment count is decreased but never goes below zero.
            article.CommentCount = article.CommentCount > 0 ? article.CommentCount - 1 : 0;
            articleService.Modify(article);
            // The article flag is recomputed first, because the node update reads the article
            // flags.
            UpdateArticleAnyPendingAuditComment(model.SourceId);
            UpdateNodeAnyPendingAuditComment(model.SourceId);
            // The deleted comment's reply path is returned to the caller.
            return Json(model.ReplyIds);

        }
        #endregion

        #region 内容修改投稿扩展

        [HttpGet]
        public override ActionResult OnlineSubmission(int id)
        {
            //初始化启用属性数据特性
            InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting() { IsRequired = true });
            InjectPropertyDynamicMetadata<DateTime?>(n => n.SubmissionTime, new DynamicPropertySetting() { ShowForEdit = false });
            var siteConfig =
                siteContentManageConfigService.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            if (siteConfig.UserContributeEditorType == UserContributeEditorType.Simple)
                InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting() { IsRequired = true, TemplateHint = "ExtremeSimpleUEditor" });
            return base.OnlineSubmission(id);
        }

        [HttpPost, ValidateAntiForgeryToken, ModifyAction]
        public override ActionResult OnlineSubmission(Article model)
        {
            // A remote featured image is copied locally before the base submission runs, and the
            // element counts are recomputed from the submitted content.
            model.FeaturedImage = DownloadFeaturedImage(model.FeaturedImage);
            ContentBaseLogic.ComputeElementQuantity(model);
            return base.OnlineSubmission(model);
        }

        [HttpGet]
        public override ActionResult Modify(int id)
        {
            //初始化启用属性数据特性
            InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting() { IsRequired = true });
            var siteConfig =
                siteContentManageConfigService.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            if (siteConfig.UserContributeEditorType == UserContributeEditorType.Simple)
                InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting() { IsRequired = true, TemplateHint = "ExtremeSimpleUEditor" });
            //初始化启用属性数据特性
            InjectPropertyDynamicMetadata<DateTime?>(n => n.SubmissionTime, new DynamicPropertySetting() { Hidden = true });
            ViewBag.PageMetas = articleExtend.GetPageMetasSimple();
            return base.Modify(id);
        }

        [HttpPost, ValidateAntiForgeryToken, ModifyAction]
        public override ActionResult Modify(Article model, string pos = "MySubmissionList")
        {
            if (!HttpContext.User.Identity.IsAuthenticated)
            {
                return new ErrorResult("请登录后操作！");
            }
            // Edits apply to the stored entity, not the posted model, so only the fields copied
            // below can change.
            var entity = ContentBaseLogic.GetEntity(model.ContentId);
            //审核中和终审文章无法编辑,没有选定终审功能的,终审文章也可以编辑
            if (entity.Status == Status.Audit || entity.IsApprove() == true || entity.Status == Status.Filing)
            {
                return Modify(entity.ContentId);
            }
            entity.Status = model.Status;
            entity.Title = model.Title;
            entity.Subheading = model.Subheading;
            entity.TitleIntact = model.TitleIntact;
            entity.Content = model.Content;
            entity.Intro = model.Intro;
            entity.Author = model.Author;
            // As on submission, a remote featured image is localised and the element counts are
            // recomputed before saving.
            entity.FeaturedImage = DownloadFeaturedImage(model.FeaturedImage);
            entity.ArticleRelatedPhotos = model.ArticleRelatedPhotos;
            ContentBaseLogic.ComputeElementQuantity(entity);
            return base.Modify(entity, pos);
        }

        [HttpPost, ValidateAntiForgeryToken]
        public override bool AjaxDelete(int id)
        {
            if (!HttpContext.User.Identity.IsAuthenticated)
            {
                return false;
            }
            //根据文章Id获取文章历史日志的实体
            var delModel = articleHistoryLogic.GetEntity(x => x.SourceId == id);
            if (delModel != null)
            {
                //删除文章历史日志历史记录
                articleHistoryLogic.Delete(delModel.HistoryId);
            }
            //删除文章
            return base.AjaxDelete(id);
        }

        #endregion

        #region 微信小程序

        [HttpGet]
        public ActionResult GetArticleLayoutById(int contentId)
        {
            var service = articleService;
            // Only an approved article is loaded; otherwise the view receives null.
            var entity = service.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            return View("微信小程序内容页", entity);
        }
        #endregion

        #region 签收功能
        /// <summary>
        /// 文章详细页 获取是否显示签收控件
        /// </summary>
        [HttpGet]
        public bool CheckArticleSignin(int contentId)
        {
            var user = SiteContext.Current.User;
            var nowTime = DateTime.Now;
            // Shown only when signing is enabled globally, a user is present and an enabled,
            // unsigned log exists for this user whose deadline is unset or not yet passed. The
            // site-level switch is not consulted here.
            if (BaseConfig<ContentManageConfig>.Instance.EnableSignin && user != null && signinLogService.Exists(pi => pi.ContentId == contentId && pi.UserId == user.Id && pi.IsSignin == false && ((pi.SigninDeadlines >= nowTime || pi.SigninDeadlines == null) && pi.Enabled == true)))
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// 签收按钮点击事件
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken]
        public void SigninArticle(int contentId)
        {
            // Signing needs both the global switch and the current site's switch.
            if (BaseConfig<ContentManageConfig>.Instance.EnableSignin && siteContentManageConfigService.GetEntity(v => v.SiteId == SiteContext.Current.SiteId).EnableSignin == true)
            {
                var user = SiteContext.Current.User;
                if (user != null)
                {
                    var service = signinLogService;
                    var model = service.GetEntity(pi => pi.ContentId == contentId && pi.UserId == user.Id && pi.IsSignin == false && pi.Enabled == true);
                    // The deadline is checked again here, so a log found by the query but past its
                    // deadline is left unsigned.
                    if (model != null && (model.SigninDeadlines >= DateTime.Now || model.SigninDeadlines == null))
                    {
                        model.IsSignin = true;
                        model.SigninTime = DateTime.Now;
                        model.IP = IPHelper.GetClientIP();
                        service.Update(model);
                        // After each successful sign-in, the article-wide signing progress is
                        // recomputed.
                        UpdateArticleSigninSchedule(contentId);
                    }
                }
            }
        }
        /// <summary>
        /// 获得网站签收文章的数量
        /// </summary>
        [HttpGet, OwnReferer]
        public int AjaxGetSigninArticleNum()
        {
            return articleService.GetSigninArticleNum();
        }
        /// <summary>
        /// 我的签收信息
        /// </summary>
        [HttpGet, UserLoginAuthentication]
        public ActionResult MySigninArticleList(string title = null)
        {
            var siteConfig =
                siteContentManageConfigService.GetEntity(v => v.SiteId == SiteContext.Current.SiteId);
            if (!BaseConfig<ContentManageConfig>.Instance.EnableSignin || siteConfig.EnableSignin == false)
            {
                return NotFound();
            }
            ViewBag.Title = title;
            // The paging template keeps the title filter and leaves {pageid} for the pager to
            // fill.
            ViewBag.PagingUrl = Url.Action("MySigninArticleList") + "?title=" + title + "&pageid={pageid}";
            ViewBag.NodeIdentifier = "SigninInfo";

            return View("我的签收信息");
        }
        #endregion
        #region 私有方法

        internal override Article InitModel()
        {
            // New submissions start with the current user's nickname as author.
            return new Article { Author = SiteContext.Current.User.UserInfo.NickName };
        }

        /// <summary>
        /// 投稿管理有数据采编功能，在投稿管理过程中，可将远程地址的首图下载到本地，防止远程丢失图片导致内容页没有首图问题
        /// </summary>
        private string DownloadFeaturedImage(string featuredImage)
        {
            if (!string.IsNullOrEmpty(featuredImage) && (featuredImage.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0 || featuredImage.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0))
            {
                var result = DownloadImage(featuredImage);
                if (result.IsSuccess)
                {
                    return result.Path;
                }

                //去除参数后重新下载
                if (featuredImage.IndexOf('?') > -1)
                {
                    result = DownloadImage(featuredImage.Split('?')[0]);
                    if (result.IsSuccess)
                    {
                        return result.Path;
                    }
                }
            }

            return featuredImage;
        }
        private DownloadResult DownloadImage(string url)
        {
            // Any exception from the provider leaves the default result, so callers see IsSuccess
            // false and fall back.
            DownloadResult result = new DownloadResult() { IsSuccess = false };
            try
            {
                result = downloadProvider.DownloadImage(url, "ArticleFeaturedImage");
            }
            catch
            {
                //下载失败保留了原来的地址
            }

            return result;
        }
        /// <summary>
        /// 更新文章签收进度（没有签收/被部分签收/已签收）
        /// </summary>
        private void UpdateArticleSigninSchedule(int contentId)
        {
            var service = articleService;
            var model = service.GetEntity(contentId);
            if (model != null)
            {
                var logService = signinLogService;
                // Progress comes from two existence checks on the article's signing logs. Only
                // unsigned logs gives BeginSignin, only signed gives CompleteSignin, both gives
                // PortionSignin, and no logs gives NotSignin.
                var existstrue = logService.Exists(v => v.ContentId == model.ContentId && v.IsSignin == true);
                var existsfalse = logService.Exists(v => v.ContentId == model.ContentId && v.IsSignin == false);
                if (existsfalse == true && existstrue == false)
                {
                    model.SigninSchedule = SigninSchedule.BeginSignin;
                }
                else if (existsfalse == false && existstrue == true)
                {
                    model.SigninSchedule = SigninSchedule.CompleteSignin;
                }
                else if (existstrue == true && existsfalse == true)
                {
                    model.SigninSchedule = SigninSchedule.PortionSignin;
                }
                else { model.SigninSchedule = SigninSchedule.NotSignin; }
                service.Update(model);
            }
        }

        /// <summary>
        /// 获取学习时长，优先取文章设置，其次取节点默认值
        /// </summary>
        private int GetStudyMaterialTime(Node node, Article article)
        {
            // Zero counts as unset at both levels. Example: article time 0 with a node default of
            // 30 gives 30, and both unset gives 0.
            if (article.StudyMaterialTime.HasValue && article.StudyMaterialTime.Value != 0)
                return article.StudyMaterialTime.Value;

            if (node.StudyNodeDefaultTime.HasValue && node.StudyNodeDefaultTime.Value != 0)
                return node.StudyNodeDefaultTime.Value;

            return 0;
        }
        /// <summary>
        /// 刷新节点的是否有待审帖子,当二级菜单下还有3级菜单时,二级菜单还会检查所有的3级菜单,如果所有的3级菜单都没有内容,此节点的属性才会标识为false
        /// </summary>
        private void UpdateNodeAnyPendingAuditComment(int contentId)
        {
            var content = articleService.GetEntity(contentId);
            var currentNode = nodeLogic.GetEntity(content.NodeId.Value);
            // The node ids from the level directory are visited in descending id order.
            var parentsNodes = nodeLogic.GetNodeLevelDirectory(currentNode).Select(x => x.NodeId).OrderByDescending(m => m).ToList();
            foreach(var parentNode in parentsNodes)
            {
                var childNodes = nodeLogic.GetChildNodeList(parentNode);
                // Nodes without children are skipped. A node with children has its flag cleared
                // only when no article in those children still has a pending comment.
                if (childNodes.Any())
                {
                    var childrenNodeIds = childNodes.Select(x => x.NodeId).ToList();
                    var containerHasUpdateNode = articleService.Exists(x => childrenNodeIds.Contains(x.NodeId.Value) && x.AnyPendingAuditComment == true);
                    if (!containerHasUpdateNode)
                    {
                        nodeLogic.BatchUpdateAnyPendingAuditCommentByFalse(parentNode);
                    }
                }
            }
        }
        /// <summary>
        /// 刷新文章是否有待审帖子属性
        /// </summary>
        private bool UpdateArticleAnyPendingAuditComment(int contentId)
        {
            //默认true,因为你只有删除了自己的评论我才有操作对象
            bool hasPendingComment = true;
            //先检查还有没有待审帖子,没有才更新此属性
            var notExistPendingAuditComment = articleCommentService.Exists(x => x.SourceId == contentId && (int)x.Status == 0);
            if (!notExistPendingAuditComment)
            {
                hasPendingComment = false;
                //刷新文章是否有待审帖子属性
                var content = articleService.GetEntity(contentId);
                content.AnyPendingAuditComment = false;
                articleService.Modify(content);
            }
            return hasPendingComment;
        }
        #endregion
    }
}
