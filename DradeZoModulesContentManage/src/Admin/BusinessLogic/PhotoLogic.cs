/*
 * Manages photo-gallery content records on top of the shared content base class: it assigns keys
 * on insert, writes history before each edit, and copies edits onto related virtual copies. An
 * edit runs through Modify or ModifyAsync, which record history first and then call ModifyModel.
 * ModifyModel either updates the stored row for a reference item or updates every virtual copy and
 * pushes the change. Listing goes through GetPagedListByComplexFilter, which pages a slim
 * projection and then attaches nodes, departments and tag relations. Batch archive and review
 * actions call the hook methods, which write one fixed-shape history entry per id.
 */
using Microsoft.EntityFrameworkCore;
using MySql.EntityFrameworkCore.Extensions;
using Microsoft.Extensions.DependencyInjection;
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
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    ///     图片编辑器
    /// </summary>
    public class PhotoLogic : BaseContentLogic<Photo>, IAutomaticMatchingFilterConstraint<Photo>
    {
        /// <summary>
        /// Static, so one lock object is shared by every PhotoLogic instance in the process; Add
        /// uses it to serialise key lookup and insert.
        /// </summary>
        private static readonly object Locker = new object();
        private readonly PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic;
        /// <summary>
        /// Used to open a fresh DI scope whenever a BaseContentLogicHelper is needed, in Editable
        /// and in the non-reference branch of ModifyModel.
        /// </summary>
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly NodeLogic contentNodeLogic;
        private readonly PhotoTagLogic photoTagLogic;
        private readonly PathHelper pathHelper;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        private readonly SiteService siteService;


        /// <summary>
        /// Almost every dependency is passed straight to the base class. Only the seven services
        /// this class calls directly are also kept in the fields above.
        /// </summary>
        public PhotoLogic(GenericRepository<Photo, ContentManageDbContext> repository,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic, CategoryRelationLogic categoryRelationLogic,
            CategorySiteLogic categorySiteLogic, SharedDataLogic sharedDataLogic, CategoryLogic categoryLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic, AdministratorLogic administratorLogic,
            ArticleAuditRecordLogic articleAuditRecordLogic, ContentAuditRecordLogic contentAuditRecordLogic,
            PhotoAuditRecordLogic photoAuditRecordLogic, VideoAuditRecordLogic videoAuditRecordLogic,
            PublicInformationAuditRecordLogic publicInformationAuditRecordLogic,
            ArchiveAuditRecordLogic archiveAuditRecordLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,
            ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic,
            ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic,
            PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic,
            VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic,
            PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic,
            ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic, NodeLogic contentNodeLogic,
            FieldPermissionLogic fieldPermissionLogic,
            AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic,
            SiteLogic siteLogic, ArticleHistoryLogic articleHistoryLogic, ContentHistoryLogic contentHistoryLogic,
            VideoHistoryLogic videoHistoryLogic, PhotoHistoryLogic photoHistoryLogic,
            PublicInformationHistoryLogic publicInformationHistoryLogic, ArchiveHistoryLogic archiveHistoryLogic,
            PhotoTagLogic photoTagLogic, NodePermissionSetLogic nodePermissionSetLogic,
            RelatedContentRelationLogic relatedContentRelationLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic,
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            ContentMoldLogicHelper contentMoldLogicHelper, RabbitMQHelper rabbitMQHelper,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, ISiteProvider siteProvider, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, PathHelper pathHelper, IMessageManagerProvider messageManagerProvider, Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, Microsoft.Extensions.Logging.ILogger<PhotoLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, GlobalDepartmentLogic globalDepartmentLogic, ContentMoldLogic contentMoldLogic, Mailer mailer, PurviewHelper purviewHelper, GlobalDepartmentRelationLogic globalDepartmentRelationLogic,IServiceScopeFactory serviceScopeFactory,WebApiHelper webApiHelper, IUserProvider userProvider, IPhoneMessageHandleProvider phoneMessageHandleProvider, SiteService siteService)
            : base(repository, dataExchangeInterfaceLogic, categoryRelationLogic, categorySiteLogic, sharedDataLogic,
                categoryLogic, dispatchDepartmentLogic, externalCategoryRelationLogic, administratorLogic,
                articleAuditRecordLogic,
                contentAuditRecordLogic, photoAuditRecordLogic, videoAuditRecordLogic, publicInformationAuditRecordLogic,
                archiveAuditRecordLogic,
                articleNotApproveOpinionLogic, photoNotApproveOpinionLogic, contentNotApproveOpinionLogic,
                videoNotApproveOpinionLogic,
                publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic,
                articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic,
                photoAuditProcessNotApproveOpinionLogic,
                videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic,
                archiveAuditProcessNotApproveOpinionLogic,
                contentNodeLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, siteLogic,
                articleHistoryLogic,
                contentHistoryLogic, videoHistoryLogic, photoHistoryLogic, publicInformationHistoryLogic,
                archiveHistoryLogic, relatedContentRelationLogic, nodeReferenceRelationLogic,
                nodePermissionSetLogic,
                nodePermissionSetAllRelationLogic, nodePermissionSetRelationLogic,
                contentExtendFieldLogic, contentMoldLogicHelper, rabbitMQHelper, contentRouteUrlHelperExtend,
                noticeRemindHelper, deletedInfoRecorder, siteProvider, managerProvider, notificationManager, urlCacheKeyProvider, pathHelper, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, contentMoldLogic, mailer,purviewHelper, globalDepartmentRelationLogic, serviceScopeFactory, webApiHelper, userProvider, phoneMessageHandleProvider, siteService)
        {
            this.photoNotApproveOpinionLogic = photoNotApproveOpinionLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.photoTagLogic = photoTagLogic;
            this.pathHelper = pathHelper;
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.siteService = siteService;
        }

        /// <summary>
        ///     为实体添加主键值
        /// </summary>
        public override void Add(Photo entity)
        {
            // Holding the lock from the key lookup through base.Add stops two concurrent Adds in
            // this process from reading the same key before either row is inserted.
            lock (Locker)
            {
                // The key comes from the repository's current ContentId values rather than a
                // database-generated identity. The second argument, null, applies no filter.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<Photo>(Repository,
                    null, o => o.ContentId);
                base.Add(entity);
            }
        }

        /// <summary>
        ///     修改图片
        /// </summary>
        /// <param name="photo">包含更新后的图片信息，不能为null</param>
        /// <exception cref="ArgumentNullException">参数photo为null</exception>
        public override void Modify(Photo photo)
        {
            // History is created from the incoming photo before ModifyModel changes any stored
            // data.
            PhotoHistoryLogic.Create(photo);
            ModifyModel(photo);
        }

        /// <summary>
        /// 据查询条件获取内容分页列表
        /// </summary>
        /// <param name="gridParameters"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public override IPagedList<Photo> GetPagedListByComplexFilter(PageSearchParameters gridParameters, System.Linq.Expressions.Expression<Func<Photo, bool>> expression)
        {
            // Passing null for the include list pages the slim projection without eager loading.
            // That is why Node, GlobalDepartment and Tags are filled in by hand below.
            var models = GetSimpleModePagedList(gridParameters, expression, null);
            if (models.Any())
            {
                // Builds a comma-separated list of the page's integer keys. For example,
                // ContentIds 3 and 7 become "3,7" and end up as "in (3,7)" in the query. The ids
                // are integers, so only digits and commas reach the SQL.
                var ids = string.Join(",", models.Select(mi => mi.ContentId.ToString()).ToArray());
                var sql = string.Empty;
                var param = new List<System.Data.SqlClient.SqlParameter>();
                // Only identifier quoting differs between providers. MySQL and SQL Server use bare
                // names, and every other provider, including the fallback, wraps the table and
                // column names in double quotes.
                if (Repository.DbContext.Database.IsMySql())
                {
                    sql = "select * from PE_ContentManage_PhotoTagRelation where ContentId in "
                        + "(" + ids + ")";
                }
                else if (Repository.DbContext.Database.IsDm())
                {
                    sql = "select * from \"PE_ContentManage_PhotoTagRelation\" where \"ContentId\" in "
                        + "(" + ids + ")";
                }
                else if (Repository.DbContext.Database.IsOracle())
                {
                    sql = "select * from \"PE_ContentManage_PhotoTagRelation\" where \"ContentId\" in "
                        + "(" + ids + ")";
                }
                else if (Repository.DbContext.Database.IsSqlServer())
                {
                    sql = "select * from PE_ContentManage_PhotoTagRelation where ContentId in "
                        + "(" + ids + ")";
                }
                else if (Repository.DbContext.Database.IsNpgsql())
                {
                    sql = "select * from \"PE_ContentManage_PhotoTagRelation\" where \"ContentId\" in "
                        + "(" + ids + ")";
                }
                else
                {
                    sql = "select * from \"PE_ContentManage_PhotoTagRelation\" where \"ContentId\" in "
                        + "(" + ids + ")";
                }

                // All tag relations for the whole page are fetched in one query and matched to
                // photos in memory. The param list is empty, so nothing is bound.
                var photoTagRelations = Repository.DbContext.PhotoTagRelations.FromSqlRaw(sql, param.ToArray()).ToList();

                foreach (var model in models)
                {
                    // Each model triggers its own node and department lookup, so a page of 20
                    // photos issues 40 extra queries. NodeId.Value throws if a photo has no node.
                    model.Node = contentNodeLogic.GetEntity(x => x.NodeId == model.NodeId.Value);
                    model.GlobalDepartment = globalDepartmentLogic.GetEntity(x => x.DepartmentId == model.DepartmentId);
                    // Tags are only filled when the projection left them empty, so any relations
                    // already loaded are kept.
                    if (model.Tags == null || model.Tags.Count == 0)
                    {
                        model.Tags = new List<PhotoTagRelation>();
                        var relations = photoTagRelations.Where(x => x.ContentId == model.ContentId);
                        foreach (var relation in relations)
                        {
                            model.Tags.Add(relation);
                        }
                    }
                }
            }

            return models;
        }


        /// <summary>
        ///     本地获得的IQueryable列表转换成IEnumerable
        /// </summary>
        public override IEnumerable<Photo> ConvertToSimpleModelList(IQueryable<Photo> list)
        {
            // The projection becomes part of the IQueryable, so EF selects only these columns.
            // Navigation properties such as Tags, Node and GlobalDepartment are left unset here.
            return
                from n in list
                select new Photo
                {
                    Title = n.Title,
                    ContentId = n.ContentId,
                    SourceId = n.SourceId,
                    Photos = n.Photos,
                    NodeId = n.NodeId,
                    Intro = n.Intro,
                    DepartmentId = n.DepartmentId,
                    BelongSiteId = n.BelongSiteId,
                    SourceSiteId = n.SourceSiteId,
                    ActualContentId = n.ActualContentId,
                    Subheading = n.Subheading,
                    TitleIntact = n.TitleIntact,
                    TitleColor = n.TitleColor,
                    TitleFontStyle = n.TitleFontStyle,
                    LinkUrl = n.LinkUrl,
                    Identifier = n.Identifier,
                    Keyword = n.Keyword,
                    Author = n.Author,
                    CopyFrom = n.CopyFrom,
                    PublicationForm = n.PublicationForm,
                    SecretMatters = n.SecretMatters,
                    Department = n.Department,
                    FeaturedImage = n.FeaturedImage,
                    Hits = n.Hits,
                    PcHits = n.PcHits,
                    PadHits = n.PadHits,
                    PhoneHits = n.PhoneHits,
                    WeiXinHits = n.WeiXinHits,
                    TopPriorityDate = n.TopPriorityDate,
                    Status = n.Status,
                    Archived = n.Archived,
                    ArchivedTime = n.ArchivedTime,
                    PublishTime = n.PublishTime,
                    Priority = n.Priority,
                    TimedPublishTime = n.TimedPublishTime,
                    TimedApproveWaitTime = n.TimedApproveWaitTime,
                    CreateTime = n.CreateTime,
                    UpdateTime = n.UpdateTime,
                    StatusUpdateTime = n.StatusUpdateTime,
                    SourceType = n.SourceType,
                    PushToWeibo = n.PushToWeibo,
                    IsPushed = n.IsPushed,
                    IsSubmited = n.IsSubmited,
                    SentToTargetNodeDirectory = n.SentToTargetNodeDirectory,
                    SourceNodeDirectory =n.SourceNodeDirectory,
                    SiteInterfaceTargetSiteId = n.SiteInterfaceTargetSiteId,
                    SiteInterfaceTargetSiteName = n.SiteInterfaceTargetSiteName,
                    SiteInterfaceTargetNodeId = n.SiteInterfaceTargetNodeId,
                    SiteInterfaceTargetNodeName = n.SiteInterfaceTargetNodeName,
                    SiteInterfaceTargetContentId = n.SiteInterfaceTargetContentId,
                    SiteInterfaceId = n.SiteInterfaceId,
                    UserId = n.UserId,
                    SubmissionTime = n.SubmissionTime,
                    PhotoQuantity = n.PhotoQuantity,
                    MultimediaQuantity = n.MultimediaQuantity,
                    WordQuantity = n.WordQuantity,
                    HistoryId = n.HistoryId,
                    IsNotApprove = n.IsNotApprove,
                    RelationCount = n.RelationCount,
                    Likes = n.Likes,
                    ExtendContent = n.ExtendContent,
                    IsCloseSensitiveInformationFiltering = n.IsCloseSensitiveInformationFiltering,
                    PushState = n.PushState
                };
        }


        /// <summary>
        /// 获得简单模式的分页列表
        /// </summary>
        /// <param name="gridParameters"></param>
        /// <param name="expression"></param>
        /// <returns></returns>
        public override IPagedList<Photo> GetSimpleModePagedList(PageSearchParameters gridParameters, System.Linq.Expressions.Expression<Func<Photo, bool>> expression)
        {
            // This overload always eager-loads tags, node and department. It differs from the
            // null-include call used by GetPagedListByComplexFilter.
            return GetSimpleModePagedList(gridParameters, expression, n => n.Tags, n => n.Node, n => n.GlobalDepartment);
        }

        /// <summary>
        ///     批量设置标签
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="tagId"></param>
        public void BatchSetTag(ICollection<int> ids, int tagId)
        {
            // First throws if no relation row has this TagId. An existing relation entity is
            // reused, not a new one created.
            var tag =
                Repository.DbContext.PhotoTagRelations.First(t => t.TagId == tagId);
            // Ids with no matching photo are skipped silently. Contains is translated into an IN
            // query.
            var photos = Repository.DbContext.Photos.Where(m => ids.Contains(m.ContentId)).ToList();
            photos.ForEach(a =>
            {
                if (a.Tags == null)
                {
                    a.Tags = new List<PhotoTagRelation>();
                }
                // The same relation instance is added to every photo's collection. All changes are
                // written by the single Save call that follows.
                a.Tags.Add(tag);
            });
            // One Save commits the changes for every photo in the batch together.
            Save();
        }

        /// <summary>
        ///     移除标签
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tagId"></param>
        public void RemoveTag(int id, int tagId)
        {
            var tag =
                Repository.DbContext.PhotoTagRelations.First(t => t.TagId == tagId);
            // Find looks the photo up by primary key and may return an already tracked instance
            // without querying. Tags must be loaded for Remove to find the relation.
            var photo = Repository.DbContext.Photos.Find(id);
            photo.Tags.Remove(tag);
            Save();
        }

        /// <summary>
        ///     替换为完整路径
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public override void ReplaceFullPath(Photo model)
        {
            // Fetched once and prefixed to every photo URL in the loop below.
            var siteUrl = PathHelper.GetDefaultSiteAbsoluteUrl();
            // When Photos is null or empty, PhotosListFullUrl is left as it was and no JSON is
            // parsed.
            if (!string.IsNullOrEmpty(model.Photos))
            {
                var list = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PhotoParameters>>(model.Photos);
                model.PhotosListFullUrl = new List<PhotoParameters>();
                foreach (var item in list)
                {
                    // The deserialized items are changed in place, so PhotosListFullUrl holds
                    // absolute URLs while the Photos JSON string keeps the original relative ones.
                    item.PhotoUrl = siteUrl + PathHelper.GetContentUrlAsync(item.PhotoUrl);
                    model.PhotosListFullUrl.Add(item);
                }
            }
        }

        public System.Linq.Expressions.Expression<Func<Photo, bool>> CustomFilterExpression(ConstraintRule rule)
        {
            System.Linq.Expressions.Expression<Func<Photo, bool>> temp = null;
            // Only the "Tags" field has custom handling. Any other field falls through and returns
            // null.
            switch (rule.Field)
            {
                case "Tags":
                    // rule.Data must be an integer string, or int.Parse throws FormatException.
                    // The parsed value is captured by the lambda, so EF sends it as a query
                    // parameter.
                    var tagId = int.Parse(rule.Data);
                    temp = s => s.Tags.Any(t => t.TagId == tagId);
                    break;
            }
            // A null result is returned for every field other than Tags.
            return temp;
        }

        public override Photo UpdateViturlModel(Photo virtualModel, Photo model)
        {
            // Copies only twelve editable fields from the edited model onto the virtual copy and
            // returns the same instance. Status, hits and archive state on the copy are left
            // untouched.
            virtualModel.Title = model.Title;
            virtualModel.TitleIntact = model.TitleIntact;
            virtualModel.Subheading = model.Subheading;
            virtualModel.FeaturedImage = model.FeaturedImage;
            virtualModel.PublishTime = model.PublishTime;
            virtualModel.CopyFrom = model.CopyFrom;
            virtualModel.Author = model.Author;
            virtualModel.LinkUrl = model.LinkUrl;
            virtualModel.Intro = model.Intro;
            virtualModel.Keyword = model.Keyword;
            virtualModel.DepartmentId = model.DepartmentId;
            virtualModel.Photos = model.Photos;
            return virtualModel;
        }

        /// <summary>
        ///     批量添加归档历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddFilingHistory(IEnumerable<int> ids)
        {
            var histories = new List<PhotoHistory>();
            foreach (var id in ids)
            {
                // Each entry records the Archived flag going from false to true. The user name and
                // IP come from the current request context, so this must run inside a request with
                // a logged-in administrator.
                var item = new PhotoHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(item);
            }
            // All entries are handed over in one batch call. An empty id list produces an empty
            // batch.
            PhotoHistoryLogic.BatchAdd(histories);
        }

        /// <summary>
        ///     批量添加审核历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitHistory(IEnumerable<int> ids)
        {
            var histories = new List<PhotoHistory>();

            foreach (var id in ids)
            {
                // The Details JSON records Status going from 99 to 98. Otherwise the entry has the
                // same shape as in the filing history method.
                var item = new PhotoHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Status\":98},\"OldData\":{\"Status\":99}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(item);
            }
            PhotoHistoryLogic.BatchAdd(histories);
        }

        /// <summary>
        ///     批量添加重新审核历史
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddReApproveHistory(IEnumerable<int> ids)
        {
            // The IP and time are read once, so every entry in this batch shares the same values.
            // The sibling methods read them again for each id.
            var ip = IPHelper.GetClientIP();
            var submitTime = DateTime.Now;
            var histories = new List<PhotoHistory>();
            foreach (var id in ids)
            {
                // Records the reverse transition, with Status going from 98 to 99.
                var item = new PhotoHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Status\":99},\"OldData\":{\"Status\":98}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = ip,
                    SubmitTime = submitTime
                };
                histories.Add(item);
            }
            PhotoHistoryLogic.BatchAdd(histories);
        }


        /// <summary>
        ///     批量添加归档历史（同时归档和审核）
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitFilingHistory(IEnumerable<int> ids)
        {
            var histories = new List<PhotoHistory>();
            foreach (var id in ids)
            {
                // Combines both changes into one entry per id: Archived false to true, and Status
                // 99 to 98.
                var item = new PhotoHistory
                {
                    SourceId = id,
                    Details = "{\"NewData\":{\"Archived\":true,\"Status\":98},\"OldData\":{\"Archived\":false,\"Status\":99}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(item);
            }
            PhotoHistoryLogic.BatchAdd(histories);
        }


        /// <summary>
        /// 批量归档添加历史，此方法用于归档时，不进行单条查询再添加
        /// </summary>
        /// <param name="photos"></param>
        public void BatchAddFilingHistory(IEnumerable<Photo> photos, bool isRelease = false)
        {
            var histories = new List<PhotoHistory>();
            foreach (var photo in photos)
            {
                var details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}";
                // The status part is added only when isRelease is true and the photo itself
                // reports IsApprove(). Otherwise only the archive change is written.
                if (isRelease && photo.IsApprove())
                {
                    details = "{\"NewData\":{\"Archived\":true,\"Status\":98},\"OldData\":{\"Archived\":false,\"Status\":99}}";
                }
                // Uses photo.ContentId as SourceId, so callers that already hold the entities
                // avoid a second lookup by id.
                var item = new PhotoHistory
                {
                    SourceId = photo.ContentId,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(item);
            }
            PhotoHistoryLogic.BatchAdd(histories);
        }


        /// <summary>
        ///     创建记录不予通过审核消息
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="notApproveOpinion"></param>
        /// <param name="notApproveTime"></param>
        public override void SaveNotApproveOpinion(int contentId, string notApproveOpinion, DateTime notApproveTime)
        {
            // Builds the opinion record from the arguments and stores it through the
            // photo-specific opinion logic.
            var model = new PhotoNotApproveOpinion
            {
                ContentId = contentId,
                AdministratorId = 1,
                NotApproveOpinion = notApproveOpinion,
                NotApproveTime = notApproveTime
            };
            photoNotApproveOpinionLogic.Add(model);
        }


        /// <summary>
        /// 获得内容文章第一张图的Url
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        public string GetPhotoImageUrl(int contentId)
        {
            // A missing content id returns string.Empty.
            var model = GetEntity(contentId);
            if (model != null)
            {
                //如果是外链接，则返回特定的编辑工作室图片URL地址
                if (string.IsNullOrEmpty(model.LinkUrl) && model.PhotosList != null &&
                    !model.PhotosList.Any())
                {
                    // Reached when there is no LinkUrl and the photo list exists but is empty. In
                    // that case a fixed admin icon path is returned instead of a content image.
                    return "/Admin/Content/ContentManage/img/icon-link.jpg";
                }
                if (model.PhotosList != null &&
                    model.PhotosList.Any())
                {
                    // Only the first photo's URL is converted through pathHelper.GetContentUrl. A
                    // null PhotosList skips both branches and falls through to string.Empty.
                    return model.PhotosList.Count > 0
                      ? pathHelper.GetContentUrl(model.PhotosList[0].PhotoUrl,null,true)
                        : string.Empty;
                }
            }

            return string.Empty;
        }

        /// <summary>
        ///     判断内容是否可编辑
        /// </summary>
        /// <param name="id">内容Id</param>
        public bool Editable(int id)
        {
            // A new scope is created for each call, and the check itself is delegated to
            // BaseContentLogicHelper.Editable<Photo>.
            var scope = serviceScopeFactory.CreateScope();
            var sp = scope.ServiceProvider;
            var service = sp.GetService<BaseContentLogicHelper>();
            return service.Editable<Photo>(id);
        }

        public override void BatchModifyContent(List<Photo> pushModels, Photo newModel)
        {
            if (pushModels != null && pushModels.Any())
            {
                if (newModel != null)
                {
                    // Before the base batch update runs, every pushed copy takes the new model's
                    // Photos JSON and Intro. If the list is empty or newModel is null, nothing is
                    // copied and the call goes straight to the base.
                    pushModels.ForEach(x =>
                    {
                        x.Photos = newModel.Photos;
                        x.Intro = newModel.Intro;
                    });
                }
            }
            base.BatchModifyContent(pushModels, newModel);
        }

        public override bool IsSameContent(Photo newModel, Photo sourceModel)
        {
            // Two photos count as the same only when the base comparison passes and their photo
            // lists match under ComparePhotosUrl.
            return base.IsSameContent(newModel, sourceModel) && ComparePhotosUrl(newModel, sourceModel);
        }

        public override void ModifyAsync(Photo entity,string currentAdministratorName)
        {
            // Same flow as Modify, except the administrator name is supplied by the caller instead
            // of being read from the request context.
            PhotoHistoryLogic.CreateByAsync(entity, currentAdministratorName);
            ModifyModel(entity);
        }

        /// <summary>
        /// 更新数据根据栏目的新节点
        /// </summary>
        /// <param name="oldNode">旧栏目</param>
        /// <param name="newNode">新站点</param>
        public override void UpdateDataByNewNode(Node oldNode, Node newNode)
        {
            //被移动的节点有可能没有内容，内所以如果要批量添加历史记录的话，一定要进行判断
            var idList =
                GetMany(x => x.NodeId == oldNode.NodeId && (!x.ActualContentId.HasValue || x.ActualContentId == 0))
                    .Select(x => x.ContentId).ToList();
            // The ids were collected above, before the base move changes NodeId. After the move,
            // no row would match oldNode any more. Reference items, whose ActualContentId is set
            // and non-zero, are left out.
            base.UpdateDataByNewNode(oldNode, newNode);
            //批量添加历史记录
            var histories = GetBatchMoveNodeHistory<PhotoHistory>(idList, oldNode.SiteId, newNode.SiteId);
            // Writes one move history per collected id, recording the old and new site ids.
            PhotoHistoryLogic.BatchAdd(histories);
        }

        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // Supplies the base class with this photo's history rows, matched on SourceId.
            return PhotoHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        protected override DeletedRecordType GetDeletedRecordType()
        {
            // Marks deleted photos so the shared deletion recorder files them under the photo
            // type.
            return DeletedRecordType.Photo;
        }


        protected override void OnBatchFilingExecuting(ICollection<int> ids)
        {
            // Base-class hook called before a batch archive. It writes the archive-only history
            // for the given ids.
            BatchAddFilingHistory(ids);
        }

        protected override void OnBatchFilingExecutingApproveWait(ICollection<int> ids)
        {
            // Hook for archiving combined with the status change, so the combined history entry is
            // written.
            BatchAddApproveWaitFilingHistory(ids);
        }


        //比较提交内容的图片与原始内容的图片
        private bool ComparePhotosUrl(Photo newModel, Photo sourceModel)
        {
            // Identical JSON strings, including both null or both empty, count as equal straight
            // away.
            var isBool = string.Equals(newModel.Photos, sourceModel.Photos);
            // Parsing happens only when the strings differ and both are non-empty. If exactly one
            // is empty, the result stays false.
            if (!isBool && !string.IsNullOrEmpty(newModel.Photos) && !string.IsNullOrEmpty(sourceModel.Photos))
            {
                var photos = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PhotoParameters>>(newModel.Photos);
                var sourcePhotos = Newtonsoft.Json.JsonConvert.DeserializeObject<List<PhotoParameters>>(sourceModel.Photos);
                // Each URL is reduced to its file name, so "/a/b/c.jpg" and "/d/c.jpg" both become
                // "c.jpg" and compare equal. This lets the same file under a different path or
                // host count as unchanged.
                photos.ForEach(x => x.PhotoUrl = Path.GetFileName(x.PhotoUrl));
                sourcePhotos.ForEach(x => x.PhotoUrl = Path.GetFileName(x.PhotoUrl));
                // Lists of different lengths are never equal. The result stays false from the
                // string comparison above.
                if (photos.Count == sourcePhotos.Count)
                {
                    // True when every new item has a source item with the same file name, title
                    // and intro. Matching is by membership, so order does not matter.
                    isBool = photos.Count(t => !sourcePhotos.Contains(t, new PhotoUrlCompare())) == 0;
                }
            }
            return isBool;
        }

        /// <summary>
        /// Compares the file name, title and intro of photo entries. It is used only by
        /// ComparePhotosUrl after the URLs have been reduced to file names.
        /// </summary>
        private class PhotoUrlCompare : IEqualityComparer<PhotoParameters>
        {
            public bool Equals(PhotoParameters x, PhotoParameters y)
            {
                return x.PhotoUrl == y.PhotoUrl && x.PhotoTitle == y.PhotoTitle && x.PhotoIntro == y.PhotoIntro;
            }

            public int GetHashCode(PhotoParameters obj)
            {
                // Hashing on PhotoUrl alone is consistent with Equals, because equal items always
                // share the same PhotoUrl.
                return obj.PhotoUrl.GetHashCode();
            }
        }

        /// <summary>
        /// 设置model的值
        /// </summary>
        /// <param name="photo"></param>
        private void ModifyModel(Photo photo)
        {
            //更新引用内容
            if (photo.ActualContentId.GetValueOrDefault() > 0)
            {
                #region 如果是引用内容

                // Reloads the stored entity with the photo's own ContentId and copies the listed
                // fields onto it. The entity that was passed in is not saved directly.
                var actualPhoto = GetEntity(photo.ContentId);
                actualPhoto.Title = photo.Title;
                actualPhoto.TitleIntact = photo.TitleIntact;
                actualPhoto.Subheading = photo.Subheading;
                actualPhoto.ContentViewPath = photo.ContentViewPath;
                actualPhoto.ExtendContent = photo.ExtendContent;
                actualPhoto.Hits = photo.Hits;
                actualPhoto.Priority = photo.Priority;
                actualPhoto.Status = photo.Status;
                actualPhoto.AuditProcessStepStatus = photo.AuditProcessStepStatus;
                actualPhoto.PublishTime = photo.PublishTime;
                actualPhoto.Author = photo.Author;
                actualPhoto.CopyFrom = photo.CopyFrom;
                actualPhoto.IsNotApprove = photo.IsNotApprove;
                actualPhoto.Archived = photo.Archived;
                actualPhoto.AutoSync = photo.AutoSync;
                actualPhoto.ArchivedTime = photo.ArchivedTime;
                // The scheduled publish time is kept only while the new status is
                // Status.ApproveWait. For any other status it is cleared to null.
                actualPhoto.TimedPublishTime = actualPhoto.Status == Status.ApproveWait ? photo.TimedPublishTime : null;
                // base.Modify is used here rather than this class's override, so no second history
                // entry is created.
                base.Modify(actualPhoto);

                #endregion
            }
            else
            {
                //解决编辑器六  和编辑器五 的内容关系修改后，编辑器五未及时同步
                
                var scope = serviceScopeFactory.CreateScope();
                // A scope-resolved BaseContentLogicHelper is used for AutoSyncPushContent on each
                // virtual copy below.
                var sp = scope.ServiceProvider;
                var service = sp.GetService<BaseContentLogicHelper>();
                // Selects the ContentIds of virtual copies that point at this photo. When there
                // are none, only the photo itself is saved.
                var viturl = GetVirtualContent(photo.ContentId).Select(c => c.ContentId);
                if (viturl.Any())
                {
                    foreach (var item in viturl)
                    {
                        var entity = GetEntity(item);
                        // A snapshot of the copy is mapped before UpdateViturlModel changes it.
                        // AutoSyncPushContent receives both the updated entity and this earlier
                        // state.
                        var mapper = AutoMapperHelper.AutoMapTo<Photo, Photo>(entity);
                        if (entity != null)
                        {
                            // Only the twelve fields that UpdateViturlModel copies are carried
                            // over from the edited photo to each virtual copy.
                            entity = UpdateViturlModel(entity, photo);
                            base.Modify(entity);
                             // Called after the copy is saved. It passes the updated copy and its
                             // pre-edit snapshot so the sync can act on the change.
                             service.AutoSyncPushContent(entity,mapper);
                        }
                    }
                }
                // The edited photo itself is saved last, after all of its virtual copies have been
                // updated.
                base.Modify(photo);
            }
        }
    }
}
