/*
 * Extends the generic content push logic with video-specific behaviour, reusing the base class for
 * storage, paging and push flows. Adding a video assigns its ContentId under a class-wide lock and
 * then writes a creation history record. Modifying a video records history before the base update.
 * Push models are built with hit counters and HistoryId cleared and the video URL taken from the
 * request model. Relative media paths can be expanded into absolute site URLs, and two videos
 * count as the same content only if the base comparison and their sets of video file names both
 * match.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.IO;
using System.Linq;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Foundation.Power;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Principal;
using static DradeZo.Modules.ContentManage.Admin.ViewModels.PushTargetInfoModel;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class VideoPushLogic : BaseContentPushLogic<Video>
    {
        /// <summary>
        /// Static, so every instance of this class shares one lock; Add uses it so that reading the
        /// key value and inserting happen as one step.
        /// </summary>
        private static readonly object Locker = new object();

        ///<summary>
        ///存储历史数据的Logic 

        ///</summary> 
        private readonly VideoHistoryLogic videoHistoryLogic;

        /// <summary>
        /// Used by GetPagedList to decide whether the host of an absolute video URL is one of the
        /// sites routed here, so that such videos are not flagged as outside links.
        /// </summary>
        private readonly ISiteRouteAnalyzer siteRouteAnalyzer;

        private readonly IContentManageProvider contentManageProvider;

        /// <summary>
        /// Expands a stored video URL value into its list of video URLs; CompareVideoUrl reduces
        /// that list to file names.
        /// </summary>
        private readonly IMediaConverterProvider mediaConverterProvider;
        #region Init

        /// <summary>
        /// Every dependency except the four kept below goes to the base class; history logic, route
        /// analyzer, content provider and media converter are held only by this class.
        /// </summary>
        public VideoPushLogic(GenericRepository<Video, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, ArticleLogic articleLogic, VideoHistoryLogic videoHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Video> baseContentLogicVideo, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, ISiteRouteAnalyzer siteRouteAnalyzer, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<VideoPushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IContentManageProvider contentManageProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, IMediaConverterProvider mediaConverterProvider, GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicVideo, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
            this.videoHistoryLogic = videoHistoryLogic;
            this.siteRouteAnalyzer = siteRouteAnalyzer;
            this.contentManageProvider = contentManageProvider;
            this.mediaConverterProvider = mediaConverterProvider;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="entity"></param>
        public override void Add(Video entity)
        {
            // The key lookup and base.Add run under the same lock, so two concurrent adds through
            // this class cannot both read the same key value before either insert finishes.
            lock (Locker)
            {
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);

                base.Add(entity);
            }

            // The history row is built after the lock is released, once entity.ContentId holds the
            // assigned key, and it links to the video through SourceId. Details is a hand-built
            // JSON string: NewData holds the creation time to the minute, and OldData holds
            // CreateTime as the text "null". Outside an HTTP request, where
            // HttpContextTemp.Current is null, the loopback address is stored as the IP.
            var history = new VideoHistory
            {
                SourceId = entity.ContentId,
                Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") +
                          "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                UserName = entity.Inputter,
                IpAddress = HttpContextTemp.Current == null ? "127.0.0.1" : IPHelper.GetClientIP(),
                SubmitTime = DateTime.Now
            };

            videoHistoryLogic.Add(history);
        }

        /// <summary>
        /// 修改对象
        /// </summary>
        public override void Modify(Video video)
        {
            // History is recorded from the incoming video first, so it is captured before the base
            // update runs.
            videoHistoryLogic.Create(video);

            base.Modify(video);
        }

        public override IPagedList<Video> GetPagedList(PageSearchParameters gridParameters, Expression<Func<Video, bool>> expression)
        {
            // The base class does the querying and paging. This loop only sets IsOutsideUrl on the
            // returned items; items with an empty VideoUrl are skipped and keep their existing
            // flag value.
            var pagedList = base.GetPagedList(gridParameters, expression);

            foreach (var video in pagedList)
            {
                if (string.IsNullOrEmpty(video.VideoUrl))
                {
                    continue;
                }

                // A video is flagged only if PathHelper reports the URL as external and the route
                // analyzer does not recognise its host. For example, an absolute URL whose host
                // the analyzer maps to a local site stays unflagged.
                var isOutsideUrl = PathHelper.CheckIsOutsideUrl(video.VideoUrl);
                if (isOutsideUrl)
                {
                    var uri = new Uri(video.VideoUrl);
                    if (!siteRouteAnalyzer.CheckIsInsideUrl(uri.Host))
                    {
                        video.IsOutsideUrl = true;
                    }
                }
            }

            return pagedList;
        }

        /// <summary>
        /// The result is videoModel, updated from the incoming model; model.Title is itself
        /// replaced by its filtered form. Subheading and TitleIntact keep their old values when the
        /// incoming value is null, Intro becomes an empty string instead, and Title and VideoUrl
        /// are overwritten even with null. PushToWeibo is cleared and all four hit counters restart
        /// at zero.
        /// </summary>
        public override Video GetModifyPushModel(Video videoModel, Video videoDbModel, Video model)
        {
            // 去除特殊字符
            model.Title = FilterTitleSpecialCharacters(model.Title);
            videoModel.Title = model.Title;
            videoModel.Subheading = model.Subheading ?? videoModel.Subheading;
            videoModel.TitleIntact = model.TitleIntact ?? videoModel.TitleIntact;
            videoModel.Intro = model.Intro ?? string.Empty;
            videoModel.VideoUrl = model.VideoUrl;
            videoModel.PushToWeibo = false; //重新推送
            videoModel.PcHits = 0;
            videoModel.PadHits = 0;
            videoModel.PhoneHits = 0;
            videoModel.WeiXinHits = 0;
            return videoModel;
        }

        public override Video GetOnSitePushModel(Video model, Video dbModel, Video paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName,
            string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool isAutoPush = false)
        {
            // The pushed copy starts with zero hits on every channel instead of inheriting the
            // source's counts.
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            ////推送时已经创建新历史，不能直接使用来源栏目内容的模型
            model.HistoryId = 0;
            // The video URL comes from the request model, not from the source content, and is set
            // before the base call so the base sees it.
            model.VideoUrl = paramModel.VideoUrl;
            return base.GetOnSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }

        public override Video GetOnSiteMapperPushModel(Video model, Video dbModel, Video paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName,
            string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool? isAutoPush = null)
        {
            // Same resets as the on-site push: zero hits, no inherited HistoryId, and the video
            // URL taken from the request model.
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            ////推送时已经创建新历史，不能直接使用来源栏目内容的模型
            model.HistoryId = 0;
            model.VideoUrl = paramModel.VideoUrl;
            return base.GetOnSiteMapperPushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName,
                sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }

        public override Video GetOutSitePushModel(Video model, Video dbModel, Video paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName,
            string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, int targetDataExchangeInterfaceId = 0, bool? isAutoPush = null)
        {
            // Cross-site push applies the same resets, clearing HistoryId so that a source history
            // is not reused on the target.
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            model.HistoryId = 0;
            model.VideoUrl = paramModel.VideoUrl;
            return base.GetOutSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, targetDataExchangeInterfaceId, isAutoPush);
        }

        public override void ReplaceFullPath(Video model)
        {
            // VideoUrl is prefixed with the default site URL only if it is non-empty and contains
            // "http" nowhere, in any case. FeaturedImage and WaitPlayPhoto get the prefix whenever
            // they are non-empty, with no such check, so a value that is already absolute is still
            // prefixed.
            var siteUrl = SiteHelper.GetDefaultSiteUrl(SiteLogic.GetSiteByDefaultSiteId);

            if (!string.IsNullOrEmpty(model.VideoUrl) && model.VideoUrl.ToLower().IndexOf("http") < 0)
            {
                model.VideoUrl = siteUrl + PathHelper.GetContentUrlAsync(model.VideoUrl);
            }

            if (!string.IsNullOrEmpty(model.FeaturedImage))
            {
                model.FeaturedImage = siteUrl + PathHelper.GetContentUrlAsync(model.FeaturedImage);
            }

            if (!string.IsNullOrEmpty(model.WaitPlayPhoto))
            {
                model.WaitPlayPhoto = siteUrl + PathHelper.GetContentUrlAsync(model.WaitPlayPhoto);
            }
        }

        public override bool IsSameContent(Video newModel, Video sourceModel)
        {
            // The && short-circuits, so the provider calls in CompareVideoUrl run only when the
            // base comparison already matches.
            return base.IsSameContent(newModel, sourceModel) &&
                CompareVideoUrl(newModel, sourceModel);
        }

        /// <summary>
        /// Histories are matched by SourceId, the field that Add fills with the new ContentId.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            return videoHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        /// <summary>
        /// Tags deletion records made through the base class as video records.
        /// </summary>
        protected override DeletedRecordType GetDeletedRecordType()
        {
            return DeletedRecordType.Video;
        }
       
        private bool CompareVideoUrl(Video newModel, Video sourceModel)
        {
            // Stays false when either URL is null or empty, so two videos that both lack a URL are
            // treated as different.
            var isSameVideoUlr = false;
            if (!string.IsNullOrEmpty(newModel.VideoUrl) && !string.IsNullOrEmpty(sourceModel.VideoUrl))
            {
                // Each stored URL value is expanded into its group of URLs, and only the file
                // names (the last path segments) are compared. The same files under a different
                // host or folder therefore still match.
                var newVideoUrlGroup = mediaConverterProvider.GetVideoUrlList(newModel.VideoUrl);
                var sourceVideoUrlGroup = mediaConverterProvider.GetVideoUrlList(sourceModel.VideoUrl);

                var newFullFileNameList = new List<string>();
                var sourceFullFileNameList = new List<string>();

                foreach (var url in newVideoUrlGroup)
                {
                    var fullFileName = Path.GetFileName(url);
                    newFullFileNameList.Add(fullFileName);
                }

                foreach (var url in sourceVideoUrlGroup)
                {
                    var fullFileName = Path.GetFileName(url);
                    sourceFullFileNameList.Add(fullFileName);
                }
                // Sorting makes the order irrelevant, but duplicates still count. For example,
                // [b.mp4, a.mp4] equals [a.mp4, b.mp4], but [a.mp4, a.mp4] does not equal [a.mp4].
                // SequenceEqual compares names case-sensitively.
                newFullFileNameList.Sort();
                sourceFullFileNameList.Sort();
                isSameVideoUlr = newFullFileNameList.SequenceEqual(sourceFullFileNameList);
            }
            return isSameVideoUlr;
        }
        #endregion
    }
}
