/*
 * Moves a content item through its review and publishing statuses from the admin area, for any
 * content type the generic parameters plug in. Each of the four POST actions loads the entity
 * through Logic and checks its current Status. If the item is in a state the action applies to, it
 * changes the status fields and saves with Logic.Modify. It then passes the change on to
 * virtual-node content, the route URL, the content and view caches, static HTML, the full-text
 * index and, in some cases, external sites. Whether or not anything changed, each action answers
 * with SuccessMessage, or with ErrorMessage for the rejected cases, and returns a Details link
 * only when redirectToDetails is true.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 模块（基础模型）
    /// </summary>
    [Area("ContentManage")]
    [AdminAuthorizeAttribute(TController = "Manage")]
    [LicensedModule("ContentManage")]
    public partial class BaseInformationCenterController<TModel, TViewModel, TLogic> :
       AdminController<TModel, TLogic>
        where TModel : class, IContent, new()
        where TViewModel : class, IInformationCenter, new()
        where TLogic : BaseContentLogic<TModel>
    {
        /// <summary>
        /// Injected services, each set once in the constructor and never reassigned because they
        /// are readonly.
        /// </summary>
        readonly ExternalSiteLogic externalSiteLogic;
        readonly SharedDataLogic sharedDataLogic;
        readonly CategoryRelationLogic categoryRelationLogic;
        readonly CategoryLogic categoryLogic;
        readonly CategorySiteLogic categorySiteLogic;
        readonly DataExchangeInterfaceLogic dataExchangeInterfaceLogic;
        readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        readonly TemporaryPreviewDataLogic temporaryPreviewDataLogic;
        readonly NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic;
        readonly AdministratorLogic administratorLogic;
        readonly AuditProcessLogic auditProcessLogic;
        readonly AuditProcessStepLogic auditProcessStepLogic;
        readonly NodeLogic nodeLogic;
        readonly ContentMoldLogic contentMoldLogic;
        readonly SiteLogic siteLogic;
        readonly RelatedContentRelationLogic relatedContentRelationLogic;
        readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        readonly BaseContentLogic<TModel> baseContentLogicTModel;
        readonly BaseContentLogicHelper baseContentLogicHelper;
        readonly SiteHelperBusiness siteHelperBusiness;
        readonly ICollectionHistoryProvider collectionHistoryProvider;
        readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        readonly IIndexInstructionProvider indexInstructionProvider;
        readonly ContentManageViewCacheManager contentManageViewCacheManager;
        readonly StaticHtmlContentHelper staticHtmlContentHelper;
        readonly SpecialSectionContentLogic specialSectionContentLogic;
        readonly NodeLogicHelper nodeLogicHelper;
        readonly ContentApiHelper<TModel> contentApiHelper;
        readonly GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic;
        readonly TimedPublishCacheLogic timedPublishCacheLogic;
        readonly SiteContentManageConfigLogic siteContentManageConfigLogic;
        readonly PurviewHelper purviewHelper;
        readonly ContentExtendFieldLogic contentExtendFieldLogic;
        /// <summary>
        /// The logic and logger go to the AdminController base, which exposes the Logic property
        /// every action below depends on; the rest are kept in fields or properties.
        /// </summary>
        public BaseInformationCenterController(TLogic logic,
            ExternalSiteLogic externalSiteLogic,
            SharedDataLogic sharedDataLogic,
            CategoryRelationLogic categoryRelationLogic,
            CategoryLogic categoryLogic,
            CategorySiteLogic categorySiteLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            TemporaryPreviewDataLogic temporaryPreviewDataLogic,
            NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            AdministratorLogic administratorLogic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic,
            SiteLogic siteLogic,
            RelatedContentRelationLogic relatedContentRelationLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            NodeInformationPermissionHelper nodeInformationPermissionHelper,
            BaseContentLogic<TModel> baseContentLogicTModel,
            SiteHelperBusiness siteHelperBusiness, BaseContentLogicHelper baseContentLogicHelper,
            ICollectionHistoryProvider collectionHistoryProvider,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IIndexInstructionProviderFactory indexInstructionProviderFactory
            , ContentManageViewCacheManager contentManageViewCacheManager
            , ILogger<BaseInformationCenterController<TModel, TViewModel, TLogic>> logger, StaticHtmlContentHelper staticHtmlContentHelper,

            SpecialSectionContentLogic specialSectionContentLogic,
            NodeLogicHelper nodeLogicHelper
            , ContentApiHelper<TModel> contentApiHelper
            , GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic,
            TimedPublishCacheLogic timedPublishCacheLogic,
            SiteContentManageConfigLogic siteContentManageConfigLogic,
             PurviewHelper purviewHelper,
             IUserProvider userProvider
            )
            : base(logic, logger)
        {

            this.externalSiteLogic = externalSiteLogic;
            this.sharedDataLogic = sharedDataLogic;
            this.categoryRelationLogic = categoryRelationLogic;
            this.categoryLogic = categoryLogic;
            this.categorySiteLogic = categorySiteLogic;
            this.dataExchangeInterfaceLogic = dataExchangeInterfaceLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.temporaryPreviewDataLogic = temporaryPreviewDataLogic;
            this.nodeUpdateCycleStatisticsLogic = nodeUpdateCycleStatisticsLogic;
            this.administratorLogic = administratorLogic;
            this.auditProcessLogic = auditProcessLogic;
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.nodeLogic = nodeLogic;
            this.contentMoldLogic = contentMoldLogic;
            this.siteLogic = siteLogic;
            this.relatedContentRelationLogic = relatedContentRelationLogic;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;

            this.baseContentLogicTModel = baseContentLogicTModel;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.contentManageViewCacheManager = contentManageViewCacheManager;


            this.staticHtmlContentHelper = staticHtmlContentHelper;



            #region 初始化模块内容历史记录模型
            // The history logic objects come from the TLogic instance rather than from injection,
            // so they are the same instances that logic holds.
            ArticleHistoryLogic = logic.ArticleHistoryLogic;
            ContentHistoryLogic = logic.ContentHistoryLogic;
            PhotoHistoryLogic = logic.PhotoHistoryLogic;
            VideoHistoryLogic = logic.VideoHistoryLogic;
            PublicInformationHistoryLogic = logic.PublicInformationHistoryLogic;
            ArchiveHistoryLogic = logic.ArchiveHistoryLogic;

            #endregion
            // ExtendFieldLogic and the contentExtendFieldLogic field end up holding the same
            // injected instance.
            ExtendFieldLogic = contentExtendFieldLogic;
            this.siteHelperBusiness = siteHelperBusiness;
            this.collectionHistoryProvider = collectionHistoryProvider;
            // Only the factory is injected; a Database-type provider is created per controller
            // instance, and all index update and delete instructions below go through it.
            this.indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.specialSectionContentLogic = specialSectionContentLogic;

            this.nodeLogicHelper = nodeLogicHelper;
            this.contentApiHelper = contentApiHelper;
            this.globalDepartmentCategoryLogic = globalDepartmentCategoryLogic;
            this.timedPublishCacheLogic = timedPublishCacheLogic;
            this.siteContentManageConfigLogic = siteContentManageConfigLogic;
            this.purviewHelper = purviewHelper;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            UserProvider = userProvider;
        }
        /// <summary>
        /// Only the constructor assigns this, because the setter is private.
        /// </summary>
        protected IUserProvider UserProvider { private set; get; }
        /// <summary>
        /// 内容扩展字段逻辑层
        /// </summary>
        protected ContentExtendFieldLogic ExtendFieldLogic { get; }
        /// <summary>
        /// 图文模块内容历史记录逻辑层
        /// </summary>
        protected ArticleHistoryLogic ArticleHistoryLogic { get; set; }

        /// <summary>
        /// 链接模块内容历史记录逻辑层
        /// </summary>
        protected ContentHistoryLogic ContentHistoryLogic { get; set; }

        /// <summary>
        /// 视频模块内容历史记录逻辑层
        /// </summary>
        protected VideoHistoryLogic VideoHistoryLogic { get; set; }

        /// <summary>
        /// 图片模块内容历史记录逻辑层
        /// </summary>
        protected PhotoHistoryLogic PhotoHistoryLogic { get; set; }

        /// <summary>
        /// 公共信息模块内容历史记录逻辑层
        /// </summary>
        protected PublicInformationHistoryLogic PublicInformationHistoryLogic { get; set; }

        /// <summary>
        /// 存档模块内容历史记录逻辑层
        /// </summary>
        protected ArchiveHistoryLogic ArchiveHistoryLogic { get; set; }


        #region 审核

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="id">的ID</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize(TController = "ManageContent")]
        public ActionResult Approve(int id, Status status = Status.ApproveWait, bool redirectToDetails = false)
        {

            // The current status is captured before any change, because later calls compare
            // against or receive the pre-change value.
            TModel entity = Logic.GetEntity(id);
            Status oldEntityStatus = entity.Status;
            // This pre-change status is what SendVirtualContent receives after saving.
            var oldStatus = Logic.GetOldStatusByCurrentAdmin(entity);
            // Only items that are neither approved nor in ApproveWait are changed; otherwise
            // nothing is saved and the message below is still returned. For example, an
            // ApproveWait item sent with status Approve stays ApproveWait but gets the publish
            // message.
            if (!(entity.IsApprove() || entity.Status == Status.ApproveWait))
            {
                // The update time is cleared first and set again only when the requested status is
                // Approve, so any other target status leaves it null.
                entity.StatusUpdateTime = null;
                entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);
                entity.Status = status;
                // AutoSync is recomputed after Status is assigned, so it reflects the new status.
                entity.AutoSync = Logic.SetAutoSync(entity);
                entity.IsNotApprove = false;
                // NodeId.Value throws InvalidOperationException if NodeId is null, so a node id is
                // a precondition here and in every action below.
                if (entity.IsApprove())
                {
                    nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(entity.PublishTime, entity.NodeId.Value);
                }
                // Any status whose numeric value is 98 or more, or NotApprove, resets the audit
                // process step to 0; the same 98 threshold gates ApproveRelease.
                if ((int)entity.Status >= 98 || entity.Status == Status.NotApprove)
                    entity.AuditProcessStepStatus = 0;

                if (status == Status.Approve)
                {
                    entity.StatusUpdateTime = DateTime.Now;
                }
                // The save comes before the follow-up steps, which read the entity as it now
                // stands.
                Logic.Modify(entity);
                // Virtual node ids are read again after saving, so SendVirtualContent gets the
                // post-save set.
                entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);
                baseContentLogicHelper.SendVirtualContent(entity, oldStatus);

                Logic.UpdateContentRouteUrl(entity);
                // Cache deletion and static HTML run only when IsApproveOrUnApprove judges the
                // move from oldEntityStatus to the new status as crossing approval.
                if (Logic.IsApproveOrUnApprove(entity, oldEntityStatus))
                {
                    baseContentLogicHelper.DeleteContentCache(entity);
                    if (Logic.IsContentAddStaticHtml(entity))
                    {
                        // The text passed carries a {MoldName} placeholder for the helper; the
                        // final argument is null.
                        staticHtmlContentHelper.Add(entity, "终审通过并发布{MoldName}", entity.BelongSiteId, null);
                    }
                }
                // An audit record is written for every applied change, whatever the target status.
                Logic.AddAuditRecord(entity, entity.NodeId, false);
                // The index entry is refreshed by provider name and id, not removed, even when the
                // new status is not an approved one.
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);
                // Clears view caches for this node and for the nodes nodeLogic.GetAffectedNodes
                // returns for it.
                contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, nodeLogic.GetAffectedNodes);
                // External-site status sync runs only when the item is tied to an external site id
                // above zero.
                if (entity.ExternalSiteId > 0)
                {
                    Logic.SyncExternalSiteGroupApproveStatus(entity);
                }
            }
            // The message follows the requested status, not whether a change was saved.
            // ApproveWait and any status other than Approve both get the approved text; only
            // Approve gets the publish text.
            if (status == Status.ApproveWait) return SuccessMessage("已将审核状态设置为审核通过！", redirectToDetails ? Url.AdminAction("Details", new { id = id }) : string.Empty);
            if (status == Status.Approve) return SuccessMessage("已将审核状态设置为终审通过并发布！", redirectToDetails ? Url.AdminAction("Details", new { id = id }) : string.Empty);
            return SuccessMessage("已将审核状态设置为审核通过！", redirectToDetails ? Url.AdminAction("Details", new { id = id }) : string.Empty);

        }

        /// <summary>
        /// 取消审核
        /// </summary>
        /// <param name="id">的ID</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize(TController = "ManageContent")]
        public ActionResult PendingAudit(int id, bool redirectToDetails = false)
        {

            // Unlike Approve, no pre-change Status is kept here; only the admin-based old status
            // is needed.
            TModel entity = Logic.GetEntity(id);
            var oldStatus = Logic.GetOldStatusByCurrentAdmin(entity);
            // Items already PendingAudit are left as they are and still get the success message.
            if (entity.Status != Status.PendingAudit)
            {
                // Published items are refused before anything is modified or saved.
                if (entity.Status == Status.Approve)
                {
                    return ErrorMessage("当前审核状态为已发布，无法进行取消审核操作！");
                }
                entity.Status = Status.PendingAudit;
                // Resets the audit step and drops any scheduled publish time together with its
                // cache entry, so the item carries no schedule while back in review.
                entity.AuditProcessStepStatus = 0;
                entity.TimedPublishTime = null;
                timedPublishCacheLogic.DeleteCache(entity);
                entity.AutoSync = Logic.SetAutoSync(entity);


                Logic.Modify(entity);
                // Here virtual node ids are read only after saving, unlike ApproveRelease, which
                // reads them before.
                entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);
                baseContentLogicHelper.SendVirtualContent(entity, oldStatus);
                // Removes the item from the full-text index rather than updating it.
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
                contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, nodeLogic.GetAffectedNodes);
                // Called without the ExternalSiteId > 0 check that Approve and ApproveRelease
                // apply.
                Logic.SyncExternalSiteGroupPendingAuditStatus(entity);
            }
            return SuccessMessage("已将审核状态设置成待审核！", redirectToDetails ? Url.AdminAction("Details", new { id = id }) : string.Empty);

        }

        /// <summary>
        /// 直接发布
        /// </summary>
        /// <param name="id">的ID</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize(TController = "ManageContent")]
        public ActionResult ApproveRelease(int id, bool redirectToDetails = false)
        {
            // Only the numeric value of Status decides eligibility here. IsApprove and
            // GetOldStatusByCurrentAdmin are not consulted.
            TModel entity = Logic.GetEntity(id);

            // Items whose status is below 98 fall through unchanged to the success message.
            if ((int)entity.Status >= 98)
            {
                // An already published item gets an error instead of a second publish.
                if (entity.Status == Status.Approve)
                {
                    return ErrorMessage("当前审核状态为已发布，无法进行发布操作！");
                }
                // Status is forced straight to Approve, skipping ApproveWait, and the scheduled
                // time and its cache entry are cleared.
                entity.Status = Status.Approve;

                //清除定时发布的信息
                entity.TimedPublishTime = null;
                timedPublishCacheLogic.DeleteCache(entity);
                entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);

                entity.AutoSync = Logic.SetAutoSync(entity);

                // Node update statistics are recorded before saving, using the item's existing
                // PublishTime.
                nodeUpdateCycleStatisticsLogic.UpdateNodeStatus(entity.PublishTime, entity.NodeId.Value);


                Logic.Modify(entity);
                // The old status is passed as ApproveWait, whatever the status was before the
                // change.
                baseContentLogicHelper.SendVirtualContent(entity, Status.ApproveWait);

                Logic.UpdateContentRouteUrl(entity);
                // The content cache is cleared whenever the publish is applied, without the
                // IsApproveOrUnApprove check Approve uses.
                baseContentLogicHelper.DeleteContentCache(entity);

                // Static HTML is generated only when IsContentAddStaticHtml allows it for this
                // entity.
                if (Logic.IsContentAddStaticHtml(entity))
                {
                    staticHtmlContentHelper.Add(entity, "发布{MoldName}", entity.BelongSiteId, null);
                }
                // After publishing, the index entry is added or refreshed with an update
                // instruction.
                indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), id);
                contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, nodeLogic.GetAffectedNodes);
                if (entity.ExternalSiteId > 0)
                {
                    Logic.SyncExternalSiteGroupApproveStatus(entity);
                }
            }
            return SuccessMessage("已将发布状态设置成已发布！", redirectToDetails ? Url.AdminAction("Details", new { id = id }) : string.Empty);
        }

        /// <summary>
        /// 取消发布
        /// </summary>
        /// <param name="id">的ID</param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        [AdminAuthorize(TController = "ManageContent")]
        public ActionResult ApproveWait(int id, bool redirectToDetails = false)
        {

            // Reverses a publish. It is the counterpart of ApproveRelease and also clears any
            // scheduled publish time.
            TModel entity = Logic.GetEntity(id);
            // Only items that IsApprove accepts are changed; anything else returns the success
            // message untouched.
            if (entity.IsApprove())
            {
                entity.Status = Status.ApproveWait;
                // Virtual node ids and AutoSync are recomputed after the status change, so they
                // reflect ApproveWait.
                entity.VirtualNodeIds = Logic.GetVirtualNodeId(entity.ContentId);
                entity.AutoSync = Logic.SetAutoSync(entity);
                entity.TimedPublishTime = null;
                timedPublishCacheLogic.DeleteCache(entity);

                Logic.Modify(entity);
                // The old status is passed as Approve to match the state this action reverts from.
                baseContentLogicHelper.SendVirtualContent(entity, Status.Approve);

                // The content cache is cleared before the route URL is recomputed.
                baseContentLogicHelper.DeleteContentCache(entity);

                Logic.UpdateContentRouteUrl(entity);


                // The item leaves the full-text index, mirroring the update instruction
                // ApproveRelease sends.
                indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);
                contentManageViewCacheManager.ClearViewCachesByNodeId(entity.NodeId.Value, nodeLogic.GetAffectedNodes);
                // The generated static page is removed. The message text again carries a
                // {MoldName} placeholder, followed by a true flag and the owning site id.
                staticHtmlContentHelper.Delete(entity, "取消发布{MoldName}", true, entity.BelongSiteId);

            }
            // The message is the same whether or not the item was actually unpublished.
            return SuccessMessage("已将发布状态设置成待发布！", redirectToDetails ? Url.AdminAction("Details", new { id = id }) : string.Empty);
        }
        #endregion
    }
}
