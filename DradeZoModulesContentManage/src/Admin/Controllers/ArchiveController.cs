/*
 * Admin MVC controller for archive records, built on the generic content controller it derives
 * from and adding archive-specific behaviour around the base actions and hooks. Batch status
 * changes write archive history rows first and then call the base action. Edit, detail and list
 * views get the six lookup dropdowns and the room/cabinet/box cascade, and saves drop lookup ids
 * that point at missing rows. Other actions set per-archive IP access limits and keep the static
 * HTML copy and the IP-limit cache in step. They also show typo analysis, check file numbers for
 * duplicates, serve lookup and archive data as JSON and push an approved archive's title and link
 * to a Weibo account, gated by the shared IsAuthorizePushWeibo check.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MediatR;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.MediatR;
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
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.Business;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.ViewModels;
using DradeZo.Modules.Weibo.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 管理档案
    /// </summary>
    [LicensedModule("ContentManage"), Area("ContentManage")]
    public class ArchiveController : BaseContentController<Archive, ArchiveLogic, ArchiveHistory, ArchiveHistoryLogic>
    {
        /// <summary>
        /// Services this controller uses directly; the constructor also forwards many of them, with
        /// the rest of its arguments, to the base controller.
        /// </summary>
        private readonly CustomerCategoryLogic customerCategoryLogic;
        private readonly GroupCategoryLogic groupCategoryLogic;
        private readonly ThemeCategoryLogic themeCategoryLogic;
        private readonly AdministratorLogic administratorLogic;
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        private readonly TyposChecker typosChecker;
        private readonly ISiteProvider siteProvider;
        private readonly IFulltextSearchProvider fulltextSearchProvider;
        private readonly IDownloadProvider downloadProvider;
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IUserProvider userProvider;
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly NodeLogic contentNodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly SiteLogic siteLogic;
        private readonly SiteHelperBusiness siteHelperBusiness;
        private readonly WeiboAccountLogic weiboAccountLogic;
        private readonly WeiboHelper weiboHelper;
        private readonly WeiboPushRecordLogic weiboPushRecordLogic;
        private readonly WeiboAccountRelationLogic weiboAccountRelationLogic;

        /// <summary>
        /// Logic objects for the six archive lookup tables; they fill the dropdowns and back the
        /// existence checks in BeforeModelSave.
        /// </summary>
        private readonly ArchiveCategoryLogic archiveCategoryLogic;
        private readonly UndertakeOfficeLogic undertakeOfficeLogic;
        private readonly ConfidentialityLevelLogic confidentialityLevelLogic;
        private readonly FileCategoryLogic fileCategoryLogic;
        private readonly ConfidentialityPeriodLogic confidentialityPeriodLogic;
        private readonly EmergencyLevelLogic emergencyLevelLogic;

        /// <summary>
        /// Receives every dependency from dependency injection, passes almost all of them to the
        /// base constructor in the order it expects, and keeps a subset in the fields above.
        /// </summary>
        public ArchiveController(
            ArchiveLogic logic,
            ArchiveCategoryLogic archiveCategoryLogic,
            UndertakeOfficeLogic undertakeOfficeLogic,
            ConfidentialityLevelLogic confidentialityLevelLogic,
            FileCategoryLogic fileCategoryLogic,
            ConfidentialityPeriodLogic confidentialityPeriodLogic,
            EmergencyLevelLogic emergencyLevelLogic,
            ArchiveHistoryLogic archiveHistoryLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SharedDataLogic sharedDataLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic,
            CategorySiteLogic categorySiteLogic,
            CategoryLogic categoryLogic,
            CategoryRelationLogic categoryRelationLogic,
            GlobalDepartmentLogic globalDepartmentLogic,
            GlobalDepartmentRelationLogic globalDepartmentRelationLogic,
            TemporaryPreviewDataLogic temporaryPreviewDataLogic,
            NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic,
            StatisticalRecordLogic statisticalRecordLogic,
            ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic,
            ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic,
            PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic,
            VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic,
            PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic,
            ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic,

            CustomerCategoryLogic customerCategoryLogic,
            GroupCategoryLogic groupCategoryLogic,
            ThemeCategoryLogic themeCategoryLogic,
            NodeLogic contentNodeLogic,
            AdministratorLogic administratorLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            FieldPermissionLogic fieldPermissionLogic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
             ContentMoldLogic contentMoldLogic,
             SiteLogic siteLogic,
             RelatedContentRelationLogic relatedContentRelationLogic,
             NodeCollectRelationLogic nodeCollectRelationLogic,
             NodePermissionSetLogic nodePermissionSetLogic,
             NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
             VideoLogic videoLogic,
             ArticleLogic articleLogic,
             PublicInformationLogic publicInformationLogic,
             ArchiveLogic archiveLogic,
             ContentLogic contentLogic,
             PhotoLogic photoLogic,
             NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            NodeInformationPermission nodeInformationPermission,
            BaseContentLogic<Archive> baseContentLogicArchive,
            BaseContentLogicHelper baseContentLogicHelper,
            NodeInformationPermissionHelper nodeInformationPermissionHelper,
            KnowledgeRepositoryHelper knowledgeRepositoryHelper,
            NodeLogicHelper nodeLogicHelper,
            IManagerProvider managerProvider,
            ArticleExtend articleExtend,
            TyposChecker typosChecker,
            NotificationManager notificationManager,
            ISiteProvider siteProvider,
            SiteHelperBusiness siteHelperBusiness,
            IFulltextSearchProvider fulltextSearchProvider,
            ICollectionHistoryProvider collectionHistoryProvider,
            UEditorDownHelper uEditorDownHelper,
            IDownloadProvider downloadProvider,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            IPetitionPushHelper petitionPushHelper,
            IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider,
            IMediaConverterProvider mediaConverterProvider,
            IMessageManagerProvider messageManagerProvider,
            PurviewHelper purviewHelper,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ContentManageViewCacheManager contentManageViewCacheManager,
            IUserProvider userProvider,
            ILogger<ArchiveController> logger,
            IMediator mediator,
            StaticHtmlContentHelper staticHtmlContentHelper,
            IServiceScopeFactory serviceScopeFactory,
            InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic,
            SpecialSectionContentLogic specialSectionContentLogic,
            SpecialLogic specialLogic,
            WeiboAccountLogic weiboAccountLogic,
            WeiboHelper weiboHelper,
            WeiboPushRecordLogic weiboPushRecordLogic,
            WeiboAccountRelationLogic weiboAccountRelationLogic,
            IPhoneMessageHandleProvider phoneMessageHandleProvider,
        TimedPublishCacheLogic timedPublishCacheLogic,
            TimedApproveWaitCacheLogic timedApproveWaitCacheLogic,
            SiteContentManageConfigLogic siteContentManageConfigLogic,
            AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
            ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic)
            : base(logic, archiveHistoryLogic, dataExchangeInterfaceLogic, sharedDataLogic, externalCategoryRelationLogic, categorySiteLogic, categoryLogic, categoryRelationLogic, globalDepartmentLogic,
        dispatchDepartmentLogic, globalDepartmentRelationLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic, statisticalRecordLogic, articleAuditProcessNotApproveOpinionLogic,
        contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic,
        archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, administratorLogic, fieldPermissionLogic,
        auditProcessLogic, auditProcessStepLogic, contentExtendFieldLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic,
        nodeCollectRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic, photoLogic, videoLogic,
        publicInformationLogic, archiveLogic, contentLogic, articleLogic, nodeInformationPermission, nodePermissionSetRelationLogic, baseContentLogicArchive, baseContentLogicHelper, nodeInformationPermissionHelper,
        knowledgeRepositoryHelper, nodeLogicHelper, managerProvider, articleExtend, notificationManager, siteProvider, siteHelperBusiness, fulltextSearchProvider, collectionHistoryProvider, uEditorDownHelper,
        contentRouteUrlHelperExtend, petitionPushHelper, knowledgeRepositorySearchProvider, mediaConverterProvider, messageManagerProvider,
        purviewHelper, indexInstructionProviderFactory, contentManageViewCacheManager, userProvider, logger, mediator, staticHtmlContentHelper, serviceScopeFactory, interfaceAllowDesignatedSiteRelationLogic,
        specialSectionContentLogic, specialLogic, phoneMessageHandleProvider, timedPublishCacheLogic, timedApproveWaitCacheLogic,
        siteContentManageConfigLogic, allowCrossMoldPushTargetContentMoldLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic,
        photoNotApproveOpinionLogic, videoNotApproveOpinionLogic)
        {
            this.customerCategoryLogic = customerCategoryLogic;
            this.groupCategoryLogic = groupCategoryLogic;
            this.themeCategoryLogic = themeCategoryLogic;
            this.administratorLogic = administratorLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.nodePermissionSetAllRelationLogic = nodePermissionSetAllRelationLogic;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.typosChecker = typosChecker;
            this.siteProvider = siteProvider;
            this.fulltextSearchProvider = fulltextSearchProvider;
            this.downloadProvider = downloadProvider;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.userProvider = userProvider;

            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.contentNodeLogic = contentNodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
            this.siteLogic = siteLogic;
            this.siteHelperBusiness = siteHelperBusiness;
            this.weiboAccountLogic = weiboAccountLogic;
            this.weiboHelper = weiboHelper;
            this.weiboPushRecordLogic = weiboPushRecordLogic;
            this.weiboAccountRelationLogic = weiboAccountRelationLogic;
            this.archiveCategoryLogic = archiveCategoryLogic;
            this.undertakeOfficeLogic = undertakeOfficeLogic;
            this.confidentialityLevelLogic = confidentialityLevelLogic;
            this.fileCategoryLogic = fileCategoryLogic;
            this.confidentialityPeriodLogic = confidentialityPeriodLogic;
            this.emergencyLevelLogic = emergencyLevelLogic;

        }

        #region 默认动作

        /// <summary>修改信息</summary>
        /// <param name="model">修改信息</param>
        [DataChanged, HttpPost, ValidateAntiForgeryToken, NodePermissionSetPermissionAttribute("ContentId", Purview = "Edit")]
        public override ActionResult Modify(Archive model)
        {
            // AutoSync is switched off on the posted model before the base Modify saves it.
            model.AutoSync = false;
            var result = base.Modify(model);
            // Runs only after the base save returns and adds the archive's keywords to the
            // full-text search provider.
            fulltextSearchProvider.AddFullTextByKeyword(model.Keyword);
            return result;
        }

        /// <summary>批量终审通过</summary>
        /// <param name="ids">编号集合</param>
        [HttpPost, ValidateAntiForgeryToken, NodePermissionSetPermissionAttribute("ids", Purview = "Audit")]
        public override ActionResult BatchApprove(ICollection<int> ids)
        {
            // Only archives whose status is not already Approve are loaded, so ids that are
            // already approved get no history row; ids with no matching record are skipped.
            var archives = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.Approve);
            var archiveHistories = new List<ArchiveHistory>();
            foreach (var archive in archives)
            {
                var archiveHistory = new ArchiveHistory()
                {
                    SourceId = archive.ContentId,
                    Details = $"{{\"NewData\":{{\"Status\":{(int)Status.Approve}}},\"OldData\":{{\"Status\":{(int)archive.Status}}}}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now,
                };
                archiveHistories.Add(archiveHistory);
            }
            // The rows are written before base.BatchApprove runs, because the old status captured
            // above has to be read before the base action changes it.
            ArchiveHistoryLogic.BatchAdd(archiveHistories);

            return base.BatchApprove(ids);
        }
        /// <summary>批量设置为未审核</summary>
        /// <param name="ids">编号集合</param>
        [HttpPost, ValidateAntiForgeryToken, NodePermissionSetPermissionAttribute("ids", Purview = "Audit")]
        public override ActionResult BatchNotApprove(ICollection<int> ids)
        {

            // Mirrors BatchApprove: archives already in PendingAudit are excluded, and the history
            // rows record PendingAudit as the new status.
            var archives = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.PendingAudit);
            var archiveHistories = new List<ArchiveHistory>();
            foreach (var archive in archives)
            {
                var archiveHistory = new ArchiveHistory()
                {
                    SourceId = archive.ContentId,
                    Details = $"{{\"NewData\":{{\"Status\":{(int)Status.PendingAudit}}},\"OldData\":{{\"Status\":{(int)archive.Status}}}}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now,
                };
                archiveHistories.Add(archiveHistory);
            }
            ArchiveHistoryLogic.BatchAdd(archiveHistories);
            // The history rows for the previous status are stored before the base action resets
            // the records to PendingAudit.
            return base.BatchNotApprove(ids);
        }

        //获取档案列表
        [NotSiteConstraintDataPurviewAttribute, ValidateAntiForgeryToken, HttpPost, ExcludeActionLog]
        public JsonNetResult BatchGetArchives(string archiveIds)
        {
            // archiveIds is a comma-separated list such as "12,15"; each part goes through
            // Convert.ToInt32, so an empty string, a blank part or a non-numeric part throws a
            // FormatException.
            var ids = archiveIds.Split(',');
            var archives = new List<Archive>();
            foreach (var id in ids)
            {
                int contentId = Convert.ToInt32(id);
                var archive = Logic.GetEntity(contentId);
                // The route URL comes back relative, so the archive's node gives the site and the
                // site turns the URL into an absolute one; LinkUrl is then overwritten on the
                // loaded entity with that absolute URL.
                var contentUrl = contentRouteUrlHelperExtend.ContentUrl(archive);
                var node = contentNodeLogic.GetEntity(m => m.NodeId == archive.NodeId.Value);//站点ID
                var site = siteLogic.GetEntity(x => x.SiteId == node.SiteId);
                contentUrl = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, contentUrl);
                archive.LinkUrl = contentUrl;
                archives.Add(archive);
            }
            // Only six fields are returned; with the camel-case resolver the JSON keys become
            // title, author, content, featuredImage, intro and linkUrl, and null values are still
            // written.
            var result = archives.Select(a => new
            {
                a.Title,
                a.Author,
                a.Content,
                a.FeaturedImage,
                a.Intro,
                a.LinkUrl
            });
            return new JsonNetResult
            {
                Data = result,
                Settings = GetJsonSerializerSettings()
            };
        }

        /// <summary>设置站内组件IP访问限定</summary>
        /// <param name="id">编号</param>
        [HttpGet]
        public ActionResult SetIPLimit(int id)
        {
            // The id goes into the ViewBag so that the form can post it back to the POST overload.
            ViewBag.id = id;
            var entity = Logic.GetEntity(id);

            var result = new IPLimitViewModel();
            // An empty stored IPLimit leaves the default view model in place, so a record without
            // limits opens with empty lists.
            if (!string.IsNullOrEmpty(entity.IPLimit))
            {
                result = IPHelper.DeserializeIPLimit<IPLimitViewModel>(entity.IPLimit);

            }
            // The lists are stored encoded; these calls decode them for display in the form.
            ViewBag.whiteIPs = IPHelper.GetDecodeIPRange(result.WhiteList);
            ViewBag.blackIPs = IPHelper.GetDecodeIPRange(result.BlackList);


            return View(result);
        }

        /// <summary>设置站内组件IP访问限定</summary>
        [HttpPost, DataChanged, ValidateAntiForgeryToken, NodePermissionSetPermissionAttribute("id", Purview = "Manage")]
        public ActionResult SetIPLimit(int id, IPLimitViewModel model)
        {
            // The stored JSON is kept as it was so that the old limit type can be compared with
            // the new one and the old value passed to the cache update below.
            var entity = Logic.GetEntity(id);
            string oldModelJson = entity.IPLimit;
            var oldModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(oldModelJson))
            {
                oldModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(oldModelJson);
            }

            // The posted lists are encoded before serialization, the reverse of the decoding the
            // GET action does.
            model.WhiteList = IPHelper.GetEncodeIPRang(model.WhiteList);
            model.BlackList = IPHelper.GetEncodeIPRang(model.BlackList);
            entity.IPLimit = IPHelper.SerializeIPLimit(model);
            // The entity is saved and its route URL refreshed before ContentRouteUrl is read for
            // the cache call below.
            Logic.Modify(entity);
            Logic.UpdateContentRouteUrl(entity);
            // Static HTML is changed only for approved archives, and only when the limit turns on
            // or off; changing from one non-None type to another leaves the static copy alone.
            if (entity.IsApprove())
            {
                // No earlier setting, or an earlier setting of None, followed by any limit means
                // the static HTML copy of the archive is deleted.
                if ((string.IsNullOrEmpty(oldModelJson) || oldModel.IPLimitType == IPLimitType.None) && model.IPLimitType != IPLimitType.None)
                {
                    staticHtmlContentHelper.Delete(entity, "设置档案IP访问限定", true);
                }
                else if (oldModel.IPLimitType != IPLimitType.None && model.IPLimitType == IPLimitType.None)
                {
                    staticHtmlContentHelper.Add(entity, "删除档案IP访问限定");
                }
            }
            // The flag is true exactly when the new limit type is None.
            bool ipLimitEnable = model.IPLimitType == IPLimitType.None;
            // Hands the cache helper the route URL, the old and new JSON, the node, the content id
            // and the Archive mold type, so it can update the cached IP-limit entry for this
            // content.
            baseContentLogicHelper.SetContentIPLimtCache(entity.ContentRouteUrl,
                oldModelJson,
                entity.IPLimit,
                entity.NodeId.Value,
                entity.ContentId,
                MoldType.Archive,
                ipLimitEnable
                );
            // Redirects back to the manage list of the archive's node after saving.
            return SaveSuccessMessage("档案IP访问限定", Url.AdminAction("manage", new { nodeId = entity.NodeId.Value }));
        }

        /// <summary>查看错别字分析资料</summary>
        /// <param name="contentId">內容 编号</param>
        /// <param name="isRelease">是否发布</param>
        /// <param name="status">状态</param>
        /// <param name="reserveHtmlTag">是否保留HTML标签</param>
        [HttpGet]
        public ActionResult CheckTyposDetails(int contentId, bool isRelease = false, string status = "99", bool reserveHtmlTag = true)
        {
            // Both entity.NodeId and the node are dereferenced without checks, so the archive and
            // its node must exist.
            var entity = Logic.GetEntity(contentId);
            var node = contentNodeLogic.GetEntity(entity.NodeId.Value);
            // Nodes with an audit process send users who are not the 网站管理员 identity to
            // AuditProcessApprove, carrying isRelease; every other case goes to Audit with the
            // status text, which defaults to "99".
            ViewBag.ApproveUrl = (node.AuditProcessId.HasValue && SiteManager.SiteAuthorize() != SiteUserIdentity.网站管理员) ? Url.AdminAction("AuditProcessApprove", "Archive", new { isRelease = isRelease }) : Url.AdminAction("Audit", "Archive", new { status = status });
            ViewBag.ArchiveId = contentId;
            ViewBag.ActualContentId = entity.ActualContentId;
            //判断是否弹层打开
            ViewBag.IsShowTimedPublishModal = Request.Get("isshowtimedpublishmodal");
            // The view model is the checker's result for the archive body, with HTML tags kept
            // unless reserveHtmlTag is false.
            return View(typosChecker.Check(entity.Content, reserveHtmlTag));
        }

        /// <summary>管理模型主表</summary>
        /// <param name="moldType">模型类型</param>
        /// <param name="moldId">模型编号</param>
        /// <param name="nodeId">节点编号</param>
        [NotSiteConstraintDataPurviewAttribute, HttpGet]
        public override ActionResult ManageMoldContent(int? moldType, int? moldId, int? nodeId)
        {

            // Fills the dropdown sources for the six lookup fields before the base action builds
            // the mold list view.
            InjectDataSource(u => u.ArchiveCategoryId, archiveCategoryLogic.GetSelectListItems());
            InjectDataSource(u => u.UndertakeOfficeId, undertakeOfficeLogic.GetSelectListItems());
            InjectDataSource(u => u.ConfidentialityLevelId, confidentialityLevelLogic.GetSelectListItems());
            InjectDataSource(u => u.FileCategoryId, fileCategoryLogic.GetSelectListItems());
            InjectDataSource(u => u.ConfidentialityPeriodId, confidentialityPeriodLogic.GetSelectListItems());
            InjectDataSource(u => u.EmergencyLevelId, emergencyLevelLogic.GetSelectListItems());

            //判断是否授权推送微博
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();
            // Only the lookup sources and the Weibo flag are added here; the base action builds
            // the result.
            return base.ManageMoldContent(moldType, moldId, nodeId);
        }

        #endregion

        /// <summary>推送微博动作</summary>
        /// <param name="id">档案 档案编号</param>
        [HttpGet, NotSiteConstraintDataPurviewAttribute]
        public ActionResult PushWeibo(int id)
        {

            // The GET always returns the view, and any problem is shown through
            // ViewBag.ErrorMessage and not by an error response.
            Archive entity = Logic.GetEntity(id);
            string error = string.Empty;
            var model = new WeiboViewModel();
            //檔案不存在時
            if (entity == null)
            {
                // A missing archive skips all later work, leaving the model empty and the account
                // list unset.
                error = "推送微博的档案不存在！";
            }
            else
            {
                //未终审通过时
                if (!entity.IsApprove())
                {
                    // Each check below assigns error on its own, so when several fail the last one
                    // assigned is the message shown.
                    error = "必须是终审通过的才能推送微博！";
                }
                //授权账号不存在
                IEnumerable<SelectListItem> accounts = weiboAccountLogic.GetAuthorizeWeiboAccountListItems();

                if (!accounts.Any())
                {
                    // The account list is empty when no Weibo account is authorized; the error is
                    // set, but the view still gets the rest of the model.
                    error = "不存在微博平台授权或管理员授权通过的微博账号，请联系超级管理员！";
                }
                // The link is built only when the archive has no LinkUrl; otherwise the plain
                // route URL is used unchanged.
                var siteSubdomain = SiteContext.Current.SiteSubdomain;
                var contentUrl = contentRouteUrlHelperExtend.ContentUrl(entity);
                if (string.IsNullOrWhiteSpace(entity.LinkUrl))
                {
                    if (!string.IsNullOrEmpty(siteSubdomain))
                    {
                        // Strips the current site subdomain path segment, e.g. "/sub/" removed
                        // from "/sub/archive/12.html", because the site URL prefixed next already
                        // points at the site.
                        contentUrl = contentUrl.Replace(siteSubdomain + "/", string.Empty);
                    }
                    var node = contentNodeLogic.GetEntity(entity.NodeId.Value);//站点ID

                    var site = siteLogic.GetEntity(x => x.SiteId == node.SiteId);
                    // Prefixes the base URL of the site that owns the archive's node.
                    contentUrl = siteHelperBusiness.GetSiteUrl(site.SiteId) + contentUrl;
                    if (!string.IsNullOrEmpty(siteSubdomain))
                    {
                        if (site.ForegroundAccessMode == ForegroundAccessMode.Path)
                        {
                            // With a subdomain set and a path-based site, the foreground scheme
                            // and default domain are also placed in front of the URL.
                            contentUrl = SiteConfig.Instance.GetForegroundScheme() + "://" + SiteHelper.GetDefaultDomain() + contentUrl;
                        }

                    }
                    //去掉三级域名之前的www
                    if (contentUrl.Split('.').Length > 3)
                    {
                        contentUrl = contentUrl.Replace("://www.", "://");
                    }
                }


                ViewBag.WeiboAccounts = accounts;

                // The Weibo text is the title with the URL appended directly, with no separator;
                // ArticleId carries the archive id to the POST action.
                model.Intro = entity.Title + contentUrl;
                model.FeaturedImage = entity.FeaturedImage;
                model.ArticleId = id;
            }
            // SuperordinateId comes from the base controller and is passed on for the view's
            // navigation.
            ViewBag.SuperordinateId = SuperordinateId;
            ViewBag.ErrorMessage = error;
            return View(model);
        }

        /// <summary>推送微博动作</summary>
        /// <param name="model">档案</param>
        [ValidateAntiForgeryToken, HttpPost, NotSiteConstraintDataPurviewAttribute]
        public ActionResult PushWeibo(WeiboViewModel model)
        {
            // The authorization check runs again on POST, because the form posts back on its own
            // and the GET check does not carry over.
            if (!IsAuthorizePushWeibo())
            {
                return ErrorMessage("推送微博失败！", "不存在微博平台授权或管理员授权通过的微博账号，请联系超级管理员！", "", false);
            }
            // An empty token is reported as expired authorization, and nothing is sent.
            var token = weiboAccountLogic.GetWeiboAccountAuthorizationToken(model.WeiboAccountId);
            if (string.IsNullOrEmpty(token))
            {
                return ErrorMessage("推送微博失败！", "微博账号授权已过期，请通过微博账号管理，重新验证授权！", "", false);
            }
            model.AccessToken = token;
            try
            {
                string error = string.Empty;
                // Failures come back either through the error out-parameter or as an exception;
                // both end in an error message, and no push record is written.
                string weiboId = weiboHelper.SendToWeibo(model, ref error);
                if (!string.IsNullOrEmpty(error))
                {
                    return ErrorMessage("推送微博失败！", error, "", false);
                }
                //添加记录
                WeiboPushRecord record = new WeiboPushRecord
                {
                    Intro = model.Intro,
                    FeaturedImage = model.FeaturedImage,
                    WeiboAccountId = model.WeiboAccountId,
                    PushTime = DateTime.Now,
                    Pusher = SiteContext.Current.Admin.AdministratorName,
                    WeiboId = weiboId
                };
                // The push record is written before the archive is loaded and flagged, and the
                // flag is set on the archive id from model.ArticleId.
                weiboPushRecordLogic.Add(record);
                Archive entity = Logic.GetEntity(model.ArticleId);
                entity.PushToWeibo = true;
                Logic.Modify(entity);
            }
            catch (Exception ex)
            {
                // Any exception in the try block, including one from saving the record or the
                // archive, is shown as the failure message.
                return ErrorMessage("推送微博失败！", ex.Message, "", false);
            }
            return SuccessMessage("推送微博成功！", "", false);
        }

        /// <summary>
        /// Called by the edit form to warn about duplicate file numbers while the user types.
        /// </summary>
        [ExcludeActionLog, HttpPost, ValidateAntiForgeryToken]
        /// <summary>异步检查档号是否存在</summary>
        /// <param name="fileNumber">档号</param>
        /// <param name="currentcontentId">当前档案 档號</param>
        public JsonNetResult CheckFileNumber(string fileNumber, int currentcontentId = 0)
        {
            // Matches file numbers without regard to case, so "A-01" and "a-01" count as the same
            // number.
            Expression<Func<Archive, bool>> predicate = pi => string.Compare(pi.FileNumber, fileNumber, StringComparison.OrdinalIgnoreCase) == 0;//忽略大小写
            if (currentcontentId > 0)
            {
                // When an existing archive is being edited its own id is excluded, so its
                // unchanged file number is not reported as a duplicate.
                predicate = predicate.And(pi => pi.ContentId != currentcontentId);
            }
            // Newest matches come first by descending ContentId.
            var relations = Logic.GetMany(predicate)
                .OrderByDescending(pi => pi.ContentId)
                .ToList();
            var topRelationList = new List<object>();
            if (relations.Count > 0)
            {
                // At most five matches are returned; with three matches the list has three
                // entries, and with none it is empty.
                foreach (var r in relations.Take(5))
                {
                    topRelationList.Add(new { r.ContentId, r.Title, r.FileNumber });
                }
            }

            // The key is named total, but it holds the list of matches and not a count.
            return JsonNet(new { total = topRelationList });
        }

        /// <summary>
        /// First step of the room, cabinet and box cascade: returns the cabinets of one archive
        /// room.
        /// </summary>
        [HttpGet]
        public JsonResult GetFileCabinets(string archiveRoom)
        {
            //判断档案室值为空的情况
            if (string.IsNullOrEmpty(archiveRoom))
            {
                // type -1 tells the caller the room was missing; type 0 comes with the list.
                return Json(new { type = -1 });
            }
            // The cabinet list is returned under the key boxList, the same key GetFileBoxs uses.
            IEnumerable<string> fileCabinetList = Logic.GetFileCabinetList(archiveRoom);
            return Json(new { type = 0, boxList = fileCabinetList });
        }

        /// <summary>
        /// Second step of the cascade: returns the boxes in one cabinet of one room.
        /// </summary>
        [HttpGet]
        public JsonResult GetFileBoxs(string archiveRoom, string fileCabinet)
        {
            // Both room and cabinet are needed; if either is null or empty the caller gets type
            // -1.
            if (string.IsNullOrEmpty(archiveRoom) || string.IsNullOrEmpty(fileCabinet))
            {
                return Json(new { type = -1 });
            }
            IEnumerable<string> fileBoxList = Logic.GetFileBoxList(archiveRoom, fileCabinet);
            return Json(new { type = 0, boxList = fileBoxList });
        }

        /// <summary>设置模型字段值</summary>
        /// <param name="model">详情 档案</param>
        protected override void SetModelFields(Archive model)
        {

            // Clears the six lookup navigation objects so that only their Id values remain on the
            // model when the base step runs.
            model.ArchiveCategory = null;
            model.UndertakeOffice = null;
            model.ConfidentialityLevel = null;
            model.FileCategory = null;
            model.ConfidentialityPeriod = null;
            model.EmergencyLevel = null;

            // The base implementation runs after the clearing and sees the cleared navigations.
            base.SetModelFields(model);

        }
        /// <summary>修改档案虚拟内容</summary>
        /// <param name="virtualModel">虚拟档案</param>
        /// <param name="actualModel">真实档案</param>
        protected override void ModifyVirtualContent(Archive virtualModel, Archive actualModel)
        {
            // A virtual archive takes its link and body from the real one before the base copies
            // the common fields.
            virtualModel.LinkUrl = actualModel.LinkUrl;
            virtualModel.Content = actualModel.Content;
            base.ModifyVirtualContent(virtualModel, actualModel);

        }
        /// <summary>编辑之前</summary>
        /// <param name="model">档案</param>
        protected override void OnEditExecuting(Archive model)
        {
            // Treated as a link archive when the islink request value is true or the model already
            // has a LinkUrl.
            var isLink = Convert.ToBoolean(Request.Get("islink")) || !string.IsNullOrEmpty(model.LinkUrl);
            if (isLink)
            {
                //链接时链接URL必填
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true });
                // In link mode the URL is required, the author is not edited and the body is
                // hidden.
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting { Hidden = true });

            }
            else
            {
                //非链接时链接URL惟隐藏
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting { ShowForEdit = true });
            }
            // For a shadow archive, one with a positive ActualContentId, these settings come after
            // the branch above and unhide the URL, body, keywords and link field.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                //影子url
                var url = contentRouteUrlHelperExtend.ContentUrl(model);
                InjectPropertyDynamicMetadata(c => url, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata(c => c.Content, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata(c => c.Keyword, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { Hidden = false });
            }

            // These three fields are hidden in every case.
            InjectPropertyDynamicMetadata(n => n.PublicationForm, new DynamicPropertySetting { Hidden = true });
            InjectPropertyDynamicMetadata(n => n.SecretMatters, new DynamicPropertySetting { Hidden = true });
            InjectPropertyDynamicMetadata(n => n.Department, new DynamicPropertySetting { Hidden = true });

            // The writing department options come from the archive logic and not from a lookup
            // table.
            InjectDataSource(u => u.WritingDepartment, Logic.GetWritingDepartmentSelectListItems());
            InjectDataSource(u => u.ArchiveCategoryId, archiveCategoryLogic.GetSelectListItems());
            InjectDataSource(u => u.UndertakeOfficeId, undertakeOfficeLogic.GetSelectListItems());
            InjectDataSource(u => u.ConfidentialityLevelId, confidentialityLevelLogic.GetSelectListItems());
            InjectDataSource(u => u.FileCategoryId, fileCategoryLogic.GetSelectListItems());
            InjectDataSource(u => u.ConfidentialityPeriodId, confidentialityPeriodLogic.GetSelectListItems());
            InjectDataSource(u => u.EmergencyLevelId, emergencyLevelLogic.GetSelectListItems());
            // The room list is always loaded; cabinets and boxes only get sources when their
            // parent values exist.
            InjectDataSource(u => u.ArchivesRoom, Logic.GetArchivesRoomSelectListItems());
            if (!string.IsNullOrEmpty(model.ArchivesRoom))
            {
                ViewBag.ArchivesRoom = model.ArchivesRoom;
            }
            // Cabinets depend on the room, and boxes on both room and cabinet, matching
            // GetFileCabinets and GetFileBoxs; the ViewBag values let the view reselect the saved
            // entries.
            if (!string.IsNullOrEmpty(model.ArchivesRoom))
            {
                InjectDataSource(u => u.FileCabinet, Logic.GetFileCabinetSelectListItems(model.ArchivesRoom));
                ViewBag.FileCabinet = model.FileCabinet;
                if (!string.IsNullOrEmpty(model.FileCabinet))
                {
                    InjectDataSource(u => u.FileBox, Logic.GetFileBoxSelectListItems(model.ArchivesRoom, model.FileCabinet));
                    ViewBag.FileBox = model.FileBox;
                }
            }
            // The setting is turned into lower-case text for the view.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnEditExecuting(model);
            bool isAdd;
            // Mold fields are set up after base.OnEditExecuting has run.
            InitMoldFields(model, out isAdd);
            if (model.ActualContentId.GetValueOrDefault() > 0)
                ViewBag.ActualContent = false;
            else
                ViewBag.ActualContent = true;

            // ViewBag.ActualContent above is true for real archives and false for shadow ones; the
            // password length setting is sent to the view.
            ViewBag.ArchivePasswordLength = ContentManageConfig.Instance.ArchivePasswordLength;
        }
        /// <summary>详情之前</summary>
        /// <param name="model">档案</param>
        protected override void OnDetailsExecuting(Archive model)
        {

            //有链接时
            var isShowLink = !string.IsNullOrEmpty(model.LinkUrl);
            // When a link is present the link is shown, and author, history id and external sync
            // status are hidden; without a link the opposite holds.
            if (isShowLink)
            {
                //链接时显示链接URL
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                //非链接时链接URL惟隐藏
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });
            }
            // Only the two archive types are handled; any other value leaves all of these fields
            // as the base defines them.
            switch (model.ArchiveType)
            {
                // Physical archives hide the electronic fields: download switch, password and file
                // URL.
                case ArchiveType.Physical:
                    InjectPropertyDynamicMetadata(n => n.EnableDownload, new DynamicPropertySetting { ShowForDisplay = false });
                    InjectPropertyDynamicMetadata(n => n.Password, new DynamicPropertySetting { ShowForDisplay = false });
                    InjectPropertyDynamicMetadata(n => n.FileUrl, new DynamicPropertySetting { ShowForDisplay = false });
                    break;
                // Electronic archives hide the physical storage fields: room, cabinet, box, page
                // count and copy count.
                case ArchiveType.Electronic:
                    InjectPropertyDynamicMetadata(n => n.ArchivesRoom, new DynamicPropertySetting { ShowForDisplay = false });
                    InjectPropertyDynamicMetadata(n => n.FileCabinet, new DynamicPropertySetting { ShowForDisplay = false });
                    InjectPropertyDynamicMetadata(n => n.FileBox, new DynamicPropertySetting { ShowForDisplay = false });
                    InjectPropertyDynamicMetadata(n => n.TotalPage, new DynamicPropertySetting { ShowForDisplay = false });
                    InjectPropertyDynamicMetadata(n => n.TotalCopies, new DynamicPropertySetting { ShowForDisplay = false });
                    break;
            }
            // The nickname is shown only when an administrator with the Inputter's name exists;
            // otherwise the ViewBag entry is not set.
            var administrator = administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);
            if (administrator != null)
                ViewBag.AdministratorNickName = administrator.NickName;
            //判断是否授权推送微博
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnDetailsExecuting(model);
        }

        /// <summary>管理操作之前</summary>
        protected override void OnManageExecuting(int nodeId)
        {
            // The list view gets the same six lookup sources as the mold view and the edit form,
            // plus the Weibo flag and the secret tips setting.
            InjectDataSource(u => u.ArchiveCategoryId, archiveCategoryLogic.GetSelectListItems());
            InjectDataSource(u => u.UndertakeOfficeId, undertakeOfficeLogic.GetSelectListItems());
            InjectDataSource(u => u.ConfidentialityLevelId, confidentialityLevelLogic.GetSelectListItems());
            InjectDataSource(u => u.FileCategoryId, fileCategoryLogic.GetSelectListItems());
            InjectDataSource(u => u.ConfidentialityPeriodId, confidentialityPeriodLogic.GetSelectListItems());
            InjectDataSource(u => u.EmergencyLevelId, emergencyLevelLogic.GetSelectListItems());
            //判断是否授权推送微博
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();

            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            base.OnManageExecuting(nodeId);
        }

        /// <summary>计算元素数量</summary>
        /// <param name="model">计算元素数量模型</param>
        protected override void ComputeElementQuantity(Archive model)
        {

            // The count is done by the archive logic and not by the base implementation.
            Logic.ComputeElementQuantity(model);
        }

        /// <summary>保存之前</summary>
        /// <param name="model">档案</param>
        protected override void BeforeModelSave(Archive model)
        {

            // Navigation objects are cleared first, so the existence checks below look only at the
            // Id values.
            model.ConfidentialityLevel = null;
            model.FileCategory = null;
            model.ConfidentialityPeriod = null;
            model.EmergencyLevel = null;
            model.ArchiveCategory = null;
            model.UndertakeOffice = null;
            // A positive id with no matching row is set to null, e.g. ArchiveCategoryId 7 with no
            // category 7 becomes null; ids that are null or 0 fail the > 0 test and are left as
            // they are.
            if (model.ArchiveCategoryId > 0 && !archiveCategoryLogic.Exists(x => x.ArchiveCategoryId == model.ArchiveCategoryId))
            {
                model.ArchiveCategoryId = null;
            }
            if (model.UndertakeOfficeId > 0 && !undertakeOfficeLogic.Exists(x => x.UndertakeOfficeId == model.UndertakeOfficeId))
            {
                model.UndertakeOfficeId = null;
            }
            if (model.ConfidentialityLevelId > 0 && !confidentialityLevelLogic.Exists(x => x.ConfidentialityLevelId == model.ConfidentialityLevelId))
            {
                model.ConfidentialityLevelId = null;
            }
            if (model.FileCategoryId > 0 && !fileCategoryLogic.Exists(x => x.FileCategoryId == model.FileCategoryId))
            {
                model.FileCategoryId = null;
            }
            if (model.ConfidentialityPeriodId > 0 && !confidentialityPeriodLogic.Exists(x => x.ConfidentialityPeriodId == model.ConfidentialityPeriodId))
            {
                model.ConfidentialityPeriodId = null;
            }
            if (model.EmergencyLevelId > 0 && !emergencyLevelLogic.Exists(x => x.EmergencyLevelId == model.EmergencyLevelId))
            {
                model.EmergencyLevelId = null;
            }
            // The base save steps run after the lookup ids have been checked.
            base.BeforeModelSave(model);
        }

        /// <summary>保存档案之前</summary>
        /// <param name="archive">档案</param>
        protected override void BeforeModelCreateSave(Archive archive)
        {
            // On create only, the archive logic assigns the file number before the record is first
            // saved.
            Logic.SetArchiveFileNumber(archive);
        }

        /// <summary>修改记录的相关参数，一般是重置其值</summary>
        /// <param name="model">详情</param>
        /// <param name="isChangeTime">是否改变时间，草稿直接提交会改变时间</param>
        protected override void ResetModifyParameter(Archive model, bool isChangeTime = true)
        {

            //当是从其它档案转存过来的档案时需要重置来源值
            model.SourceId = 0;
            model.SourceSiteId = null;
            // Counters, priority, archive state and push flags start again from zero or false, so
            // a copied archive does not inherit the figures of its source.
            model.Hits = 0;
            model.Priority = 0;
            model.ArchivedTime = null;
            model.Node = null;
            model.PushToWeibo = false;
            model.IsPushed = false;
            model.IsSubmited = false;
            // Source type goes back to HomeStation, and every site-interface and external-source
            // reference is cleared.
            model.SourceType = SourceType.HomeStation;
            model.SentToTargetNodeDirectory = string.Empty;
            model.SourceNodeDirectory = string.Empty;
            model.SiteInterfaceTargetSiteId = null;
            model.SiteInterfaceTargetSiteName = string.Empty;
            model.SiteInterfaceTargetNodeId = null;
            model.SiteInterfaceTargetNodeName = string.Empty;
            model.SiteInterfaceTargetContentId = null;
            model.SiteInterfaceId = null;
            model.ExternalSiteId = null;
            model.ExternalSourceSiteId = null;
            model.ExternalSourceNodeId = null;
            model.ExternalSourceContentId = null;
            model.RelationCount = 0;
            model.Archived = false;
            model.Likes = 0;
            model.Favorites = 0;
            model.CommentCount = 0;
            model.SourceMoldType = null;
            model.TargetMoldType = null;
            // If the archive came from a user (UserId > 0), the link to that user and its
            // submission time are removed.
            if (model.UserId > 0)
            {
                model.UserId = 0;
                model.SubmissionTime = null;
            }
            // The current administrator becomes the inputter of the reset record.
            model.Inputter = SiteContext.Current.Admin.AdministratorInfo.AdministratorName;
            // A pending timed-publish time is dropped when the status is ApproveWait.
            if (model.Status == Status.ApproveWait && model.TimedPublishTime != null)
            {
                model.TimedPublishTime = null;
            }


            // With isChangeTime true, all four timestamps take DateTime.Now; each call reads the
            // clock on its own, so the values may differ slightly.
            if (isChangeTime)
            {
                model.CreateTime = DateTime.Now;
                model.PublishTime = DateTime.Now;
                model.StatusUpdateTime = DateTime.Now;
                model.UpdateTime = DateTime.Now;
            }
        }

        #region 私有辅助方法-

        /// <summary>下载特色图像</summary>
        private string DownloadFeaturedImage(string featuredImage)
        {
            // Only absolute http or https URLs, matched without regard to case, are downloaded;
            // null, empty or relative values are returned unchanged.
            if (!string.IsNullOrEmpty(featuredImage))
            {
                //转存图像
                if (featuredImage.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0 ||
                    featuredImage.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0)
                {
                    // A successful download returns the new local path in place of the remote URL.
                    var result = DownloadImage(featuredImage);
                    if (result.IsSuccess)
                        return result.Path;  //出错时的图片千万不能修改路径
                    //如果有？,则先判断，是否是文件类型，如果不是则去除问号及后面部分再转存图片
                    if (featuredImage.IndexOf('?') > -1)
                    {
                        result = DownloadImage(featuredImage.Split('?')[0]);
                        if (result.IsSuccess)
                            return result.Path;
                    }

                }
            }
            // When every attempt fails the original URL is returned, so the image reference is
            // kept as it was.
            return featuredImage;
        }

        /// <summary>下载首页图片</summary>
        private DownloadResult DownloadImage(string url)
        {
            // Starts with a failed result, so an exception still returns IsSuccess false.
            var result = new DownloadResult { IsSuccess = false };
            try
            {
                // Files are downloaded under the ArchiveFeaturedImage category.
                result = downloadProvider.DownloadImage(url, "ArchiveFeaturedImage");
            }
            catch (Exception ex)
            {
                // The exception is not rethrown; its message replaces any earlier text in
                // DownloadImageExceptionMessage.
                DownloadImageExceptionMessage = new StringBuilder("首页图片下载失败：" + url + "，异常原因：" + ex.Message).AppendLine().ToString();
            }
            return result;
        }

        /// <summary>
        /// Serializer settings for BatchGetArchives: reference loops are skipped, nulls are
        /// written, dates use year-month-day and property names become camel case.
        /// </summary>
        private JsonSerializerSettings GetJsonSerializerSettings()
        { //JSON序列化设置
            return new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore, //循环引用的处理方式(忽略循环使用)
                NullValueHandling = NullValueHandling.Include,
                DateFormatString = "yyyy-MM-dd", //日期格式
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
        }
        /// <summary>
        /// 是否授权推送微博
        /// </summary>
        /// <returns></returns>
        private bool IsAuthorizePushWeibo()
        {
            // An account counts only if it is authorized, belongs to the current site, has a token
            // expiry later than now and is in the Normal state.
            Expression<Func<WeiboAccount, bool>> expression = x => x.IsAuthorize && x.SiteId == SiteContext.Current.SiteId && x.AccessTokenExpiresDate.Value > DateTime.Now && (x.WeiboAccountState == WeiboAccountState.Normal);
            // When the relation logic returns null, the accounts are not limited by the relation
            // list.
            var weiboAccountIds = weiboAccountRelationLogic.GetAuthorizedWeiboAccountIds();
            //限定为已授权的微博账号
            if (weiboAccountIds != null)
            {
                // With a non-null list the account id must be in it, so an empty list means no
                // account qualifies and the method returns false.
                expression = expression.And(m => weiboAccountIds.Contains(m.WeiboAccountId));
            }
            // The view flags and the POST PushWeibo guard all call this method, so every one of
            // them applies the same rule.
            return weiboAccountLogic.Exists(expression);
        }
        #endregion
    }
}
