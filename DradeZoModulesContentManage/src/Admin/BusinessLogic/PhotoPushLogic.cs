/*
 * Handles pushing and history for photo-gallery content, built on the shared content push base
 * class. Adding a photo sets its ContentId under a process-wide lock and then writes a creation
 * history entry. Modifying a photo writes history before it hands off to the base class. The three
 * push-model builders reset hit counters, tags and the history link, and copy the gallery fields
 * from the parameter model before the base class fills in the rest. The gallery JSON in Photos is
 * parsed to rewrite URLs and to decide whether two photos hold the same content, where image URLs
 * are compared by file name only.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business; 
using DradeZo.Modules.Common.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using static DradeZo.Modules.ContentManage.Admin.ViewModels.PushTargetInfoModel;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using Site = DradeZo.Modules.Common.Admin.BusinessLogic.SiteLogic;
using Newtonsoft;
using HtmlAgilityPack;
using System.IO;
using DradeZo.Modules.ContentManage.Admin.ViewModels;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class PhotoPushLogic : BaseContentPushLogic<Photo>, IAutomaticMatchingFilterConstraint<Photo>
    {
        /// <summary>
        /// Writes the creation and modification history for photos, and serves the history lookup
        /// in GetHistoriesById.
        /// </summary>
        private readonly PhotoHistoryLogic photoHistoryLogic;
        private readonly IContentManageProvider contentManageProvider;
        /// <summary>
        /// Used only to build the simple list models in ConvertToSimpleModelList.
        /// </summary>
        private readonly PhotoLogic photoLogic;


        /// <summary>
        /// Every dependency is passed to the base class; three of them are also kept here for
        /// photo-specific work.
        /// </summary>
        public PhotoPushLogic(GenericRepository<Photo, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, Site siteLogic, ArticleLogic articleLogic, PhotoHistoryLogic photoHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Photo> baseContentLogicPhoto, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<PhotoPushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IContentManageProvider contentManageProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, GlobalDepartmentCategoryLogic departmentCategoryLogic) : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicPhoto, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
            this.photoHistoryLogic = photoHistoryLogic;
            this.contentManageProvider = contentManageProvider;
            this.photoLogic = photoLogic;
        }

 
        /// <summary>
        /// This lock is static, so every PhotoPushLogic instance in the process shares it; it
        /// guards ContentId assignment together with the insert.
        /// </summary>
        private static readonly object Locker = new object();
        #region implement abstract method
        /// <summary>
        /// Sets the key and inserts under the lock, then records a creation history entry outside
        /// the lock, once ContentId holds the new key.
        /// </summary>
        public override void Add(Photo entity)
        {
            lock (Locker)
            {
                // Reading the current maximum key and inserting happen in the same locked block;
                // apart, two concurrent adds could read the same maximum and get the same
                // ContentId.
                entity.ContentId = Repository.GetCurrentMaxPrimaryKey(null, o => o.ContentId);
                base.Add(entity);
            }
            // The Details JSON stores the creation time, formatted to the minute as yyyy-MM-dd
            // HH:mm, as NewData against a literal null OldData. With no current HTTP context, as
            // in background work, the IP falls back to 127.0.0.1.
            var photoHistory = new PhotoHistory()
            {
                SourceId = entity.ContentId,
                Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                UserName = entity.Inputter,
                IpAddress = HttpContextTemp.Current == null ? "127.0.0.1" : IPHelper.GetClientIP(),
                SubmitTime = DateTime.Now
            };
            photoHistoryLogic.Add(photoHistory);
        }

        /// <summary>
        /// History is created from the incoming photo before base.Modify persists it.
        /// </summary>
        public override void Modify(Photo photo)
        {
            //写入修改历史记录
            photoHistoryLogic.Create(photo);
            base.Modify(photo);
        }
        /// <summary>
        /// 按筛选条件获取记录
        /// 不做权限控制
        /// </summary>
        /// <param name="rule">过滤条件</param>
        /// <returns></returns>
        public Expression<Func<Photo, bool>> CustomFilterExpression(ConstraintRule rule)
        {
            // Stays null for any field other than Tags, so callers get null rather than a filter
            // in that case.
            Expression<Func<Photo, bool>> predictFilter = null;

            switch (rule.Field)
            {
                case "Tags":
                    {
                        // Parsed once, outside the expression, so the predicate holds a plain int;
                        // a non-numeric Data throws FormatException. Example: Field Tags with Data
                        // 12 gives the photos that have any tag whose TagId is 12.
                        var tagId = int.Parse(rule.Data);
                        predictFilter =
                            s => s.Tags.Any(t => t.TagId == tagId);
                        break;
                    }
            }
            return predictFilter;
        }

        /// <summary>
        /// Delegates to PhotoLogic so the simple-model projection is shared with it.
        /// </summary>
        public override IEnumerable<Photo> ConvertToSimpleModelList(IQueryable<Photo> list) => this.photoLogic.ConvertToSimpleModelList(list);

        /// <summary>
        /// Builds the modify-push result by writing onto photoModel. The title is filtered and also
        /// written back to model. Subheading and TitleIntact keep their existing values when model
        /// has null, and a null Intro becomes empty. The gallery fields are copied as given. Tags,
        /// Weibo pushing and all four hit counters are cleared, so the pushed copy starts fresh.
        /// </summary>
        public override Photo GetModifyPushModel(Photo photoModel, Photo photoDbModel, Photo model)
        {
            model.Title = FilterTitleSpecialCharacters(model.Title);
            photoModel.Title = model.Title;
            photoModel.Subheading = model.Subheading ?? photoModel.Subheading;
            photoModel.TitleIntact = model.TitleIntact ?? photoModel.TitleIntact;
            photoModel.Intro = model.Intro ?? string.Empty;
            photoModel.Photos = model.Photos;
            photoModel.PhotosList = model.PhotosList;
            photoModel.PhotosListFullUrl = model.PhotosListFullUrl;
            photoModel.Tags = null;
            photoModel.PushToWeibo = false;
            photoModel.PcHits = 0;
            photoModel.PadHits = 0;
            photoModel.PhoneHits = 0;
            photoModel.WeiXinHits = 0;
            return photoModel;
        }

        /// <summary>
        /// The three push-model builders share the same resets and differ only in Author: this
        /// on-site push takes it from paramModel, the mapper push clears it, and the out-site push
        /// keeps the database value. Gallery fields come from paramModel, and the base
        /// implementation is called last so it works on the model after the reset.
        /// </summary>
        public override Photo GetOnSitePushModel(Photo model, Photo dbModel, Photo paramModel, PushTargetInfoModel.PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, Boolean isAutoPush = false)
        {
            model.Author = paramModel.Author;
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            model.HistoryId = 0;
            model.Photos = paramModel.Photos;
            model.PhotosList = paramModel.PhotosList;
            model.PhotosListFullUrl = paramModel.PhotosListFullUrl;
            model.Tags = null;
            model.WaitPlayPhoto = string.Empty;
            model.Tags = null;
            return base.GetOnSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }

        public override Photo GetOnSiteMapperPushModel(Photo model, Photo dbModel, Photo paramModel, PushTargetInfoModel.PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, Boolean? isAutoPush = null)
        {
            // Mapped on-site pushes carry no author.
            model.Author = string.Empty;
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            model.HistoryId = 0;
            model.Photos = paramModel.Photos;
            model.PhotosList = paramModel.PhotosList;
            model.PhotosListFullUrl = paramModel.PhotosListFullUrl;
            model.Tags = null;
            model.WaitPlayPhoto = string.Empty;
            model.Tags = null;
            return base.GetOnSiteMapperPushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }

        public override Photo GetOutSitePushModel(Photo model, Photo dbModel, Photo paramModel, PushTargetInfoModel.PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, int targetDataExchangeInterfaceId = 0, Boolean? isAutoPush = null)
        {
            // Out-site pushes keep the author stored in the database, not the edited one.
            model.Author = dbModel.Author;
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            model.HistoryId = 0;
            model.Photos = paramModel.Photos;
            model.PhotosList = paramModel.PhotosList;
            model.PhotosListFullUrl = paramModel.PhotosListFullUrl;
            model.Tags = null;
            model.WaitPlayPhoto = string.Empty;
            model.Tags = null;
            return base.GetOutSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, targetDataExchangeInterfaceId, isAutoPush);

        }

        public override void ReplaceFullPath(Photo model)
        {
            // Resolved once and used for both the gallery entries and the featured image.
            var defaultSiteUrl = SiteHelper.GetDefaultSiteUrl(SiteLogic.GetSiteByDefaultSiteId);
            if (!string.IsNullOrEmpty(model.Photos))
            {
                // Each entry needs a non-null PhotoUrl, since ToLower on null throws. model.Photos
                // itself is not re-serialized; every entry, rewritten or already absolute, goes to
                // PhotosListFullUrl.
                var photos = JsonConvert.DeserializeObject<List<PhotoParameters>>(model.Photos);
                model.PhotosListFullUrl = new List<PhotoParameters>();
                foreach (var photo in photos)
                {
                    if (!photo.PhotoUrl.ToLower().StartsWith("http"))
                    {
                        photo.PhotoUrl = defaultSiteUrl + PathHelper.GetContentUrlAsync(photo.PhotoUrl);
                    }
                    model.PhotosListFullUrl.Add(photo);
                }
            }

            // The http prefix check ignores case, so absolute URLs in any casing are left as they
            // are; only relative paths get the default site URL in front. Example: a featured
            // image of /upload/a.jpg becomes the default site URL followed by the content URL that
            // PathHelper builds from that path.
            if (!string.IsNullOrEmpty(model.FeaturedImage) && !model.FeaturedImage.ToLower().StartsWith("http"))
            {
                model.FeaturedImage = defaultSiteUrl + PathHelper.GetContentUrlAsync(model.FeaturedImage);
            }
        }

        /// <summary>
        /// 比较是否为同一内容
        /// </summary>
        /// <param name="newModel"></param>
        /// <param name="sourceModel"></param>
        /// <returns></returns>
        public override bool IsSameContent(Photo newModel, Photo sourceModel)
        {
            // The && short-circuits, so the gallery JSON is parsed only when the base comparison
            // already finds the content the same.
            return base.IsSameContent(newModel, sourceModel) && ComparePhotosUrl(newModel, sourceModel);
        }

        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // Matches on SourceId, the field that Add fills with ContentId.
            return photoHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        protected override DeletedRecordType GetDeletedRecordType() => DeletedRecordType.Photo;


        /// <summary>
        /// 比较图集中的图片Url与标题、简介
        /// </summary>
        /// <param name="newModel"></param>
        /// <param name="sourceModel"></param>
        private bool ComparePhotosUrl(Photo newModel, Photo sourceModel)
        {
            // Identical raw JSON counts as the same without parsing, with null treated as empty;
            // when one side is empty and the other is not, the result stays false.
            var result = string.Equals(newModel.Photos ?? string.Empty, sourceModel.Photos ?? string.Empty);

            if (!result && !string.IsNullOrEmpty(newModel.Photos) && !string.IsNullOrEmpty(sourceModel.Photos))
            {
                var photoList = JsonConvert.DeserializeObject<List<PhotoParameters>>(newModel.Photos);
                var sourcePhotos = JsonConvert.DeserializeObject<List<PhotoParameters>>(sourceModel.Photos);

                // Only file names are compared, so the same image under a different host or folder
                // still matches. Example: a full URL ending in /1.jpg and a relative /upload/1.jpg
                // path both reduce to 1.jpg.
                photoList.ForEach(x =>
                {
                    x.PhotoUrl = Path.GetFileName(x.PhotoUrl);
                });
                sourcePhotos.ForEach(x =>
                {
                    x.PhotoUrl = Path.GetFileName(x.PhotoUrl);
                });

                // Galleries of different lengths stay unequal. With equal lengths, order does not
                // matter, and each new entry must match some source entry by file name, title and
                // intro.
                if (photoList.Count == sourcePhotos.Count)
                {
                    result = photoList.Count(t => !sourcePhotos.Contains(t, new PhotoUrlCompare())) == 0;
                }
            }

            return result;
        }

        /// <summary>
        /// Equality used by ComparePhotosUrl: file name, title and intro must all match.
        /// </summary>
        class PhotoUrlCompare : IEqualityComparer<PhotoParameters>//自定义类实现这个接口
        {
            public bool Equals(PhotoParameters x, PhotoParameters y)
            {
                return x.PhotoUrl == y.PhotoUrl && x.PhotoTitle == y.PhotoTitle && x.PhotoIntro == y.PhotoIntro;
            }
            public int GetHashCode(PhotoParameters obj)
            {
                // Hashing PhotoUrl alone is consistent with Equals, since equal entries always
                // share the same PhotoUrl.
                return obj.PhotoUrl.GetHashCode();
            }
        }
        #endregion
    }
}
