/*
 * Serves the video content type of the ContentManage area over Web API, on top of a shared generic
 * content controller that holds most of the save, push and query logic. Push, sync and update
 * endpoints check their ids and model, pass media fields through the inherited DownloadFile, and
 * then hand off to the base implementation. Read endpoints fetch videos through the inherited
 * query helpers or Logic and project them into anonymous objects with absolute URLs, stripped HTML
 * and optional parsed extend content. Hit counting updates the video's hits and its node's
 * traffic. A private helper builds a detached copy of a video for nesting in paged results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// WebApi控制器:视频
    /// </summary>
    [Area("ContentManage")]
    public class VideoController : BaseContentController<Video, VideoLogic, VideoHistory, VideoHistoryLogic>
    {
        /// <summary>
        /// Node lookups used to get node name, mold, site and the sensitive-information opt-out
        /// flag for a video's node.
        /// </summary>
        private readonly NodeService nodeService;
        /// <summary>
        /// Video service used only by UpdateHitCount, to bump hits and re-read the entity.
        /// </summary>
        private readonly VideoService videoService;
        private readonly ContentBaseService<Video> videoContentBaseService;
        /// <summary>
        /// Kept on this class only; unlike most constructor arguments it is not handed to the base
        /// constructor.
        /// </summary>
        private readonly BaseContentLogic<Video> baseContentLogicVideo;
        /// <summary>
        /// Turns stored paths into URLs via ToUrl before GetAbsoluteUrl is applied in the list and
        /// detail projections.
        /// </summary>
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly ILogger<VideoController> logger;

        /// <summary>
        /// 初始化WebApi控制器:视频控制器
        /// </summary>
        public VideoController(VideoLogic videoLogic, CategorySiteLogic categorySiteLogic,
            SharedDataLogic sharedDataLogic, CategoryRelationLogic categoryRelationLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, SiteLogic siteLogic, ArticleTagLogic articleTagLogic, PhotoTagLogic photoTagLogic, NodeLogic nodeLogic, NodeService nodeService, UserNodeSubscribeService userNodeSubscribeService, UserLikesRecordService userLikesRecordService, UserBrowseRecordService userBrowseRecordService, UserFavoritesRecordService userFavoritesRecordService, ContentExtendFieldService contentExtendFieldService, NodeTrafficService nodeTrafficService, NodeReferenceRelationService nodeReferenceRelationService, VideoService  videoService, ContentMoldService contentMoldService, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,ContentBaseService<Video> videoContentBaseService,BaseContentLogic<Video> baseContentLogicVideo,
            BaseContentLogicHelper baseContentLogicHelper,
            IManagerProvider managerProvider, IFulltextSearchProvider fulltextSearchProvider, StringExtensionsHelper stringExtensionsHelper, IDownloadProvider downloadProvider, IUserProvider userProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<VideoController> logger, StaticHtmlContentHelper staticHtmlContentHelper, VideoHistoryLogic tHistory, ContentMoldLogic contentMoldLogic, AdministratorLogic administratorLogic, ContentLogic contentLogic, ArticleLogic articleLogic, WebApiHelper webApiHelper, SiteHelperBusiness siteHelperBusiness)
            : base(videoLogic, categorySiteLogic, sharedDataLogic, categoryRelationLogic, dataExchangeInterfaceLogic, siteAllowDesignatedSiteRelationLogic, siteLogic, articleTagLogic, photoTagLogic, nodeLogic, nodeService, userNodeSubscribeService, userLikesRecordService, userBrowseRecordService, userFavoritesRecordService, contentExtendFieldService, nodeTrafficService, nodeReferenceRelationService, contentMoldService, nodeAllowDesignatedSiteRelationLogic, videoContentBaseService, baseContentLogicHelper, managerProvider, fulltextSearchProvider, stringExtensionsHelper, downloadProvider, userProvider, indexInstructionProviderFactory, powerCache, logger, staticHtmlContentHelper, tHistory, contentMoldLogic, administratorLogic, contentLogic, articleLogic, webApiHelper, siteHelperBusiness)
        {
            // The base constructor receives almost every dependency; only the handful this class
            // reads directly are also stored here.
            this.nodeService = nodeService;
            this.videoService = videoService;
            this.videoContentBaseService = videoContentBaseService;
            this.baseContentLogicVideo = baseContentLogicVideo;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.logger = logger;
        }
        /// <summary>
        /// 推送文章
        /// </summary>
        /// <param name="model">文章模型</param>
        /// <param name="targetDataExchangeInterfaceId">采集到的站群</param>
        /// <param name="submittingPerson">报送采集员</param>
        /// <param name="isSendNoticeRemind">发送消息提醒</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override bool SavePush([FromBody] Video model, int targetDataExchangeInterfaceId, string submittingPerson, [FromQuery]bool? isSendNoticeRemind = true)
        {
            // Bad input is not an exception here: the reason is written to the file log and the
            // caller gets false.
            if (targetDataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("保存报送内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId, null);
                return false;
            }

            if (model == null)
            {
                logger.AddFileLog("保存报送内容失败,实体模型为空！\r\n model:null", null);
                return false;
            }

            // Both media fields are replaced with whatever DownloadFile returns, so the base save
            // stores the processed values rather than the ones the sender posted.
            model.FeaturedImage = DownloadFile(model.FeaturedImage);
            model.VideoUrl = DownloadFile(model.VideoUrl);

            // The notice flag is forwarded unchanged; when the query omits it, the default true
            // applies.
            return base.SavePush(model, targetDataExchangeInterfaceId, submittingPerson, isSendNoticeRemind);
        }

        /// <summary>
        /// 更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录
        /// </summary>
        /// <param name="model">被采用内容模型</param>
        /// <param name="dataExchangeInterfaceId">站群Id</param>
        /// <param name="contentId">源内容ID</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdateByUse([FromBody]Video model, [FromQuery] int dataExchangeInterfaceId, [FromQuery] int contentId)
        {
            // Each failed check logs and still answers 200 OK, so the caller cannot tell a
            // rejected request from a processed one by status alone.
            if (dataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,站群Id无效！\r\n dataExchangeInterfaceId:" + dataExchangeInterfaceId, null);
                return Ok();
            }
            if (contentId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,源内容Id无效！\r\n contentId:" + contentId, null);
                return Ok();
            }

            if (model == null)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,被采用实体模型为空！\r\n model:null", null);
                return Ok();
            }

            // Only reached when both ids are positive and a model was posted.
            return base.UpdateByUse(model, dataExchangeInterfaceId, contentId);
        }

        /// <summary>
        /// 推送文章
        /// </summary>
        /// <param name="targetDataExchangeInterfaceId">接受推送内容的站群接口控件ID</param>
        /// <param name="submittingPerson">报送更新采集员</param>
        /// <param name="model">文章Model</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdatePush([FromBody] Video model, int targetDataExchangeInterfaceId, string submittingPerson)
        {
            if (targetDataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId, null);
                return Ok();
            }
            if (model == null)
            {
                logger.AddFileLog("更新内容失败,实体模型为空！\r\n model:null", null);
                return Ok();
            }
            // Finds the local copy of the pushed item on the same external site. If the incoming
            // SourceId is 0, the sender's ContentId is treated as the source id; otherwise its
            // SourceId is used. For example, ExternalSiteId 3, SourceId 0, ContentId 42 matches a
            // row with ExternalSiteId 3 and SourceId 42.
            var selectModel = Logic.Repository.Get(c => c.ExternalSiteId == model.ExternalSiteId && (model.SourceId == 0 ? c.SourceId == model.ContentId : c.SourceId == model.SourceId));
            if (selectModel != null)
            {
                // Only these fields are copied onto the stored row; every other column on the
                // existing record keeps its local value.
                selectModel.Title = model.Title;
                selectModel.Subheading = model.Subheading;
                selectModel.TitleIntact = model.TitleIntact;
                selectModel.AutoSync = model.AutoSync;
                selectModel.VideoUrl = model.VideoUrl;
                selectModel.FeaturedImage = model.FeaturedImage;
                // The posted URLs are copied first and then overwritten with the DownloadFile
                // result, so the saved row holds the processed values.
                selectModel.FeaturedImage = DownloadFile(selectModel.FeaturedImage);
                selectModel.VideoUrl = DownloadFile(selectModel.VideoUrl);
                selectModel.Intro = model.Intro;
                selectModel.ExtendContent = model.ExtendContent;
                selectModel.Status = model.Status;
                return base.UpdatePush(selectModel, targetDataExchangeInterfaceId, submittingPerson);
            }

            // No local copy exists yet, so the update is treated as a first push;
            // isSendNoticeRemind takes its default of true, and the bool result is dropped because
            // this method always answers OK.
            SavePush(model, targetDataExchangeInterfaceId, submittingPerson);
            return Ok();
        }

        /// <summary>
        /// 每访问一次，把指定ID的文章访问数自动加1
        /// </summary>
        /// <param name="contentId">文章ID</param>
        [HttpGet]
        public void UpdateHitCount(int contentId)
        {
            // Non-positive ids are ignored silently; the endpoint returns nothing either way.
            if (contentId <= 0)
            {
                return;
            }
            // Hits are always counted as mobile traffic here, whatever device made the request.
            videoService.UpdateHits(contentId, DeviceType.Mobile);
            // Re-read after the hit update; traffic is only recorded when the video still exists.
            var entity = videoService.GetEntity(contentId);
            if (entity != null)
            {
                var node = nodeService.GetEntity(entity.NodeId.Value);
                // Node traffic is credited to the node's own site, taken from the node record, not
                // from the request.
                NodeTrafficService.AddNodeTraffic(Convert.ToInt32(entity.NodeId), DeviceType.Mobile, node.SiteId);
            }
        }

        /// <summary>
        /// 获取视频列表
        /// </summary>
        /// <param name="count">数量</param>
        /// <param name="identifier">栏目标识符</param>
        /// <param name="includePic">是否包含图片</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="keyword">关键词</param>
        /// <param name="orderBy">排序字段，如“UpdateTime desc”
        /// <para>可选值：Hits、UpdateTime、PublishTime、ContentId</para>
        /// </param>
        /// <param name="siteId">站点Id</param>
        /// <returns>文章列表</returns>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetList(int count, string identifier, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "", int siteId = 1)
        {
            // The query is materialized once so the projection below runs over an in-memory list.
            var models = GetContentData(identifier, count, includePic, includeChildNodes, initExtendContent, keyword, orderBy, siteId).ToList();
            // The two projections differ only in whether the raw ExtendContent string is included;
            // field order also differs slightly, but the JSON carries the same names.
            if (initExtendContent)
            {
                // Intro has HTML tags removed for list display; FeaturedImage and ContentRouteUrl
                // become null when missing instead of being converted.
                var obj = models.Select(v => new
                         {
                             v.NodeId,
                             v.Node.NodeName,
                             v.ContentId,
                             v.Title,
                             v.LinkUrl,
                             Intro = v.Intro.RemoveHtml(),
                             VideoUrl = v.VideoUrl.GetAbsoluteUrl(),
                             FeaturedImage = v.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(v.FeaturedImage).GetAbsoluteUrl(),
                             v.Hits,
                             v.PublishTime,
                             v.Node.MoldId,
                             v.ExtendContent,
                             ContentRouteUrl = string.IsNullOrEmpty(v.ContentRouteUrl) ? null : stringExtensionsHelper.ToUrl(v.ContentRouteUrl).GetAbsoluteUrl(),
                         }).ToList();

                // Wrapped in the controller's standard success envelope.
                return JsonSuccessResult(obj);
            }
            else
            {
                var obj = models.Select(v => new
                         {
                             v.NodeId,
                             v.Node.NodeName,
                             v.ContentId,
                             v.Title,
                             v.LinkUrl,
                             Intro = v.Intro.RemoveHtml(),
                             VideoUrl = v.VideoUrl.GetAbsoluteUrl(),
                             FeaturedImage = v.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(v.FeaturedImage).GetAbsoluteUrl(),
                             v.Hits,
                             v.Node.MoldId,
                             v.PublishTime,
                             ContentRouteUrl = string.IsNullOrEmpty(v.ContentRouteUrl) ? null : stringExtensionsHelper.ToUrl(v.ContentRouteUrl).GetAbsoluteUrl(),
                         }).ToList();

                return JsonSuccessResult(obj);
            }
        }

        /// <summary>
        /// 获取视频分页列表
        /// </summary>
        /// <param name="identifier">栏目标识符</param>
        /// <param name="pageId">分页ID</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="includePic">是否仅包含图片</param>
        /// <param name="includeChildNodes">是否获取子栏目</param>
        /// <param name="orderBy">排序字段，如“UpdateTime desc”
        /// <para>可选值：Hits、UpdateTime、PublishTime、ContentId</para>
        /// </param>
        /// <param name="keyword">关键词</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="includeActualContent">列表是否包含实际的内容（false则返回栏目快照地址）</param>
        /// <returns>视频分页列表</returns>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetPageList(string identifier, int pageId, int pageSize, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", string keyword = "", int siteId = 1, bool includeActualContent = true)
        {
            // The includeActualContent flag is passed by name; per its doc, false makes the list
            // carry node snapshot addresses instead of the real content.
            var models = GetContentDataPage(identifier, pageId, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic, siteId, includeActualContent: includeActualContent);
            // Page count and total item count are read from the paged result before projection,
            // because the projected list no longer carries them.
            var pageCount = models.PageCount;
            var itemCount = models.TotalItemCount;
            // Each row also embeds a detached copy of the video via GetCustomVideo, and a Mold
            // object that repeats the node's id and name.
            var contentList = models.Select(v => new
                {
                    v.NodeId,
                    v.Node.NodeName,
                    v.ContentId,
                    v.Title,
                    LinkUrl = v.LinkUrl == null ? null : v.LinkUrl.GetAbsoluteUrl(),
                    Intro = v.Intro.RemoveHtml(),
                    VideoUrl = v.VideoUrl == null ? null : v.VideoUrl.GetAbsoluteUrl(),
                    FeaturedImage = v.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(v.FeaturedImage).GetAbsoluteUrl(),
                    v.Hits,
                    v.PublishTime,
                    v.Node.MoldId,
                    v.Subheading,
                    v.WordQuantity,
                    v.AudioQuantity,
                    v.MultimediaQuantity,
                    v.PhotoQuantity,
                    Mold = new { NodeId = v.NodeId, NodeName = v.Node.NodeName },
                    Video = GetCustomVideo(v),
                    ExtendContent = initExtendContent && !string.IsNullOrEmpty(v.ExtendContent) ? ConverJson(v.ExtendContent) : null,
                    v.Status,
                    ContentRouteUrl = string.IsNullOrEmpty(v.ContentRouteUrl) ? null : stringExtensionsHelper.ToUrl(v.ContentRouteUrl).GetAbsoluteUrl(),
                }).ToList();

            return JsonSuccessPageResult(contentList, pageCount, itemCount);
        }


        /// <summary>
        /// 获取视频详细信息(输入ID获取)
        /// </summary>
        /// <param name="contentId">视频ID</param>
        /// <returns>视频实体</returns>
        [ApiContentCache("contentId")]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetVideoById(int contentId)
        {
            // No status filter is applied, unlike GetContentById, so a video in any status can be
            // returned by id.
            var model = Logic.GetEntity(x => x.ContentId == contentId);
            if (model != null)
            {
                var node = nodeService.GetEntity(model.NodeId.Value);
                // Masking needs all three conditions: the global security setting on, and neither
                // the video nor its node opting out. For example, with the setting on and only the
                // node opting out, the Intro is returned as stored.
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    if (!model.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        // The masked text is written back to model.Intro, so the projection below
                        // picks up the masked version.
                        model.Intro = !string.IsNullOrEmpty(model.Intro) ? model.Intro.MaskingSensitiveInformation() : model.Intro;
                    }
                }
                var obj = new

                          {
                              model.NodeId,
                              node.NodeName,
                              node.Identifier,
                              model.ContentId,
                              Title = Title(model),
                              VideoUrl = model.VideoUrl == null ? null : model.VideoUrl.GetAbsoluteUrl(),
                              model.PublishTime,
                              model.Keyword,
                              FeaturedImage = model.FeaturedImage == null ? null : model.FeaturedImage.GetAbsoluteUrl(),
                              model.Hits,
                              node.MoldId,
                              model.ExtendContent,
                              Intro = model.Intro,
                              model.Subheading
                          };
                return JsonSuccessResult(obj);
            }

            // A missing video still yields a success result, with an empty object as data.
            return JsonSuccessResult(new { });
        }

        /// <summary>
        /// 根据GeneralId 获取相关的内容列表
        /// </summary>
        /// <param name="generalIds">通用ID 多个以逗号隔开</param>
        /// <returns></returns>
        [HttpGet]
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetRelatedContentByGeneralIds(string generalIds)
        {
            // The comma-separated id list is checked first; on failure the validator's status code
            // and message are returned as a failed result.
            var validationResult = ContentApiValidationHelper.CheckGeneralIds(generalIds);
            if (!validationResult.Result)
            {
                return JsonFailedResult(validationResult.StatusCode, validationResult.Message);
            }

            // Related items are fetched by the inherited helper; each row reads name, identifier
            // and mold from its attached Node.
            var relatedContents = GetRelatedContentListByGeneralIds(generalIds);
            var relatedContentsResult = relatedContents.Select(r => new
                    {
                        r.NodeId,
                        r.Node.NodeName,
                        r.Node.Identifier,
                        r.ContentId,
                        r.Title,
                        VideoUrl = r.VideoUrl == null ? null : r.VideoUrl.GetAbsoluteUrl(),
                        r.PublishTime,
                        FeaturedImage = r.FeaturedImage == null ? null : r.FeaturedImage.GetAbsoluteUrl(),
                        r.Hits,
                        r.Node.MoldId
                    }).ToList();

            return JsonSuccessResult(relatedContentsResult);
        }

        /// <summary>
        /// 根据内容id获取文章详情
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetContentById(int contentId)
        {
            // Only approved content is served; any other status returns the same empty success
            // object as a missing id.
            var model = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (model == null)
            {
                return JsonSuccessResult(new { });
            }

            // The node is loaded separately for MoldId, while name and identifier come from the
            // navigation property model.Node.
            var node = nodeService.GetEntity(model.NodeId.Value);

            //替换视频路径为绝对地址
            model.VideoUrl = model.VideoUrl.GetAbsoluteUrl();

            // Intro is masked unless the video itself opts out; unlike GetVideoById, this path
            // does not check the global setting or the node's flag.
            var obj =
                new
                {
                    model.ContentId,
                    model.NodeId,
                    NodeName = model.Node.NodeName,
                    model.Identifier,
                    model.Title,
                    model.TitleIntact,
                    model.PublishTime,
                    model.Subheading,
                    model.CreateTime,
                    model.UpdateTime,
                    model.Status,
                    model.ContentRouteUrl,
                    model.BelongSiteId,
                    node.MoldId,
                    model.IsSubmited,
                    model.IsPushed,
                    model.Keyword,
                    IsBeingManage = false,
                    NodeIdentifier = model.Node.Identifier,
                    Intro = model.IsCloseSensitiveInformationFiltering ? model.Intro : model.Intro.MaskingSensitiveInformation(),
                    VideoUrl = string.IsNullOrEmpty(model.VideoUrl) ? null : stringExtensionsHelper.ToUrl(model.VideoUrl).GetAbsoluteUrl(),
                    WaitPlayPhoto = string.IsNullOrEmpty(model.WaitPlayPhoto) ? null : stringExtensionsHelper.ToUrl(model.WaitPlayPhoto).GetAbsoluteUrl(),
                    FeaturedImage = string.IsNullOrEmpty(model.FeaturedImage) ? null : stringExtensionsHelper.ToUrl(model.FeaturedImage).GetAbsoluteUrl(),
                    ExtendContent = string.IsNullOrEmpty(model.ExtendContent) ? new JObject() : ConverJson(model.ExtendContent),
                    PushSourceNodeDirectory = GetPushSourceNodeDirectory(model.NodeId.GetValueOrDefault()),
                    LinkUrl = model.LinkUrl == null ? null : model.LinkUrl.GetAbsoluteUrl()
                };

            return JsonSuccessResult(obj);
        }
        #region 完整内容同步,配置内容关联关系展示
        /// <summary>
        /// 推送内容到外站群
        /// </summary>
        /// <param name="contentIdNodeIdsStr">内容Id字典 Json字符串{contentId,stieInterfaceId}</param>
        /// <param name="siteInterfaceId">报送出去的外站群接口Id</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public override OkResult SendToExternalSiteContents([FromBody]Video model, [FromQuery]int siteInterfaceId, [FromQuery]string contentIdNodeIdsStr)
        {
            // Same pattern as the other push endpoints: invalid input is logged to file and
            // answered with OK.
            if (siteInterfaceId <= 0)
            {
                logger.AddFileLog("自动同步外站群的更改失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId, null);
                return Ok();
            }
            // The content-to-interface JSON map is validated here before the base method parses
            // and uses it.
            var idNodeIdsCheck = ContentApiValidationHelper.CheckContentIdNodeIdsJson(contentIdNodeIdsStr);
            if (!idNodeIdsCheck.Result)
            {
                logger.AddFileLog("自动同步外站群的更改失败,内容Id无效！\r\n contentIdNodeIdsStr:" + contentIdNodeIdsStr, null);
                return Ok();
            }

            // Only VideoUrl goes through DownloadFile on this path; FeaturedImage is forwarded as
            // posted.
            model.VideoUrl = DownloadFile(model.VideoUrl);
            return base.SendToExternalSiteContents(model, siteInterfaceId, contentIdNodeIdsStr);
        }

        #endregion

        /// <summary>
        /// Builds a detached copy of a video for nesting in paged list rows. A new AutoMapper
        /// configuration is built on every call, mapping Video to Video and Node to Node, so the
        /// copy gets its own Node instance. Clearing Mold and Site on that copy leaves the
        /// original's node untouched, and the nested object then carries neither reference. Only
        /// FeaturedImage and ContentRouteUrl are rewritten to absolute URLs; other fields keep
        /// their stored values.
        /// </summary>
        private Video GetCustomVideo(Video video)
        {
            var cfg = new MapperConfiguration(a =>
            {
                a.CreateMap<Video, Video>();
                a.CreateMap<Node, Node>();
            });
            var map = cfg.CreateMapper();
            var model = map.Map<Video, Video>(video);
            model.Node.Mold = null;
            model.Node.Site = null;
            model.FeaturedImage = stringExtensionsHelper.ToUrl(model.FeaturedImage).GetAbsoluteUrl();
            model.ContentRouteUrl = model.ContentRouteUrl.GetAbsoluteUrl();
            return model;
        }
    }
}
