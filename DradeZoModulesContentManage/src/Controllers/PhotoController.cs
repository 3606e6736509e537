/*
 * Serves photo-album content on the front end and handles users' own photo submissions, on top of
 * a generic content controller base. Index resolves the node and the photo, which comes from a
 * model already placed in HttpContext.Items, from the service, or from temporary preview data
 * found by token. It then checks visibility and node membership and fills ViewBag with metas,
 * title, paging URL, view path and output-cache keys before rendering a template.
 * VisualizationViewIndex picks a photo and hands off to Index, and GetSlideData builds a
 * JavaScript assignment for a slideshow, escaping text through WriteString. The submission actions
 * mark Photos as required or copy selected fields before delegating to the base class, and
 * AjaxDelete removes a history record first.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Http.Extensions;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;
using System.Text.RegularExpressions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Upload;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Services;
using Newtonsoft.Json;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 图片文件控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [PreventCrossSite]
    [Area("ContentManage")]
    [FrontPageAuthorize]
    public class PhotoController : BaseContentController<Photo, PhotoService, PhotoLogic>
    {
        /// <summary>
        /// Services this class calls directly; several of them are also handed to the base
        /// constructor, which keeps its own references.
        /// </summary>
        private readonly ContentServiceHelper contentServiceHelper;
        private readonly TemporaryPreviewDataService temporaryPreviewDataService;
        private readonly ContentMoldService contentMoldService;
        private readonly PhotoService photoService;
        private readonly PhotoHistoryLogic photoHistoryLogic;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IUserProvider userProvider;
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;
        private readonly NodeService nodeService;
        private readonly PhotoExtend photoExtend;
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="contentServiceHelper"></param>
        public PhotoController(FieldPermissionLogic fieldPermissionLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentServiceHelper contentServiceHelper, TemporaryPreviewDataService temporaryPreviewDataService, SiteService siteService, NodeLogic nodeLogic, NodeService nodeService, UserLikesRecordService userLikesRecordService, UserFavoritesRecordService userFavoritesRecordService, ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService, PhotoService photoService, PhotoHistoryLogic photoHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic, ContentBaseService<Photo> photoContentBaseService, PhotoLogic contentBaseLogic, VideoLogic videoLogic, ArticleLogic articleLogic, PublicInformationLogic publicInformationLogic, IManagerProvider managerProvider, PhotoLogic photoLogic, PhotoExtend photoExtend, NotificationManager notificationManager, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IMediaConverterProvider mediaConverterProvider, IUserProvider userProvider, IMessageManagerProvider messageManagerProvider, IPowerCache powerCache, ILogger<PhotoController> logger, BaseContentLogicHelper baseContentLogicHelper, ContentLogic contentLogic, IIndexInstructionProviderFactory indexInstructionProviderFactory, StaticHtmlContentHelper staticHtmlContentHelper, RelatedContentRelationService relatedContentRelationService, IGlobalDepartmentProvider globalDepartmentProvider,ArchiveLogic archiveLogic, SiteLogic siteLogic, NodeCollectRelationLogic nodeCollectRelationLogic, ContentManageExtendFieldService contentManageExtendFieldService,FieldUserPermissionLogic fieldUserPermissionLogic) : base(fieldPermissionLogic, contentExtendFieldLogic, siteService, nodeLogic, nodeService, userLikesRecordService, userFavoritesRecordService, contentExtendFieldService, nodeReferenceRelationService, contentMoldService, nodePermissionSetLogic, photoContentBaseService, contentBaseLogic, videoLogic, articleLogic, publicInformationLogic, photoLogic, managerProvider, notificationManager, mediaConverterProvider, userProvider, messageManagerProvider, powerCache, logger, baseContentLogicHelper, contentLogic, indexInstructionProviderFactory, staticHtmlContentHelper, relatedContentRelationService, globalDepartmentProvider, archiveLogic, siteLogic, nodeCollectRelationLogic, contentManageExtendFieldService,fieldUserPermissionLogic)
        {
            this.contentServiceHelper = contentServiceHelper;
            this.temporaryPreviewDataService = temporaryPreviewDataService;
            this.contentMoldService = contentMoldService;
            this.photoService = photoService;
            this.photoHistoryLogic = photoHistoryLogic;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.userProvider = userProvider;
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
            this.nodeService = nodeService;
            this.photoExtend = photoExtend;
        }

        /// <summary>
        /// 前台内容文件
        /// </summary>
        /// <param name="nodeId">栏目ID</param>
        /// <param name="contentId">内容ID</param>
        /// <param name="token">临时预览唯一标识</param>
        /// <param name="isTemporaryPreviewData">是否临时预览数据</param>
        /// <param name="pageId">PageId</param>
        /// <returns></returns>
        [HttpGet]
        [ResponseCache(CacheProfileName = "ContentPage", VaryByHeader = "content.index")]
        public ActionResult Index(int nodeId, int contentId, string token, bool isTemporaryPreviewData = false, string pageId = "")
        {
            // A token marks preview requests, so server-side caching is switched off for this
            // response and the ContentPage cache profile does not keep the preview output.
            if (!string.IsNullOrEmpty(token)) //含有token参数说明需要设置不进行服务器端缓存
            {
                SetNoServerCaching(HttpContext);
            }

            // The node is dereferenced straight away; its MoldId, NodeReferenceCount, route rule,
            // view path and device flags drive everything below.
            var node = nodeService.GetNodeWithExtendContent(nodeId);
            ViewBag.SiteId = node.SiteId;
            Photo model = new Photo();
            // A Photo already stored under the "ContetModel" item takes precedence over loading by
            // contentId; the as-cast yields null for any other type, which later leads to NotFound
            // unless preview data replaces it.
            if (HttpContext.Items["ContetModel".ToString()] != null)
            {
                model = HttpContext.Items["ContetModel".ToString()] as Photo;
            }
            else
            {
                model = photoService.GetEntity(contentId);
            }

            //预览模式下获取数据
            Photo temporaryPreviewDataContent = null;
            if (isTemporaryPreviewData)
            {
                // Preview data is fetched by token with the configured FrontPreviewCacheTime; when
                // nothing comes back, the stored model and its permission checks are used instead.
                temporaryPreviewDataContent = temporaryPreviewDataService.GetTemporaryPreviewData<Photo>(token, BaseConfig<ContentManageConfig>.Instance.FrontPreviewCacheTime);
            }
            // Preview content bypasses the visibility and node checks below; only its Node is
            // replaced by the requested node.
            if (temporaryPreviewDataContent != null)
            {
                temporaryPreviewDataContent.Node = node;
                model = temporaryPreviewDataContent;
            }
            else
            {
                //权限验证
                if (model == null || !model.ShowOnFront())
                {
                    // Missing content, or content that ShowOnFront rejects, is reported as not
                    // found rather than forbidden.
                    return NotFound();
                }

                if (!model.ShowOnFront())
                {
                    return new ErrorResult("没有相关权限！");
                }

                // A node that references other nodes may display content stored in those nodes, so
                // membership is checked against the reference relation.
                if (node.NodeReferenceCount > 0)
                {
                    var referDict = NodeReferenceRelationService.GetNodeReferenceRelation(node);
                    // Rejects only when a reference dictionary exists, lacks the content's node,
                    // and that node is not the requested one. Example: requested node 5
                    // referencing {7, 9}: content in node 9 passes and is shown under node 5,
                    // content in node 8 gets 404. A null dictionary skips the check.
                    if (referDict != null && !referDict.ContainsKey(model.NodeId.Value) && model.NodeId != node.NodeId)
                    {
                        return NotFound();
                    }

                    // The content is re-homed to the requested node so URLs, breadcrumbs and the
                    // view render under it.
                    model.NodeId = nodeId;
                    model.Node = node;
                }
                else
                {
                    // Without references, the content must belong directly to the requested node.
                    if (model.NodeId != node.NodeId)
                    {
                        return NotFound();
                    }
                }
            }

            //暂不支持多页
            if (!string.IsNullOrEmpty(pageId) && pageId != "1")
            {
                // Only an empty pageId or "1" is accepted; "2" or any other value gives 404.
                return NotFound();
            }

            ViewBag.PageMetas = photoExtend.GetPageMetas(model, Url);
            // Joins the content title, the node names from GetNodeLevelDirectory in reversed
            // order, and the site title with underscores. Example: title "Spring", directory names
            // "Gallery","News" gives "Spring_News_Gallery_" followed by the site title.
            ViewBag.PageTitle = model.Title + "_" + string.Join("_", nodeService.GetNodeLevelDirectory(node).Select(n => n.NodeName).Reverse()) + "_" + HttpContext.GetCurrentSite().SiteTitle;

            //实体类型的自定义字段
            var extendFields = node.MoldId != null ? ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value) : null;
            // extendFields is null when the node has no mold; the stored ExtendContent is parsed
            // against whatever field list was found.
            model.ExtendContentObject.InitExtendContent(extendFields, model.ExtendContent);

            //计算文件分页路由
            var contentPageRouteRule = contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, true);
            // 路由解析的时候会将自定义的占位替换掉，导致重新解析失效，故此做处理，希望有更好的方案解决问题
            contentPageRouteRule = Regex.Replace(contentPageRouteRule, @"{\?(.*?){pageid}}", @"$1{pageid}", RegexOptions.IgnoreCase);

            // The analyzed rule above has had optional segments like "{?_{pageid}}" unwrapped to
            // "_{pageid}". The test uses the node's raw rule: with {pageid} the paging URL is
            // rooted at "/" with {id} replaced by the content id, otherwise the literal
            // "{pageurl}" placeholder is passed on.
            if (node.ContentPageRouteRule.Contains("{pageid}"))
            {
                ViewBag.PagingUrl = "/" + contentPageRouteRule.Replace("{id}", model.ContentId.ToString());
            }
            else
            {
                ViewBag.PagingUrl = "{pageurl}";
            }

            // Node path exposed to the view as its navigation identifier.
            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);
            var mold = node.MoldId != null ? contentMoldService.GetEntity(node.MoldId.Value) : null;
            ViewBag.MoldType = mold?.MoldType;

            // View precedence: the node's content view, else the mold default; a content-level
            // view overrides both only when the node has no references, so referenced content is
            // rendered with the requesting node's view.
            var viewPath = !string.IsNullOrWhiteSpace(node.ContentViewPath) ? node.ContentViewPath : mold?.DefaultContentViewPath;
            if (node.NodeReferenceCount == 0 && !string.IsNullOrWhiteSpace(model.ContentViewPath))
            {
                viewPath = model.ContentViewPath;
            }

            var helper = GetPowerHelper();
            // When the power helper exposes a dispatch department identifier, the home URL starts
            // as the current node's URL and is replaced by the parent node with the largest Right
            // value, found by OrderBy then Last.
            if (helper.DispatchDepartmentIdentifier is string dispatchDepartmentIdentifier)
            {
                var dispatchDepartmentNodes = nodeService.GetParentNodes(node).OrderBy(n => n.Right);
                ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(node, Url, dispatchDepartmentIdentifier);
                if (dispatchDepartmentNodes.Any())
                {
                    var dispatchDepartmentNode = dispatchDepartmentNodes.Last();
                    ViewBag.dispatchDepartmentHomeUrl = NodeExtendHelper.NodeUrl(dispatchDepartmentNode, Url, dispatchDepartmentIdentifier);
                }
            }

            // An empty source falls back to the configured display text, so the view always
            // receives a value here.
            if (string.IsNullOrWhiteSpace(model.CopyFrom))
            {
                model.CopyFrom = BaseConfig<ContentManageConfig>.Instance.DisplayCopyFrom;
            }

            //自动提取相关内容
            if (model.RelationCount > 0)
            {
                // Related content is loaded only for a positive RelationCount; otherwise this
                // ViewBag entry stays unset.
                ViewBag.RelatedContentList = contentServiceHelper.GetRelatedContentList(model);
            }

            ViewBag.Mold = "Photo";
            // These items key the output cache. NodeId is the requested id, which with node
            // references can differ from the content's stored node.
            HttpContext.Items["OutputCache::SiteId"] = node.SiteId;
            HttpContext.Items["OutputCache::NodeId"] = nodeId;
            HttpContext.Items["OutputCache::ContentId"] = model.ContentId;
            HttpContext.Items["OutputCache::PageLevel"] = PageLevel.ContentPage;
            // Phone and pad view flags come from the node, so device-specific templates follow
            // node settings.
            return TemplateView(viewPath, model, node.PhoneViewEnabled, node.PadViewEnabled);
        }

        /// <summary>
        /// 可视化编辑查看文件内容
        /// </summary>
        /// <param name="contentId">内容ID</param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult VisualizationViewIndex(int contentId = 0)
        {
            Photo model = new Photo();
            var photoService = this.photoService;
            // A positive id must match an existing photo, otherwise 404.
            if (contentId > 0)
            {
                model = photoService.GetEntity(contentId);
                if (model == null)
                {
                    return NotFound();
                }
                contentId = model.ContentId;
            }
            // With no id, the first photo that is approved, in an open node without IP limit, in
            // the current site, and with neither content nor node archived is used as a sample.
            if (contentId == 0)
            {
                model = photoService.GetEntity(n =>
                    n.Status == Status.Approve && n.Node.PurviewType == PurviewType.Open &&
                    n.BelongSiteId == SiteContext.Current.SiteId && string.IsNullOrEmpty(n.Node.IPLimit) && n.Archived == false && n.Node.Archived == false);
                if (model == null)
                {
                    return NotFound();
                }
                contentId = model.ContentId;
            }
            // Calls Index with a null token, so the no-cache and preview branches are skipped and
            // normal front-end checks apply.
            return Index(model.NodeId.Value, contentId, null);
        }

        /// <summary>
        /// 获取图集数据
        /// </summary>
        /// <param name="contentId">内容ID</param>
        /// <returns></returns>
        [HttpGet]
        public string GetSlideData(int contentId)
        {
            var model = photoService.GetEntity(contentId);
            // The result is script text of the form "var slide_data = {...};", not JSON, so every
            // value is escaped as a single-quoted literal.
            var data = "var slide_data = ";

            int i = 1;
            // PrevAndNext returns a list whose index 0 is used as the previous album and index 1
            // as the next.
            var photoList = photoService.PrevAndNext(model, false);
            var prevModel = photoList[0];
            var nextModel = photoList[1];
            data = data + "{" + "title: '" + WriteString(model.Title) + "',intro:'" + WriteString(model.Intro) + "',images:[ ";
            foreach (PhotoParameters item in model.PhotosList)
            {
                // A comma is written before every image except the first, keeping the array
                // separators valid.
                if (i > 1)
                {
                    data = data + ",";
                }
                // The same PhotoUrl serves as both original and thumbnail; the caption
                // concatenates PhotoTitle and PhotoIntro with no separator.
                data = data + "{original: '" + WriteString(item.PhotoUrl) + "',thumbnail:'" + WriteString(item.PhotoUrl) + "', intro: '" + WriteString(item.PhotoTitle + item.PhotoIntro) + "'}";
                i++;
            }
            // next_album points its interface back at this action with the neighbour's id, and its
            // thumb is the first photo of that album.
            data = data + "],next_album: {interface: '/ContentManage/Photo/GetSlideData?contentid=" + nextModel.ContentId + "', title: '" + WriteString(nextModel.Title) + "', url: '" + WriteString(contentRouteUrlHelperExtend.ContentUrl(nextModel)) + "', thumb: '" + WriteString(nextModel.PhotosList[0].PhotoUrl) + "' },";
            data = data + "prev_album: {interface: '/ContentManage/Photo/GetSlideData?contentid=" + prevModel.ContentId + "', title: '" + WriteString(prevModel.Title) + "', url: '" + WriteString(contentRouteUrlHelperExtend.ContentUrl(prevModel)) + "', thumb: '" + WriteString(prevModel.PhotosList[0].PhotoUrl) + "' }};";
            return data;
        }

        /// <summary>
        /// 获取图片列表
        /// </summary>
        /// <param name="partialViewName">部分视图名</param>
        /// <param name="parameters">参数JSON字符串</param>
        /// <param name="cacheMinutes">缓存时间</param>
        /// <returns></returns>
        [OwnReferer]
        [DisableValidateAntiForgeryToken]
        public ActionResult AjaxPhotoList(string partialViewName, string parameters, int cacheMinutes = 0)
        {
            var helper = GetPowerHelper();
            // The parameters JSON becomes a string-keyed dictionary; Newtonsoft gives primitives
            // as long, double, bool or string and nested objects as JObject.
            var parametersDict = Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, object>>(parameters);
            var result = PhotoExtendHelper.PhotoList(helper, partialViewName, parametersDict, cacheMinutes);
            // Returns the rendered list HTML together with the helper's PageModel, read after
            // PhotoList has run on the same helper.
            var data = new
            {
                Html = result.ToString(),
                PageInfo = helper.PageModel
            };
            return new JsonResult(data);
        }

        /// <summary>
        /// 在线投稿
        /// </summary>
        /// <param name="id">当前栏目id</param>
        /// <returns></returns>
        [HttpGet]
        public override ActionResult OnlineSubmission(int id)
        {
            // Marks Photos as required before the base action builds the submission form.
            this.InjectPropertyDynamicMetadata<string>(n => n.Photos, new DynamicPropertySetting { IsRequired = true });
            return base.OnlineSubmission(id);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="id">id</param>
        [HttpGet]
        public override ActionResult Modify(int id)
        {
            // Same required rule for Photos as on the submission form, so editing enforces it too.
            this.InjectPropertyDynamicMetadata<string>(n => n.Photos, new DynamicPropertySetting { IsRequired = true });
            return base.Modify(id);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="model">要编辑的实体对象</param>
        /// <param name="pos">跳转页面</param>
        [ModifyAction]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Modify(Photo model, string pos = "MySubmissionList")
        {
            // The posted model only supplies values; the stored entity is reloaded so unposted
            // fields keep their saved values.
            var entity = ContentBaseLogic.GetEntity(model.ContentId);
            // Content under audit, approved or filing cannot be changed by the submitter; the GET
            // edit page is returned instead of saving.
            if (entity.Status == Status.Audit || entity.IsApprove() || entity.Status == Status.Filing)
            {
                return Modify(entity.ContentId);
            }

            // Only these seven fields are copied from the post; node, times and other properties
            // stay as stored.
            entity.Status = model.Status;
            entity.Title = model.Title;
            entity.Subheading = model.Subheading;
            entity.TitleIntact = model.TitleIntact;
            entity.Intro = model.Intro;
            entity.Author = model.Author;
            entity.Photos = model.Photos;
            return base.Modify(entity, pos);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">要删除的id</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override bool AjaxDelete(int id)
        {
            // GetEntity returns one history entry whose SourceId matches; only that entry is
            // deleted before the base deletion runs.
            var phistory = photoHistoryLogic.GetEntity(x => x.SourceId == id);
            if (phistory != null)
            {
                photoHistoryLogic.Delete(phistory.HistoryId);
            }

            return base.AjaxDelete(id);
        }

        /// <summary>
        /// 我的投稿
        /// </summary>
        /// <param name="title">文件名</param>
        /// <param name="status">状态</param>
        [UserLoginAuthentication]
        [HttpGet]
        public override ActionResult MySubmissionList(string title, int status = -99)
        {
            // Users without contribute permission get 404 rather than an error page.
            if (!photoService.CheckUserContributePermission())
            {
                return NotFound();
            }

            var siteId = SiteContext.Current.SiteId;
            var userId = userProvider.GetCurrentUserId();
            var pageId = GetPageId();
            ViewBag.Title = title;
            ViewBag.Mold = contentMoldService.GetEntity(n => n.MoldType.ToString() == typeof(Photo).Name);

            // Limits to the current site and user, excludes deleted items and items with a
            // non-zero ActualContentId.
            var where = PredicateBuilder.True<Photo>();
            where = where.And(x => x.BelongSiteId == siteId && x.UserId == userId && x.Status != Status.Deleted
                && (x.ActualContentId == null || x.ActualContentId == 0));
            if (!string.IsNullOrEmpty(title))
            {
                where = where.And(x => x.Title.Contains(title));
            }

            // The default -99 means every status; any higher value is cast to Status and filtered
            // on.
            if (status > -99)
            {
                where = where.And(n => n.Status == (Status)status);
            }

            // Lower-cased route values build the paging URL, e.g.
            // "/user/photo/mysubmissionlist?pageid={pageid}".
            ViewBag.PagingUrl = "/user/" + RouteData.Values["controller"].ToString().ToLower() + "/" + RouteData.Values["action"].ToString().ToLower() + "?pageid={pageid}";
            // Ten items per page, newest SubmissionTime first.
            var sources = ContentBaseLogic.GetUserSubmissionPagedList(10, pageId, where, "SubmissionTime", "desc");
            ViewBag.TotalItemCount = sources.TotalItemCount;
            // Each row is projected into a view model; Enable comes from HasEditPermission, so the
            // view can lock rows the user may not edit.
            ViewBag.ContentList = sources.Select(x => new PhotoViewModel
            {
                ContentId = x.ContentId,
                Title = x.Title,
                Node = x.Node,
                SubmissionTime = x.SubmissionTime,
                Status = x.Status,
                StatusIcon = ContentBaseLogic.GetStatusIconElement(x.ContentId),
                FeaturedImage = GetFeaturedImageUrl(x),
                Enable = HasEditPermission(x),
                Remuneration = x.Remuneration,
                RemunerationStatus = x.RemunerationStatus,
                WordQuantity = x.WordQuantity,
                Hits = x.Hits,
                Likes = x.Likes,
                Favorites = x.Favorites,
                CommentCount = x.CommentCount,
                Photos = x.Photos,
                ContentRouteUrl = x.ContentRouteUrl
            }).ToList();
            ViewBag.ContentBaseLogic = ContentBaseLogic;
            ViewBag.Pos = "MySubmissionList";
            ViewBag.NodeIdentifier = "MySubmissionList";
            ViewBag.ActionName = "MySubmissionList";
            ViewBag.StatusList = GetStatusList();
            // Template path is built from the type name and its display name, with phone and pad
            // variants enabled.
            return TemplateView($"_Common/ContentManage/{typeof(Photo).Name}/我的投稿-{GetModelDisplayName(typeof(Photo))}列表页.cshtml", null, true, true);
        }

        /// <summary>
        /// 初始化模型
        /// </summary>
        /// <returns></returns>
        internal override Photo InitModel()
        {
            // New submissions default Author to the current user's nickname.
            return new Photo()
            {
                Author = SiteContext.Current.User.UserInfo.NickName
            };
        }

        /// <summary>
        /// Escapes text for a single-quoted JavaScript string inside the slide data script.
        /// </summary>
        private static string WriteString(string originalString)
        {
            // Null and empty input both become an empty string, so missing titles or intros never
            // break the output.
            if (string.IsNullOrEmpty(originalString))
            {
                return string.Empty;
            }

            var builder = new System.Text.StringBuilder();
            foreach (var c in originalString)
            {
                switch (c)
                {
                    case '\t':
                        builder.Append("\\t");
                        break;
                    case '\r':
                        builder.Append("\\r");
                        break;
                    // Double quote and backslash are prefixed with a backslash, e.g. a\b becomes
                    // a\\b.
                    case '"':
                    case '\\':
                        builder.Append("\\" + c);
                        break;
                    case '\n':
                        builder.Append("\\n");
                        break;
                    case '\'':
                    case '<':
                    case '>':
                    case '&':
                        builder.Append("\\u" + ((int)c).ToString("X4"));
                        break;
                    default:
                        if (c < ' ' || c >= 128)
                        {
                            builder.Append("\\u" + ((int)c).ToString("X4"));
                        }
                        else
                        {
                            builder.Append(c);
                        }
                        break;
                }

            }
            return builder.ToString();
        }
    }
}
