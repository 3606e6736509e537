/*
 * Handles admin actions for video content on top of the shared content controller, adding
 * video-specific steps and then handing control back to the base class. Batch approve and batch
 * reject first record each affected item's current status in video history rows, then call the
 * base action. The IP-limit pair loads a stored limit into a view model and, on save, encodes and
 * stores it, refreshes the route URL, keeps static HTML in step with restriction changes and
 * updates the IP-limit cache. The other overrides build the priority list and switch edit and
 * details field metadata between a linked item and an uploaded video.
 */
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.PetitionPush;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 视频内容操作。
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class VideoController : BaseContentController<Video, VideoLogic, VideoHistory, VideoHistoryLogic>
    {
        /// <summary>
        /// These six dependencies are kept locally because the methods below call them directly;
        /// the constructor also passes each of them to the base controller.
        /// </summary>
        private readonly AuditProcessStepLogic auditProcessStepLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        private readonly KnowledgeRepositoryHelper knowledgeRepositoryHelper;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly NodeLogic contentNodeLogic;
        #region 构造函数

        /// <summary>
        /// Forwards nearly every injected service to the base controller in the order its
        /// constructor expects, and stores only six of them in fields. Both logic and videoLogic
        /// are VideoLogic instances and are passed to separate base parameters.
        /// </summary>
        public VideoController(
           VideoLogic logic
           , VideoHistoryLogic videoHistoryLogic//历史记录业务逻辑类

            , DataExchangeInterfaceLogic dataExchangeInterfaceLogic//数据中心业务逻辑对象
            , SharedDataLogic sharedDataLogic//共享数据业务逻辑层
            , ExternalCategoryRelationLogic externalCategoryRelationLogic//关联外部分类信息
            , CategorySiteLogic categorySiteLogic//分类模块站点业务逻辑
            , CategoryLogic categoryLogic//分类模块分类业务逻辑
            , CategoryRelationLogic categoryRelationLogic//分类模块分类关联业务逻辑类
            , GlobalDepartmentLogic globalDepartmentLogic//部门管理部门业务逻辑类
            , GlobalDepartmentRelationLogic globalDepartmentRelationLogic//部门管理部门关系定义业务逻辑
            , TemporaryPreviewDataLogic temporaryPreviewDataLogic //预览数据逻辑类
            , NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic//更新周期统计数据业务逻辑类
            , StatisticalRecordLogic statisticalRecordLogic//发布记录业务逻辑类
            , ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic//文章审核流程--不通过意见业务逻辑类
            , ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic//内容模型审核流程--不通过意见业务逻辑类
            , PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic//图片审核流程--不通过意见业务逻辑类
            , VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic//视频审核流程--不通过意见业务逻辑类
            , PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic//信息公开审核流程--不通过意见业务逻辑类
            , ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic//档案审核流程--不通过意见业务逻辑类
            , NodeLogic contentNodeLogic//节点管理节点业务逻辑类
            , AdministratorLogic administratorLogic//管理员逻辑类
            , DispatchDepartmentLogic dispatchDepartmentLogic//节点下拨部门业务逻辑类
            , FieldPermissionLogic fieldPermissionLogic
            , AuditProcessLogic auditProcessLogic//节点审批流程业务逻辑类
            , AuditProcessStepLogic auditProcessStepLogic//节点审批流程步骤业务逻辑类
            , ContentExtendFieldLogic contentExtendFieldLogic//自定义字段业务逻辑类
            , ContentMoldLogic contentMoldLogic//节点内容模板业务逻辑类
            , SiteLogic siteLogic//站点业务逻辑类

            , RelatedContentRelationLogic relatedContentRelationLogic//相关文章 逻辑处理。
            , NodeCollectRelationLogic nodeCollectRelationLogic//内容采集逻辑类

            //节点授权
            , NodePermissionSetLogic nodePermissionSetLogic//权限集合业务逻辑类
            , NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic//权限集合业务逻辑类
            , VideoLogic videoLogic//视频-业务逻辑类
            , ArticleLogic articleLogic//文章-业务逻辑类
            , PublicInformationLogic publicInformationLogic//信息公开-业务逻辑类
            , ArchiveLogic archiveLogic//档案管理-业务逻辑类
            , ContentLogic contentLogic//内容模型-业务逻辑类
            , PhotoLogic photoLogic//图片-业务逻辑类
            , NodePermissionSetRelationLogic nodePermissionSetRelationLogic//子站点与字段的关联-业务逻辑类
            , NodeInformationPermission nodeInformationPermission //节点信息权限-业务逻辑类
            , BaseContentLogic<Video> baseContentLogicVideo
            , BaseContentLogicHelper baseContentLogicHelper
            , NodeInformationPermissionHelper nodeInformationPermissionHelper
            , KnowledgeRepositoryHelper knowledgeRepositoryHelper
            , NodeLogicHelper nodeLogicHelper
            , IManagerProvider managerProvider//文章-相关逻辑
            , ArticleExtend articleExtend
            , NotificationManager notificationManager//通知信息
            , ISiteProvider siteProvider
            , SiteHelperBusiness siteHelperBusiness//站点业务
            , IFulltextSearchProvider fulltextSearchProvider//对应的全文搜索提供程序
            , ICollectionHistoryProvider collectionHistoryProvider//采集历史
            , UEditorDownHelper uEditorDownHelper//UEditor文件下载
            , ContentRouteUrlHelperExtend contentRouteUrlHelperExtend//内容链接构造
            , IPetitionPushHelper petitionPushHelper//内容推送助手
            , IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider//智能库搜索provider
            , IMediaConverterProvider mediaConverterProvider//转化器provider
            , IMessageManagerProvider messageManagerProvider//消息管理rovider
            , PurviewHelper purviewHelper//权限认证
           , DradeZo.Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProviderFactory indexInstructionProviderFactory//索引配置
            , ContentManageViewCacheManager contentManageViewCacheManager
            , IUserProvider userProvider
            , ILogger<VideoController> logger
            , IMediator mediator
            , StaticHtmlContentHelper staticHtmlContentHelper
            , IServiceScopeFactory serviceScopeFactory
            , InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic//接口允许指定站点关系逻辑类
            , SpecialSectionContentLogic specialSectionContentLogic//专题栏目内容逻辑处理。
            , SpecialLogic specialLogic
            , IPhoneMessageHandleProvider phoneMessageHandleProvider//短信消息提供程序
            , TimedPublishCacheLogic timedPublishCacheLogic//定时发布缓存逻辑处理。
            , TimedApproveWaitCacheLogic timedApproveWaitCacheLogic//待审核定时发布缓存逻辑处理。
            , SiteContentManageConfigLogic siteContentManageConfigLogic//站点内容管理配置业务逻辑类
            , AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic//跨模型推送内容模型业务逻辑类
        , ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic//文章审核流程--不通过意见业务逻辑类
            , ContentNotApproveOpinionLogic contentNotApproveOpinionLogic//内容模型审核流程--不通过意见业务逻辑类
            , PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic//图片审核流程--不通过意见业务逻辑类
            , VideoNotApproveOpinionLogic videoNotApproveOpinionLogic//视频审核流程--不通过意见业务逻辑类
            )
            : base(logic, videoHistoryLogic, dataExchangeInterfaceLogic, sharedDataLogic, externalCategoryRelationLogic, categorySiteLogic, categoryLogic, categoryRelationLogic, globalDepartmentLogic, dispatchDepartmentLogic, globalDepartmentRelationLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic, statisticalRecordLogic, articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, administratorLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, contentExtendFieldLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic, nodeCollectRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic, photoLogic, videoLogic, publicInformationLogic, archiveLogic, contentLogic, articleLogic, nodeInformationPermission, nodePermissionSetRelationLogic, baseContentLogicVideo, baseContentLogicHelper, nodeInformationPermissionHelper, knowledgeRepositoryHelper, nodeLogicHelper, managerProvider, articleExtend, notificationManager, siteProvider, siteHelperBusiness, fulltextSearchProvider, collectionHistoryProvider, uEditorDownHelper, contentRouteUrlHelperExtend, petitionPushHelper, knowledgeRepositorySearchProvider, mediaConverterProvider, messageManagerProvider, purviewHelper, indexInstructionProviderFactory, contentManageViewCacheManager, userProvider, logger, mediator, staticHtmlContentHelper, serviceScopeFactory, interfaceAllowDesignatedSiteRelationLogic, specialSectionContentLogic, specialLogic, phoneMessageHandleProvider, timedPublishCacheLogic, timedApproveWaitCacheLogic, siteContentManageConfigLogic, allowCrossMoldPushTargetContentMoldLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic)
        {
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
            this.knowledgeRepositoryHelper = knowledgeRepositoryHelper;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.contentNodeLogic = contentNodeLogic;
        }
        #endregion


        #region 扩展节点内容权限验证 节点内容批量操作
        /// <summary>
        /// 扩展节点内容权限验证
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchApprove(ICollection<int> ids)
        {
            // The old status must be read before the base action changes it, so the query and the
            // history rows come first. Items that already have Status.Approve are skipped, so only
            // items whose status will change get a history row.
            var list = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.Approve);
            var videoHistories = new List<VideoHistory>();
            foreach (var item in list)
            {
                // Details is built by string concatenation as a small JSON object. The new status
                // is the fixed literal 99 and the old status is the item's numeric status, so an
                // item whose status casts to 2 yields
                // {"NewData":{"Status":99},"OldData":{"Status":2}}.
                var his = new VideoHistory()
                {
                    SourceId = item.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 99.ToString() + "},\"OldData\":{\"Status\":" + ((int)item.Status).ToString() + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                videoHistories.Add(his);
            }


            // All history rows are saved in one batch call. If no item matched the filter, the
            // list passed here is empty.
            VideoHistoryLogic.BatchAdd(videoHistories);

            // The base action receives the full original ids collection, including items that were
            // filtered out above.
            return base.BatchApprove(ids);
        }

        /// <summary>
        /// 扩展节点内容权限验证
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchNotApprove(ICollection<int> ids)
        {
            // Mirrors BatchApprove, except that items already in Status.PendingAudit are skipped,
            // so items that will not change get no history row.
            var list = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.PendingAudit);
            var videoHistories = new List<VideoHistory>();
            foreach (var item in list)
            {
                // Uses the same JSON shape as in BatchApprove, but the new status is the fixed
                // literal 0. An item whose status casts to 99 gives
                // {"NewData":{"Status":0},"OldData":{"Status":99}}.
                var his = new VideoHistory()
                {
                    SourceId = item.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 0.ToString() + "},\"OldData\":{\"Status\":" + ((int)item.Status).ToString() + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                videoHistories.Add(his);
            }


            // These history rows are written before the base action runs, so OldData holds the
            // status as it was before the rejection.
            VideoHistoryLogic.BatchAdd(videoHistories);

            return base.BatchNotApprove(ids);
        }



        #endregion

        #region IP访问限制
        /// <summary>
        /// Shows the IP-limit form for one video. When the stored IPLimit string is empty, the view
        /// gets a fresh default model and no deserialization happens.
        /// </summary>
        [HttpGet]
        public ActionResult SetIPLimit(int id)
        {
            ViewBag.id = id;
            var entity = Logic.GetEntity(id);
            var model = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(entity.IPLimit))
            {
                model = IPHelper.DeserializeIPLimit<IPLimitViewModel>(entity.IPLimit);
            }

            // The stored white and black lists are kept in encoded form, so they are decoded here
            // into ViewBag for display. The model itself keeps the encoded values.
            ViewBag.whiteIPs = IPHelper.GetDecodeIPRange(model.WhiteList);
            ViewBag.blackIPs = IPHelper.GetDecodeIPRange(model.BlackList);

            return View(model);
        }

        /// <summary>
        /// Saves the IP limit and then keeps three things in step with it: the route URL, the
        /// static HTML output and the IP-limit cache.
        /// </summary>
        [DradeZo.Foundation.Mvc.DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Manage")]
        public ActionResult SetIPLimit(int id, IPLimitViewModel model)
        {
            var entity = Logic.GetEntity(id);
            // The previous raw string and its parsed model are captured before entity.IPLimit is
            // overwritten. Both the static-HTML transition checks and the cache update below need
            // the old value.
            var oldIpLimit = entity.IPLimit;
            var oldModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(oldIpLimit))
            {
                oldModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(oldIpLimit);
            }
            // Encoding is the reverse of the decoding done in the GET action. The posted model is
            // changed in place before it is serialized into the entity.
            model.WhiteList = IPHelper.GetEncodeIPRang(model.WhiteList);
            model.BlackList = IPHelper.GetEncodeIPRang(model.BlackList);
            entity.IPLimit = IPHelper.SerializeIPLimit(model);

            Logic.Modify(entity);

            // Runs after Modify, so the route URL is rebuilt from the entity that now holds the
            // new limit. The cache call below reads entity.ContentRouteUrl.
            Logic.UpdateContentRouteUrl(entity);

            //更新静态生成缓存
            if (entity.IsApprove())
            {
                // Static pages are only touched for approved content. Going from no limit (empty
                // string or type None) to a limited type deletes the static page. Switching
                // between two limited types meets neither condition and leaves the static page as
                // it is.
                if ((string.IsNullOrEmpty(oldIpLimit) || oldModel.IPLimitType == IPLimitType.None) && model.IPLimitType != IPLimitType.None) //设置为限制
                {
                    staticHtmlContentHelper
                        .Delete(entity, "设置视频IP访问限定");
                }
                // Going from a limited type to None regenerates the static page. When the old
                // string was empty, this test relies on the default IPLimitType of a new
                // IPLimitViewModel.
                if (oldModel.IPLimitType != IPLimitType.None && model.IPLimitType == IPLimitType.None) //设置为无限制
                {
                    staticHtmlContentHelper
                        .Add(entity, "删除视频IP访问限定");
                }
            }
            // Visitors are treated as unrestricted only when the new type is None.
            var isVisitors = model.IPLimitType == IPLimitType.None;

            // The cache helper gets both the old and the new serialized limit along with the route
            // URL and ids. NodeId.Value requires the video to have a node; if NodeId is null, this
            // throws.
            baseContentLogicHelper.SetContentIPLimtCache(entity.ContentRouteUrl, oldIpLimit, entity.IPLimit, entity.NodeId.Value, entity.ContentId, MoldType.Video, isVisitors);
            // After a successful save the user is sent back to the manage page of the video's
            // node.
            return SaveSuccessMessage("视频IP访问限定", Url.AdminAction("manage", new
            {
                id = entity.NodeId.Value
            }));
        }
        #endregion

        #region 优先级排序

        /// <summary>
        /// 显示优先级列表
        /// </summary>
        /// <param name="ids">编号列表</param>
        /// <returns></returns>   
        [NodePermissionSetPermission("SuperordinateId", Purview = "Manage", IsCategoryId = true)]
        [HttpGet]
        [NotSiteConstraintDataPurview]
        public override ActionResult ManuallyAdjustPriorities(ICollection<int> ids)
        {
            // Puts the audit step data into place before the projection runs, so the priority view
            // can show step status next to each row.
            InjectAuditProcessStepDataToManage();
            return GetManuallyAdjustPriorities(ids, u =>
            {
                // Looks up the node once per row to read its AuditProcessId. NodeId.Value assumes
                // that every listed video belongs to a node.
                var node = contentNodeLogic.GetEntity(u.NodeId.Value);
                var model = new PrioritiesViweModel
                {
                    Archived = u.Archived,
                    Id = u.ContentId,
                    Priority = u.Priority,
                    PublishTime = u.PublishTime,
                    Status = u.Status,
                    Title = u.Title,
                    AuditProcessStepStatus = u.AuditProcessStepStatus,
                    IsNotApprove = u.IsNotApprove,
                    FeaturedImage = u.FeaturedImage,
                    TimedPublishTime = u.TimedPublishTime,
                    AuditProcessId = node.AuditProcessId
                };

                // Repeats the assignment from the initializer. Only paths that contain '$' are
                // converted for display; other paths and empty values pass through unchanged.
                model.FeaturedImage = u.FeaturedImage;
                if (!string.IsNullOrEmpty(u.FeaturedImage) && u.FeaturedImage.Contains("$"))
                {
                    model.FeaturedImage = u.FeaturedImage.ReplaceToUploadDirectoryLowerForShow(isPic: true);
                }
                return model;
            });
        }
        #endregion

        #region 编辑、详细页
        /// <summary>
        /// 修改虚拟内容
        /// </summary>
        /// <param name="virtualModel">虚拟模型</param>
        /// <param name="actualModel">实际模型</param>
        protected override void ModifyVirtualContent(Video virtualModel, Video actualModel)
        {
            // A virtual item takes its VideoUrl from the actual item it points to. This is set
            // before the base copy runs, so it adds to whatever the base method copies.
            virtualModel.VideoUrl = actualModel.VideoUrl;
            base.ModifyVirtualContent(virtualModel, actualModel);
        }


        /// <summary>
        /// 动态设置创建、编辑视图强类型实体数据特性元数据
        /// </summary>
        /// <remarks>注意，子类逻辑必须引用避免被编译器优化排除该方法</remarks>
        /// <param name="model"></param>
        protected override void OnEditExecuting(Video model)
        {
            // Link mode is chosen when the islink request value converts to true, or when the
            // model already has a LinkUrl. For example, editing an existing item that has a
            // LinkUrl stays in link mode even without the flag.
            if (Convert.ToBoolean(Request.Get("islink")) || !string.IsNullOrEmpty(model.LinkUrl))
            {
                // In link mode the video file field and its source field are hidden from editing,
                // and LinkUrl becomes required.
                InjectPropertyDynamicMetadata<string>(n => n.VideoUrl, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForEdit = false });
            }
            else
            {
                // In upload mode it is the other way round: LinkUrl is hidden and VideoUrl is
                // required, while CopyFrom stays editable.
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata<string>(n => n.VideoUrl, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForEdit = true });
            }
            // A null ActualContentId becomes 0 and fails this test. A positive value marks a
            // virtual item, and for it these three fields are explicitly un-hidden, on top of the
            // settings above.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                InjectPropertyDynamicMetadata<string>(c => c.VideoUrl, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata<string>(c => c.Keyword, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { Hidden = false });
            }
            // The setting is turned into lowercase text for the view, so a value that renders as
            // True becomes true.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            // The base handler runs after the video-specific metadata has been injected.
            base.OnEditExecuting(model);
            #region 自定义字段
            var isHaveExtendField = true;

            // Builds the fields of the content mold for this model. The out argument replaces the
            // initial true.
            InitMoldFields(model, out isHaveExtendField);

            #endregion
        }


        /// <summary>
        /// 动态设置详细视图强类型实体数据特性元数据
        /// </summary>       
        /// <remarks>注意，子类逻辑必须引用避免被编译器优化排除该方法</remarks>
        /// <param name="model"></param>
        protected override void OnDetailsExecuting(Video model)
        {


            // The display layout depends only on whether LinkUrl is set. The islink request flag
            // is not used here, unlike in edit.
            if (!string.IsNullOrEmpty(model.LinkUrl))
            {
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.VideoUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = false });

                // Linked items hide the history id and the external sync status as well as the
                // video fields. Uploaded videos show all of them.
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.VideoUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = true });

                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });

            }
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnDetailsExecuting(model);

        }
        #endregion

        #region 控制器关键方法
        /// <summary>
        /// 内容管理额外处理
        /// </summary>
        /// <param name="nodeId"></param>
        protected override void OnManageExecuting(int nodeId)
        {

            // Serializes the audit step status of the node to JSON so the manage view can use it
            // as a script value. It is set before the base handler runs.
            ViewBag.auditProcessStepStatus =
                JsonConvert.SerializeObject(auditProcessStepLogic.GetAuditProcessStepStatus(nodeId));
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnManageExecuting(nodeId);
        }
        #endregion

    }
}
