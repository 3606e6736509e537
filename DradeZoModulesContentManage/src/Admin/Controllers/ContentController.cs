/*
 * Serves admin actions for the plain Content mold, adding a per-item IP access limit editor and
 * audit-history rows for batch approval to the generic content controller. The batch actions write
 * one ContentHistory row per affected item, then leave the status change itself to the base
 * implementation. The IP limit POST does several things in turn: it stores the encoded white and
 * black lists as a serialized string on the entity, refreshes the route URL, adds or deletes the
 * static HTML copy when an approved item gains or loses a limit, and updates the IP-limit cache
 * with the old and new values. The Executing hooks use InjectPropertyDynamicMetadata to show, hide
 * or require fields, depending on whether the item is an external link. Each hook then calls the
 * base hook.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using AutoMapper;
using HtmlAgilityPack;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ModelBinding;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.PetitionPush;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;


// ReSharper disable RedundantAttributeArgument

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文章控制器类，提供后台管理所需接口
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ContentController :
        BaseContentController<Content, ContentLogic, ContentHistory, ContentHistoryLogic>

    {
        /// <summary>
        /// Kept here as well as passed to the base, so SetIPLimit can refresh the IP-limit cache
        /// after saving.
        /// </summary>
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        /// <summary>
        /// Used by OnEditExecuting to build the public URL of a virtual content item.
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;

        /// <summary>
        /// Called by SetIPLimit to add or delete the static HTML copy of an approved item when its
        /// IP limit is switched on or off.
        /// </summary>
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;

        /// <summary>
        /// 文章控制器类 构造函数
        /// </summary>
        public ContentController(ContentLogic logic, ContentHistoryLogic contentHistoryLogic
            , DataExchangeInterfaceLogic dataExchangeInterfaceLogic, SharedDataLogic sharedDataLogic
            , ExternalCategoryRelationLogic externalCategoryRelationLogic, CategorySiteLogic categorySiteLogic
            , CategoryLogic categoryLogic, CategoryRelationLogic categoryRelationLogic
            , GlobalDepartmentLogic globalDepartmentLogic, GlobalDepartmentRelationLogic globalDepartmentRelationLogic
            , TemporaryPreviewDataLogic temporaryPreviewDataLogic, NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic
            , StatisticalRecordLogic statisticalRecordLogic, ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic
            , ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic
            , PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic
            , VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic
            , PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic
            , ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, NodeLogic contentNodeLogic
            , AdministratorLogic administratorLogic, FieldPermissionLogic fieldPermissionLogic
            , AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic
            , ContentExtendFieldLogic contentExtendFieldLogic, ContentMoldLogic contentMoldLogic
            , SiteLogic siteLogic, RelatedContentRelationLogic relatedContentRelationLogic
            , NodeCollectRelationLogic nodeCollectRelationLogic, NodePermissionSetLogic nodePermissionSetLogic
            , NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic
            , VideoLogic videoLogic, ArticleLogic articleLogic, PublicInformationLogic publicInformationLogic
            , ArchiveLogic archiveLogic, ContentLogic contentLogic, PhotoLogic photoLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic
            , NodeInformationPermission nodeInformationPermission, BaseContentLogic<Content> baseContentLogicContent, BaseContentLogicHelper baseContentLogicHelper
            , NodeInformationPermissionHelper nodeInformationPermissionHelper, KnowledgeRepositoryHelper knowledgeRepositoryHelper
            , NodeLogicHelper nodeLogicHelper, IManagerProvider managerProvider, ArticleExtend articleExtend
            , NotificationManager notificationManager, ISiteProvider siteProvider, SiteHelperBusiness siteHelperBusiness
            , IFulltextSearchProvider fulltextSearchProvider, ICollectionHistoryProvider collectionHistoryProvider
            , UEditorDownHelper uEditorDownHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend
            , IPetitionPushHelper petitionPushHelper, IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider
            , IMediaConverterProvider mediaConverterProvider, IMessageManagerProvider messageManagerProvider
            , PurviewHelper purviewHelper, IIndexInstructionProviderFactory indexInstructionProviderFactory
            , ContentManageViewCacheManager contentManageViewCacheManager, IUserProvider userProvider
            , ILogger<ContentController> logger, IMediator mediator, StaticHtmlContentHelper staticHtmlContentHelper
            , IServiceScopeFactory serviceScopeFactory, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic
            , SpecialSectionContentLogic specialSectionContentLogic, SpecialLogic specialLogic, IPhoneMessageHandleProvider phoneMessageHandleProvider
            , TimedPublishCacheLogic timedPublishCacheLogic, TimedApproveWaitCacheLogic timedApproveWaitCacheLogic
            , SiteContentManageConfigLogic siteContentManageConfigLogic, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic
            , ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic)
            : base(logic, contentHistoryLogic, dataExchangeInterfaceLogic, sharedDataLogic, externalCategoryRelationLogic
                , categorySiteLogic, categoryLogic, categoryRelationLogic, globalDepartmentLogic, dispatchDepartmentLogic, globalDepartmentRelationLogic
                , temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic
                , statisticalRecordLogic, articleAuditProcessNotApproveOpinionLogic
                , contentAuditProcessNotApproveOpinionLogic
                , photoAuditProcessNotApproveOpinionLogic
                , videoAuditProcessNotApproveOpinionLogic
                , publicInformationAuditProcessNotApproveOpinionLogic
                , archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, administratorLogic,
                fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic
                , contentExtendFieldLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic
                , nodeCollectRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic,
                photoLogic, videoLogic, publicInformationLogic, archiveLogic, contentLogic, articleLogic, nodeInformationPermission
                , nodePermissionSetRelationLogic, baseContentLogicContent, baseContentLogicHelper, nodeInformationPermissionHelper, knowledgeRepositoryHelper
                , nodeLogicHelper, managerProvider, articleExtend, notificationManager
                , siteProvider, siteHelperBusiness, fulltextSearchProvider, collectionHistoryProvider
                , uEditorDownHelper, contentRouteUrlHelperExtend, petitionPushHelper
                , knowledgeRepositorySearchProvider, mediaConverterProvider, messageManagerProvider, purviewHelper
                , indexInstructionProviderFactory, contentManageViewCacheManager, userProvider
                , logger, mediator, staticHtmlContentHelper, serviceScopeFactory
                , interfaceAllowDesignatedSiteRelationLogic, specialSectionContentLogic, specialLogic, phoneMessageHandleProvider
                , timedPublishCacheLogic
                , timedApproveWaitCacheLogic
                , siteContentManageConfigLogic
                , allowCrossMoldPushTargetContentMoldLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic
            )
        {
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
        }

        /// <summary>
        /// 批量审核通过
        /// </summary>
        /// <param name="ids">选择编号</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchApprove(ICollection<int> ids)
        {
            // Items already at Status.Approve are filtered out, so they get no history row. Ids
            // with no match, or an empty ids collection, produce an empty history batch.
            var contents = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.Approve);
            var hislist = new List<ContentHistory>();
            foreach (var content in contents)
            {
                // Details is a hand-built JSON string that pairs the literal 99 as the new status
                // with the current status cast to int. For example, an item whose status casts to
                // 2 gets {"NewData":{"Status":99},"OldData":{"Status":2}}.
                ContentHistory his = new ContentHistory
                {
                    SourceId = content.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 99 + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };

                hislist.Add(his);
            }

            // History is saved before base.BatchApprove runs, while the loaded entities still hold
            // their old status. All rows are written in one BatchAdd call.
            ContentHistoryLogic.BatchAdd(hislist);

            // The status change itself happens here, driven by the full ids list rather than the
            // filtered set used for history.
            return base.BatchApprove(ids);
        }

        /// <summary>
        /// 批量审核不通过
        /// </summary>
        /// <param name="ids">选择编号</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchNotApprove(ICollection<int> ids)
        {
            // Unlike BatchApprove, this filter excludes items in Status.PendingAudit, so only
            // those items get no history row.
            IQueryable<Content> contents = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.PendingAudit);
            var hislist = new List<ContentHistory>();
            foreach (var content in contents)
            {
                // Same JSON shape as in BatchApprove, but the literal new status written is 0.
                ContentHistory his = new ContentHistory
                {
                    SourceId = content.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 0 + "},\"OldData\":{\"Status\":" + ((int)content.Status).ToString() + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };

                hislist.Add(his);
            }

            // Written before the base call so that OldData reflects the status before rejection.
            ContentHistoryLogic.BatchAdd(hislist);

            return base.BatchNotApprove(ids);
        }

        /// <summary>
        /// Shows the IP limit form for one content item. An empty stored IPLimit yields a fresh
        /// IPLimitViewModel; otherwise the stored string is deserialized.
        /// </summary>
        [HttpGet]
        public ActionResult SetIPLimit(int id)
        {
            ViewBag.id = id;

            var content = Logic.GetEntity(id);
            var ipLimitViewModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(content.IPLimit))
            {
                ipLimitViewModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(content.IPLimit);
            }


            // The lists are stored encoded, so they are decoded for display here. The POST action
            // re-encodes them on save.
            ViewBag.whiteIPs = IPHelper.GetDecodeIPRange(ipLimitViewModel.WhiteList);
            ViewBag.blackIPs = IPHelper.GetDecodeIPRange(ipLimitViewModel.BlackList);

            return View(ipLimitViewModel);
        }

        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Manage")]
        public ActionResult SetIPLimit(int id, IPLimitViewModel model)
        {
            var content = Logic.GetEntity(id);
            // The raw serialized string is kept for two uses: deciding the static HTML change
            // below and passing old and new values to the cache update.
            var oldIPLimit = content.IPLimit;

            // An empty stored value leaves a default model. The static HTML check below tests the
            // raw string for emptiness itself, so it does not depend on that default's
            // IPLimitType.
            var oldIPLimitViewModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(oldIPLimit))
            {
                oldIPLimitViewModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(oldIPLimit);
            }

            // Submitted lists are encoded with GetEncodeIPRang before serialization, the inverse
            // of the decoding done in the GET action.
            model.WhiteList = IPHelper.GetEncodeIPRang(model.WhiteList);
            model.BlackList = IPHelper.GetEncodeIPRang(model.BlackList);

            content.IPLimit = IPHelper.SerializeIPLimit(model);
            // The entity is persisted first. The route URL is then recomputed on the same object,
            // and the resulting ContentRouteUrl is what the cache update receives.
            Logic.Modify(content);

            Logic.UpdateContentRouteUrl(content);

            // Static HTML is only touched for approved items, and only on a switch between no
            // limit and some limit. Changing from one non-None type to another, or editing the
            // lists under the same type, calls neither branch.
            if (content.IsApprove())
            {
                // Example: an empty stored IPLimit with a submitted type other than None takes the
                // Delete branch. A stored type other than None with a submitted None takes the Add
                // branch.
                if ((string.IsNullOrEmpty(oldIPLimit) || oldIPLimitViewModel.IPLimitType == IPLimitType.None)
                    && model.IPLimitType != IPLimitType.None)
                {
                    staticHtmlContentHelper.Delete(content, "设置内容IP访问限定");
                }
                else if (oldIPLimitViewModel.IPLimitType != IPLimitType.None &&
                         model.IPLimitType == IPLimitType.None)
                {
                    staticHtmlContentHelper.Add(content, "删除内容IP访问限定");
                }
            }

            // isRemove is true when the new type is None, which tells the cache helper the limit
            // was cleared. content.NodeId.Value throws if the item has no node.
            var isRemove = model.IPLimitType == IPLimitType.None;
            baseContentLogicHelper.SetContentIPLimtCache(content.ContentRouteUrl, oldIPLimit, content.IPLimit, content.NodeId.Value, content.ContentId, MoldType.Content, isRemove);

            // The redirect target is the manage list of the item's node.
            return SaveSuccessMessage("内容IP访问限定", Url.AdminAction("manage", new { nodeId = content.NodeId.Value }, true));
        }

        /// <summary>
        /// 修改Content
        /// </summary>
        protected override void ModifyVirtualContent(Content virtualModel, Content actualModel)
        {
            // A virtual item takes the link URL of its actual item before the base copies the
            // remaining fields.
            virtualModel.LinkUrl = actualModel.LinkUrl;
            base.ModifyVirtualContent(virtualModel, actualModel);
        }


        protected override void OnEditExecuting(Content model)
        {
            // An item counts as a link either when the request's islink value says so or when the
            // model already has a LinkUrl.
            var requestIsLink = Convert.ToBoolean(Request.Get("islink")) || !string.IsNullOrEmpty(model.LinkUrl);

            var isFriendlyLink = false;
            // A missing or unparsable isfriendlylink value leaves isFriendlyLink false.
            bool.TryParse(Request.Get("isfriendlylink"), out isFriendlyLink);

            if (requestIsLink || isFriendlyLink)
            {
                //如果链接,则不要求输入文章内容
                InjectPropertyDynamicMetadata((c) => c.LinkUrl, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata((n) => n.CopyFrom, new DynamicPropertySetting { ShowForEdit = false });
            }
            else
            {
                // For ordinary items, the link field is hidden and the CopyFrom field is shown for
                // editing instead.
                InjectPropertyDynamicMetadata((c) => c.LinkUrl, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata((n) => n.CopyFrom, new DynamicPropertySetting { ShowForEdit = true });
            }

            // An ActualContentId above zero marks a virtual item. A null value counts as 0 through
            // GetValueOrDefault, so these fields stay untouched for normal items.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                // For a virtual item, the computed public URL and the Keyword and LinkUrl fields
                // are made visible on the form.
                var url = contentRouteUrlHelperExtend.ContentUrl(model);
                InjectPropertyDynamicMetadata((c) => url, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata((c) => c.Keyword, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata((c) => c.LinkUrl, new DynamicPropertySetting { Hidden = false });
            }
            // The view receives the SecretTips setting as a lowercased string.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            // The metadata injected above is already in place when the base hook runs. The
            // friendly-link flag reaches the view only after base and mold field setup.
            base.OnEditExecuting(model);
            var validData = true;
            InitMoldFields(model, out validData);
            ViewBag.IsFriendlyLink = isFriendlyLink;
        }

        protected override void OnDetailsExecuting(Content model)
        {
            // Details shows LinkUrl and hides CopyFrom and ExternalSyncStatus for link items. For
            // ordinary items these three are reversed.
            var isLink = !string.IsNullOrEmpty(model.LinkUrl);
            if (isLink)
            {
                InjectPropertyDynamicMetadata((n) => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata((n) => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata((n) => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });

            }
            else
            {
                InjectPropertyDynamicMetadata((n) => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata((n) => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata((n) => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });
            }
            // Same lowercased SecretTips value as the edit view, set before the base builds the
            // details page.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnDetailsExecuting(model);
        }


        /// <summary>
        /// 文章管理执行前
        /// </summary>
        protected override void OnManageExecuting(int nodeId)
        {
            // Sets the same lowercased SecretTips value as the edit and details views before the
            // base builds the manage page for the node.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            base.OnManageExecuting(nodeId);
        }
    }
}
