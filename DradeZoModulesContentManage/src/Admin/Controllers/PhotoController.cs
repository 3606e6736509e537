/*
 * Admin MVC controller for photo content that adds photo-specific steps to the generic
 * BaseContentController. It writes photo history rows before handing batch approve and batch
 * return to the base, and it normalises the encoded image list on create and modify. It also reads
 * and stores a per-item IP access limit. Saving that limit refreshes the route URL, adds or
 * removes the static page of an approved item when the limit is switched on or off, and then
 * updates the IP-limit cache. Several hooks inject data the base views use: the site's tag list,
 * field metadata that depends on whether the item is a link, copy-from choices and audit step
 * status. Most overrides do their own step and then call the base member; OnEditExecuting calls
 * the base midway, before InitMoldFields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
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
using DradeZo.Infrastructure.FulltextSearch.IndexManage;

// ReSharper disable once CheckNamespace
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{

    /// <summary>
    /// 图片控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PhotoController : BaseContentController<Photo, PhotoLogic, PhotoHistory,
        PhotoHistoryLogic>
    {
        /// <summary>
        /// In this class, read only by OnManageExecuting, which serialises the node's audit step
        /// status for the management view.
        /// </summary>
        private readonly AuditProcessStepLogic auditProcessStepLogic;

        /// <summary>
        /// Source of the current site's photo tags, which ManageMyWork and OnManageExecuting turn
        /// into the Tags select list.
        /// </summary>
        private readonly PhotoTagLogic photoTagLogic;

        /// <summary>
        /// Used by the SetIPLimit POST action to update the content IP-limit cache after the entity
        /// has been saved.
        /// </summary>
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        /// <summary>
        /// Used by the SetIPLimit POST action to delete or re-add the static HTML page of an
        /// approved photo when its IP limit is switched on or off.
        /// </summary>
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        /// <summary>
        /// Resolves the photo's node in SetIPLimit so the node's mold can supply the id for the
        /// workbench redirect.
        /// </summary>
        private readonly NodeLogic contentNodeLogic;

        /// <summary>
        /// The dependencies are forwarded to the base controller; photoTagLogic is the one kept
        /// only here. Five of them are also stored in fields because this class calls them
        /// directly. logic and photoLogic are both PhotoLogic and fill separate base parameters.
        /// </summary>
        public PhotoController(PhotoLogic logic, PhotoHistoryLogic photoHistoryLogic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, DradeZo.Modules.DataCenter.Admin.BusinessLogic.SharedDataLogic sharedDataLogic, ExternalCategoryRelationLogic externalCategoryRelationLogic, CategorySiteLogic categorySiteLogic, CategoryLogic categoryLogic, CategoryRelationLogic categoryRelationLogic, DradeZo.Modules.DepartmentManage.Admin.BusinessLogic.GlobalDepartmentLogic globalDepartmentLogic, DispatchDepartmentLogic dispatchDepartmentLogic, GlobalDepartmentRelationLogic globalDepartmentRelationLogic, TemporaryPreviewDataLogic temporaryPreviewDataLogic, NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic, StatisticalRecordLogic statisticalRecordLogic, ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic, ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic, PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic, VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic, PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic, NodeLogic contentNodeLogic, DradeZo.Modules.Administration.Admin.BusinessLogic.AdministratorLogic administratorLogic, FieldPermissionLogic fieldPermissionLogic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentMoldLogic contentMoldLogic, DradeZo.Modules.Common.Admin.BusinessLogic.SiteLogic siteLogic, PhotoTagLogic photoTagLogic, RelatedContentRelationLogic relatedContentRelationLogic, NodeCollectRelationLogic nodeCollectRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, VideoLogic videoLogic, ArticleLogic articleLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentLogic contentLogic, PhotoLogic photoLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, NodeInformationPermission nodeInformationPermission, BaseContentLogic<Photo> baseContentLogicPhoto, BaseContentLogicHelper baseContentLogicHelper, NodeInformationPermissionHelper nodeInformationPermissionHelper, KnowledgeRepositoryHelper knowledgeRepositoryHelper, NodeLogicHelper nodeLogicHelper, IManagerProvider managerProvider, ArticleExtend articleExtend, NotificationManager notificationManager, ISiteProvider siteProvider, SiteHelperBusiness siteHelperBusiness, IFulltextSearchProvider fulltextSearchProvider, ICollectionHistoryProvider collectionHistoryProvider, UEditorDownHelper uEditorDownHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IPetitionPushHelper petitionPushHelper, IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider, IMediaConverterProvider mediaConverterProvider, IMessageManagerProvider messageManagerProvider, PurviewHelper purviewHelper, IIndexInstructionProviderFactory indexInstructionProviderFactory, ContentManageViewCacheManager contentManageViewCacheManager, IUserProvider userProvider, Microsoft.Extensions.Logging.ILogger<PhotoController> logger, MediatR.IMediator mediator, StaticHtmlContentHelper staticHtmlContentHelper, Microsoft.Extensions.DependencyInjection.IServiceScopeFactory serviceScopeFactory, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic, SpecialSectionContentLogic specialSectionContentLogic, DradeZo.Modules.ContentManage.Admin.BusinessLogic.SpecialLogic specialLogic, IPhoneMessageHandleProvider phoneMessageHandleProvider, TimedPublishCacheLogic timedPublishCacheLogic, TimedApproveWaitCacheLogic timedApproveWaitCacheLogic, SiteContentManageConfigLogic siteContentManageConfigLogic, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic)
            : base(logic, photoHistoryLogic, dataExchangeInterfaceLogic, sharedDataLogic, externalCategoryRelationLogic, categorySiteLogic, categoryLogic, categoryRelationLogic, globalDepartmentLogic, dispatchDepartmentLogic, globalDepartmentRelationLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic, statisticalRecordLogic, articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, administratorLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, contentExtendFieldLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic, nodeCollectRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic, photoLogic, videoLogic, publicInformationLogic, archiveLogic, contentLogic, articleLogic, nodeInformationPermission, nodePermissionSetRelationLogic, baseContentLogicPhoto, baseContentLogicHelper, nodeInformationPermissionHelper, knowledgeRepositoryHelper, nodeLogicHelper, managerProvider, articleExtend, notificationManager, siteProvider, siteHelperBusiness, fulltextSearchProvider, collectionHistoryProvider, uEditorDownHelper, contentRouteUrlHelperExtend, petitionPushHelper, knowledgeRepositorySearchProvider, mediaConverterProvider, messageManagerProvider, purviewHelper, indexInstructionProviderFactory, contentManageViewCacheManager, userProvider, logger, mediator, staticHtmlContentHelper, serviceScopeFactory, interfaceAllowDesignatedSiteRelationLogic, specialSectionContentLogic, specialLogic, phoneMessageHandleProvider, timedPublishCacheLogic, timedApproveWaitCacheLogic, siteContentManageConfigLogic, allowCrossMoldPushTargetContentMoldLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic)
        {
            // These helpers were also given to the base; the fields give this class its own
            // references to them.
            this.auditProcessStepLogic = auditProcessStepLogic;
            this.photoTagLogic = photoTagLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.contentNodeLogic = contentNodeLogic;
        }

        /// <summary>
        /// 批量审核
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchApprove(ICollection<int> ids)
        {
            // Selects only the photos among ids that are not yet approved, so an already approved
            // item gets no history row, and unknown ids yield nothing. The query is lazy and runs
            // when the loop enumerates it, before base.BatchApprove changes any status.
            IQueryable<Photo> contentPhoto = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.Approve);//找到全部未审核的图片
            List<PhotoHistory> historyList = new List<PhotoHistory>();//历史数据
            foreach (Photo dp in contentPhoto)
            {
                // Each row stores a hand-built JSON diff with the literal 99 as the new status and
                // the photo's current status cast to int as the old one. For example, a photo
                // whose status casts to 0 gives {"NewData":{"Status":99},"OldData":{"Status":0}}.
                // The user name and client IP come from the current request, and the time is local
                // server time.
                historyList.Add(new PhotoHistory
                {
                    SourceId = dp.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 99 + "},\"OldData\":{\"Status\":" + (int)dp.Status + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = System.DateTime.Now
                });
            }
            // History is written before the base approval so OldData holds the status from before
            // the change. With an empty ids collection, an empty list is passed.
            HistoryLogic.BatchAdd(historyList);
            // The status change itself is done by the base implementation.
            return base.BatchApprove(ids);
        }

        /// <summary>
        /// 批量打回
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchNotApprove(ICollection<int> ids)
        {
            // This filter excludes PendingAudit rather than Approve, so photos already pending
            // audit get no history row, while approved photos and photos in any other status do.
            IQueryable<Photo> contentPhoto = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.PendingAudit);//找到全部非待审核的图片
            List<PhotoHistory> historyList = new List<PhotoHistory>();//历史数据
            foreach (Photo dp in contentPhoto)
            {
                // Same JSON layout as in BatchApprove, but with the literal 0 as the new status.
                historyList.Add(new PhotoHistory
                {
                    SourceId = dp.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 0 + "},\"OldData\":{\"Status\":" + (int)dp.Status + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = System.DateTime.Now
                });
            }
            // Written before base.BatchNotApprove for the same reason as in BatchApprove: OldData
            // must record the status before it changes.
            HistoryLogic.BatchAdd(historyList);
            return base.BatchNotApprove(ids);
        }

        /// <summary>
        /// Only the Photos field is touched here; validation and saving happen in base.Create.
        /// </summary>
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult Create(Photo model)
        {

            if (!string.IsNullOrEmpty(model.Photos))
            {
                // Any "&amp;" in the image list is turned back into "&" before saving, e.g.
                // "a.jpg?x=1&amp;y=2" becomes "a.jpg?x=1&y=2". A null or empty Photos is passed on
                // unchanged.
                model.Photos = model.Photos.Replace("&amp;", "&");
            }


            return base.Create(model);
        }

        /// <summary>
        /// Edit permission is checked against the posted model's ContentId before the action body
        /// runs.
        /// </summary>
        [ModifyAction]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ContentId", Purview = "Edit")]
        public override ActionResult Modify(Photo model)
        {
            // Applies the same normalisation as Create, so edited image lists are stored in the
            // same form as new ones.
            if (!string.IsNullOrEmpty(model.Photos))
            {
                model.Photos = model.Photos.Replace("&amp;", "&");
            }
            return base.Modify(model);
        }

        /// <summary>
        ///设置IP限定
        /// </summary>
        [HttpGet]
        public ActionResult SetIPLimit(int id)
        {
            // The id goes into ViewBag so the form can post it back to the POST overload.
            ViewBag.id = id;

            // IPLimit holds a serialized IPLimitViewModel. When nothing is stored, the view gets a
            // freshly constructed model instead.
            var entity = Logic.GetEntity(id);
            var model = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(entity.IPLimit))
            {
                model = IPHelper.DeserializeIPLimit<IPLimitViewModel>(entity.IPLimit);
            }
            // The white and black lists are stored encoded and are decoded here for display, the
            // reverse of the GetEncodeIPRang calls in the POST action.
            ViewBag.whiteIPs = IPHelper.GetDecodeIPRange(model.WhiteList);
            ViewBag.blackIPs = IPHelper.GetDecodeIPRange(model.BlackList);

            return View(model);
        }


        /// <summary>
        /// 设置IP限定
        /// </summary>
        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Manage")]
        public ActionResult SetIPLimit(int id, IPLimitViewModel model)
        {
            // The previous serialized limit is kept so the static-page and cache steps below can
            // compare the old value with the new one.
            Photo entity = Logic.GetEntity(id);
            string oldIPLimit = entity.IPLimit;

            // With no stored limit, the default instance stays in place; the on-switch check below
            // handles that case through its IsNullOrEmpty test.
            IPLimitViewModel oldIPLimitViewModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(oldIPLimit))
            {
                oldIPLimitViewModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(oldIPLimit);
            }

            // The posted lists are encoded in place before serialisation, so the stored value
            // holds encoded ranges and the GET action has to decode them.
            model.WhiteList = IPHelper.GetEncodeIPRang(model.WhiteList);
            model.BlackList = IPHelper.GetEncodeIPRang(model.BlackList);
            entity.IPLimit = IPHelper.SerializeIPLimit(model);
            // The entity is saved first; the route URL update and the cache call that follow both
            // work from the saved entity.
            Logic.Modify(entity);

            // Refreshes ContentRouteUrl, which is then passed to the cache helper together with
            // the old and new limits.
            Logic.UpdateContentRouteUrl(entity);

            //如果是审核状态，更新静态页
            if (entity.IsApprove())
            {
                // Switching a limit on (none stored or type None before, a type other than None
                // now) deletes the published static page. Switching it back to None re-adds the
                // page. Going from one non-None type to another, or from None to None, leaves the
                // static page untouched.
                if ((string.IsNullOrEmpty(oldIPLimit) || oldIPLimitViewModel.IPLimitType == IPLimitType.None) && model.IPLimitType != IPLimitType.None)
                {
                    staticHtmlContentHelper.Delete(entity, "设置图片IP访问限定", true);
                }
                else if (oldIPLimitViewModel.IPLimitType != IPLimitType.None && model.IPLimitType == IPLimitType.None)
                {
                    // The second argument is the reason text passed along with the re-add, as the
                    // delete call does above.
                    staticHtmlContentHelper.Add(entity, "删除图片IP访问限定");
                }
            }

            // ipIsEmpty is true exactly when the new limit type is None. It is passed with the
            // route URL, both serialized limits, node id, content id and MoldType.Photo.
            var ipIsEmpty = model.IPLimitType == IPLimitType.None;
            baseContentLogicHelper.SetContentIPLimtCache(entity.ContentRouteUrl, oldIPLimit, entity.IPLimit, entity.NodeId.Value, entity.ContentId, MoldType.Photo, ipIsEmpty);

            // The node's mold, when the node has a MoldId, supplies the moldId for the workbench
            // redirect.
            var node = contentNodeLogic.GetEntity(entity.NodeId.Value);
            var contenMold = node.MoldId.HasValue ? ContentMoldLogic.GetEntity(node.MoldId.Value) : null;

            // pagesourcetype is read from the request and decides where the user is sent back.
            // MyWorkbench goes to ManageMywork for the mold; any other value, including none, goes
            // to the node's manage list. In both cases the value is forwarded as moldType.
            var pagesourcetype = Request.Get("pagesourcetype");
            if (pagesourcetype == "MyWorkbench")//我的工作台
            {
                return SuccessMessage("文章IP访问限定", Url.AdminAction("ManageMywork", new { moldId = contenMold.MoldId, moldType = pagesourcetype }));
            }
            else
            {
                return SaveSuccessMessage("图片IP访问限定", Url.AdminAction("manage", new { nodeId = entity.NodeId.Value, moldType = pagesourcetype }));
            }
        }

        /// <summary>
        /// 我的工作台
        /// </summary>
        /// <param name="moldId">模型ID</param>
        /// <param name="moldType">模型类型</param>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public override ActionResult ManageMyWork(int? moldId = null, int? moldType = null)
        {
            #region 得到标签
            // Tags are limited to the current site and become select items with TagName as text
            // and TagId as value; OnManageExecuting builds the same list.
            List<PhotoTag> photoTags = photoTagLogic.GetMany(a => a.SiteId == SiteContext.Current.SiteId).ToList();
            List<SelectListItem> listOther = new List<SelectListItem>();

            foreach (PhotoTag photoTag in photoTags)
            {
                listOther.Add(new SelectListItem()
                {
                    Text = photoTag.TagName,
                    Value = photoTag.TagId.ToString()
                });
            }
            #endregion

            // Injected before base.ManageMyWork so the tag data source is in place when the base
            // builds the view.
            InjectDataSource(mb => mb.Tags, listOther);
            return base.ManageMyWork(moldId, moldType);
        }



        #region 手动排序
        /// <summary>
        /// 手动排序
        /// </summary>
        [NodePermissionSetPermission("SuperordinateId", Purview = "Manage", IsCategoryId = true)]
        [HttpGet]
        [NotSiteConstraintDataPurview]
        public override ActionResult ManuallyAdjustPriorities(ICollection<int> ids)
        {
            // Audit step data is injected before the list is built, so it is available to the view
            // that GetManuallyAdjustPriorities renders.
            InjectAuditProcessStepDataToManage();//已审阶段数据注入
            // GetManuallyAdjustPriorities maps each selected photo through this lambda to one
            // PrioritiesViweModel row.
            return GetManuallyAdjustPriorities(ids, u =>
            {
                // AuditProcessId uses null propagation, so a photo whose Node is not loaded gets
                // null instead of throwing.
                var viewModel = new PrioritiesViweModel()
                {
                    Archived = u.Archived,
                    Id = u.ContentId,
                    Priority = u.Priority,
                    PublishTime = u.PublishTime,
                    Status = u.Status,
                    Title = u.Title,
                    AuditProcessStepStatus = u.AuditProcessStepStatus,
                    IsNotApprove = u.IsNotApprove,//是否打回操作
                    FeaturedImage = u.FeaturedImage,
                    TimedPublishTime = u.TimedPublishTime,
                    AuditProcessId = u.Node?.AuditProcessId
                };


                // For photo sets, the thumbnail becomes the first image URL in the Photos JSON and
                // replaces FeaturedImage. For example, [{"PhotoUrl":"a.jpg"},{"PhotoUrl":"b.jpg"}]
                // gives a.jpg. An empty array, or a first item without a URL, sets FeaturedImage
                // to null.
                if (!string.IsNullOrEmpty(u.Photos))//组图
                {
                    string photoUlr = JsonConvert.DeserializeObject<List<PhotoParameters>>(u.Photos)?.FirstOrDefault()?.PhotoUrl;
                    viewModel.FeaturedImage = photoUlr;
                    // Only the display value is rewritten; the stored Photos string stays
                    // unchanged, and URLs without the marker are used as they are.
                    if (!string.IsNullOrEmpty(photoUlr) && photoUlr.Contains("$"))//如果链接之中带有内部替换标记的时候需要进行替换处理
                    {
                        viewModel.FeaturedImage = photoUlr.ReplaceToUploadDirectoryLowerForShow();
                    }
                }

                return viewModel;
            });
        }
        #endregion


        #region 注入编辑视图数据
        /// <summary>
        /// Builds edit-form metadata in stages: link versus image-list fields, fields unhidden for
        /// a positive ActualContentId, then the required flags from configuration. After
        /// base.OnEditExecuting and InitMoldFields, it fills the copy-from choices for items that
        /// are not links.
        /// </summary>
        protected override void OnEditExecuting(Photo model)
        {
            //转换链接处理
            var isLink =
                Convert.ToBoolean(Request.Get("islink"))
                || !string.IsNullOrEmpty(model.LinkUrl);

            // An item counts as a link when the request's islink flag is set or it already has a
            // LinkUrl, so an existing link item stays a link even without the flag.
            if (isLink)
            {
                // Link items must have a LinkUrl. Ordinary photo items hide LinkUrl and must have
                // Photos instead.
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting() { IsRequired = true });
            }
            else
            {
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting() { ShowForEdit = false });
                InjectPropertyDynamicMetadata<string>(n => n.Photos, new DynamicPropertySetting() { IsRequired = true });
            }

            //是否为文章链接
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {

                // A null ActualContentId counts as 0 here, so only a positive id unhides these
                // fields.
                InjectPropertyDynamicMetadata<string>(c => c.Author, new DynamicPropertySetting()
                {
                    Hidden = false
                });
                InjectPropertyDynamicMetadata<string>(c => c.Photos, new DynamicPropertySetting()
                {
                    Hidden = false
                });
                InjectPropertyDynamicMetadata<string>(c => c.Keyword, new DynamicPropertySetting()
                {
                    Hidden = false
                });
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting() { Hidden = false });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting() { Hidden = false });
                InjectPropertyDynamicMetadata(n => n.PublishTime, new DynamicPropertySetting() { Hidden = false });
            }



            // Passed as lower-case text, the same way OnDetailsExecuting and OnManageExecuting
            // pass it.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            // Whether CopyFrom and Author are required follows the ContentSourceRequired and
            // ContentAuthorRequired settings, whether or not the item is a link.
            InjectPropertyDynamicMetadata<string>(c => c.CopyFrom, new DynamicPropertySetting()
            {
                IsRequired = ContentManageConfig.Instance.ContentSourceRequired,

            });
            InjectPropertyDynamicMetadata<string>(c => c.Author, new DynamicPropertySetting()
            {
                IsRequired = ContentManageConfig.Instance.ContentAuthorRequired,
            });
            ViewBag.ContentSourceRequired = ContentManageConfig.Instance.ContentSourceRequired;

            // The base hook runs after this class has injected its metadata and before
            // InitMoldFields. InitMoldFields reports through copyFromPermission whether the
            // copy-from field is allowed.
            base.OnEditExecuting(model);
            // The initial true is overwritten by the out parameter.
            bool copyFromPermission = true;
            this.InitMoldFields(model, out copyFromPermission);
            // Link items get no copy-from list and no CopyFromPermission entry in ViewBag.
            if (!isLink)
            {
                if (copyFromPermission)
                {
                    ViewBag.ShowContentOutside = ContentManageConfig.Instance.ShowContentOutside;
                    //注入转载数据
                    var contentSources = ContentManageConfig.Instance.ContentSources;
                    List<SelectListItem> copyFromSelectList = new List<SelectListItem>();

                    // When outside sources are not shown, the list starts with one entry: a
                    // placeholder with an empty value, or the item's current CopyFrom,
                    // preselected.
                    if (!ViewBag.ShowContentOutside)
                    {
                        var item = new SelectListItem();
                        if (string.IsNullOrWhiteSpace(model.CopyFrom))
                        {
                            item.Text = "请选择";
                            item.Value = string.Empty;
                        }
                        else
                        {
                            item.Text = model.CopyFrom;
                            item.Value = model.CopyFrom;
                            item.Selected = true;
                        }
                        copyFromSelectList.Add(item);
                    }

                    if (contentSources != null)
                    {
                        // Sources are split on CRLF only, and blank lines are skipped. For
                        // example, "A\r\n\r\nB" gives A and B. Text separated by a lone \n stays
                        // one entry, and kept entries are not trimmed.
                        var contentSourceList = ContentManageConfig.Instance.ContentSources.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                        foreach (string i in contentSourceList)
                        {
                            if (i.Trim() == string.Empty)
                            {
                                continue;
                            }
                            var item = new SelectListItem();
                            item.Text = i;
                            item.Value = i;
                            copyFromSelectList.Add(item);
                        }
                    }
                    // A blank or whitespace-only CopyFrom is sent to the form as an empty string.
                    if (string.IsNullOrWhiteSpace(model.CopyFrom))
                    {
                        model.CopyFrom = string.Empty;
                    }

                    // ActualContent is true only for items without a positive ActualContentId, the
                    // reverse of the earlier unhide test.
                    if (model.ActualContentId.GetValueOrDefault() > 0)
                    {
                        ViewBag.ActualContent = false;
                    }
                    else
                    {
                        ViewBag.ActualContent = true;
                    }
                    // The view reads the list under the key CopyFromSelectList.
                    ViewData["CopyFromSelectList"] = copyFromSelectList;
                }
                ViewBag.CopyFromPermission = copyFromPermission;
            }
        }

        #endregion

        /// <summary>
        /// The image list is copied from actualModel to virtualModel before
        /// base.ModifyVirtualContent does its own part of the update.
        /// </summary>
        protected override void ModifyVirtualContent(Photo virtualModel, Photo actualModel)
        {
            virtualModel.Photos = actualModel.Photos;
            base.ModifyVirtualContent(virtualModel, actualModel);
        }



        #region 注入详情数据
        /// <summary>
        /// Display here depends on LinkUrl alone, with no request flag as in edit. Link items show
        /// LinkUrl and hide Photos, CopyFrom, HistoryId and ExternalSyncStatus; other items do the
        /// opposite.
        /// </summary>
        protected override void OnDetailsExecuting(Photo model)
        {
            var isLink = !string.IsNullOrEmpty(model.LinkUrl);
            if (isLink)
            {
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting() { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.Photos, new DynamicPropertySetting() { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting() { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting() { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting() { ShowForDisplay = false });
            }
            else
            {
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting() { ShowForDisplay = false });
                InjectPropertyDynamicMetadata<string>(n => n.Photos, new DynamicPropertySetting() { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting() { ShowForDisplay = true });
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting() { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting() { ShowForDisplay = true });
            }

            // Set before the base hook, in the same lower-case form as in the edit and manage
            // hooks.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnDetailsExecuting(model);
        }
        #endregion


        #region 注入管理视图数据
        /// <summary>
        /// Prepares the node's manage list by injecting the site's tag list, the node's audit step
        /// status and the SecretTips text, then runs the base hook.
        /// </summary>
        protected override void OnManageExecuting(int nodeId)
        {
            #region 得到标签
            List<PhotoTag> photoTags = photoTagLogic.GetMany(a => a.SiteId == SiteContext.Current.SiteId).ToList();
            List<SelectListItem> listOther = new List<SelectListItem>();
            foreach (PhotoTag photoTag in photoTags)
            {
                listOther.Add(new SelectListItem()
                {
                    Text = photoTag.TagName,
                    Value = photoTag.TagId.ToString()
                });
            }
            InjectDataSource(mb => mb.Tags, listOther);
            #endregion
            // The status for this node is serialized with Json.NET and handed to the view as a
            // string.
            ViewBag.auditProcessStepStatus = JsonConvert.SerializeObject(auditProcessStepLogic.GetAuditProcessStepStatus(nodeId));

            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnManageExecuting(nodeId);
        }
        #endregion
    }
}
