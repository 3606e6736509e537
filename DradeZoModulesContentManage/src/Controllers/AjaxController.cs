/*
 * Serves asynchronous requests from content pages. It records a view of a content item and can
 * return its hit count, and it renders related-content and previous/next partial views into
 * strings returned as JSON. Each content kind (article, photo, video, public information, archive,
 * plain content) is handled by picking the matching injected service, either by a lower-cased
 * string or by a MoldType value. Rendering actions first store their inputs and the chosen service
 * in ViewBag. GetPartialViewResult then builds a throwaway view context, gets a contextualized
 * HtmlHelper from MakeHtmlHelper and renders the named partial with that ViewData. The hit action
 * updates a counter before reading it back, then records node traffic and a per-user browse
 * record.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.AspNetCore;
using DradeZo.Foundation.Utilities;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.AspNetCore.Mvc.ViewEngines;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Foundation.Security;
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using DradeZo.Foundation.Power;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// Actions that return a result send a JsonResult wrapping a DataCallBackObject, or an
    /// EmptyResult when a previous/next request has content id 0; UpdateNodeHitCount returns
    /// nothing.
    /// </summary>
    [FrontPageAuthorize]
    [Area("ContentManage")]
    [LicensedModule("ContentManage")]
    public class AjaxController : Controller
    {
        #region 构造函数
        /// <summary>
        /// One service per content kind. GetAndUpdate, GetHitsByMold, GetRelatedContent and
        /// CommonGetPrevAndNextContent each choose among these same six services, so adding a kind
        /// means extending all four sets of branches.
        /// </summary>
        private readonly ContentService contentService;
        private readonly ArticleService articleService;
        /// <summary>
        /// The browse-record service and the two node traffic services below are used only through
        /// AddUserBrowseRecord and UpdateNodeHitCount.
        /// </summary>
        private readonly UserBrowseRecordService userBrowseRecordService;
        private readonly NodeUniqueVisitorTrafficService nodeUniqueVisitorTrafficService;
        private readonly NodeTrafficService nodeTrafficService;
        private readonly VideoService videoService;
        private readonly PhotoService photoService;
        private readonly PublicInformationService publicInformationService;
        /// <summary>
        /// Supplies the current user id; AddUserBrowseRecord writes nothing when that id is not
        /// positive.
        /// </summary>
        private readonly IUserProvider userProvider;
        private readonly ArchiveService archiveService;
        public AjaxController(ContentService contentService
            , ArticleService articleService
            , UserBrowseRecordService userBrowseRecordService
            , NodeUniqueVisitorTrafficService nodeUniqueVisitorTrafficService
            , NodeTrafficService nodeTrafficService
            , VideoService videoService
            , PhotoService photoService
            , PublicInformationService publicInformationService
            , IUserProvider userProvider
            , ArchiveService archiveService
            )
        {
            this.contentService = contentService;
            this.articleService = articleService;
            this.userBrowseRecordService = userBrowseRecordService;
            this.nodeUniqueVisitorTrafficService = nodeUniqueVisitorTrafficService;
            this.nodeTrafficService = nodeTrafficService;
            this.videoService = videoService;
            this.photoService = photoService;
            this.publicInformationService = publicInformationService;
            this.userProvider = userProvider;
            this.archiveService = archiveService;
        }
        #endregion
        /// <summary>
        /// 更新内容点击数、栏目访问统计及用户浏览记录，并按需返回点击数
        /// </summary>
        /// <param name="mold">文档类型</param>
        /// <param name="id">文档Id</param>
        /// <param name="isShowHit">是否需要返回点击数</param>
        /// <param name="nodeId">文档节点Id</param>
        /// <returns>点击数</returns>
        [DisableValidateAntiForgeryToken]
        [OwnReferer]
        public ActionResult GetAndUpdate(string mold, int id, string isShowHit, int nodeId)
        {
            // Stays 0 only if the lookup below finds no row for this id.
            int hits = 0;
            // Preview requests are detected from the query string without regard to case, so
            // "true" and "TRUE" both count. On that path the stored count is only read, so a
            // preview changes no hit count, node traffic or browse record.
            var ispreview = Request.Query["ispreview"].ToString();
            if (!string.IsNullOrEmpty(ispreview) && ispreview.ToLower() == "true")
            {
                hits = GetHitsByMold(id, mold);
                // Unlike ispreview, isShowHit is compared exactly, so "True" returns an empty
                // string instead of the count.
                if (isShowHit == "true")
                {
                    return Json(new DataCallBackObject<int>(hits));
                }
                return Json(new DataCallBackObject<string>(string.Empty));
            }
            // The hit is added before the count is read back, so the returned value includes this
            // visit: a stored 41 becomes 42, and 42 is returned. FirstOrDefault yields 0 when no
            // row has this ContentId. A mold not listed, such as "news", falls through to the
            // content table.
            switch (mold.ToLower())
            {
                case "article":
                    articleService.UpdateHits(id);
                    hits = articleService.Repository.DbContext.Articles.Where(o => o.ContentId == id).AsNoTracking().Select(c => c.Hits).FirstOrDefault();
                    break;
                case "photo":
                    photoService.UpdateHits(id);
                    hits = photoService.Repository.DbContext.Photos.Where(o => o.ContentId == id).AsNoTracking().Select(c => c.Hits).FirstOrDefault();
                    break;
                case "video":
                    videoService.UpdateHits(id);
                    hits = videoService.Repository.DbContext.Videos.Where(o => o.ContentId == id).AsNoTracking().Select(c => c.Hits).FirstOrDefault();
                    break;
                case "publicinformation":
                    publicInformationService.UpdateHits(id);
                    hits = publicInformationService.Repository.DbContext.PublicInformations.Where(o => o.ContentId == id).AsNoTracking().Select(c => c.Hits).FirstOrDefault();
                    break;
                case "archive":
                    archiveService.UpdateHits(id);
                    hits = archiveService.Repository.DbContext.Archives.Where(o => o.ContentId == id).AsNoTracking().Select(c => c.Hits).FirstOrDefault();
                    break;
                case "content":
                default:
                    contentService.UpdateHits(id);
                    hits = contentService.Repository.DbContext.Contents.Where(o => o.ContentId == id).AsNoTracking().Select(c => c.Hits).FirstOrDefault();
                    break;
            }
            // Node traffic is recorded only for a positive node id; 0 or a negative id skips it,
            // while the browse record below still runs.
            if (nodeId > 0) { UpdateNodeHitCount(nodeId); }
            AddUserBrowseRecord(id, mold);
            if (isShowHit == "true")
            {
                return Json(new DataCallBackObject<int>(hits));
            }
            return Json(new DataCallBackObject<string>(string.Empty));
        }
        /// <summary>
        /// 更新文档浏览统计信息
        /// </summary>
        /// <param name="nodeId">文档所属栏目Id</param>
        [DisableValidateAntiForgeryToken]
        [OwnReferer]
        public void UpdateNodeHitCount(int nodeId)
        {
            // The device type is computed once and passed to both statistics calls, so both record
            // the same classification for this request.
            var deviceType = UserAgentHelper.GetDeviceType(HttpContext);
            nodeTrafficService.AddNodeTraffic(nodeId, deviceType, 0);
            // 更新唯一IP访问量统计
            nodeUniqueVisitorTrafficService.AddNodeUniqueVistorTraffic(HttpContextTemp.Current, deviceType, nodeId, 0);
        }
        /// <summary>
        /// 绑定相关文章
        /// </summary>
        /// <param name="contentId">内容ID</param>
        /// <param name="moldType">内容类型</param>
        /// <param name="count">记录数</param>
        /// <param name="titleLength">内容标题长度</param>
        /// <param name="order">排序</param>
        /// <returns>相关文檔</returns>
        [OwnReferer, HttpGet]
        public ActionResult GetRelatedContent(int contentId, MoldType moldType, int count, int titleLength, string order)
        {
            // Every content kind renders this same partial; only the service and entity placed in
            // ViewBag differ.
            const string partialViewName = "相关内容列表";
            // For a MoldType other than these six, ViewBag.Service and ViewBag.Content stay unset,
            // and the partial still renders with the remaining values.
            if (moldType == MoldType.Article)
            {
                var service = articleService;
                ViewBag.Service = service;
                ViewBag.Content = service.GetEntity(contentId);
            }
            else if (moldType == MoldType.Photo)
            {
                var service = photoService;
                ViewBag.Service = service;
                ViewBag.Content = service.GetEntity(contentId);
            }
            else if (moldType == MoldType.Video)
            {
                var service = videoService;
                ViewBag.Service = service;
                ViewBag.Content = service.GetEntity(contentId);
            }
            else if (moldType == MoldType.Content)
            {
                var service = contentService;
                ViewBag.Service = service;
                ViewBag.Content = service.GetEntity(contentId);
            }
            else if (moldType == MoldType.PublicInformation)
            {
                var service = publicInformationService;
                ViewBag.Service = service;
                ViewBag.Content = service.GetEntity(contentId);
            }
            else if (moldType == MoldType.Archive)
            {
                var service = archiveService;
                ViewBag.Service = service;
                ViewBag.Content = service.GetEntity(contentId);
            }
            ViewBag.Count = count;
            ViewBag.TitleLength = titleLength;
            ViewBag.Order = order;
            // Size and excludeIds come from the request rather than from action parameters;
            // Convert.ToInt32 turns a null string into 0.
            ViewBag.Size = Convert.ToInt32(Request.Get("size"));
            var excludeIdsString = (Request.Get("excludeIds"));
            var excludeIds = new List<int>();
            // A blank value gives an empty list, and "3,7,12" gives 3, 7 and 12. Each piece goes
            // through Convert.ToInt32, so numbers padded with spaces are accepted, but empty
            // pieces such as the one in "3,,7" are not.
            if (!string.IsNullOrWhiteSpace(excludeIdsString))
            {
                var excludeIdsStringArray = excludeIdsString.Split(',');
                foreach (var excludeIdString in excludeIdsStringArray)
                {
                    excludeIds.Add(Convert.ToInt32(excludeIdString));
                }
            }
            ViewBag.ExcludeIds = excludeIds;
            // ViewBag must be filled before this call, because the partial receives this
            // controller's ViewData.
            return GetPartialViewResult(partialViewName);
        }
        /// <summary>
        /// 绑定上下篇内容
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="contentId"></param>
        /// <param name="moldType"></param>
        /// <param name="showPublishTime"></param>
        /// <param name="prevClass"></param>
        /// <param name="nextClass"></param>
        /// <param name="unit"></param>
        /// <param name="priorityOrderByPublishDate"></param>
        /// <returns></returns>
        [OwnReferer, DisableValidateAntiForgeryToken]
        public ActionResult GetPrevAndNextContent(int nodeId, int contentId, MoldType moldType, bool showPublishTime, string prevClass, string nextClass, string unit, bool? priorityOrderByPublishDate = false)
        {
            // A content id of 0 gets an EmptyResult rather than JSON, so callers must handle an
            // empty body.
            if (contentId != 0)
            {
                CommonGetPrevAndNextContent(nodeId, contentId, moldType, showPublishTime, prevClass, nextClass, unit, priorityOrderByPublishDate);
                return GetPartialViewResult("内容页-上下篇明细");
            }
            return new EmptyResult();
        }
        /// <summary>
        /// 绑定上下篇内容
        /// </summary>
        /// <param name="nodeId">节点Id</param>
        /// <param name="contentId"></param>
        /// <param name="moldType">内容模型</param>
        /// <param name="showPublishTime">是否显示发布时间</param>
        /// <param name="prevClass">上一篇样式类</param>
        /// <param name="nextClass">下一篇样式类</param>
        /// <param name="unit">单位，例如：市场部</param>
        /// <param name="priorityOrderByPublishDate">是否优先按发布时间降序排序</param>
        /// <returns></returns>
        [OwnReferer, DisableValidateAntiForgeryToken]
        public ActionResult GetPrevAndNextContentDepartment(int nodeId,
            int contentId, MoldType moldType, bool showPublishTime,
            string prevClass, string nextClass, string unit, bool? priorityOrderByPublishDate = false)
        {
            // Fills the same ViewBag values as GetPrevAndNextContent; only the partial view
            // rendered differs.
            if (contentId != 0)
            {
                CommonGetPrevAndNextContent(nodeId, contentId, moldType, showPublishTime, prevClass, nextClass, unit, priorityOrderByPublishDate);
                return GetPartialViewResult("发文部门-内容上下篇明细");
            }
            return new EmptyResult();
        }
        /// <summary>
        /// 获取公开信息相关文章
        /// </summary>
        /// <param name="nodeId">节点编号</param>
        /// <param name="contentId">内容编号</param>
        /// <param name="showPublishTime">是否显示发布时间</param>
        /// <param name="prevClass">上一个元素的样式</param>
        /// <param name="nextClass">下一个元素的样式</param>
        /// <param name="unit">链接的标题（市场部）</param>
        /// <param name="priorityOrderByPublishDate">是否优先按发布时间降序排序</param>
        /// <returns></returns>
        [OwnReferer, HttpGet]
        public ActionResult GetPreAndNextPublicInformation(int nodeId,
            int contentId, bool showPublishTime,
            string prevClass, string nextClass, string unit, bool? priorityOrderByPublishDate = false)
        {
            // The kind is fixed to PublicInformation, so the caller supplies no moldType here.
            if (contentId != 0)
            {
                CommonGetPrevAndNextContent(nodeId, contentId, MoldType.PublicInformation, showPublishTime, prevClass, nextClass, unit, priorityOrderByPublishDate);
                return GetPartialViewResult("公开信息-内容上下篇明细");
            }
            return new EmptyResult();
        }
        /// <summary>
        /// 创建绑定到指定视图数据的HtmlHelper
        /// </summary>
        /// <param name="viewContext"></param>
        /// <param name="viewData"></param>
        /// <returns></returns>
        private static IHtmlHelper MakeHtmlHelper(
            ViewContext viewContext, ViewDataDictionary viewData)
        {
            // A new helper is resolved from request services instead of reusing one. HtmlHelper
            // needs a ViewContext before it can render, and Contextualize supplies it.
            var newHtmlHelper = viewContext.HttpContext.RequestServices.GetRequiredService<IHtmlHelper>();
            if (newHtmlHelper is IViewContextAware contextable)
            {
                // The copy keeps the original view and writer but uses the given viewData, so
                // rendering sees the values stored in ViewBag. A helper that is not
                // IViewContextAware is returned without a context.
                var newViewContext = new ViewContext(viewContext, viewContext.View, viewData, viewContext.Writer);
                contextable.Contextualize(newViewContext);
            }

            return newHtmlHelper;
        }
        /// <summary>
        /// 获取上下篇
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="contentId"></param>
        /// <param name="moldType"></param>
        /// <param name="showPublishTime"></param>
        /// <param name="prevClass"></param>
        /// <param name="nextClass"></param>
        /// <param name="unit"></param>
        /// <param name="priorityOrderByPublishDate">是否优先按发布时间降序排序</param>
        [OwnReferer]
        private void CommonGetPrevAndNextContent(int nodeId,
            int contentId, MoldType moldType,
            bool showPublishTime, string prevClass,
            string nextClass, string unit, bool? priorityOrderByPublishDate = false)
        {
            // Only ContentId and NodeId are set on the model, and nothing is loaded from the
            // database here. A MoldType outside these six leaves ContentModel and Service unset.
            if (moldType == MoldType.Article)
            {
                var service = articleService;
                ViewBag.ContentModel = new Article() { ContentId = contentId, NodeId = nodeId };
                ViewBag.Service = service;
            }
            else if (moldType == MoldType.Photo)
            {
                var service = photoService;
                ViewBag.ContentModel = new Photo() { ContentId = contentId, NodeId = nodeId };
                ViewBag.Service = service;
            }
            else if (moldType == MoldType.Video)
            {
                var service = videoService;
                ViewBag.ContentModel = new Video() { ContentId = contentId, NodeId = nodeId };
                ViewBag.Service = service;
            }
            else if (moldType == MoldType.Content)
            {
                var service = contentService;
                ViewBag.ContentModel = new Content() { ContentId = contentId, NodeId = nodeId };
                ViewBag.Service = service;
            }
            else if (moldType == MoldType.PublicInformation)
            {
                var service = publicInformationService;
                ViewBag.ContentModel = new PublicInformation() { ContentId = contentId, NodeId = nodeId };
                ViewBag.Service = service;
            }
            else if (moldType == MoldType.Archive)
            {
                var service = archiveService;
                ViewBag.ContentModel = new Archive() { ContentId = contentId, NodeId = nodeId };
                ViewBag.Service = service;
            }
            ViewBag.ShowPublishTime = showPublishTime;
            ViewBag.PrevClass = prevClass;
            ViewBag.NextClass = nextClass;
            ViewBag.Unit = unit;
            // The nullable flag is stored as given, including null if a caller passes null
            // explicitly.
            ViewBag.PriorityOrderByPublishDate = priorityOrderByPublishDate;
        }
        /// <summary>
        /// 添加用户浏览记录
        /// </summary>
        /// <param name="contentId">内容Id</param>
        /// <param name="mold">内容模型</param>
        private void AddUserBrowseRecord(int contentId, string mold)
        {
            // The user id is read first, but only records with a positive user id and content id
            // are written.
            var userId = userProvider.GetCurrentUserId();
            // The first letter is upper-cased so that a lower-case mold such as "video" becomes
            // "Video". The parse below ignores case, so later letters need not match the
            // member's casing.
            mold = mold.Substring(0, 1).ToUpper() + mold.Substring(1, mold.Length - 1);
            // If parsing fails, moldType keeps default(MoldType), and the record below is still
            // written with that value.
            MoldType.TryParse(mold, true, out MoldType moldType);
            // A user id or content id that is not positive produces no record.
            if (userId > 0 && contentId > 0)
            {
                userBrowseRecordService.AddUserBrowseRecord(contentId, userId, moldType);
            }
        }
        /// <summary>
        /// 获取内容或模块点击数
        /// </summary>
        /// <param name="id">内容Id或模块Id</param>
        /// <param name="mold">模块名</param>
        /// <returns>点击数</returns>
        private int GetHitsByMold(int id, string mold)
        {
            // Uses the same lookup as the read-back in GetAndUpdate, but without calling
            // UpdateHits, so the stored count is left unchanged. An unknown mold reads the content
            // table, and a missing row gives 0.
            int hits = 0;
            switch (mold.ToLower())
            {
                case "article":
                    var articleService = this.articleService;
                    hits = articleService.Repository.DbContext.Articles.Where(o => o.ContentId == id).AsNoTracking()
                        .Select(c => c.Hits).FirstOrDefault();
                    break;
                case "photo":
                    var photoService = this.photoService;
                    hits = photoService.Repository.DbContext.Photos.Where(o => o.ContentId == id).AsNoTracking()
                        .Select(c => c.Hits).FirstOrDefault();
                    break;
                case "video":
                    var videoService = this.videoService;
                    hits = videoService.Repository.DbContext.Videos.Where(o => o.ContentId == id).AsNoTracking()
                        .Select(c => c.Hits).FirstOrDefault();
                    break;
                case "publicinformation":
                    var publicInformationService = this.publicInformationService;
                    hits = publicInformationService.Repository.DbContext.PublicInformations.Where(o => o.ContentId == id).AsNoTracking()
                        .Select(c => c.Hits).FirstOrDefault();
                    break;
                case "archive":
                    var archiveService = this.archiveService;
                    hits = archiveService.Repository.DbContext.Archives.Where(o => o.ContentId == id).AsNoTracking()
                        .Select(c => c.Hits).FirstOrDefault();
                    break;
                case "content":
                default:
                    var contentService = this.contentService;
                    hits = contentService.Repository.DbContext.Contents.Where(o => o.ContentId == id).AsNoTracking()
                        .Select(c => c.Hits).FirstOrDefault();
                    break;
            }

            return hits;
        }
        /// <summary>
        /// Shared by every rendering action: it turns a named partial into an HTML string inside
        /// the same JSON envelope that GetAndUpdate uses.
        /// </summary>
        private ActionResult GetPartialViewResult(string partialViewName)
        {
            // The view and writer passed here are placeholders. TextWriter.Null discards anything
            // written to it, and the partial's output is captured as a string below instead of
            // going to the response.
            var context = new ViewContext(ControllerContext, new FakeView(null),
            ViewData, TempData, TextWriter.Null, new HtmlHelperOptions());
            IHtmlHelper htmlHelper = MakeHtmlHelper(context, ViewData);
            var powerHelper = new PowerHelper(context, htmlHelper, Url);
            // PartialString renders with this controller's ViewData, so everything the calling
            // action stored in ViewBag reaches the partial. The resulting HTML text is wrapped in
            // DataCallBackObject and sent as JSON.
            IHtmlContent menus = powerHelper.HtmlHelper.PartialString(partialViewName, null, ViewData);
            var result = new DataCallBackObject<string>(menus.ToString());
            return new JsonResult(result);
        }
    }
}
