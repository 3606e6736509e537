/*
 * Handles storage and admin-side rules for video content on top of the shared content logic. Add
 * assigns the next ContentId under a static lock. Modify and ModifyAsync write a history entry and
 * then update either the stored record directly or the source record together with its virtual
 * copies. The batch methods write JSON history rows for archiving and status changes. Paged lists
 * mark videos whose absolute URL host is not one of the sites' own hosts, and content comparison
 * also compares video file names.
 */
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 视频 数据仓储
    /// </summary>
    public class VideoLogic : BaseContentLogic<Video>
    {
        /// <summary>
        /// Stores rejection opinions for SaveNotApproveOpinion; the same instance is also passed to
        /// the base class.
        /// </summary>
        private readonly VideoNotApproveOpinionLogic videoNotApproveOpinionLogic;
        /// <summary>
        /// Used by GetPagedList to tell whether an absolute video URL's host belongs to one of the
        /// sites.
        /// </summary>
        private readonly ISiteRouteAnalyzer siteRouteAnalyzer;
        /// <summary>
        /// Editable and ModifyModel each create a new scope from this and resolve
        /// BaseContentLogicHelper from it.
        /// </summary>
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly SiteService siteService;
        public VideoLogic(GenericRepository<Video, ContentManageDbContext> repository,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic, CategoryRelationLogic categoryRelationLogic, CategorySiteLogic categorySiteLogic, SharedDataLogic sharedDataLogic, CategoryLogic categoryLogic, ExternalCategoryRelationLogic externalCategoryRelationLogic,
            AdministratorLogic administratorLogic, ArticleAuditRecordLogic articleAuditRecordLogic,
            ContentAuditRecordLogic contentAuditRecordLogic, PhotoAuditRecordLogic photoAuditRecordLogic,
            VideoAuditRecordLogic videoAuditRecordLogic, PublicInformationAuditRecordLogic publicInformationAuditRecordLogic, ArchiveAuditRecordLogic archiveAuditRecordLogic,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic,
            ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic, PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic,
            VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic, PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic,
            ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic,
            NodeLogic contentNodeLogic, DispatchDepartmentLogic dispatchDepartmentLogic, FieldPermissionLogic fieldPermissionLogic,
            AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, SiteLogic siteLogic, ArticleHistoryLogic articleHistoryLogic,
            ContentHistoryLogic contentHistoryLogic,
            VideoHistoryLogic videoHistoryLogic,
            PhotoHistoryLogic photoHistoryLogic, PublicInformationHistoryLogic publicInformationHistoryLogic, ArchiveHistoryLogic archiveHistoryLogic,
            RelatedContentRelationLogic relatedContentRelationLogic,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            ContentMoldLogicHelper contentMoldLogicHelper,
            RabbitMQHelper rabbitMQHelper,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            NoticeRemindHelper noticeRemindHelper,
            DeletedInfoRecorder deletedInfoRecorder,
            ISiteProvider siteProvider,
            IManagerProvider managerProvider,
            NotificationManager notificationManager,
            IUrlCacheKeyProvider urlCacheKeyProvider,
            ISiteRouteAnalyzer siteRouteAnalyzer,
            PathHelper pathHelper,
            IMessageManagerProvider messageManagerProvider,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache,
            ILogger<VideoLogic> logger,
            IDataBaseOutputCacheProvider dataBaseOutputCacheProvider,
            ContentMoldLogic contentMoldLogic,
            Mailer mailer,
            PurviewHelper purviewHelper,
            GlobalDepartmentRelationLogic globalDepartmentRelationLogic,
            IServiceScopeFactory serviceScopeFactory,
            WebApiHelper webApiHelper,
            IUserProvider userProvider,
            IPhoneMessageHandleProvider phoneMessageHandleProvider,
            SiteService siteService) : base(repository,
            dataExchangeInterfaceLogic, categoryRelationLogic, categorySiteLogic, sharedDataLogic, categoryLogic, dispatchDepartmentLogic, externalCategoryRelationLogic,
            administratorLogic, articleAuditRecordLogic,
            contentAuditRecordLogic, photoAuditRecordLogic,
            videoAuditRecordLogic, publicInformationAuditRecordLogic, archiveAuditRecordLogic,
            articleNotApproveOpinionLogic, photoNotApproveOpinionLogic,
            contentNotApproveOpinionLogic, videoNotApproveOpinionLogic,
            publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, articleAuditProcessNotApproveOpinionLogic,
            contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic,
            videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic,
            archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, fieldPermissionLogic,
            auditProcessLogic, auditProcessStepLogic, siteLogic, articleHistoryLogic,
            contentHistoryLogic,
            videoHistoryLogic,
            photoHistoryLogic, publicInformationHistoryLogic, archiveHistoryLogic, relatedContentRelationLogic,
            nodeReferenceRelationLogic,
            nodePermissionSetLogic,
            nodePermissionSetAllRelationLogic,
            nodePermissionSetRelationLogic,
            contentExtendFieldLogic, contentMoldLogicHelper,
            rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder,
            siteProvider,
            managerProvider,
            notificationManager,
            urlCacheKeyProvider, pathHelper, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider,
            contentMoldLogic, mailer, purviewHelper, globalDepartmentRelationLogic, serviceScopeFactory, webApiHelper, userProvider, phoneMessageHandleProvider
            , siteService)
        {
            // Of the injected services, only these four are kept as fields here; all the rest go
            // only to the base constructor.
            this.videoNotApproveOpinionLogic = videoNotApproveOpinionLogic;
            this.siteRouteAnalyzer = siteRouteAnalyzer;
            this.serviceScopeFactory = serviceScopeFactory;
            this.siteService = siteService;
        }
        /// <summary>
        /// 新增数据实体
        /// </summary>
        /// <param name="entity"></param>
        public override void Add(Video entity)
        {
            // Locker is static, so computing the key and inserting happen as one step for every
            // VideoLogic instance; otherwise two concurrent adds could read the same current
            // maximum and get the same ContentId.
            lock (Locker)
            {
                // The key is derived from the current maximum ContentId in the repository; any
                // ContentId already set on the entity is overwritten.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);
                base.Add(entity);
            }
        }
        public override void Modify(Video video)
        {
            // History is recorded before the write, and then ModifyModel decides how the data
            // reaches storage.
            VideoHistoryLogic.Create(video);
            this.ModifyModel(video);
        }
        public override IPagedList<Video> GetPagedListByComplexFilter(PageSearchParameters gridParameters, System.Linq.Expressions.Expression<Func<Video, bool>> expression)
        {
            // Delegates to the base overload with a Node selector, so that overload receives each
            // video's node along with the filter.
            return GetPagedListByComplexFilter(gridParameters, expression, n => n.Node);
        }
        public override IPagedList<Video> GetSimpleModePagedList(PageSearchParameters gridParameters, System.Linq.Expressions.Expression<Func<Video, bool>> expression)
        {
            return GetSimpleModePagedList(gridParameters, expression, n => n.Node);
        }
        public override IPagedList<Video> GetPagedList(PageSearchParameters gridParameters, System.Linq.Expressions.Expression<Func<Video, bool>> expression)
        {
            // The base result is returned as is, except that IsOutsideUrl may be set on its items.
            var pagedList = base.GetPagedList(gridParameters, expression);
            #region 若无文件文件则认为是外部地址
            foreach (var item in pagedList)
            {
                // Videos with an empty or null VideoUrl are skipped and keep whatever IsOutsideUrl
                // they were loaded with.
                if (!string.IsNullOrEmpty(item.VideoUrl))
                {
                    //若不存在本地文件路径的关联 则认为是外链
                    var isOutsideUrl = PathHelper.CheckIsOutsideUrl(item.VideoUrl);
                    if (isOutsideUrl)
                    {
                        // Only the host of the URL is checked; the item is flagged only when the
                        // host is not recognised as one of the sites' own hosts.
                        var uri = new Uri(item.VideoUrl);
                        if (!siteRouteAnalyzer.CheckIsInsideUrl(uri.Host))
                        {
                            item.IsOutsideUrl = true;
                        }
                    }

                }
            }
            #endregion
            return pagedList;
        }
        /// <summary>
        /// 特殊替换全路径
        /// </summary>
        /// <param name="model"></param>
        public override void ReplaceFullPath(Video model)
        {
            // Each non-empty path gets the default site's absolute URL as a prefix; null or empty
            // VideoUrl and FeaturedImage are left unchanged.
            var defaultSiteurl = PathHelper.GetDefaultSiteAbsoluteUrl();
            if (!string.IsNullOrEmpty(model.VideoUrl))
            {
                model.VideoUrl = defaultSiteurl + PathHelper.GetContentUrlAsync(model.VideoUrl);
            }
            if (!string.IsNullOrEmpty(model.FeaturedImage))
            {
                model.FeaturedImage = defaultSiteurl + PathHelper.GetContentUrlAsync(model.FeaturedImage);
            }
        }
        /// <summary>
        /// 批量分档历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddFilingHistory(IEnumerable<int> ids)
        {
            // Writes one history row per id, recording Archived going from false to true. The
            // current admin name, client IP and time are read again for each row.
            var histories = new List<VideoHistory>();
            foreach (var x in ids)
            {
                var history = new VideoHistory
                {
                    SourceId = x,
                    Details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now,
                };
                histories.Add(history);
            }
            // All rows are inserted in a single batch call after the loop; an empty ids collection
            // produces an empty batch.
            VideoHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// 批量提交审核
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitHistory(IEnumerable<int> ids)
        {
            // Each id gets a history row showing Status moving from 99 to 98, attributed to the
            // current administrator.
            var histories = new List<VideoHistory>();
            foreach (var x in ids)
            {
                var history = new VideoHistory
                {
                    SourceId = x,
                    Details = "{\"NewData\":{\"Status\":" + 98 + "},\"OldData\":{\"Status\":" + 99 + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now

                };
                histories.Add(history);
            }
            VideoHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// 批量重审
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddReApproveHistory(IEnumerable<int> ids)
        {
            // IP and time are read once before the loop, so every row in this batch shares the
            // same address and timestamp.
            var ip = IPHelper.GetClientIP();
            var time = DateTime.Now;
            var histories = new List<VideoHistory>();
            foreach (var x in ids)
            {
                var history = new VideoHistory
                {
                    SourceId = x,
                    Details = "{\"NewData\":{\"Status\":" + 99 + "},\"OldData\":{\"Status\":" + 98 + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = ip,
                    SubmitTime = time
                };
                histories.Add(history);
            }
            VideoHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// 批量分档提交审核
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitFilingHistory(IEnumerable<int> ids)
        {
            // Combines the archive change and the status change into one history row: Archived
            // false to true and Status 99 to 98.
            var histories = new List<VideoHistory>();
            foreach (var x in ids)
            {
                var history = new VideoHistory
                {
                    SourceId = x,
                    Details = "{\"NewData\":{\"Archived\":true,\"Status\":" + 98 + "},\"OldData\":{\"Archived\":false,\"Status\":" + 99 + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            VideoHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// The video-based overload. It uses ContentId as SourceId, and the details depend on
        /// isRelease and on each video's approval state.
        /// </summary>
        public void BatchAddFilingHistory(IEnumerable<Video> videos, bool isRelease = false)
        {
            var histories = new List<VideoHistory>();
            foreach (var video in videos)
            {
                var filingHistory = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}";
                // Both conditions must hold to record the status change as well; for example, with
                // isRelease false every video gets only the Archived change.
                if (isRelease && video.IsApprove())
                {
                    filingHistory = "{\"NewData\":{\"Archived\":true,\"Status\":" + 98 + "},\"OldData\":{\"Archived\":false,\"Status\":" + 99 + "}}";
                }
                var history = new VideoHistory
                {
                    SourceId = video.ContentId,
                    Details = filingHistory,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            VideoHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// Rejection opinions are stored as a new VideoNotApproveOpinion row with administrator id
        /// 1 and the given opinion text and time.
        /// </summary>
        public override void SaveNotApproveOpinion(int contentId, string notApproveOpinion, DateTime notApproveTime)
        {
            var notApproveOpinionModel = new VideoNotApproveOpinion()
            {
                ContentId = contentId,
                AdministratorId = 1,
                NotApproveOpinion = notApproveOpinion,
                NotApproveTime = notApproveTime
            };
            videoNotApproveOpinionLogic.Add(notApproveOpinionModel);
        }
        public bool Editable(int id)
        {
            // The helper is resolved from a new scope on every call, and the decision is left to
            // its generic Editable for Video.
            var scope = serviceScopeFactory.CreateScope();
            var serviceProvider = scope.ServiceProvider;
            var baseContentLogicHelper = serviceProvider.GetService<BaseContentLogicHelper>();
            return baseContentLogicHelper.Editable<Video>(id);
        }
        /// <summary>
        /// 批量修改内容  视频需要修改地址
        /// </summary>
        public override void BatchModifyContent(List<Video> pushModels, Video newModel)
        {
            // VideoUrl and Intro are copied onto every pushed model only when the list has items
            // and newModel is not null; the base call runs in every case.
            if (pushModels != null && pushModels.Any() && newModel != null)
            {
                pushModels.ForEach(x =>
                {
                    x.VideoUrl = newModel.VideoUrl;
                    x.Intro = newModel.Intro;
                });
            }
            base.BatchModifyContent(pushModels, newModel);
        }
        /// <summary>
        /// 是否为相同内容
        /// </summary>
        /// <param name="newModel"></param>
        /// <param name="sourceModel"></param>
        /// <returns></returns>
        public override bool IsSameContent(Video newModel, Video sourceModel)
        {
            // Both the base comparison and the video URL comparison must hold for the two contents
            // to count as the same.
            return base.IsSameContent(newModel, sourceModel) && CompareVideoUrl(newModel, sourceModel);
        }
        /// <summary>
        /// 修改数据实体
        /// </summary>
        public override void ModifyAsync(Video entity, string currentAdministratorName)
        {
            // Works like Modify, but the history entry is attributed to the given administrator
            // name instead of being built through Create.
            VideoHistoryLogic.CreateByAsync(entity, currentAdministratorName);
            this.ModifyModel(entity);
        }
        public override void UpdateDataByNewNode(Node oldNode, Node newNode)
        {
            // The ids are collected and forced into a list before the base move. Once the base
            // call moves the records, their NodeId no longer matches the old node and the query
            // would find nothing. Only records whose ActualContentId is null or 0 are included.
            IEnumerable<int> ids = GetMany(x => x.NodeId == oldNode.NodeId && (x.ActualContentId == 0 || !x.ActualContentId.HasValue)).Select(x => x.ContentId).ToList();
            base.UpdateDataByNewNode(oldNode, newNode);
            // One history row is built per captured id from the old and new site ids, and all rows
            // are inserted in one batch.
            var histories = GetBatchMoveNodeHistory<VideoHistory>(ids, oldNode.SiteId, newNode.SiteId);
            VideoHistoryLogic.BatchAdd(histories);
        }
        public override Video UpdateViturlModel(Video virtualModel, Video model)
        {
            // Only descriptive fields and the video URL are copied; status, archive, audit and
            // node fields of the virtual copy keep their own values.
            virtualModel.Title = model.Title;
            virtualModel.TitleIntact = model.TitleIntact;
            virtualModel.Subheading = model.Subheading;
            virtualModel.FeaturedImage = model.FeaturedImage;
            virtualModel.PublishTime = model.PublishTime;
            virtualModel.LinkUrl = model.LinkUrl;
            virtualModel.Intro = model.Intro;
            virtualModel.Keyword = model.Keyword;
            virtualModel.DepartmentId = model.DepartmentId;
            virtualModel.CopyFrom = model.CopyFrom;
            virtualModel.VideoUrl = model.VideoUrl;
            return virtualModel;
        }
        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // Histories are matched by SourceId, which holds the video's ContentId.
            return VideoHistoryLogic.GetMany(h => h.SourceId == contentId);
        }
        protected override DeletedRecordType GetDeletedRecordType()
        {
            return DeletedRecordType.Video;
        }
        protected override void OnBatchFilingExecuting(ICollection<int> ids)
        {
            // Hook called by the base batch-filing code; it records only the Archived change for
            // each id.
            this.BatchAddFilingHistory(ids);
        }
        protected override void OnBatchFilingExecutingApproveWait(ICollection<int> ids)
        {
            // Same hook for the pending-approval path; it records the archive change and the
            // status change together.
            this.BatchAddApproveWaitFilingHistory(ids);
        }
        /// <summary>
        /// 视频地址对比，返回值结果为是否相同
        /// </summary>
        /// <param name="newModel">新model</param>
        /// <param name="sourceModel">原来model</param>
        /// <returns></returns>
        private bool CompareVideoUrl(Video newModel, Video sourceModel)
        {
            var same = false;
            var newlist = GetVideoUrlList(newModel.VideoUrl);
            var soulist = GetVideoUrlList(sourceModel.VideoUrl);
            // The check runs one way only: the result is true when every file name in the new list
            // also appears in the source list. For example, new [a.mp4] against source [a.mp4,
            // b.mp4] gives true, while new [c.mp4] against source [a.mp4] gives false.
            var dglUrl = newlist.Except(soulist).ToList();
            if (!dglUrl.Any())
            {
                same = true;
            }
            return same;
        }
        private void ModifyModel(Video video)
        {
            // A null ActualContentId counts as 0 here, so such records take the virtual-content
            // branch.
            if (video.ActualContentId.GetValueOrDefault() > 0)
            {
                // Loads the stored record with the same ContentId and copies the listed fields
                // onto it; fields not listed, such as VideoUrl and Intro, keep their stored
                // values.
                var originVideo = GetEntity(video.ContentId);
                originVideo.Title = video.Title;
                originVideo.TitleIntact = video.TitleIntact;
                originVideo.Subheading = video.Subheading;
                originVideo.ContentViewPath = video.ContentViewPath;
                originVideo.ExtendContent = video.ExtendContent;
                originVideo.Hits = video.Hits;
                originVideo.Priority = video.Priority;
                originVideo.Status = video.Status;
                originVideo.AuditProcessStepStatus = video.AuditProcessStepStatus;
                originVideo.FeaturedImage = video.FeaturedImage;
                originVideo.PublishTime = video.PublishTime;
                originVideo.IsNotApprove = video.IsNotApprove;
                originVideo.Archived = video.Archived;
                originVideo.AutoSync = video.AutoSync;
                originVideo.ArchivedTime = video.ArchivedTime;
                //此处无法修改待定时发布 审核通过后修改 
                originVideo.TimedPublishTime = originVideo.Status == Status.ApproveWait ? video.TimedPublishTime : null;
                base.Modify(originVideo);
            }
            else
            {
                //修改虚拟内容
                var scope = serviceScopeFactory.CreateScope();
                var serviceProvider = scope.ServiceProvider;
                var baseContentLogicHelper = serviceProvider.GetService<BaseContentLogicHelper>();
                // Finds every virtual copy of this record; each one gets the source's descriptive
                // fields before the source itself is saved.
                var virtuContentIdArr = GetVirtualContent(video.ContentId).Select(c => c.ContentId);
                if (virtuContentIdArr.Any())
                {
                    foreach (var contentId in virtuContentIdArr)
                    {
                        var virtualModel = GetEntity(contentId);
                        //历史实体对象
                        var virtualOriginModel = virtualModel.AutoMapTo<Video, Video>();

                        if (virtualModel != null)
                        {
                            // UpdateViturlModel changes virtualModel in place and returns it, so
                            // the snapshot taken above still holds the old values.
                            virtualModel = UpdateViturlModel(virtualModel, video);
                            base.Modify(virtualModel);
                            //自动同步推送同步队列
                            baseContentLogicHelper.AutoSyncPushContent(virtualModel, virtualOriginModel);
                        }
                    }
                }
                // The source record is saved after all its virtual copies, whether or not any
                // copies exist.
                base.Modify(video);
            }
        }
        /// <summary>
        /// 获取Video地址列表
        /// </summary>
        /// <param name="videoUrl"></param>
        /// <returns></returns>
        private List<string> GetVideoUrlList(string videoUrl)
        {
            List<string> urllist = new List<string>();
            // A value wrapped in square brackets is treated as a JSON array of VideoParameters,
            // and only each item's VideoUrl is used; any other value is treated as a single URL.
            if (videoUrl != null && videoUrl.StartsWith("[") && videoUrl.EndsWith("]"))
            {
                List<string> videolist = JsonConvert.DeserializeObject<List<VideoParameters>>(videoUrl).Select(v => v.VideoUrl).ToList();
                foreach (var v in videolist)
                {
                    // Only the file name is kept, so "/upload/v/a.mp4" and "a.mp4" compare as
                    // equal in CompareVideoUrl.
                    urllist.Add(Path.GetFileName(v));
                }
            }
            else
            {
                // A null videoUrl gives a list with one null entry, because Path.GetFileName
                // returns null for null.
                urllist.Add(Path.GetFileName(videoUrl));
            }
            return urllist;
        }
        /// <summary>
        /// A static lock shared by all VideoLogic instances, so that only one Add computes a key
        /// and inserts at a time.
        /// </summary>
        private static readonly object Locker = new object();
    }
}
