/*
 * Business logic for content entities of type T that keeps content ids, node links and copied
 * content consistent when content is added or deleted. Add assigns the next ContentId while
 * holding Locker, then, if a node is found, sets the root and master node ids and the
 * pending-audit state. Delete and BatchDelete detach copies that point at the removed rows, write
 * a DeletedInfoRecord for each removed item, then run the virtual delete before the base delete.
 * Subclasses can change what each record carries through GetHistoriesById and
 * GetDeletedRecordType.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using Microsoft.Extensions.Caching.Distributed;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容业务逻辑(所有业务规则仅限于操作本模块实体及业务规则，不应当操作其他任何仓储。如果有此需要应当写一个服务，而不是在此添加代码)
    /// </summary>
    public partial class BaseContentPushLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        #region 初始化
        public ContentMoldLogic ContentMoldLogic { get; set; }

        public ArticleLogic ArticleLogic { get; set; }

        /// <summary>
        /// 默认发布范围(站内)
        /// </summary>
        public const int SendWithinWebsite = 0;

        public SiteLogic SiteLogic { get; set; }

        /// <summary>
        /// Resolves the node of a content item in Add, Delete and BatchDelete when the entity has
        /// no loaded Node.
        /// </summary>
        private readonly NodeLogic contentNodeLogic;

        private readonly NodeReferenceRelationLogic nodeReferenceRelationLogic;

        private readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;

        private readonly ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic;

        private readonly ContentNotApproveOpinionLogic contentNotApproveOpinionLogic;

        private readonly PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic;

        private readonly VideoNotApproveOpinionLogic videoNotApproveOpinionLogic;

        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;

        private readonly PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic;

        private readonly ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic;

        private readonly NodePermissionSetLogic nodePermissionSetLogic;

        #region 具体业务内容

        private readonly VideoLogic videoLogic;

        private readonly PublicInformationLogic publicInformationLogic;

        private readonly ArchiveLogic archiveLogic;

        private readonly ContentLogic contentLogic;

        private readonly PhotoLogic photoLogic;

        #endregion

        /// <summary>
        /// Helper for the same entity type; Add uses it to fill the root and master node ids from
        /// the resolved node.
        /// </summary>
        private readonly BaseContentLogic<T> baseContentLogicT;

        private readonly RabbitMQHelper rabbitMqHelper;

        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;

        private readonly NoticeRemindHelper noticeRemindHelper;

        /// <summary>
        /// Receives one DeletedInfoRecord for every content item removed through Delete or
        /// BatchDelete.
        /// </summary>
        private readonly DeletedInfoRecorder deletedInfoRecorder;

        private readonly IManagerProvider managerProvider;

        private readonly NotificationManager notificationManager;

        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;

        private readonly IMessageManagerProvider messageManagerProvider;

        private readonly IIndexInstructionProvider indexInstructionProvider;

        private readonly IPowerCache powerCache;

        private readonly Microsoft.Extensions.Logging.ILogger<BaseContentPushLogic<T>> logger;

        private readonly IDataBaseOutputCacheProvider dataBaseOutputCacheProvider;

        private readonly AdministratorLogic administratorLogic;

        private readonly WebApiHelper webApiHelper;

        /// <summary>
        /// Fixed key name shared through the public constant; its value is used as written.
        /// </summary>
        public const string CacheKeyName = "Power::CacheKey";
        protected const string ModuleName = "ContentManage";
        private readonly ISiteProvider siteProvider;

        private readonly IServiceScopeFactory serviceScopeFactory;

        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;

        /// <summary>
        /// Is given the same SiteLogic instance that the public SiteLogic property holds, so both
        /// refer to one object unless the property is reassigned.
        /// </summary>
        private readonly SiteLogic siteLogic;

        private readonly GlobalDepartmentCategoryLogic departmentCategoryLogic;

        public BaseContentPushLogic(GenericRepository<T, ContentManageDbContext> repository,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,
            NodeLogic contentNodeLogic,
            ContentMoldLogic contentMoldLogic,
            SiteLogic siteLogic,
            ArticleLogic articleLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            PhotoLogic photoLogic,
            ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<T> baseContentLogicT, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<BaseContentPushLogic<T>> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository)
        {
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.articleNotApproveOpinionLogic = articleNotApproveOpinionLogic;
            this.contentNotApproveOpinionLogic = contentNotApproveOpinionLogic;
            this.photoNotApproveOpinionLogic = photoNotApproveOpinionLogic;
            this.videoNotApproveOpinionLogic = videoNotApproveOpinionLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.publicInformationNotApproveOpinionLogic = publicInformationNotApproveOpinionLogic;
            this.archiveNotApproveOpinionLogic = archiveNotApproveOpinionLogic;
            this.contentNodeLogic = contentNodeLogic;
            ContentMoldLogic = contentMoldLogic;
            SiteLogic = siteLogic;
            ArticleLogic = articleLogic;
            this.nodePermissionSetLogic = nodePermissionSetLogic;
            this.videoLogic = videoLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.archiveLogic = archiveLogic;
            this.contentLogic = contentLogic;
            this.photoLogic = photoLogic;
            this.nodeReferenceRelationLogic = nodeReferenceRelationLogic;
            this.baseContentLogicT = baseContentLogicT;
            rabbitMqHelper = rabbitMQHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.noticeRemindHelper = noticeRemindHelper;
            this.deletedInfoRecorder = deletedInfoRecorder;
            this.managerProvider = managerProvider;
            this.notificationManager = notificationManager;
            this.urlCacheKeyProvider = urlCacheKeyProvider;
            this.messageManagerProvider = messageManagerProvider;
            // The provider is created once, in this constructor, and kept for the lifetime of this
            // instance.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider();
            this.powerCache = powerCache;
            this.logger = logger;
            this.dataBaseOutputCacheProvider = dataBaseOutputCacheProvider;
            this.administratorLogic = administratorLogic;
            this.siteProvider = siteProvider;
            this.webApiHelper = webApiHelper;
            this.serviceScopeFactory = serviceScopeFactory;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
            this.siteLogic = siteLogic;
            this.departmentCategoryLogic = departmentCategoryLogic;
        }
        #endregion

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="entity">实体对象</param>
        public override void Add(T entity)
        {
            // The max-key read and the insert must happen under the same lock; otherwise two Add
            // calls that share Locker could read the same current maximum and assign the same
            // ContentId.
            lock (Locker)
            {
                //id不能用自动生成，因为ID和SourceId相关，ID也是配置索引用的联机编号
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<T>(Repository, null, o => o.ContentId);
                // An already loaded Node is preferred over a lookup; a null NodeId is looked up as
                // 0.
                var node = entity.Node ?? contentNodeLogic.GetEntity(x => x.NodeId == (entity.NodeId ?? 0));
                // When no node is resolved, the entity is still added, but without root or master
                // node ids and without the pending-audit setup.
                if (node != null)
                {
                    baseContentLogicT.SetRootNodeIdAndMasterNodeId(entity, node);
                    SetNodeExistsPendingAudit(entity, node);
                }
                base.Add(entity);
            }
        }

        /// <summary>
        /// 批量删除
        /// </summary>
        public override void BatchDelete(ICollection<int> ids)
        {
            // Contents whose SourceId is one of the ids being deleted are copies taken from those
            // items; they are kept but unlinked by setting SourceId to 0 and turning AutoSync off.
            var dataIds = GetMany(x => ids.Contains(x.SourceId)).Select(x => x.ContentId).ToList();
            if (dataIds.Any())
                BatchUpdate(x => dataIds.Contains(x.ContentId), x => new T() { SourceId = 0, AutoSync = false });

            // Deletion records are written before any row is removed, so title, inputter and
            // creation time can still be read from the entities.
            var entityList = GetMany(x => ids.Contains(x.ContentId)).ToList();
            foreach (var entity in entityList)
            {
                var node = entity.NodeId == null ? null : contentNodeLogic.GetEntity(x => x.NodeId == entity.NodeId!.Value);
                // The site falls back from the node's site to the entity's SourceSiteId and then
                // to the current site context; for example, NodeId null with SourceSiteId 5 gives
                // siteId 5 and moldId 0.
                var siteId = node?.SiteId ?? entity.SourceSiteId ?? SiteContext.Current.SiteId;
                var moldId = node?.MoldId ?? 0;
                var deletedInfoRecord = new DeletedInfoRecord(entity.ContentId, siteId, entity.Title, entity.Inputter, entity.CreateTime, GetHistoriesById(entity.ContentId), moldId);
                deletedInfoRecorder.Create(deletedInfoRecord, GetDeletedRecordType());
            }
            // With an empty id collection, no copies are unlinked and no records are written, but
            // the virtual and base batch deletes are still called with the empty collection.
            BatchDeleteVirtual(ids);
            base.BatchDelete(ids);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public override void Delete(int id)
        {
            var entity = GetEntity(id);

            // Unlike BatchDelete, copies are unlinked here only when NodeId has a value greater
            // than 0; a null NodeId compares false, so its copies keep their SourceId.
            if (entity.NodeId > 0)
            {

                var dataIds = GetMany(x => x.SourceId == id).Select(x => x.ContentId).ToList();
                if (dataIds.Any())
                    BatchUpdate(x => dataIds.Contains(x.ContentId), x => new T() { SourceId = 0, AutoSync = false });
            }
            // The node is looked up again even when the entity has a loaded Node, so the site and
            // mold come from the stored node row.
            var node = entity.NodeId == null ? null : contentNodeLogic.GetEntity(x => x.NodeId == entity.NodeId!.Value);

            // The same fallback order as BatchDelete applies: node site, then SourceSiteId, then
            // the current site; without a node the mold id is 0.
            var siteId = node?.SiteId ?? entity.SourceSiteId ?? SiteContext.Current.SiteId;
            var moldId = node?.MoldId ?? 0;
            var deletedInfoRecord = new DeletedInfoRecord(entity.ContentId, siteId, entity.Title, entity.Inputter, entity.CreateTime, GetHistoriesById(id), moldId);
            deletedInfoRecorder.Create(deletedInfoRecord, GetDeletedRecordType());
            // Runs the virtual delete and the base delete last, after the record has been written
            // while the entity still exists.
            DeleteVirtual(id);
            base.Delete(id);
        }

    
        /// <summary>
        /// 内容的历史记录；默认没有
        /// </summary>
        protected virtual IEnumerable<DradeZo.Foundation.History.BaseHistory> GetHistoriesById(int contentId)
        {
            // Subclasses that track edit histories override this method so the deletion record
            // carries them; by default each record gets an empty history list.
            return new List<DradeZo.Foundation.History.BaseHistory>();
        }

        /// <summary>
        /// 删除记录的类型：默认为与内容模型同名的类型，没有时为 Content
        /// </summary>
        protected virtual DeletedRecordType GetDeletedRecordType()
        {
            // The type name of T is parsed against DeletedRecordType, matching case by default;
            // for example, a T named Video yields DeletedRecordType.Video only if the enum defines
            // Video, and any name without a matching member falls back to Content.
            return Enum.TryParse<DeletedRecordType>(typeof(T).Name, out var type) ? type : DeletedRecordType.Content;
        }
}

}
