/*
 * Admin MVC controller for public-information content. It adds extra behaviour on top of the
 * shared base content controller: it writes status history rows before batch approve or reject,
 * stores and applies per-item IP access limits, builds department node trees and an
 * administrative-penalty grid from extended fields, and pushes approved items to Weibo accounts.
 * Most actions load the entity through Logic, enrich it with node, site or extend-field data, and
 * then return either a view with ViewBag values or a JSON or grid result. The overridden hooks
 * change field metadata and model state and then call the base implementation, so the base
 * pipeline decides when they run. Weibo authorization is checked by IsAuthorizePushWeibo, which
 * the manage, details and POST push paths all consult.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Search;
using DradeZo.Modules.Common.Business;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Infrastructure;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Web;
using MediatR;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Config;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.PetitionPush;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.Business;
using DradeZo.Modules.Weibo.Admin.ViewModels;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.Weibo.Models;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.Weibo.Data;
using DradeZo.Foundation.MediatR;
using Administrator = DradeZo.Modules.Common.Models.Administrator;
using GlobalDepartment = DradeZo.Modules.Common.Models.GlobalDepartment;
using NodePermissionSetAllRelation = DradeZo.Modules.ContentManage.Models.NodePermissionSetAllRelation;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 公开信息控制器类。
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PublicInformationController : BaseContentController<PublicInformation, PublicInformationLogic, PublicInformationHistory, PublicInformationHistoryLogic>
    {
        /// <summary>
        /// Category sources for the theme, customer and group dropdowns on the manage and edit
        /// screens; BeforeModelSave also uses them to check that a submitted category id still
        /// exists.
        /// </summary>
        private readonly CustomerCategoryLogic customerCategoryLogic;
        private readonly GroupCategoryLogic groupCategoryLogic;
        private readonly ThemeCategoryLogic themeCategoryLogic;
        /// <summary>
        /// Looks up the administrator whose name matches the content's Inputter, so detail views
        /// can show that person's nickname.
        /// </summary>
        private readonly AdministratorLogic administratorLogic;
        /// <summary>
        /// Resolves the department passed to GetPublicInformationNodeTree; an unknown id ends in
        /// the "no node" JSON reply.
        /// </summary>
        private readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        /// <summary>
        /// Tells whether the current administrator has a node-permission relation for a site, which
        /// decides whether the node tree is filtered by permission.
        /// </summary>
        private readonly NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic;
        private readonly BaseContentLogicHelper baseContentLogicHelper;
        /// <summary>
        /// Runs the proofreading check whose result becomes the model of the CheckTyposDetails
        /// view.
        /// </summary>
        private readonly TyposChecker typosChecker;
        private readonly ISiteProvider siteProvider;
        private readonly IFulltextSearchProvider fulltextSearchProvider;
        private readonly IDownloadProvider downloadProvider;
        /// <summary>
        /// Builds the relative route URL of a content item; it is used for JSON link output, Weibo
        /// intros and the edit screen of virtual content.
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        private readonly IUserProvider userProvider;
        /// <summary>
        /// Deletes or regenerates the static page of an approved item when its IP limit is switched
        /// on or off.
        /// </summary>
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly NodeLogic contentNodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        private readonly SiteLogic siteLogic;
        private readonly SiteHelperBusiness siteHelperBusiness;
        /// <summary>
        /// The four Weibo services handle account lookup and tokens, sending, push records, and the
        /// administrator authorization list used by IsAuthorizePushWeibo.
        /// </summary>
        private readonly WeiboAccountLogic weiboAccountLogic;
        private readonly WeiboHelper weiboHelper;
        private readonly WeiboPushRecordLogic weiboPushRecordLogic;
        private readonly WeiboAccountRelationLogic weiboAccountRelationLogic;

        /// <summary>
        /// Receives every dependency of the content pipeline, hands almost all of them to the base
        /// controller, and keeps in private fields only those that this controller's own methods
        /// call.
        /// </summary>
        public PublicInformationController(
            PublicInformationLogic logic,
            PublicInformationHistoryLogic publicInformationHistoryLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SharedDataLogic sharedDataLogic,
            ExternalCategoryRelationLogic externalCategoryRelationLogic,
            CategorySiteLogic categorySiteLogic,
            CategoryLogic categoryLogic,
            CategoryRelationLogic categoryRelationLogic,
            GlobalDepartmentLogic globalDepartmentLogic,
            GlobalDepartmentRelationLogic globalDepartmentRelationLogic,
            Common.Admin.BusinessLogic.TemporaryPreviewDataLogic temporaryPreviewDataLogic,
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
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            BaseContentLogicHelper baseContentLogicHelper,
            NodeInformationPermissionHelper nodeInformationPermissionHelper,
            KnowledgeRepositoryHelper knowledgeRepositoryHelper,
            NodeLogicHelper nodeLogicHelper,
            IManagerProvider managerProvider,
            ArticleExtend articleExtend,
            TyposChecker typosChecker,
            NotificationManager notificationManager,
            ISiteProvider siteProvider,
            Common.Business.SiteHelperBusiness siteHelperBusiness,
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
            ILogger<PublicInformationController> logger,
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
            VideoNotApproveOpinionLogic videoNotApproveOpinionLogic
            )
            : base(
            logic,
            publicInformationHistoryLogic, dataExchangeInterfaceLogic,
            sharedDataLogic,
            externalCategoryRelationLogic, categorySiteLogic, categoryLogic,
            categoryRelationLogic, globalDepartmentLogic, dispatchDepartmentLogic,
            globalDepartmentRelationLogic, temporaryPreviewDataLogic,
            nodeUpdateCycleStatisticsLogic, statisticalRecordLogic,
            articleAuditProcessNotApproveOpinionLogic,
            contentAuditProcessNotApproveOpinionLogic,
            photoAuditProcessNotApproveOpinionLogic,
            videoAuditProcessNotApproveOpinionLogic,
            publicInformationAuditProcessNotApproveOpinionLogic,
            archiveAuditProcessNotApproveOpinionLogic,

            contentNodeLogic, administratorLogic, fieldPermissionLogic, auditProcessLogic,
            auditProcessStepLogic,
            contentExtendFieldLogic, contentMoldLogic, siteLogic,
            relatedContentRelationLogic,
            nodeCollectRelationLogic, nodePermissionSetLogic,
            nodePermissionSetAllRelationLogic,
            photoLogic, videoLogic, publicInformationLogic, archiveLogic,
            contentLogic, articleLogic, nodeInformationPermission,
            nodePermissionSetRelationLogic, baseContentLogicPublicInformation,
            baseContentLogicHelper,
            nodeInformationPermissionHelper, knowledgeRepositoryHelper,
            nodeLogicHelper,
            managerProvider, articleExtend, notificationManager, siteProvider, siteHelperBusiness,
            fulltextSearchProvider,
            collectionHistoryProvider, uEditorDownHelper, contentRouteUrlHelperExtend, petitionPushHelper,
            knowledgeRepositorySearchProvider, mediaConverterProvider, messageManagerProvider,
            purviewHelper, indexInstructionProviderFactory, contentManageViewCacheManager, userProvider, logger,
            mediator, staticHtmlContentHelper,
            serviceScopeFactory,
            interfaceAllowDesignatedSiteRelationLogic,
            specialSectionContentLogic,
            specialLogic, phoneMessageHandleProvider, timedPublishCacheLogic, timedApproveWaitCacheLogic,siteContentManageConfigLogic,allowCrossMoldPushTargetContentMoldLogic,
            articleNotApproveOpinionLogic,
            contentNotApproveOpinionLogic,
            photoNotApproveOpinionLogic,
            videoNotApproveOpinionLogic)
        {
            // These assignments only copy references. No lookups run here, so constructing the
            // controller does no data access.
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
        }

        /// <summary>
        /// 编辑数据提交。
        /// </summary>
        [ModifyAction]
        [DataChanged]
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ContentId", Purview = "Edit")]
        public override ActionResult Modify(PublicInformation model)
        {
            //不进行自动同步分享设置，转在model中获取
            model.AutoSync = false;

            // AutoSync was forced off above, so the base save does not apply the automatic sharing
            // settings, and the sharing choice comes from the posted model.
            var result = base.Modify(model);
            // Runs after the base save, so the item's keywords are added to the full-text keyword
            // store even when they were only just edited.
            fulltextSearchProvider.AddFullTextByKeyword(model.Keyword);

            return result;
        }

        /// <summary>
        /// 批量审核通过。
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchApprove(ICollection<int> ids)
        {
            // Only items that are not already approved are selected, so re-approving an approved
            // item adds no history row for it.
            var contents = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.Approve);
            var lis = new List<PublicInformationHistory>();
            foreach (var content in contents)
            {
                // Details records the status change as a JSON string. For an item currently at
                // status 0 it becomes {"NewData":{"Status":99},"OldData":{"Status":0}}, where 99
                // is the approve value named in CheckTyposDetails' status parameter.
                var history = new PublicInformationHistory
                {
                    SourceId = content.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 99 + "},\"OldData\":{\"Status\":" + (int)content.Status + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now,
                };
                lis.Add(history);
            }
            // The loop above has already enumerated contents before the base call runs, so every
            // OldData value holds the status from before approval.
            PublicInformationHistoryLogic.BatchAdd(lis);


            // The base action performs the actual status change and builds the response; this
            // override only adds the history rows first.
            var result = base.BatchApprove(ids);

            return result;
        }

        /// <summary>
        /// 批量打回修改。
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        public override ActionResult BatchNotApprove(ICollection<int> ids)
        {
            // Items already pending audit are skipped, and each other matching item gets a history
            // row with NewData status 0, the not-approved value, and its current status as
            // OldData.
            var contents = Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.PendingAudit);
            var lis = new List<PublicInformationHistory>();
            foreach (var content in contents)
            {
                var history = new PublicInformationHistory
                {
                    SourceId = content.ContentId,
                    Details = "{\"NewData\":{\"Status\":" + 0 + "},\"OldData\":{\"Status\":" + (int)content.Status + "}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now,
                };
                lis.Add(history);
            }
            PublicInformationHistoryLogic.BatchAdd(lis);
            // History rows are saved first, while the loaded items still show their previous
            // statuses; the base action then sends the items back.
            return base.BatchNotApprove(ids);
        }

        /// <summary>
        /// 获得公开信息数据Json。
        /// </summary>
        /// <param name="articleIds">ID集。</param>
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        [ExcludeActionLog]
        public JsonNetResult BatchGetPublicInformations(string articleIds)
        {
            // articleIds is a comma-separated list such as "3,7", which gives two lookups in that
            // order. A non-numeric piece, or an empty string (which splits into one empty item),
            // makes Convert.ToInt32 throw a FormatException.
            var ids = articleIds.Split(',');
            var articles = new List<PublicInformation>();

            // Only a local alias of siteLogic, used for the site lookup below.
            var siteObject = siteLogic;

            foreach (var item in ids)
            {
                var id = Convert.ToInt32(item);
                var article = Logic.GetEntity(id);
                // ContentUrl gives the route URL. The node and its site are then loaded so
                // SiteHelper can make that URL absolute for the owning site, with the default-site
                // lookup passed as a fallback delegate.
                var url = contentRouteUrlHelperExtend.ContentUrl(article);

                var node = contentNodeLogic.GetEntity(x => x.NodeId == article.NodeId.Value);
                var site = siteObject.GetEntity(x => x.SiteId == node.SiteId);
                url = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, url, false, null, "");
                // LinkUrl is overwritten on the loaded entity only for this response; nothing here
                // saves it back.
                article.LinkUrl = url;

                articles.Add(article);
            }
            // Only six fields are exposed, which keeps the payload small and keeps navigation
            // properties out of serialization.
            var json = articles.Select(a => new
            {
                Title = a.Title,
                Author = a.Author,
                Content = a.Content,
                FeaturedImage = a.FeaturedImage,
                Intro = a.Intro,
                LinkUrl = a.LinkUrl
            });

            // The result uses camelCase property names, yyyy-MM-dd dates and ignored reference
            // loops, all taken from GetJsonSerializerSettings.
            return new JsonNetResult()
            {
                Data = json,
                Settings = this.GetJsonSerializerSettings()
            };
        }

        /// <summary>
        /// 信息公开IP访问限定。
        /// </summary>
        [HttpGet]
        public ActionResult SetIPLimit(int id)
        {
            // The id goes to the view through ViewBag so the form can post back to the overload
            // that takes a model.
            ViewBag.id = id;
            PublicInformation pubModel = Logic.GetEntity(id);
            IPLimitViewModel ipLimitModel = new IPLimitViewModel();
            // With no stored limit the view gets an empty IPLimitViewModel; otherwise the stored
            // string is deserialized into it.
            if (!string.IsNullOrEmpty(pubModel.IPLimit))
            {
                ipLimitModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(pubModel.IPLimit);
            }
            // The white and black lists are stored in encoded form and are decoded here only to
            // show readable ranges in the view.
            ViewBag.whiteIPs = IPHelper.GetDecodeIPRange(ipLimitModel.WhiteList);
            ViewBag.blackIPs = IPHelper.GetDecodeIPRange(ipLimitModel.BlackList);
            return View(ipLimitModel);
        }

        /// <summary>
        /// 信息公开IP访问限定。
        /// </summary>
        [HttpPost]
        [DataChanged]
        [ValidateAntiForgeryToken]
        [NodePermissionSetPermission("id", Purview = "Manage")]
        public ActionResult SetIPLimit(int id, IPLimitViewModel model)
        {
            // The previous limit string is kept unchanged so it can be compared with the new
            // settings and passed to the cache update at the end.
            var article = Logic.GetEntity(id);
            string oldIpLimitStr = article.IPLimit;
            IPLimitViewModel ipLimitModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(oldIpLimitStr))
            {
                ipLimitModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(oldIpLimitStr);
            }
            // The posted lists are encoded into the stored form and the whole model is serialized
            // into the IPLimit column. This mirrors the decode in the GET action.
            model.WhiteList = IPHelper.GetEncodeIPRang(model.WhiteList);
            model.BlackList = IPHelper.GetEncodeIPRang(model.BlackList);
            article.IPLimit = IPHelper.SerializeIPLimit(model);
            // The entity is saved first and its route URL refreshed next. ContentRouteUrl is then
            // current when it is handed to the IP-limit cache below.
            Logic.Modify(article);
            Logic.UpdateContentRouteUrl(article);

            //已通过审核的信息更新静态页面

            if (article.IsApprove())
            {
                // When an approved item goes from no limit (an empty string or type None) to some
                // limit, its static page is deleted, so requests no longer reach a pre-rendered
                // copy.
                if ((string.IsNullOrEmpty(oldIpLimitStr) || ipLimitModel.IPLimitType == IPLimitType.None) && model.IPLimitType != IPLimitType.None)
                {
                    staticHtmlContentHelper.Delete(article, "设置公开信息IP访问限定");
                }
                else if (ipLimitModel.IPLimitType != IPLimitType.None && model.IPLimitType == IPLimitType.None)
                {
                    staticHtmlContentHelper.Add(article, "删除公开信息IP访问限定");
                }
            }
            // isOpenIpLimit is true when the new limit type is None, and it is passed on under
            // that name together with the old and new limit strings, the node, the content id and
            // the mold type.
            bool isOpenIpLimit = model.IPLimitType == IPLimitType.None;
            baseContentLogicHelper.SetContentIPLimtCache(article.ContentRouteUrl, oldIpLimitStr, article.IPLimit, article.NodeId.Value, article.ContentId,
 MoldType.PublicInformation, isOpenIpLimit);
            // After saving, the user is sent back to the manage page of the item's node.
            return SaveSuccessMessage("公开信息IP访问限定", Url.AdminAction("manage", new { id = article.NodeId.Value }));
        }

        /// <summary>
        /// 树状信息公开节点数据Json。
        /// </summary>
        /// <param name="departmentId">部门ID。</param>
        /// <param name="moldId">模型ID。</param>
        /// <param name="searchKeyValue">搜索值。</param>
        /// <param name="isCheckPermission">是否检查权限</param>
        [AllowAnyRole]
        [NotSiteConstraintDataPurview]
        [DisableValidateAntiForgeryToken]
        public JsonNetResult GetPublicInformationNodeTree(int departmentId, int? moldId, string searchKeyValue, bool isCheckPermission = true)
        {
            // Department id 0 gives the same "no node" JSON as an unknown department, with Status
            // 0 and a message.
            if (departmentId != 0)
            {
                var administratorId = SiteContext.Current.Admin.AdministratorInfo.AdministratorId;
                GlobalDepartment department =
                    dispatchDepartmentLogic.GetEntity(d => d.DepartmentId == departmentId);
                if (department != null)
                {
                    bool isImpose;
                    // When permissions are checked and the administrator has no node-permission
                    // relation on the department's site, the full tree is shown only to a site
                    // administrator. With isCheckPermission false, or with such a relation
                    // present, isImpose is true and the full tree is returned.
                    if (isCheckPermission && !nodePermissionSetAllRelationLogic.GetAll().Any(r => r.AdministratorId == administratorId && r.SiteId == department.SiteId))
                        isImpose = siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员;
                    else isImpose = true;
                    if (isImpose)
                    {
                        // The full tree is projected to the fields that the tree widget reads. The
                        // permission branch below returns the logic result as it is, with no
                        // projection.
                        var publicInformationNode = contentNodeLogic.GetPublicInformationNodeTree(departmentId, moldId, searchKeyValue);
                        return this.JsonNet(publicInformationNode.Select(n => new
                        {
                            n.TreeParentNodeId,
                            n.ParentId,
                            n.Name,
                            n.Enable,
                            n.Visible,
                            n.Checked,
                            n.IconSkin,
                            n.ContentChangeless
                        }));
                    }
                    else
                        return this.JsonNet(contentNodeLogic.GetPermissionPublicInformationNodeTree(administratorId,
                            departmentId, moldId, searchKeyValue));
                }

                return this.JsonNet(new { Status = 0, Message = "暂无信息公开节点" });
            }
            else
            {
                return this.JsonNet(new { Status = 0, Message = "暂无信息公开节点" });
            }
        }

        /// <summary>
        /// 明细(公告公示的案件)。
        /// </summary>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public ActionResult CommuniquePublicInformationDetails(int id, int communiqueId)
        {
            // ViewBag values are set before the null check, so they are in place even when the
            // action returns NotFound.
            var model = Logic.GetEntity(id);
            ViewBag.SuperordinateId = SuperordinateId;
            ViewBag.CommuniqueId = communiqueId;
            if (model == null)
                return NotFound();
            // A title already set earlier in the request is kept; otherwise the standard details
            // title is used.
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = GetDetailsPageTitle();
            var admin = administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);
            if (admin != null)
            {
                ViewBag.AdministratorNickName = admin.NickName;
            }
            // The same details hook as the normal details page sets link-dependent field
            // visibility and the Weibo and secret-tips flags.
            OnDetailsExecuting(model);
            return View(model);
        }

        /// <summary>
        /// 智能校对。
        /// </summary>
        /// <param name="contentId">编号。</param>
        /// <param name="isRelease">是否是发布动作</param>
        /// <param name="status">状态：99=通过，0=不通过</param>
        /// <param name="reserveHtmlTag">保留标签</param>
        [HttpGet]
        public ActionResult CheckTyposDetails(int contentId, bool isRelease = false, string status = "99", bool reserveHtmlTag = true)
        {
            // This expects the id to exist and the item to have a node, because NodeId.Value and
            // the node lookup are used without checks.
            var publicInformation = Logic.GetEntity(contentId);
            var node = contentNodeLogic.GetEntity(publicInformation.NodeId.Value);
            // An item whose node has an audit process, viewed by someone who is not a site
            // administrator, gets the AuditProcessApprove URL with isRelease. Everyone else gets
            // the plain Audit URL with status, which defaults to "99".
            ViewBag.ApproveUrl = node.AuditProcessId.HasValue && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员 ? Url.AdminAction("AuditProcessApprove", "PublicInformation", new { isRelease }) : Url.AdminAction("Audit", "PublicInformation", new { status });
            ViewBag.ArticleId = contentId;
            //实际新闻ID
            ViewBag.ActualContentId = publicInformation.ActualContentId;
            // The timed-publish modal flag is passed straight from the query string to the view.
            ViewBag.IsShowTimedPublishModal = Request.Get("isshowtimedpublishmodal");
            // reserveHtmlTag is passed to the checker together with the stored body; the checker's
            // result is the view model.
            return View(typosChecker.Check(publicInformation.Content, reserveHtmlTag));
        }

        /// <summary>
        /// 管理指定模型类型的内容。
        /// </summary>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public override ActionResult ManageMoldContent(int? moldType, int? moldId, int? nodeId)
        {
            // The category dropdown sources are injected before the base action renders the list,
            // and the customer and group trees are built with a null filter.
            InjectDataSource<int?>(u => u.ThemeCategoryId, themeCategoryLogic.GetSelectListItems());
            InjectDataSource<int?>(pi => pi.CustomerCategoryId, customerCategoryLogic.GetTreeListItems(null));
            InjectDataSource<int?>(pi => pi.GroupCategoryId, groupCategoryLogic.GetTreeListItems(null));

            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();

            return base.ManageMoldContent(moldType, moldId, nodeId);
        }

        /// <summary>
        /// 获取行政处罚信息列表。
        /// </summary>
        [NotSiteConstraintDataPurview]
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult GetAdministrativePenaltyList(PageSearchParameters searchParameters,
           [ModelBinder(typeof(GridActionPurviewModelBinder))] ICollection<string> gridActionPurviews)
        {
            // A missing search model is rejected at once, before any rule is built.
            if (searchParameters == null)
                throw new ArgumentNullException(nameof(searchParameters));
            // The list rules and the status-bar rule are combined with And, so a status tab only
            // narrows the list filters.
            var rule = SetListRules(searchParameters);
            var statusBarUrlRule = Logic.SetStatusBarTypeRule(searchParameters);
            if (statusBarUrlRule != null)
                rule = rule.And(statusBarUrlRule);
            var contents = Logic.GetPagedList(searchParameters, rule);
            List<AdministrativePenaltyViewModel> admpvmList = new List<AdministrativePenaltyViewModel>();
            foreach (var publicInformation in contents)
            {
                // The nickname is filled for each row of the current page only, one provider call
                // per row.
                publicInformation.UserNickName = userProvider.GetUserNickName(publicInformation.UserId);
                var node = contentNodeLogic.GetEntity(publicInformation.NodeId.Value);
                // Extend fields are loaded for the node's mold; a node with no mold gives null.
                // InitExtendContent then lets the named fields below be read by key.
                var extendFields = !node.MoldId.HasValue ? null : contentExtendFieldLogic.GetMany(x => x.MoldId == node.MoldId.Value);
                publicInformation.ExtendContentObject.InitExtendContent(extendFields, publicInformation.ExtendContent);

                // Each extend value is read by its key, and ?.ToString() turns a missing value
                // into null rather than throwing. The remaining properties are copied from the
                // entity and its node.
                var pvm = new AdministrativePenaltyViewModel
                {
                    ContentId = publicInformation.ContentId,
                    Title = publicInformation.Title,
                    NodeId = publicInformation.NodeId.Value,
                    Node = contentNodeLogic.GetEntity(publicInformation.NodeId.Value),
                    ActualContentId = publicInformation.ActualContentId,
                    Archived = publicInformation.Archived,
                    LinkUrl = publicInformation.LinkUrl,
                    TimedPublishTime = publicInformation.TimedPublishTime,
                    IsNotApprove = publicInformation.IsNotApprove,
                    AuditProcessStepStatus = publicInformation.AuditProcessStepStatus,
                    PushSource = publicInformation.PushSource,
                    SourceId = publicInformation.SourceId,
                    PushTime = publicInformation.PushTime,
                    ActualContent = publicInformation.ActualContent,
                    PushToWeibo = publicInformation.PushToWeibo,
                    Inputter = publicInformation.Inputter,
                    UserNickName = publicInformation.UserNickName,
                    IsEditableActualContent = publicInformation.IsEditableActualContent,
                    Status = publicInformation.Status,
                    Name= publicInformation.ExtendContentObject["Name"]?.ToString(),
                    According =publicInformation.ExtendContentObject["According"]?.ToString(),
                    NaturalPeople =publicInformation.ExtendContentObject["NaturalPeople"]?.ToString(),
                    Corp =publicInformation.ExtendContentObject["Corp"]?.ToString(),
                    ProcessDepDate =publicInformation.ExtendContentObject["ProcessDepDate"]?.ToString(),
                    MetadataDate=publicInformation.MetadataDate
                };
                admpvmList.Add(pvm);
            }
            // Operate-column permissions are worked out from the original entities, not from the
            // view models, so they match the same rows.
            IList<PageGridActionPurview> gridPurviews = GetOperateColumnPurviews(contents, gridActionPurviews);
            // The view models are wrapped in a new PagedList with the request's page index and
            // size, so the grid result carries the paging of the original query.
            var resut = new PagedList<AdministrativePenaltyViewModel>(admpvmList, searchParameters.PageIndex, searchParameters.PageSize);
            GridResult result = GridResult.Create(resut, gridPurviews);
            // For a non-paged request, the page count is reported as 0 and the page index as 1.
            if (searchParameters.NotPage)
            {
                result.PageCount = 0;
                result.PageIndex = 1;
            }
            return result;
        }

        /// <summary>
        /// 推送微博
        /// </summary>
        /// <param name="id">信息Id</param>
        [HttpGet]
        [NotSiteConstraintDataPurview]
        public ActionResult PushWeibo(int id)
        {
            // errorMessage holds only the last failure found, since a later check overwrites an
            // earlier one. The view is rendered in every case and shows that message.
            var article = Logic.GetEntity(id);
            var errorMessage = string.Empty;
            var model = new WeiboViewModel();
            if (article == null)
            {
                errorMessage = "推送微博的文章不存在！";
            }
            else
            {
                // An item that is not approved still gets its URL and accounts prepared; only the
                // error message stops the push in the view.
                if (!article.IsApprove())
                {
                    errorMessage = "文章必须是终审通过的才能推送微博！";
                }

                // Authorized accounts are loaded once, both to test whether any exist and to fill
                // the account dropdown.
                var weiboAccounts = weiboAccountLogic.GetAuthorizeWeiboAccountListItems();
                if (!weiboAccounts.Any())
                {
                    errorMessage = "不存在微博平台授权或管理员授权通过的微博账号，请联系超级管理员！";
                }
                //文章链接
                var url = contentRouteUrlHelperExtend.ContentUrl(article);
                var subdomain = SiteContext.Current.SiteSubdomain;
                // A URL is built only when the item has no external LinkUrl; otherwise the route
                // URL from ContentUrl is used unchanged.
                if (string.IsNullOrWhiteSpace(article.LinkUrl))
                {
                    if (!string.IsNullOrEmpty(subdomain))
                    {
                        // The subdomain segment is removed from the route URL before the site URL
                        // is put in front of it, so it does not appear twice.
                        url = url.Replace(subdomain + "/", string.Empty);
                    }
                    var node = contentNodeLogic.GetEntity(article.NodeId.Value);
                    var site = siteLogic.GetEntity(node.SiteId);
                    url = siteHelperBusiness.GetSiteUrl(site.SiteId) + url;
                    // In path mode the site URL alone is relative, so the
                    // foreground scheme and default domain are prefixed as well.
                    if (!string.IsNullOrEmpty(subdomain) && site.ForegroundAccessMode == ForegroundAccessMode.Path)
                    {
                        url = SiteConfig.Instance.GetForegroundScheme(true) + "://" + SiteHelper.GetDefaultDomain(true) +
                              url;
                    }

                    if (url.Split('.').Length > 3)
                    {
                        url = url.Replace("://www.", "://");
                    }
                }
                ViewBag.WeiboAccounts = weiboAccounts;
                // The intro is the title immediately followed by the URL, with no separator, and
                // the featured image is passed on for the post.
                model.Intro = article.Title + url;
                model.FeaturedImage = article.FeaturedImage;
                model.ArticleId = id;
            }
            ViewBag.SuperordinateId = SuperordinateId;
            ViewBag.ErrorMessage = errorMessage;
            return View(model);
        }

        /// <summary>
        /// 推送微博
        /// </summary>
        /// <param name="model">微博模型</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult PushWeibo(WeiboViewModel model)
        {
            //再次判断是否有授权账号
            if (!IsAuthorizePushWeibo())
            {
                return ErrorMessage("推送微博失败！", "不存在微博平台授权或管理员授权通过的微博账号，请联系超级管理员！", "");
            }
            // The stored token for the chosen account is fetched; an empty result is treated as an
            // expired authorization.
            var account = weiboAccountLogic.GetWeiboAccountAuthorizationToken(model.WeiboAccountId);
            if (string.IsNullOrEmpty(account))
            {
                return ErrorMessage("推送微博失败！", "微博账号授权已过期，请通过微博账号管理，重新验证授权！", "");
            }
            model.AccessToken = account;
            try
            {
                //发送微博
                string errorMessage = string.Empty;
                // SendToWeibo reports failure through the errorMessage ref parameter. Any
                // non-empty text ends the action before a record is written or the article is
                // flagged.
                var weiboId = weiboHelper.SendToWeibo(model, ref errorMessage);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return ErrorMessage("推送微博失败！", errorMessage, "");
                }
                //记录推送日志
                var record = new WeiboPushRecord()
                {
                    Intro = model.Intro,
                    FeaturedImage = model.FeaturedImage,
                    WeiboAccountId = model.WeiboAccountId,
                    PushTime = DateTime.Now,
                    Pusher = SiteContext.Current.Admin.AdministratorName,
                    WeiboId = weiboId
                };
                weiboPushRecordLogic.Add(record);

                //更改文章为已推送微博
                var article = Logic.GetEntity(model.ArticleId);
                article.PushToWeibo = true;
                Logic.Update(article);
            }
            catch (Exception exception)
            {
                return ErrorMessage("推送微博失败！", exception.Message, "");
            }
            return SuccessMessage("推送微博成功！");
        }

        /// <summary>
        /// The three category navigation objects are cleared before the base logic runs, leaving
        /// only their id fields on the model.
        /// </summary>
        protected override void SetModelFields(PublicInformation model)
        {
            //主题分类
            model.ThemeCategory = null;

            //客户分类
            model.CustomerCategory = null;

            //小组分类
            model.GroupCategory = null;

            base.SetModelFields(model);
        }

        /// <summary>
        /// 虚拟内容更改为实际文章时执行
        /// </summary>
        /// <param name="virtualModel">虚拟文章</param>
        /// <param name="actualModel">实际文章</param>
        protected override void ModifyVirtualContent(PublicInformation virtualModel, PublicInformation actualModel)
        {
            // A virtual item takes the actual item's external link and body before the base logic
            // copies the rest.
            virtualModel.LinkUrl = actualModel.LinkUrl;
            virtualModel.Content = actualModel.Content;

            base.ModifyVirtualContent(virtualModel, actualModel);
        }

        /// <summary>
        /// 编辑信息时，生成编辑信息的界面元素时执行。
        /// </summary>
        /// <param name="model">当前添加、编辑的数据。</param>
        protected override void OnEditExecuting(PublicInformation model)
        {
            // Link mode is on when the query parameter "islink" is true or the item already has a
            // LinkUrl. In that mode LinkUrl is required and the source, author and publisher
            // fields are hidden.
            bool islink = System.Convert.ToBoolean(Request.Get("islink")) || !string.IsNullOrEmpty(model.LinkUrl);
            if (islink)
            {

                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata(n => n.ContentSource, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.Publisher, new DynamicPropertySetting { ShowForEdit = false });
            }
            else
            {
                // In normal mode the body is required instead, and the link field is hidden.
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForEdit = false });
                InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting { IsRequired = true });
                InjectPropertyDynamicMetadata(n => n.ContentSource, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForEdit = true });
                InjectPropertyDynamicMetadata(n => n.Publisher, new DynamicPropertySetting { ShowForEdit = true });
            }
            // For a virtual item that points to actual content, the URL, body, keywords and link
            // fields are shown, overriding the link-mode settings above.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                var url = contentRouteUrlHelperExtend.ContentUrl(model);
                InjectPropertyDynamicMetadata(c => url, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata(c => c.Content, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata(c => c.Keyword, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { Hidden = false });
            }
            // Publication form, secret matters and department are always hidden from this edit
            // screen.
            InjectPropertyDynamicMetadata(n => n.PublicationForm, new DynamicPropertySetting { Hidden = true });
            InjectPropertyDynamicMetadata(n => n.SecretMatters, new DynamicPropertySetting { Hidden = true });
            InjectPropertyDynamicMetadata(n => n.Department, new DynamicPropertySetting { Hidden = true });
            InjectDataSource<int?>(u => u.ThemeCategoryId, themeCategoryLogic.GetSelectListItems());
            // The customer and group trees receive a filter on the model's current category id,
            // while the theme list is unfiltered.
            InjectDataSource<int?>(pi => pi.CustomerCategoryId, customerCategoryLogic.GetTreeListItems(cc => cc.CustomerCategoryId == model.CustomerCategoryId));
            InjectDataSource<int?>(pi => pi.GroupCategoryId, groupCategoryLogic.GetTreeListItems(gc => gc.GroupCategoryId == model.GroupCategoryId));

            // The secret-tips setting reaches the view as a lower-cased string.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            base.OnEditExecuting(model);
            bool isModel;
            this.InitMoldFields(model, out isModel);//必须放最后面
            // ActualContent is false for a virtual item linked to actual content and true
            // otherwise, and it is set after InitMoldFields has run.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                ViewBag.ActualContent = false;
            }
            else
            {
                ViewBag.ActualContent = true;
            }
        }

        /// <summary>
        /// 详细界面生成公开信息详细界面的元素时执行。
        /// </summary>
        /// <param name="model">当前细节查看的数据。</param>
        protected override void OnDetailsExecuting(PublicInformation model)
        {
            // Unlike edit, link mode here depends only on a stored LinkUrl, and it also hides the
            // history id and external sync status.
            bool islink = !string.IsNullOrEmpty(model.LinkUrl);
            
            if (islink)
            {
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ContentSource, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Publisher, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false
            });
            }
            else
            {
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ContentSource, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Publisher, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true
            });
            }


            // The nickname of the inputter is added when an administrator with that name exists;
            // otherwise the view has no nickname.
            var admin = administratorLogic.GetEntity(a => a.AdministratorName == model.Inputter);
            if (admin != null)
            {
                ViewBag.AdministratorNickName = admin.NickName;
            }
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            base.OnDetailsExecuting(model);
        }

        /// <summary>
        /// The manage page gets the same unfiltered category sources and Weibo flag as
        /// ManageMoldContent, plus the secret-tips setting.
        /// </summary>
        protected override void OnManageExecuting(int nodeId)
        {
            InjectDataSource<int?>(u => u.ThemeCategoryId, themeCategoryLogic.GetSelectListItems());
            InjectDataSource<int?>(pi => pi.CustomerCategoryId, customerCategoryLogic.GetTreeListItems(null));
            InjectDataSource<int?>(pi => pi.GroupCategoryId, groupCategoryLogic.GetTreeListItems(null));

            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            base.OnManageExecuting(nodeId);
        }

        /// <summary>
        /// 设置要素数量（除发表问政次数以外的所有要素）。
        /// <remarks>当添加、编辑、移动内容时执行。</remarks>
        /// </summary>
        /// <param name="model">要计算的数据。</param>
        protected override void ComputeElementQuantity(PublicInformation model)
        {
            // The element count is delegated entirely to the public-information logic and does not
            // call the base implementation.
            Logic.ComputeElementQuantity(model);
        }

        protected override void BeforeModelSave(PublicInformation model)
        {
            // Navigation objects are cleared so that only the id fields go to the save.
            model.ThemeCategory = null;
            model.CustomerCategory = null;
            model.GroupCategory = null;
            // The three ids are checked only when a customer category id above 0 is set. For
            // example, CustomerCategoryId 5 (existing) with ThemeCategoryId 9 (missing) keeps 5
            // and sets the theme to null; with a null or 0 customer id no check runs.
            if (model.CustomerCategoryId != null && model.CustomerCategoryId > 0)
            {
                if (!themeCategoryLogic.Exists(x => x.ThemeCategoryId == model.ThemeCategoryId))
                {
                    model.ThemeCategoryId = null;
                }
                if (!customerCategoryLogic.Exists(x => x.CustomerCategoryId == model.CustomerCategoryId))
                {
                    model.CustomerCategoryId = null;
                }
                if (!groupCategoryLogic.Exists(x => x.GroupCategoryId == model.GroupCategoryId))
                {
                    model.GroupCategoryId = null;
                }
            }
            base.BeforeModelSave(model);
        }

        /// <summary>
        /// 重置修改需要初始化的参数
        /// </summary>
        /// <param name="model"></param>
        /// <param name="isChangeTime"></param>
        protected override void ResetModifyParameter(PublicInformation model, bool isChangeTime = true)
        {
            // The copy is reset to a fresh home-station item: source, push, interface,
            // external-site and archive links are cleared, and counters such as hits, likes,
            // favorites and comments go back to 0.
            model.SourceId = 0;
            model.SourceSiteId = null;
            model.Hits = 0;
            model.Priority = 0;
            model.ArchivedTime = null;
            model.Node = null;
            model.PushToWeibo = false;
            model.IsPushed = false;
            model.IsSubmited = false;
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
            model.PublicInformationCollectionTrackList = null;

            model.SourceMoldType = null;
            model.TargetMoldType = null;
            // A copy of a user-submitted item loses the user id and submission time, so it no
            // longer appears as that user's submission.
            if (model.UserId > 0)
            {
                model.UserId = 0;
                model.SubmissionTime = null;
            }
            // The current administrator becomes the inputter of the copy.
            model.Inputter = SiteContext.Current.Admin.AdministratorInfo.AdministratorName;
            // A scheduled publish time is dropped only when the status is ApproveWait.
            if (model.Status == Status.ApproveWait && model.TimedPublishTime != null)
            {
                model.TimedPublishTime = null;
            }
            // With isChangeTime true, which is the default, the create, publish, status and update
            // times are all set to now.
            if (isChangeTime)
            {
                model.CreateTime = DateTime.Now;
                model.PublishTime = DateTime.Now;
                model.StatusUpdateTime = DateTime.Now;
                model.UpdateTime = DateTime.Now;
            }
        }

        private string DownloadFeaturedImage(string featuredImage)
        {
            // Only http and https addresses are downloaded; any other value, including a local
            // path, is returned unchanged.
            if (!string.IsNullOrEmpty(featuredImage))
            {
                if (featuredImage.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0 ||
                    featuredImage.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0)
                {
                    var result = DownloadImage(featuredImage);
                    if (result.IsSuccess)
                    {
                        return result.Path;
                    }
                    // If the full address fails, a second try drops the query string, for example
                    // "a.jpg?w=200" becomes "a.jpg". If both tries fail, the original address is
                    // returned.
                    if (featuredImage.IndexOf('?') > -1)
                    {
                        result = DownloadImage(featuredImage.Split('?')[0]);
                        if (result.IsSuccess)
                        {
                            return result.Path;
                        }
                    }
                }
            }
            return featuredImage;
        }

        private DownloadResult DownloadImage(string url)
        {
            // The result starts as a failure, so an exception from the provider yields IsSuccess
            // false instead of propagating.
            var result = new DownloadResult { IsSuccess = false };
            try
            {
                result = downloadProvider.DownloadImage(url, "ArticleFeaturedImage", null);
            }
            catch (Exception ex)
            {
                // The failure text with the URL and the reason is put in
                // DownloadImageExceptionMessage, ending in a line break, and this replaces any
                // earlier text.
                DownloadImageExceptionMessage = new StringBuilder("首页图片下载失败：" + url + "，异常原因：" + ex.Message)
                    .AppendLine().ToString();
            }

            return result;
        }

        private JsonSerializerSettings GetJsonSerializerSettings()
        {
            // Nulls are written out and reference loops are skipped, so entities with back
            // references can still be serialized.
            return new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Include,
                DateFormatString = "yyyy-MM-dd",
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
        }
        private bool IsAuthorizePushWeibo()
        {
            // An account counts only if it is authorized, belongs to the current site, has an
            // unexpired access token and is in the Normal state.
            Expression<Func<WeiboAccount, bool>> rule = x =>
                x.IsAuthorize && x.SiteId == SiteContext.Current.SiteId &&
                x.AccessTokenExpiresDate.Value > DateTime.Now && x.WeiboAccountState == WeiboAccountState.Normal;

            // A null id list adds no condition. A non-null list, even an empty one, also requires
            // the account to be among those ids, so an empty list matches no account.
            var weiboAccountIds = weiboAccountRelationLogic.GetAuthorizedWeiboAccountIds();
            if (weiboAccountIds != null)
            {
                //需要管理员授权且已经授权通过
                rule = rule.And(x => weiboAccountIds.Contains(x.WeiboAccountId));
            }
            // The result only says whether at least one account matches; it does not pick an
            // account.
            return weiboAccountLogic.Exists(rule);
        }
    }
}
