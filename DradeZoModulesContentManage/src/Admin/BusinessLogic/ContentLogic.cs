/*
 * Records and applies edits to generic content items. Single edits go through Modify or
 * ModifyAsync, which first write a history entry and then call ModifyModel. ModifyModel either
 * merges selected fields into a stored virtual copy, or saves a real item and pushes its display
 * fields to the virtual copies that GetVirtualContent returns for it. The batch history methods
 * build one ContentHistory per item. Each entry holds a fixed JSON change record plus the current
 * administrator, client IP and time, and all entries are stored in a single BatchAdd call. The
 * protected overrides give the shared base logic this class's history lookup, deletion record type
 * and filing hooks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using MediatR;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Principal;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.RabbitMQ;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.Common.Services;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容管理逻辑层。
    /// </summary>
    public class ContentLogic : BaseContentLogic<Models.Content>
    {
        private readonly ContentNotApproveOpinionLogic contentNotApproveOpinionLogic;//文档审核不通过意见逻辑类实例
        /// <summary>
        /// Used to open a short-lived DI scope whenever a BaseContentLogicHelper is needed, in
        /// Editable and in the real-item branch of ModifyModel.
        /// </summary>
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly SiteService siteService;

        /// <summary>
        /// 初始化<see cref="ContentLogic"/>的新实例。
        /// </summary>
        public ContentLogic(GenericRepository<Models.Content, ContentManageDbContext> repository,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            CategoryRelationLogic categoryRelationLogic,
            CategorySiteLogic categorySiteLogic,
            SharedDataLogic sharedDataLogic,
            CategoryLogic categoryLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic,
            Administration.Admin.BusinessLogic.AdministratorLogic administratorLogic,
            ArticleAuditRecordLogic articleAuditRecordLogic,
            ContentAuditRecordLogic contentAuditRecordLogic,
            PhotoAuditRecordLogic photoAuditRecordLogic,
            VideoAuditRecordLogic videoAuditRecordLogic,
            PublicInformationAuditRecordLogic publicInformationAuditRecordLogic,
            ArchiveAuditRecordLogic archiveAuditRecordLogic,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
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
            DispatchDepartmentLogic dispatchDepartmentLogic,
            NodeLogic contentNodeLogic,
            FieldPermissionLogic fieldPermissionLogic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            SiteLogic siteLogic,
            ArticleHistoryLogic articleHistoryLogic,
            ContentHistoryLogic contentHistoryLogic,
            VideoHistoryLogic videoHistoryLogic,
            PhotoHistoryLogic photoHistoryLogic,
            PublicInformationHistoryLogic publicInformationHistoryLogic,
            ArchiveHistoryLogic archiveHistoryLogic,
            RelatedContentRelationLogic relatedContentRelationLogic,
            NodeReferenceRelationLogic nodeReferenceRelationLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            ContentMoldLogicHelper contentMoldLogicHelper,
            RabbitMQHelper rabbitMQHelper,
            Business.ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder,
            ISiteProvider siteProvider, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider,
            PathHelper pathHelper, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<ContentLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider,
            ContentMoldLogic contentMoldLogic, Mailer mailer, PurviewHelper purviewHelper, GlobalDepartmentRelationLogic globalDepartmentRelationLogic, IServiceScopeFactory serviceScopeFactory, WebApiHelper webApiHelper
            , IUserProvider userProvider, IPhoneMessageHandleProvider phoneMessageHandleProvider, SiteService siteService)
            : base(repository, dataExchangeInterfaceLogic, categoryRelationLogic, categorySiteLogic, sharedDataLogic, categoryLogic, dispatchDepartmentLogic, externalCategoryRelationLogic, administratorLogic, articleAuditRecordLogic, contentAuditRecordLogic, photoAuditRecordLogic, videoAuditRecordLogic, publicInformationAuditRecordLogic, archiveAuditRecordLogic, articleNotApproveOpinionLogic, photoNotApproveOpinionLogic, contentNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, siteLogic, articleHistoryLogic, contentHistoryLogic, videoHistoryLogic, photoHistoryLogic, publicInformationHistoryLogic, archiveHistoryLogic, relatedContentRelationLogic, nodeReferenceRelationLogic,
                nodePermissionSetLogic, nodePermissionSetAllRelationLogic, nodePermissionSetRelationLogic, contentExtendFieldLogic, contentMoldLogicHelper, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, siteProvider, managerProvider, notificationManager, urlCacheKeyProvider, pathHelper, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, contentMoldLogic, mailer, purviewHelper,
                globalDepartmentRelationLogic, serviceScopeFactory, webApiHelper, userProvider, phoneMessageHandleProvider, siteService)
        {
            // Only these three dependencies are kept locally; every other constructor argument is
            // passed straight to the base constructor.
            this.contentNotApproveOpinionLogic = contentNotApproveOpinionLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.siteService = siteService;
        }

        /// <summary>
        /// 修改。
        /// </summary>
        public override void Modify(Models.Content content)
        {
            // The history entry is created before ModifyModel writes the change, so it is recorded
            // ahead of the save.
            ContentHistoryLogic.Create(content);
            ModifyModel(content);
        }

        /// <summary>
        /// 批量归档时添加操作日志。
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddFilingHistory(IEnumerable<int> ids)
        {
            // Builds one entry per id, so duplicate ids produce duplicate entries, and an empty
            // sequence still reaches BatchAdd with an empty list. The IP and time are read inside
            // the loop, so entries in one batch can carry slightly different timestamps.
            List<ContentHistory> histories = new List<ContentHistory>();
            foreach (var i in ids)
            {
                ContentHistory history = new ContentHistory
                {
                    SourceId = i,
                    Details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            ContentHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// 批量归档时添加操作日志待审核
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitHistory(IEnumerable<int> ids)
        {
            // Same shape as BatchAddFilingHistory(ids), but the JSON records Status changing from
            // 99 to 98 and leaves Archived out.
            List<ContentHistory> histories = new List<ContentHistory>();
            foreach (var i in ids)
            {
                var history = new ContentHistory
                {
                    SourceId = i,
                    Details = "{\"NewData\":{\"Status\":98},\"OldData\":{\"Status\":99}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            ContentHistoryLogic.BatchAdd(histories);
        }
        /// <summary>
        /// 批量重新送审时添加操作日志
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddReApproveHistory(IEnumerable<int> ids)
        {
            // Unlike the other batch methods, this one captures the client IP and time once, so
            // every entry in the batch shares the same values. The JSON records Status going from
            // 98 to 99, the reverse of BatchAddApproveWaitHistory.
            string iP = IPHelper.GetClientIP();
            DateTime date = DateTime.Now;
            List<ContentHistory> histories = new List<ContentHistory>();
            foreach (var i in ids)
            {
                var history = new ContentHistory
                {
                    SourceId = i,
                    Details = "{\"NewData\":{\"Status\":99},\"OldData\":{\"Status\":98}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = iP,
                    SubmitTime = date
                };
                histories.Add(history);
            }
            ContentHistoryLogic.BatchAdd(histories);
        }

        /// <summary>
        /// 批量归档时添加操作日志待审核归档
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitFilingHistory(IEnumerable<int> ids)
        {
            // Records both changes in one entry, Archived false to true and Status 99 to 98;
            // OnBatchFilingExecutingApproveWait calls this method.
            List<ContentHistory> histories = new List<ContentHistory>();
            foreach (var i in ids)
            {
                var history = new ContentHistory
                {
                    SourceId = i,
                    Details = "{\"NewData\":{\"Archived\":true,\"Status\":98},\"OldData\":{\"Archived\":false,\"Status\":99}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            ContentHistoryLogic.BatchAdd(histories);
        }


        /// <summary>
        /// 批量归档时添加操作日志。
        /// </summary>
        /// <param name="contents">文档集合</param>
        /// <param name="isRelease">是否退稿重发</param>
        public void BatchAddFilingHistory(IEnumerable<Models.Content> contents, bool isRelease = false)
        {
            // Works from loaded entities rather than ids, so each item's current Status can choose
            // its record. Example: with isRelease true, an item in Status.Approve gets the
            // combined Archived and Status record. The same item with isRelease false, or any item
            // in another status, gets only the Archived change.
            List<ContentHistory> histories = new List<ContentHistory>();
            foreach (var content in contents)
            {
                // Default record is the plain archive change, replaced below only in the release
                // case.
                var details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}";
                if (isRelease&&content.Status == Status.Approve)//退稿重发之后会生成一条新的待审核记录,由于归档逻辑会修改状态、退稿重发的这条记录也应该有修改的操作记录
                {
                    details = "{\"NewData\":{\"Archived\":true,\"Status\":98},\"OldData\":{\"Archived\":false,\"Status\":99}}";
                }
                var history = new ContentHistory
                {
                    SourceId = content.ContentId,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            // All entries collected in the loop are written in one BatchAdd call.
            ContentHistoryLogic.BatchAdd(histories);
        }

        /// <summary>
        /// 保存审核不通过意见。
        /// </summary>
        /// <param name="contentId">稿件编号。</param>
        /// <param name="notApproveOpinion">审核不通过反馈意见。</param>
        /// <param name="notApproveTime">审核不通过时间</param>
        public override void SaveNotApproveOpinion(int contentId, string notApproveOpinion, DateTime notApproveTime)
        {
            // Builds a new opinion record for the given item and time and stores it through
            // ContentNotApproveOpinionLogic.
            ContentNotApproveOpinion contentNotApproveOpinion = new ContentNotApproveOpinion
            {
                ContentId = contentId,
                AdministratorId = 1,
                NotApproveOpinion = notApproveOpinion,
                NotApproveTime = notApproveTime
            };
            contentNotApproveOpinionLogic.Add(contentNotApproveOpinion);
        }

        /// <summary>
        /// 检测是否可编辑
        /// </summary>
        /// <param name="id">文档id</param>
        /// <returns></returns>
        public bool Editable(int id)
        {
            // The scope, and the helper resolved from it, is disposed when the method returns, so
            // the helper must not be kept beyond this call.
            using var scope = serviceScopeFactory.CreateScope();
            var provider = scope.ServiceProvider;
            BaseContentLogicHelper helper = provider.GetService<BaseContentLogicHelper>();
            // Delegates the decision to the shared helper, typed for Models.Content.
            return helper.Editable<Models.Content>(id);
        }

        #region 重写方法
        /// <summary>
        /// 异步修改
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="currentAdministratorName"></param>
        public override void ModifyAsync(Models.Content entity, string currentAdministratorName)
        {
            // Receives the administrator name as an argument, unlike Modify, whose history call
            // gets only the entity; the write itself follows the same ModifyModel path.
            ContentHistoryLogic.CreateByAsync(entity, currentAdministratorName);
            ModifyModel(entity);
        }

        /// <summary>
        /// 移动节点时更新信息。
        /// </summary>
        /// <param name="oldNode">原节点。</param>
        /// <param name="newNode">新节点。</param>
        public override void UpdateDataByNewNode(Models.Node oldNode, Models.Node newNode)
        {
            // Collects only items directly in the old node that are real records (ActualContentId
            // null or 0). The ids are gathered before the base update runs, so the list reflects
            // the node as it was before the move.
            var todoHistoryContentIds = GetMany(content => content.NodeId == oldNode.NodeId && (!content.ActualContentId.HasValue || content.ActualContentId == 0)).Select(x => x.ContentId).ToList();
            base.UpdateDataByNewNode(oldNode, newNode);
            // Builds one move history per collected id, with the old and new site ids, so moves
            // between sites are recorded too.
            var moveHistories = GetBatchMoveNodeHistory<ContentHistory>(todoHistoryContentIds, oldNode.SiteId, newNode.SiteId);
            ContentHistoryLogic.BatchAdd(moveHistories);
        }

        /// <summary>
        /// 更新虚拟稿件的Model
        /// </summary>
        /// <param name="virtualModel">虚拟稿件</param>
        /// <param name="model">实际稿件</param>
        /// <returns></returns>
        public override Models.Content UpdateViturlModel(Models.Content virtualModel, Models.Content model)
        {
            // Copies only the display fields that an actual item shares with its virtual copies.
            // Fields such as Status, ExtendContent and NodeId on the copy keep their values. The
            // same instance is modified and returned.
            virtualModel.Title = model.Title;
            virtualModel.TitleIntact = model.TitleIntact;
            virtualModel.Subheading = model.Subheading;
            virtualModel.FeaturedImage = model.FeaturedImage;
            virtualModel.PublishTime = model.PublishTime;
            virtualModel.LinkUrl = model.LinkUrl;
            virtualModel.Intro = model.Intro;
            virtualModel.Keyword = model.Keyword;
            virtualModel.DepartmentId = model.DepartmentId;
            return virtualModel;
        }
        #endregion

        #region 虚方法
        /// <summary>
        /// 根据Id获取操作记录
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        protected override IEnumerable<Foundation.History.BaseHistory> GetHistoriesById(int contentId)
        {
            // Matches on SourceId, the field the batch history methods fill with the content id.
            return ContentHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        /// <summary>
        /// 删除记录记录类型
        /// </summary>
        /// <returns></returns>
        protected override DeletedRecordType GetDeletedRecordType()
        {
            // Tags deletion records produced through this logic as content items.
            return DeletedRecordType.Content;
        }

        /// <summary>
        /// 批量归档时添加操作日志（待审核记录）
        /// </summary>
        /// <param name="ids"></param>
        protected override void OnBatchFilingExecutingApproveWait(ICollection<int> ids)
        {
            // Hook called by the base filing flow; it writes the combined archive-and-status
            // history for the given ids.
            BatchAddApproveWaitFilingHistory(ids);
        }
        /// <summary>
        /// 批量归档时添加操作日志
        /// </summary>
        /// <param name="ids"></param>
        protected override void OnBatchFilingExecuting(ICollection<int> ids)
        {
            // Hook called by the base filing flow; it writes the archive-only history for the
            // given ids.
            BatchAddFilingHistory(ids);
        }
        #endregion

        #region 辅助方法
        /// <summary>
        /// 修改model
        /// </summary>
        /// <param name="content"></param>
        private void ModifyModel(Models.Content content)
        {
            // GetValueOrDefault treats a null ActualContentId as 0, so null and 0 both mean a real
            // item and take the else branch, while a positive value marks a virtual copy. Example:
            // ActualContentId 42 takes this branch; null takes the second.
            if (content.ActualContentId.GetValueOrDefault() > 0)
            {
                // For a virtual copy, the stored entity is reloaded and only the listed fields are
                // taken from the incoming object. Fields outside this list, such as LinkUrl or
                // Intro, keep their stored values.
                Models.Content entity = GetEntity(content.ContentId);
                entity.Title = content.Title;
                entity.TitleIntact = content.TitleIntact;
                entity.Subheading = content.Subheading;
                entity.ContentViewPath = content.ContentViewPath;
                entity.ExtendContent = content.ExtendContent;
                entity.Hits = content.Hits;
                entity.Priority = content.Priority;
                entity.Status = content.Status;
                entity.AuditProcessStepStatus = content.AuditProcessStepStatus;
                entity.PublishTime = content.PublishTime;
                entity.IsNotApprove = content.IsNotApprove;
                entity.Archived = content.Archived;
                entity.AutoSync = content.AutoSync;
                entity.ArchivedTime = content.ArchivedTime;
                // Reads entity.Status after the assignment above, so it follows the incoming
                // Status. The timed publish time is kept only when that status is
                // Status.ApproveWait; any other status clears it to null.
                entity.TimedPublishTime = entity.Status == Status.ApproveWait ? content.TimedPublishTime : null;
                base.Modify(entity);
            }
            else
            {
                // For a real item, a helper is resolved from a fresh scope for the sync pushes
                // below, and the scope lives until the method ends.
                using var scope = serviceScopeFactory.CreateScope();
                var provider = scope.ServiceProvider;
                BaseContentLogicHelper logicHelper = provider.GetService<BaseContentLogicHelper>();
                // Ids of the virtual copies that point at this real item.
                var contentIds = GetVirtualContent(content.ContentId).Select(c => c.ContentId);
                if (contentIds.Any())
                {
                    foreach (var contentId in contentIds)
                    {
                        var item = GetEntity(contentId);

                        // The snapshot is taken before UpdateViturlModel changes the item, so
                        // AutoSyncPushContent receives both the old and the new state of the copy.
                        var oldContent = AutoMapperHelper.AutoMapTo<Models.Content, Models.Content>(item);
                        if (item != null)
                        {
                            // Each copy is saved and synced before the actual item itself is saved
                            // below.
                            item = UpdateViturlModel(item, content);
                            base.Modify(item);
                            logicHelper.AutoSyncPushContent(item, oldContent);
                        }
                    }
                }
                // The incoming real item is saved as given, whether or not it has virtual copies.
                base.Modify(content);
            }
        }
        #endregion
    }
}
