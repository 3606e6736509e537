/*
 * Serves the public-facing video pages of the ContentManage area: one video shown under a node, an
 * entry point that picks a video and reuses that rendering, an AJAX list fragment, and the
 * signed-in user's own submissions with editing and deletion. Most persistence and permission work
 * is left to the generic base content controller. The overrides here add video-specific steps:
 * VideoUrl is marked required, only chosen fields are copied on edit, and a matching history
 * record is removed before a delete. Index is the central path. It resolves the node and the
 * video, checks that the video belongs to that node or to a node it references, then fills ViewBag
 * and HttpContext.Items for the template and the output cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 视频控制器
    /// </summary>
    [DradeZo.Foundation.Security.LicensedModuleAttribute("ContentManage")]
    [DradeZo.Modules.ContentManage.Business.PreventCrossSite]
    [Microsoft.AspNetCore.Mvc.Area("ContentManage")]
    [FrontPageAuthorizeAttribute]
    public class VideoController : BaseContentController<Models.Video, Services.VideoService, Admin.BusinessLogic.VideoLogic>
    {
        /// <summary>
        /// Builds the related-content list that Index shows when a video has relations.
        /// </summary>
        private readonly ContentServiceHelper contentServiceHelper;
        /// <summary>
        /// Returns preview copies of a video keyed by the request token, used by Index instead of
        /// the stored entity.
        /// </summary>
        private readonly TemporaryPreviewDataService temporaryPreviewDataService;
        private readonly VideoService videoService;
        private readonly ContentMoldService contentMoldService;
        /// <summary>
        /// Holds video history records; AjaxDelete removes the one tied to a video before the video
        /// itself.
        /// </summary>
        private readonly VideoHistoryLogic videoHistoryLogic;
        /// <summary>
        /// Turns a node's content page route into the paging URL template handed to the view.
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly NodeService nodeService;
        private readonly VideoExtend videoExtend;
        /// <summary>
        /// Decides whether a host taken from an external video URL belongs to one of the known
        /// sites.
        /// </summary>
        private readonly ISiteRouteAnalyzer siteRouteAnalyzer;
        private readonly IUserProvider userProvider;
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;
        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="fieldPermissionLogic"></param>
        /// <param name="contentExtendFieldLogic"></param>
        /// <param name="contentServiceHelper"></param>
        /// <param name="temporaryPreviewDataService"></param>
        /// <param name="siteService"></param>
        /// <param name="nodeLogic"></param>
        /// <param name="nodeService"></param>
        /// <param name="userLikesRecordService"></param>
        /// <param name="userFavoritesRecordService"></param>
        /// <param name="contentExtendFieldService"></param>
        /// <param name="nodeReferenceRelationService"></param>
        /// <param name="videoService"></param>
        /// <param name="contentMoldService"></param>
        /// <param name="videoHistoryLogic"></param>
        /// <param name="nodePermissionSetLogic"></param>
        /// <param name="videoContentBaseService"></param>
        /// <param name="contentBaseLogic"></param>
        /// <param name="videoLogic"></param>
        /// <param name="articleLogic"></param>
        /// <param name="publicInformationLogic"></param>
        /// <param name="managerProvider"></param>
        /// <param name="photoLogic"></param>
        /// <param name="videoExtend"></param>
        /// <param name="notificationManager"></param>
        /// <param name="contentRouteUrlHelperExtend"></param>
        /// <param name="mediaConverterProvider"></param>
        /// <param name="siteRouteAnalyzer"></param>
        /// <param name="userProvider"></param>
        /// <param name="messageManagerProvider"></param>
        /// <param name="powerCache"></param>
        /// <param name="logger"></param>
        /// <param name="contentManageExtendFieldService"></param>
        /// <param name="baseContentLogicHelper"></param>
        /// <param name="contentLogic"></param>
        /// <param name="indexInstructionProviderFactory"></param>
        /// <param name="staticHtmlContentHelper"></param>
        /// <param name="relatedContentRelationService"></param>
        /// <param name="globalDepartmentProvider"></param>
        /// <param name="archiveLogic"></param>
        /// <param name="siteLogic"></param>
        /// <param name="fieldUserPermissionLogic"></param>
        public VideoController(FieldPermissionLogic fieldPermissionLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentServiceHelper contentServiceHelper, TemporaryPreviewDataService temporaryPreviewDataService, SiteService siteService, NodeLogic nodeLogic, NodeService nodeService, UserLikesRecordService userLikesRecordService, UserFavoritesRecordService userFavoritesRecordService, ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, VideoService videoService, ContentMoldService contentMoldService, VideoHistoryLogic videoHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic, ContentBaseService<Models.Video> videoContentBaseService, VideoLogic contentBaseLogic, VideoLogic videoLogic, ArticleLogic articleLogic, PublicInformationLogic publicInformationLogic, IManagerProvider managerProvider, PhotoLogic photoLogic, VideoExtend videoExtend, NotificationManager notificationManager, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IMediaConverterProvider mediaConverterProvider, ISiteRouteAnalyzer siteRouteAnalyzer, IUserProvider userProvider, IMessageManagerProvider messageManagerProvider, IPowerCache powerCache, ILogger<VideoController> logger, BaseContentLogicHelper baseContentLogicHelper, ContentLogic contentLogic, IIndexInstructionProviderFactory indexInstructionProviderFactory, StaticHtmlContentHelper staticHtmlContentHelper, RelatedContentRelationService relatedContentRelationService, IGlobalDepartmentProvider globalDepartmentProvider, ArchiveLogic archiveLogic, SiteLogic siteLogic, NodeCollectRelationLogic nodeCollectRelationLogic, ContentManageExtendFieldService contentManageExtendFieldService, FieldUserPermissionLogic fieldUserPermissionLogic)
            : base(fieldPermissionLogic, contentExtendFieldLogic, siteService, nodeLogic, nodeService, userLikesRecordService, userFavoritesRecordService, contentExtendFieldService, nodeReferenceRelationService, contentMoldService, nodePermissionSetLogic, videoContentBaseService, contentBaseLogic, videoLogic, articleLogic, publicInformationLogic, photoLogic, managerProvider, notificationManager, mediaConverterProvider, userProvider, messageManagerProvider, powerCache, logger, baseContentLogicHelper, contentLogic, indexInstructionProviderFactory, staticHtmlContentHelper, relatedContentRelationService, globalDepartmentProvider, archiveLogic, siteLogic, nodeCollectRelationLogic, contentManageExtendFieldService, fieldUserPermissionLogic)
        {
            // Keeps references to the services that this class's own actions call. Several of
            // them, such as nodeService and contentMoldService, are also passed to the base
            // constructor above.
            this.contentServiceHelper = contentServiceHelper;
            this.temporaryPreviewDataService = temporaryPreviewDataService;
            this.videoService = videoService;
            this.contentMoldService = contentMoldService;
            this.videoHistoryLogic = videoHistoryLogic;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.nodeService = nodeService;
            this.videoExtend = videoExtend;
            this.siteRouteAnalyzer = siteRouteAnalyzer;
            this.userProvider = userProvider;
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
        }

        #region 路由检索模式页面

        /// <summary>
        /// 栏目检索
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="contentId"></param>
        /// <param name="token"></param>
        /// <param name="isTemporaryPreviewData"></param>
        /// <param name="pageId"></param>
        [ResponseCache(CacheProfileName = "ContentPage", VaryByHeader = "content.index")]
        [HttpGet]
        public ActionResult Index(int nodeId, int contentId, string token, bool isTemporaryPreviewData = false, string pageId = "")
        {
            // A token means a preview request, so server-side caching is turned off and the
            // preview output is not reused for later requests.
            if (!string.IsNullOrEmpty(token))
            {
                SetNoServerCaching(this.HttpContext);
            }

            // The node is loaded with its extended content; its SiteId and node path go to the
            // view for site selection and navigation.
            var node = nodeService.GetNodeWithExtendContent(nodeId);
            ViewBag.SiteId = node.SiteId;
            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);

            var model = new Video();
            // A Video already placed in HttpContext.Items under the key "ContetModel" takes
            // precedence over loading the entity by contentId.
            if (this.HttpContext.Items["ContetModel"] != null)
            {
                model = this.HttpContext.Items["ContetModel"] as Video;
            }
            else
            {
                model = videoService.GetEntity(contentId);
            }

            Video tempData = null;

            // Preview data is looked up only when the flag is set, using the token and the
            // configured front preview cache time.
            if (isTemporaryPreviewData)
            {
                tempData = temporaryPreviewDataService.GetTemporaryPreviewData<Video>(token, BaseConfig<ContentManageConfig>.Instance.FrontPreviewCacheTime);
            }

            // A preview copy is attached to the requested node and bypasses every visibility and
            // node-membership check in the branches below.
            if (tempData != null)
            {
                tempData.Node = node;
                model = tempData;
            }
            else if (model == null || !model.ShowOnFront())
            {
                return this.NotFound();
            }
            else if (!model.ShowOnFront())
            {
                return new Foundation.Mvc.ErrorResult("没有相关权限！");
            }
            else if (node.NodeReferenceCount > 0) //如果开启了副栏目
            {
                // With referenced nodes enabled, the video may appear under the requested node if
                // its own node is a key of the reference map or is the requested node itself;
                // otherwise the result is 404.
                var relatedNodeIdList = NodeReferenceRelationService.GetNodeReferenceRelation(node);
                if (!relatedNodeIdList.ContainsKey(model.NodeId.Value) && model.NodeId != node.NodeId)
                {
                    return this.NotFound();
                }

                // The model is then presented as part of the requested node, e.g. a video stored
                // under node 5 and opened through node 9, which references 5, renders with NodeId
                // 9.
                model.NodeId = nodeId;
                model.Node = node;
            }
            else if (model.NodeId != node.NodeId)
            {
                // Without references, a content id requested under another node's route gives 404,
                // so one video has one canonical node URL.
                return this.NotFound();
            }

            if (!string.IsNullOrEmpty(model.VideoUrl))
            {
                // Only URLs that PathHelper treats as external are parsed; if their host is not
                // recognized by siteRouteAnalyzer, IsOutsideUrl is set for the view. Relative or
                // same-site URLs leave the flag unchanged.
                bool result = Foundation.Utilities.PathHelper.CheckIsOutsideUrl(model.VideoUrl);
                if (result)
                {
                    Uri myUri = new Uri(model.VideoUrl);

                    if (!siteRouteAnalyzer.CheckIsInsideUrl(myUri.Host))
                    {
                        model.IsOutsideUrl = true;
                    }
                }
            }
            // Only one page is served, so any pageId other than empty or "1" returns 404; e.g. "2"
            // gives NotFound while "1" renders normally.
            if (!string.IsNullOrEmpty(pageId) && pageId != "1")
            {
                return this.NotFound();
            }
            ViewBag.PageMetas = videoExtend.GetPageMetas(model);
            // The title is the video title, then the node names from GetNodeLevelDirectory in
            // reversed order, then the site title, joined with underscores. E.g. directory [Root,
            // Sub] gives "Clip_Sub_Root_MySite".
            ViewBag.PageTitle = model.Title + "_" + string.Join("_", nodeService.GetNodeLevelDirectory(node).Select(n => n.NodeName).Reverse()) + "_" + this.HttpContext.GetCurrentSite().SiteTitle;

            string pagingUrl = contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, true);
            // Unwraps optional segments of the form {?x{pageid}} into x{pageid}, e.g.
            // "/v/{id}{?_{pageid}}" becomes "/v/{id}_{pageid}".
            pagingUrl = Regex.Replace(pagingUrl, "{\\?(.*?){pageid}}", "$1{pageid}", RegexOptions.IgnoreCase);
            // If the node's content route carries {pageid}, the view gets a concrete paging URL
            // with the content id filled in; otherwise it gets the literal placeholder {pageurl}.
            if (node.ContentPageRouteRule.Contains("{pageid}"))
            {//生成静态
                ViewBag.PagingUrl = "/" + pagingUrl.Replace("{id}", model.ContentId.ToString());

            }
            else
            {
                ViewBag.PagingUrl = "{pageurl}";

            }
            // Extended field definitions for the node's mold are null when the node has no mold.
            // They are used to parse the stored ExtendContent into ExtendContentObject for the
            // template.
            var relationEnums = node.MoldId == null ? null : ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
            model.ExtendContentObject.InitExtendContent(relationEnums, model.ExtendContent);
            var moldInfo = node.MoldId != null ? contentMoldService.GetEntity(node.MoldId.Value) : null;
            ViewBag.MoldType = moldInfo?.MoldType;
            // The view comes from the node's content view path, falling back to the mold's default
            // content view.
            string viewPath = !string.IsNullOrWhiteSpace(node.ContentViewPath) ? node.ContentViewPath : moldInfo?.DefaultContentViewPath;

            // A per-video view path overrides the node's choice only when the node has no
            // references, so a video reached through a referencing node renders with that node's
            // template.
            if (node.NodeReferenceCount == 0 && !string.IsNullOrWhiteSpace(model.ContentViewPath))
            {
                viewPath = model.ContentViewPath;
            }

            //当映射到了部门的时候
            var powerHelper = this.GetPowerHelper();
            // When the request maps to a dispatching department, the home URL starts as the
            // current node's URL for that identifier. It is replaced by the URL of the last parent
            // node, ordered by Right, when any parent exists.
            if (powerHelper.DispatchDepartmentIdentifier != null)
            {
                IOrderedEnumerable<Models.Node> DispatchDepartmentInfoNodeList = nodeService.GetParentNodes(node, 0).OrderBy(n => n.Right);
                ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(node, this.Url, powerHelper.DispatchDepartmentIdentifier);
                if (DispatchDepartmentInfoNodeList.Any())
                {
                    var parentNode = DispatchDepartmentInfoNodeList.Last();
                    ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(parentNode, this.Url, powerHelper.DispatchDepartmentIdentifier);
                }
            }

            //相关推荐
            if (model.RelationCount > 0)
            {
                // The related list is built only when the video records at least one relation, so
                // no lookup is done otherwise.
                ViewBag.RelatedContentList = this.contentServiceHelper.GetRelatedContentList(model);
            }
            ViewBag.Mold = typeof(Models.Video).Name;
            // Tags the response with site, node, content and page level under OutputCache:: keys,
            // so cached output can be linked to this content.
            this.HttpContext.Items["OutputCache::SiteId"] = node.SiteId;
            this.HttpContext.Items["OutputCache::NodeId"] = nodeId;
            this.HttpContext.Items["OutputCache::ContentId"] = model.ContentId;
            this.HttpContext.Items["OutputCache::PageLevel"] = Foundation.Utilities.PageLevel.ContentPage;
            // The node's phone and pad flags let TemplateView pick device-specific variants of the
            // chosen view.
            return TemplateView(viewPath, model, node.PhoneViewEnabled, node.PadViewEnabled);
        }

        #endregion

        #region 可视化模板栏目页面
        /// <summary>
        /// 可视化模板栏目页面
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult VisualizationViewIndex(int contentId = 0)
        {
            // A positive contentId must match an existing video, otherwise the result is 404. A
            // contentId of 0 instead selects an approved, non-archived video of the current site
            // whose node is open, not archived and has no IP limit.
            Models.Video model = new Models.Video();
            var service = videoService;
            if (contentId > 0)
            {
                model = service.GetEntity(contentId);
                if (model == null)
                {
                    return this.NotFound();
                }
                contentId = model.ContentId;
            }
            if (contentId == 0)
            {
                model = service.GetEntity(n => n.Status == Models.Status.Approve &&
                                               n.Node.PurviewType == PurviewType.Open &&
                                               n.BelongSiteId == SiteContext.Current.SiteId &&
                                               string.IsNullOrEmpty(n.Node.IPLimit) &&
                                               n.Archived == false &&
                                               n.Node.Archived == false);
                if (model == null)
                {
                    return this.NotFound();
                }
                contentId = model.ContentId;
            }
            // Rendering is delegated to Index with the video's own node, no token and no preview.
            // That passes Index's node-membership check and reuses all its view setup.
            return Index(model.NodeId.Value, contentId, null, false, "");
        }
        #endregion

        #region AJAX异步分页
        /// <summary>
        /// AJAX分页
        /// </summary>
        /// <returns></returns>
        [OwnRefererAttribute]
        [DisableValidateAntiForgeryTokenAttribute]
        public ActionResult AjaxVideoList(string partialViewName, string parameters, int cacheMinutes = 0)
        {
            PowerHelper powerHelper = this.GetPowerHelper();
            // parameters is a JSON object string, deserialized into name/value pairs; a null or
            // empty string gives an empty dictionary.
            Dictionary<string, object> decodeParameters = string.IsNullOrEmpty(parameters) ? new Dictionary<string, object>() : JsonConvert.DeserializeObject<Dictionary<string, object>>(parameters);
            //传入部分视图名和参数字符串及称号page.pagesize
            IHtmlContent ihtml = VideoExtendHelper.VideoList(powerHelper, partialViewName, decodeParameters, cacheMinutes);
            // PageModel is read from the same powerHelper passed to the helper and returned beside
            // the rendered HTML, so the caller receives both the markup and the paging state.
            var jsonModel = new
            {
                html = ihtml.ToString(),
                pageModel = powerHelper.PageModel
            };
            return new JsonResult(jsonModel);
        }
        #endregion

        #region 在线投稿
        /// <summary>
        /// 在线投稿
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public override ActionResult OnlineSubmission(int id)
        {
            // VideoUrl is marked required for this form before the base action builds the
            // submission page.
            InjectPropertyDynamicMetadata(n => n.VideoUrl, new DynamicPropertySetting() { IsRequired = true });
            return base.OnlineSubmission(id);
        }
        #endregion

        #region 修改视频
        /// <summary>
        /// 修改视频
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public override ActionResult Modify(int id)
        {
            // The same required marking as for submissions is applied, so the edit form also
            // enforces a video URL.
            InjectPropertyDynamicMetadata(n => n.VideoUrl, new DynamicPropertySetting() { IsRequired = true });
            return base.Modify(id);
        }

        /// <summary>
        /// 修改视频
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [ModifyAction()]
        [HttpPost]
        [ValidateAntiForgeryTokenAttribute]
        public override ActionResult Modify(Video model, string pos = "MySubmissionList")
        {
            // Content in audit, approved or filing state is not changed; the GET edit view is
            // returned instead.
            var video = ContentBaseLogic.GetEntity(model.ContentId);
            if (video.Status == Status.Audit || video.IsApprove() || video.Status == Status.Filing)
            {
                return Modify(video.ContentId);
            }
            // Only these fields are copied from the posted model onto the stored entity, so every
            // other field of the stored video keeps its value when passed to the base save.
            video.Status = model.Status;
            video.Title = model.Title;
            video.Subheading = model.Subheading;
            video.TitleIntact = model.TitleIntact;
            video.Intro = model.Intro;
            video.VideoUrl = model.VideoUrl;
            video.FeaturedImage = model.FeaturedImage;
            return base.Modify(video, pos);
        }
        #endregion

        #region 删除视频
        /// <summary>
        /// 删除视频(栏目管理页面)
        /// </summary>
        /// <param name="id"></param>
        [HttpPost]
        [ValidateAntiForgeryTokenAttribute]
        public override bool AjaxDelete(int id)
        {
            // The history record whose SourceId equals the id is looked up and deleted first.
            // GetEntity yields at most one record, and a video without history goes straight to
            // the base delete.
            VideoHistory history = this.videoHistoryLogic.GetEntity(x => x.SourceId == id);
            if (history != null)
            {
                videoHistoryLogic.Delete(history.HistoryId);
            }

            return base.AjaxDelete(id);
        }
        #endregion

        #region 我的投稿列表
        /// <summary>
        /// 我的投稿
        /// </summary>
        /// <param name="title"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        [UserLoginAuthenticationAttribute]
        [HttpGet]
        public override ActionResult MySubmissionList(string title, int status = -99)
        {
            // Users without contribute permission receive 404 rather than an error page.
            if (!videoService.CheckUserContributePermission())
            {
                return NotFound();
            }
            int siteId = SiteContext.Current.SiteId;
            int userId = userProvider.GetCurrentUserId();
            int pageId = GetPageId();
            ViewBag.Title = title;
            ViewBag.Mold = contentMoldService.GetEntity(m => m.MoldType.ToString() == typeof(Models.Video).Name);
            // Limits the list to the current user's videos in the current site, excluding deleted
            // ones and rows whose ActualContentId is set and non-zero.
            Expression<Func<Models.Video, bool>> expWhere = x => x.BelongSiteId == siteId && x.UserId == userId && x.Status != Status.Deleted && (x.ActualContentId == null || x.ActualContentId == 0);
            if (!string.IsNullOrEmpty(title))
            {
                // The title filter is a substring match added with AND; an empty title adds
                // nothing.
                expWhere = expWhere.And(x => x.Title.Contains(title));
            }
            // -99 means no status filter, e.g. status=2 adds Status == (Status)2, while the
            // default -99 lists every non-deleted status.
            if (status > -99)
            {
                expWhere = expWhere.And(n => n.Status == (Status)status);
            }
            // The route values are lower-cased, so this controller's action yields
            // "/user/video/mysubmissionlist?pageid={pageid}".
            ViewBag.PagingUrl = "/user/" + RouteData.Values["controller"].ToString().ToLower() + "/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}";
            // Fetches 10 items per page, newest SubmissionTime first.
            IPagedList<Models.Video> list = ContentBaseLogic.GetUserSubmissionPagedList(10, pageId, expWhere, "SubmissionTime", "desc");
            ViewBag.TotalItemCount = list.TotalItemCount;
            // Each row is projected into a VideoViewModel. VideoUrlForCoverImage is filled only
            // when no featured image exists, so the view can fall back to the first video for a
            // cover.
            ViewBag.ContentList = list.Select(x => new VideoViewModel
            {
                ContentId = x.ContentId,
                Title = x.Title,
                Node = x.Node,
                SubmissionTime = x.SubmissionTime,
                Status = x.Status,
                StatusIcon = ContentBaseLogic.GetStatusIconElement(x.ContentId),
                FeaturedImage = GetFeaturedImageUrl(x),
                Enable = HasEditPermission(x, false),
                Remuneration = x.Remuneration,
                RemunerationStatus = x.RemunerationStatus,
                WordQuantity = x.WordQuantity,
                Hits = x.Hits,
                Likes = x.Likes,
                Favorites = x.Favorites,
                CommentCount = x.CommentCount,
                Photos = x.Photos,
                VideoUrl = x.VideoUrl,
                WaitPlayPhoto = x.WaitPlayPhoto,
                LinkUrl = x.LinkUrl,
                ContentRouteUrl = x.ContentRouteUrl,
                VideoUrlForCoverImage = string.IsNullOrEmpty(x.FeaturedImage) ? GetFirstVideoUrl(x) : string.Empty
            }).ToList();
            ViewBag.ContentBaseLogic = ContentBaseLogic;
            ViewBag.Pos = "MySubmissionList";
            ViewBag.NodeIdentifier = "MySubmissionList";
            ViewBag.ActionName = "MySubmissionList";
            ViewBag.StatusList = GetStatusList();
            // The template path is built from the mold name and display name:
            // "_Common/ContentManage/Video/我的投稿-" + display name + "列表页.cshtml".
            return TemplateView(string.Concat("_Common/ContentManage/", typeof(Models.Video).Name, "/我的投稿-", GetModelDisplayName(typeof(Models.Video)), "列表页.cshtml"), null, true, true);
        }
        #endregion


        #region 获取视频中的，视频网址
        /// <summary>
        /// 获取视频中的第一个视频网址
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        protected string GetFirstVideoUrl(Models.Video model)
        {
            // VideoUrl holds either a single URL or a JSON array of VideoParameters. A value
            // wrapped in square brackets is parsed and the first entry's VideoUrl is taken, e.g.
            // [{"VideoUrl":"/a.mp4"},{"VideoUrl":"/b.mp4"}] yields "/a.mp4".
            string featuredImage = string.Empty;
            if (!string.IsNullOrEmpty(model.VideoUrl) && model.VideoUrl.StartsWith("[") && model.VideoUrl.EndsWith("]"))
            {
                featuredImage = JsonConvert.DeserializeObject<List<VideoParameters>>(model.VideoUrl).Select(v => v.VideoUrl).FirstOrDefault();
            }
            else
            {
                // A plain value, including an empty one, is used as the URL unchanged.
                featuredImage = model.VideoUrl;
            }
            // The chosen URL is passed through PathHelper.GetContentUrlAsync before being returned
            // to the submission list.
            return PathHelper.GetContentUrlAsync(featuredImage);
        }
        #endregion
    }
}
