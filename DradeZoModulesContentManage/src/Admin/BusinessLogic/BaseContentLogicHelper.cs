/*
 * Shared helper for the admin content module that works across six content entity types: Article,
 * Photo, Video, Content, PublicInformation and Archive. The constructor receives its collaborators
 * and keeps them in read-only fields, which every method of this partial class shares. Callers can
 * run department-keyed cache deletion for all six types in one call, and can read the three most
 * recent not-approved opinions of an item. They can also push changed scalar fields from an edited
 * source item to its auto-synced copies. The sync path looks up the content logic for the type,
 * compares the old and new models property by property, and hands a member-initialisation
 * expression of the changed values to that logic.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper:IInjectedService
    {
        /// <summary>
        /// Saves each injected dependency into its matching field. The index instruction provider
        /// is the one exception: the factory is used here and then discarded, and only the provider
        /// it creates is kept.
        /// </summary>
        public BaseContentLogicHelper(ArticleLogic articleLogic, VideoLogic videoLogic, 
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
             ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic,
            ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic, PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic, VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic,
            PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic,
            PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, PhotoLogic photoLogic,ContentLogic contentLogic,
            NodeInformationPermission nodeInformationPermission, AuditProcessStepLogic auditProcessStepLogic, NodeLogic contentNodeLogic,
            AuditProcessLogic auditProcessLogic, SiteLogic siteLogic,
            RelatedContentRelationLogic relatedContentRelationLogic, NodeInformationPermissionHelper nodeInformationPermissionHelper, RabbitMQHelper rabbitMQHelper,
            ContentMoldLogicHelper contentMoldLogicHelper, RelatedContentRelationEqualityComparer relatedContentRelationEqualityComparer,
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,NodeLogicHelper nodeLogicHelper,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, ISiteProvider siteProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache,
            ContentManageViewCacheManager contentManageViewCacheManager, ILogger<BaseContentLogicHelper> logger, StaticHtmlContentHelper staticHtmlContentHelper,
            NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic,
            ContentMoldLogic contentMoldLogic, IStaticHtmlProvider staticHtmlProvider, StaticHtmlHelper staticHtmlHelper, NodeCollectRelationLogic nodeCollectRelationLogic, PurviewHelper purviewHelper, DispatchDepartmentLogic dispatchDepartmentLogic, ArticlePushLogic articlePushLogic
            , ContentPushLogic contentPushLogic, PublicInformationPushLogic publicInformationPushLogic, ArchivePushLogic archivePushLogic, PhotoPushLogic photoPushLogic, VideoPushLogic videoPushLogic, NodePermissionSetLogic nodePermissionSetLogic,
            IFulltextSearchProvider fulltextSearchProvider
            , NodeReferenceRelationLogic nodeReferenceRelationLogic
            , TimedPublishCacheLogic timedPublishCacheLogic, TimedApproveWaitCacheLogic timedApproveWaitCacheLogic
            , DataExchangeInterfaceLogic dataExchangeInterfaceLogic
            , RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper)
        {
            this.articleLogic = articleLogic;
            this.videoLogic = videoLogic;
            this.articleNotApproveOpinionLogic = articleNotApproveOpinionLogic;
            this.photoNotApproveOpinionLogic = photoNotApproveOpinionLogic;
            this.contentNotApproveOpinionLogic = contentNotApproveOpinionLogic;
            this.videoNotApproveOpinionLogic = videoNotApproveOpinionLogic;
            this.publicInformationNotApproveOpinionLogic = publicInformationNotApproveOpinionLogic;
            this.archiveNotApproveOpinionLogic = archiveNotApproveOpinionLogic;
            this.articleAuditProcessNotApproveOpinionLogic = articleAuditProcessNotApproveOpinionLogic;
            this.contentAuditProcessNotApproveOpinionLogic = contentAuditProcessNotApproveOpinionLogic;
            this.photoAuditProcessNotApproveOpinionLogic = photoAuditProcessNotApproveOpinionLogic;
            this.videoAuditProcessNotApproveOpinionLogic = videoAuditProcessNotApproveOpinionLogic;
            this.publicInformationAuditProcessNotApproveOpinionLogic = publicInformationAuditProcessNotApproveOpinionLogic;
            this.archiveAuditProcessNotApproveOpinionLogic = archiveAuditProcessNotApproveOpinionLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.nodeInformationPermission = nodeInformationPermission;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.auditProcessLogic = auditProcessLogic;
            this.siteLogic = siteLogic;
            this.relatedContentRelationLogic = relatedContentRelationLogic;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
            this.rabbitMQHelper = rabbitMQHelper;
            this.contentMoldLogicHelper = contentMoldLogicHelper;
            this.relatedContentRelationEqualityComparer = relatedContentRelationEqualityComparer;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.nodeLogicHelper = nodeLogicHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.siteProvider = siteProvider;
            // The Database implementation is requested once, at construction. The field therefore
            // holds that provider for the whole life of this instance, and changing the
            // implementation type here changes it for every later use of the field.
            this.indexInstructionProvider=indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.powerCache = powerCache;
            this.contentManageViewCacheManager = contentManageViewCacheManager;
            this.logger = logger;
            
            this.staticHtmlProvider = staticHtmlProvider;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.nodeUpdateCycleStatisticsLogic = nodeUpdateCycleStatisticsLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.staticHtmlProvider = staticHtmlProvider;
            this.nodeCollectRelationLogic = nodeCollectRelationLogic;
            this.purviewHelper = purviewHelper;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.articlePushLogic = articlePushLogic;
            this.contentPushLogic = contentPushLogic;
            this.publicInformationPushLogic = publicInformationPushLogic;
            this.archivePushLogic = archivePushLogic;
            this.photoPushLogic = photoPushLogic;
            this.videoPushLogic = videoPushLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.staticHtmlHelper = staticHtmlHelper;
            this.fulltextSearchProvider = fulltextSearchProvider;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.timedPublishCacheLogic = timedPublishCacheLogic;
            this.timedApproveWaitCacheLogic = timedApproveWaitCacheLogic;
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.contentIPLimitCacheModelHelper = contentIPLimitCacheModelHelper;
        }
        #region 方法
       
        /// <summary>
        /// 根据部门编号删除缓存(开通了所有审核时使用)
        /// </summary>
        /// <param name="departmentId">部门编号</param>
        public void DeleteCacheByDepartmentIdUseAllLogic<T>(int departmentId) where T :class, IContent, new()
        {
            // Issues the per-type deletion with the same department id for each of the six content
            // types in turn, Article first and Archive last. A new content type is only covered
            // once a line for it is added here.
            DeleteCacheByDepartmentId<Article>(departmentId);
            DeleteCacheByDepartmentId<Photo>(departmentId);
            DeleteCacheByDepartmentId<Video>(departmentId);
            DeleteCacheByDepartmentId<Content>(departmentId);
            DeleteCacheByDepartmentId<PublicInformation>(departmentId);
            DeleteCacheByDepartmentId<Archive>(departmentId);
        }
      
        /// <summary>
        /// 获取内容不通过意见
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="model"></param>
        /// <returns></returns>
        public List<ContentNotApproveOpinionViewModel> GetContentNotApproveOpinionList<T>(T model) where T : class, IContent, new()
        {
            // Starts as an empty list, so a model whose type matches none of the cases returns an
            // empty list rather than null.
            List<ContentNotApproveOpinionViewModel> notApproveOpinionList = new List<ContentNotApproveOpinionViewModel>();
            // Dispatches on the lowercased name of the runtime type's base class, not of the
            // runtime type itself. A match therefore needs an object whose class derives directly
            // from one of the six entity classes: a runtime type deriving from Photo gives
            // "photo". A null model throws here, because GetType is called on it.
            switch (model.GetType().BaseType.Name.ToLower())
            {
                case "article":
                    // Each branch reads the opinions recorded against this ContentId from that
                    // type's own opinion store, sorts them newest first by NotApproveTime and
                    // keeps at most three. For example, with five opinions stored only the three
                    // latest are passed on. The overload taking the opinion sequence then maps
                    // them to view models.
                    var articleNotApproveList = articleNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    notApproveOpinionList = GetContentNotApproveOpinionList(articleNotApproveList);
                    break;
                case "photo":
                    var photoNotApproveList = photoNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    notApproveOpinionList = GetContentNotApproveOpinionList(photoNotApproveList);
                    break;
                case "video":
                    var videoNotApproveList = videoNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    notApproveOpinionList = GetContentNotApproveOpinionList(videoNotApproveList);
                    break;
                case "content":
                    var contentNotApproveList = contentNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    notApproveOpinionList = GetContentNotApproveOpinionList(contentNotApproveList);
                    break;
                case "publicinformation":
                    var publicInformationNotApproveList = publicInformationNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    notApproveOpinionList = GetContentNotApproveOpinionList(publicInformationNotApproveList);
                    break;
                case "archive":
                    var archiveNotApproveList = archiveNotApproveOpinionLogic.GetMany(c => c.ContentId == model.ContentId).OrderByDescending(c => c.NotApproveTime).Take(3);
                    notApproveOpinionList = GetContentNotApproveOpinionList(archiveNotApproveList);
                    break;
            }
            return notApproveOpinionList;
        }
       
        #endregion
        #region 字段
        private readonly ILogger<BaseContentLogicHelper> logger;
        private readonly IStaticHtmlProvider staticHtmlProvider;
        private readonly ArticleLogic articleLogic;
        private readonly VideoLogic videoLogic;

        /// <summary>
        /// Not-approved opinion stores, one per content type. GetContentNotApproveOpinionList
        /// chooses among these by the model's base type name.
        /// </summary>
        private readonly ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic;
        private readonly PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic;
        private readonly ContentNotApproveOpinionLogic contentNotApproveOpinionLogic;
        private readonly VideoNotApproveOpinionLogic videoNotApproveOpinionLogic;
        private readonly PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic;
        private readonly ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic;

        /// <summary>
        /// A second set of per-type opinion logics, kept in fields separate from the set above.
        /// </summary>
        private readonly ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic;
        private readonly ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic;
        private readonly PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic;
        private readonly VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic;
        private readonly PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic;
        private readonly ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic;
        
        private readonly PublicInformationLogic publicInformationLogic;
        private readonly ArchiveLogic archiveLogic;
        private readonly ContentLogic contentLogic;
        private readonly PhotoLogic photoLogic;

        private readonly NodeInformationPermission nodeInformationPermission;
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly NodeLogic contentNodeLogic;
        private readonly AuditProcessLogic auditProcessLogic;
        private readonly SiteLogic siteLogic;

        private readonly RelatedContentRelationLogic relatedContentRelationLogic;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        private readonly RabbitMQHelper rabbitMQHelper;
        private readonly ContentMoldLogicHelper contentMoldLogicHelper;
        private readonly RelatedContentRelationEqualityComparer relatedContentRelationEqualityComparer;
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly NodeLogicHelper nodeLogicHelper;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly ISiteProvider siteProvider;
        /// <summary>
        /// Holds the provider created from the factory in the constructor, not an instance injected
        /// directly.
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;
        private readonly IPowerCache powerCache;
        private readonly ContentManageViewCacheManager contentManageViewCacheManager;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;

        private readonly NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic;
        private readonly ContentMoldLogic contentMoldLogic;
        private readonly NodeCollectRelationLogic nodeCollectRelationLogic;
        private readonly PurviewHelper purviewHelper;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;

        /// <summary>
        /// Push logics, one field per content type, in the same six-type split as the content
        /// logics.
        /// </summary>
        private readonly ArticlePushLogic articlePushLogic;
        private readonly ContentPushLogic contentPushLogic;
        private readonly PublicInformationPushLogic publicInformationPushLogic;
        private readonly ArchivePushLogic archivePushLogic;
        private readonly PhotoPushLogic photoPushLogic;
        private readonly VideoPushLogic videoPushLogic;
        private readonly NodePermissionSetLogic nodePermissionSetLogic;
        private readonly StaticHtmlHelper staticHtmlHelper;
        private readonly IFulltextSearchProvider fulltextSearchProvider;
        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;

        private readonly TimedPublishCacheLogic timedPublishCacheLogic;
        private readonly TimedApproveWaitCacheLogic timedApproveWaitCacheLogic;
        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;
        private readonly RequestFilteringCacheHelper<ContentIPLimitCacheModel> contentIPLimitCacheModelHelper;
        #endregion

        /// <summary>
        /// 内容类型对应的业务逻辑；model 为实现 IArticle 的内容时取文章的业务逻辑，其他类型为 null
        /// </summary>
        private BaseContentLogic<TContentModel> GetBaseContentLogic<TContentModel>(IContent model)
            where TContentModel : class, IContent, new()
        {
            // A null model falls back to the type argument, so the lookup still works without an
            // instance. Otherwise the runtime type of the model decides, and it may differ from
            // TContentModel.
            var type = model?.GetType() ?? typeof(TContentModel);
            // Article is matched by exact type or by assignability to the standard-data IArticle
            // interface, so any type implementing that interface also gets the article logic. The
            // other types are matched only by exact type, so a class derived from Photo, for
            // instance, falls through to null.
            if (type == typeof(Article) || typeof(DradeZo.Infrastructure.StandardData.IArticle).IsAssignableFrom(type))
            {
                // The as cast yields null when the stored logic is not a BaseContentLogic of
                // TContentModel. An example is a model that implements IArticle looked up with
                // TContentModel set to Photo, so callers must check for null even on a type match.
                return articleLogic as BaseContentLogic<TContentModel>;
            }
            if (type == typeof(Photo))
            {
                return photoLogic as BaseContentLogic<TContentModel>;
            }
            if (type == typeof(Content))
            {
                return contentLogic as BaseContentLogic<TContentModel>;
            }
            if (type == typeof(Video))
            {
                return videoLogic as BaseContentLogic<TContentModel>;
            }
            if (type == typeof(PublicInformation))
            {
                return publicInformationLogic as BaseContentLogic<TContentModel>;
            }
            // Archive is the last exact match. Any other type, including an IContent type not
            // listed above, yields null.
            return type == typeof(Archive) ? archiveLogic as BaseContentLogic<TContentModel> : null;
        }

        /// <summary>
        /// 源内容修改后，把与修改前不同的字段同步到自动同步的内容（推送、采用的副本）；
        /// 副本自己的节点、状态、来源与归档不随源内容变化
        /// </summary>
        public void AutoSyncPushContent<T>(T model, T oldModel) where T : class, IContent, new()
        {
            // The logic is looked up from T without passing a model. A missing logic, or either
            // model being null, ends the sync with nothing written.
            var logic = GetBaseContentLogic<T>();
            if (logic == null || model == null || oldModel == null)
            {
                return;
            }
            // Expression.Lambda requires a parameter, but the body built below never reads x.
            // Every assigned value is a constant taken from the new model, so the values do not
            // depend on the object the update is applied to.
            var parameter = System.Linq.Expressions.Expression.Parameter(typeof(T), "x");
            var bindings = new List<System.Linq.Expressions.MemberBinding>();
            // Only properties that can be both read and written and that pass IsSyncProperty are
            // compared. Everything else is left out of the update entirely, whether or not it
            // changed.
            foreach (var property in typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite && IsSyncProperty(p)))
            {
                var value = property.GetValue(model);
                // object.Equals copes with null on either side and compares boxed values by value.
                // So a change from null to 0 on an int? counts as a difference, while an unchanged
                // 5 on both models does not.
                if (!Equals(value, property.GetValue(oldModel)))
                {
                    // The constant is typed with the property's declared type so that nullable
                    // members can bind. A bare int constant could not be assigned to an int?
                    // member in the member-init expression.
                    bindings.Add(System.Linq.Expressions.Expression.Bind(property, System.Linq.Expressions.Expression.Constant(value, property.PropertyType)));
                }
            }
            // When nothing differs, no expression is built and AutoSyncContent is never called.
            // Example: Title changed from "A" to "B" with Hits unchanged builds x => new T { Title
            // = "B" }, so only Title appears in the update.
            if (bindings.Any())
            {
                var update = System.Linq.Expressions.Expression.Lambda<Func<T, T>>(
                    System.Linq.Expressions.Expression.MemberInit(System.Linq.Expressions.Expression.New(typeof(T)), bindings), parameter);
                // Hands the logic the source model together with the update expression, which
                // names only the members that changed between the two models.
                logic.AutoSyncContent(model, update);
            }
        }

        /// <summary>
        /// Decides which properties can be copied to synced content: scalar values only. Nullable
        /// is unwrapped first, so int? and DateTime? qualify like int and DateTime. Guid, byte
        /// arrays, collections and navigation objects are never synced, because they are neither
        /// primitive, enum, string, decimal nor DateTime.
        /// </summary>
        private static bool IsSyncProperty(System.Reflection.PropertyInfo property)
        {
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            // Properties marked Key or NotMapped are excluded, with inherited attributes checked
            // too. The listed names, such as NodeId, Status, SourceId and BelongSiteId, are never
            // synced either, so each copy keeps its own values for them even when the source's
            // values change. Any property added to the entities that must stay per-copy needs its
            // name added to this list.
            return (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
                && !property.IsDefined(typeof(System.ComponentModel.DataAnnotations.KeyAttribute), true)
                && !property.IsDefined(typeof(System.ComponentModel.DataAnnotations.Schema.NotMappedAttribute), true)
                && !new[] { "NodeId", "Status", "AutoSync", "Archived", "ArchivedTime", "SourceId", "SourceType", "BelongSiteId", "SourceSiteId", "ExternalSiteId", "SiteInterfaceId" }.Contains(property.Name);
        }
    }
}
