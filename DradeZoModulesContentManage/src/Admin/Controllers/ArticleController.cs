/*
 * Handles the admin HTTP actions for articles. These cover creating and modifying articles,
 * including phone and audit-process variants, batch approval, previews and score redirects. They
 * also cover IP access limits, typo checks, pushing to Weibo, toggling comments and JSON endpoints
 * used by scripted creation. Most actions adjust the posted Article and then hand saving and
 * result messages to the generic base controller. The overridden On...Executing hooks set field
 * visibility through InjectPropertyDynamicMetadata and ViewBag before the base builds a view. Some
 * state is carried between calls in a request. Preview sets superordinateId before the base reads
 * SuperordinateId. DownloadImage fills DownloadImageExceptionMessage, and the success-message
 * builders later read it to turn success into a warning.
 */
using HtmlAgilityPack;
using MediatR;
using Microsoft.AspNetCore.Http.Features;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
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
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文章控制器
    /// </summary>
    [LicensedModuleAttribute("ContentManage")]
    [AreaAttribute("ContentManage")]
    public class ArticleController : BaseContentController<Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        #region Constructor

        /// <summary>
        /// Services the article-specific actions use directly. Many of the same instances are also
        /// passed up to the base constructor, which keeps its own references.
        /// </summary>
        readonly WeiboAccountLogic weiboAccountLogic;
        readonly WeiboAccountRelationLogic weiboAccountRelationLogic;
        readonly WeiboPushRecordLogic weiboPushRecordLogic;
        readonly DispatchDepartmentLogic dispatchDepartmentLogic;
        readonly SiteLogic siteLogic;
        readonly ArticleTagLogic articleTagLogic;
        readonly NodeInformationPermission nodeInformationPermission;
        readonly BaseContentLogicHelper baseContentLogicHelper;
        readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        readonly TyposChecker typosChecker;
        readonly ISiteProvider siteProvider;
        readonly IDownloadProvider downloadProvider;
        readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        readonly IMediator mediator;
        readonly StaticHtmlContentHelper staticHtmlContentHelper;
        private readonly ArticleScoreLogic articleScoreLogic;
        private readonly WeiboHelper weiboHelper;
        private readonly SiteContentManageConfigLogic siteContentManageConfigLogic;
        private readonly CategoryRelationLogic categoryRelationLogic;
        private readonly CategorySiteLogic categorySiteLogic;
        private readonly CategoryLogic categoryLogic;
        private readonly NodeLogic contentNodeLogic;
        private readonly NodePermissionSetRelationLogic nodePermissionSetRelationLogic;
        private readonly ILogProvider logProvider;
        private readonly SiteHelperBusiness siteHelperBusiness;
        private readonly SigninLogLogic signinLogLogic;

        /// <summary>
        /// 实例化文章控制器
        /// </summary>
        public ArticleController(ArticleLogic logic,
                                 ArticleHistoryLogic articleHistoryLogic,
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
                                 ArticleScoreLogic articleScoreLogic,
                                 WeiboAccountLogic weiboAccountLogic,
                                 WeiboAccountRelationLogic weiboAccountRelationLogic,
                                 WeiboPushRecordLogic weiboPushRecordLogic,
                                 WeiboHelper weiboHelper,
                                 SiteContentManageConfigLogic siteContentManageConfigLogic,
                                 DispatchDepartmentLogic dispatchDepartmentLogic,
                                 NodeLogic contentNodeLogic,
                                 AdministratorLogic administratorLogic,
                                 FieldPermissionLogic fieldPermissionLogic,
                                 AuditProcessLogic auditProcessLogic,
                                 AuditProcessStepLogic auditProcessStepLogic,
                                 ContentExtendFieldLogic contentExtendFieldLogic,
                                 ContentMoldLogic contentMoldLogic,
                                 SiteLogic siteLogic,
                                 ArticleTagLogic articleTagLogic,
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
                                 BaseContentLogic<Article> baseContentLogicArticle,
                                 BaseContentLogicHelper baseContentLogicHelper,
                                 NodeInformationPermissionHelper nodeInformationPermissionHelper,
                                 KnowledgeRepositoryHelper knowledgeRepositoryHelper,
                                 NodeLogicHelper nodeLogicHelper,
                                 IManagerProvider managerProvider,
                                 ILogProvider logProvider,
                                 ArticleExtend articleExtend,
                                 TyposChecker typosChecker,
                                 NotificationManager notificationManager,
                                 ISiteProvider siteProvider,
                                 SiteHelperBusiness siteHelperBusiness,
                                 IFulltextSearchProvider fulltextSearchProvider,
                                 ICollectionHistoryProvider collectionHistoryProvider,
                                 IDownloadProvider downloadProvider,
                                 UEditorDownHelper uEditorDownHelper,
                                 ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
                                 IPetitionPushHelper petitionPushHelper,
                                 IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider,
                                 IMediaConverterProvider mediaConverterProvider,
                                 IMessageManagerProvider messageManagerProvider,
                                 PurviewHelper purviewHelper,
                                 IIndexInstructionProviderFactory indexInstructionProviderFactory,
                                 ContentManageViewCacheManager contentManageViewCacheManager,
                                 IUserProvider userProvider,
                                 ILogger<ArticleController> logger,
                                 IMediator mediator,
                                 StaticHtmlContentHelper staticHtmlContentHelper,
                                 IServiceScopeFactory serviceScopeFactory,
                                 InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic,
                                 SpecialSectionContentLogic specialSectionContentLogic,
                                 SpecialLogic specialLogic,
                                 SigninLogLogic signinLogLogic,
                                 IPhoneMessageHandleProvider phoneMessageHandleProvider,
                                 TimedPublishCacheLogic timedPublishCacheLogic,
                                 TimedApproveWaitCacheLogic timedApproveWaitCacheLogic,
                                 AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic,
                                 ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
                                 ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
                                 PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
                                 VideoNotApproveOpinionLogic videoNotApproveOpinionLogic)
            : base(logic, articleHistoryLogic, dataExchangeInterfaceLogic, sharedDataLogic, externalCategoryRelationLogic,
                  categorySiteLogic, categoryLogic, categoryRelationLogic, globalDepartmentLogic, dispatchDepartmentLogic,
                  globalDepartmentRelationLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic, statisticalRecordLogic,
                  articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic,
                  videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic,
                  contentNodeLogic, administratorLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, contentExtendFieldLogic,
                  contentMoldLogic, siteLogic, relatedContentRelationLogic, nodeCollectRelationLogic, nodePermissionSetLogic,
                  nodePermissionSetAllRelationLogic, photoLogic, videoLogic, publicInformationLogic, archiveLogic, contentLogic,
                  articleLogic, nodeInformationPermission, nodePermissionSetRelationLogic, baseContentLogicArticle, baseContentLogicHelper,
                  nodeInformationPermissionHelper, knowledgeRepositoryHelper, nodeLogicHelper, managerProvider, articleExtend, notificationManager,
                  siteProvider, siteHelperBusiness, fulltextSearchProvider, collectionHistoryProvider, uEditorDownHelper,
                  contentRouteUrlHelperExtend, petitionPushHelper, knowledgeRepositorySearchProvider, mediaConverterProvider,
                  messageManagerProvider, purviewHelper, indexInstructionProviderFactory, contentManageViewCacheManager,
                  userProvider, logger, mediator, staticHtmlContentHelper, serviceScopeFactory, interfaceAllowDesignatedSiteRelationLogic,
                  specialSectionContentLogic, specialLogic, phoneMessageHandleProvider, timedPublishCacheLogic,
                  timedApproveWaitCacheLogic, siteContentManageConfigLogic, allowCrossMoldPushTargetContentMoldLogic, articleNotApproveOpinionLogic,
                  contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic)
        {
            // Services this class uses itself are kept in fields. Everything else goes straight to
            // the base constructor. Some, such as siteLogic, categoryLogic and contentNodeLogic,
            // go to both.
            this.weiboAccountLogic = weiboAccountLogic;
            this.weiboAccountRelationLogic = weiboAccountRelationLogic;
            this.weiboPushRecordLogic = weiboPushRecordLogic;
            this.dispatchDepartmentLogic = dispatchDepartmentLogic;
            this.siteLogic = siteLogic;
            this.articleTagLogic = articleTagLogic;
            this.nodeInformationPermission = nodeInformationPermission;
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
            this.typosChecker = typosChecker;
            this.siteProvider = siteProvider;
            this.downloadProvider = downloadProvider;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.mediator = mediator;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.articleScoreLogic = articleScoreLogic;
            this.weiboHelper = weiboHelper;
            this.siteContentManageConfigLogic = siteContentManageConfigLogic;
            this.categoryRelationLogic = categoryRelationLogic;
            this.categorySiteLogic = categorySiteLogic;
            this.categoryLogic = categoryLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.nodePermissionSetRelationLogic = nodePermissionSetRelationLogic;
            this.logProvider = logProvider;
            this.siteHelperBusiness = siteHelperBusiness;
            this.signinLogLogic = signinLogLogic;
        }
        #endregion

        #region Override

        /// <summary>
        /// Node id set by Preview, so that base preview code reading SuperordinateId sees the node
        /// the user posted. It stays 0 on other paths, and the property then falls back to the base
        /// value.
        /// </summary>
        private int superordinateId;
        public override int SuperordinateId
        {
            // A positive stored id wins, and zero or less defers to base.SuperordinateId. Example:
            // a preview posting NodeId 17 makes this return 17 for the rest of that request.
            get => superordinateId > 0 ? superordinateId : base.SuperordinateId;
        }

        /// <summary>
        /// 创建内容（原者建议：不需要特别进行SiteId的跨站权限验证，因为添加只可能操作自己当前的SiteId，而Modify和Delete一定要进行SiteId的跨站权限验证）
        /// </summary>
        /// <param name="model">文章实体类</param>
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Create(Article model)
        {
            // A featured image given as an http or https URL is fetched to local storage first,
            // and the stored path replaces the URL. If both download attempts fail, the original
            // URL is kept and DownloadImageExceptionMessage is filled, so CreateSuccessMessage
            // shows a warning.
            model.FeaturedImage = DownloadFeaturedImage(model.FeaturedImage);
            // Element counts are computed on the model before base.Create, so the values are
            // present when the base saves it.
            base.Logic.ComputeElementQuantity(model);

            //调用基类的Create方法
            var result = base.Create(model);

            // The base result is cast to MessageResult. Any non-success message is returned as it
            // is and skips the steps below, all of which work with model.ContentId.
            if (((MessageResult)result).MessageType != MessageType.Success)
            {
                return result;
            }

            // These steps follow a successful base.Create because they read model.ContentId.
            // UpdateSigninLog binds pending sign-in rows to that id before the exclusive cache is
            // set and the sign-in message goes out.
            UpdateSigninLog(model);
            // Records the exclusive flag for this ContentId. Modify repeats the call so that the
            // cache follows later edits of IsExclusive.
            base.Logic.SetExclusiveArticleCache(model.ContentId, model.IsExclusive);
            base.Logic.SendSigninMessage(model.ContentId);

            return result;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="model">实体对象</param>
        [NodePermissionSetPermission("ContentId", Purview = "Edit")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Modify(Article model)
        {
            // Same preparation as Create: the featured image is localised and the element counts
            // recomputed before the base saves the changes.
            model.FeaturedImage = DownloadFeaturedImage(model.FeaturedImage);
            base.Logic.ComputeElementQuantity(model);

            ActionResult result = base.Modify(model);
            // The exclusive-article cache is set from the posted IsExclusive regardless of the
            // MessageType of the base result.
            base.Logic.SetExclusiveArticleCache(model.ContentId, model.IsExclusive);
            return result;
        }

        /// <summary>
        /// 移动端修改文章
        /// </summary>
        /// <param name="model">文章实体对象</param>
        [ModifyAction]
        [NodePermissionSetPermission("ContentId", Purview = "Edit")]
        [HttpPost, ValidateAntiForgeryToken]
        public ActionResult ModifyForPhone(Article model)
        {
            // The phone editor posts a partial article. The stored entity is therefore loaded, and
            // just the fields listed below are copied onto it. Every other column keeps its saved
            // value when base.Modify runs.
            var entity = Logic.GetEntity(model.ContentId);
            if (entity != null)
            {
                entity.Title = model.Title;
                entity.Content = model.Content;
                entity.Intro = model.Intro;
                entity.Keyword = model.Keyword;
                entity.Author = model.Author;
                entity.CopyFrom = model.CopyFrom;
                entity.Status = model.Status;
                entity.Identifier = model.Identifier;
                entity.NodeId = model.NodeId;
                entity.VirtualNodeIds = model.VirtualNodeIds;
            }
            // Counts are recomputed from the merged entity, because Content may have changed in
            // the phone edit.
            base.Logic.ComputeElementQuantity(entity);

            // On failure the phone client gets JSON shaped like { error: message } instead of the
            // message page. On success the base result is returned as it is.
            ActionResult result = base.Modify(entity);
            MessageResult messageResult = (MessageResult)result;
            if (messageResult.MessageType != MessageType.Success)
            {
                var value = new { error = messageResult.Message };
                return this.Json(value);
            }
            return result;
        }

        /// <summary>
        /// 流程审批--移动端修改文章
        /// </summary>
        /// <param name="model">文章实体对象</param>
        /// <returns>视图页</returns>
        [ModifyAction]
        [HttpPost, ValidateAntiForgeryToken]
        [NodePermissionSetPermission("ContentId", Purview = "Edit")]
        public ActionResult AuditProcessModifyForPhone(Article model, bool isRelease = false)
        {
            // Same merge as ModifyForPhone, but this variant also carries AuditProcessStepStatus
            // and leaves Identifier unchanged. The merged entity then goes through the base
            // audit-process modify path, with isRelease passed on.
            var entity = Logic.GetEntity(model.ContentId);
            if (entity != null)
            {
                entity.Title = model.Title;
                entity.Content = model.Content;
                entity.Intro = model.Intro;
                entity.Keyword = model.Keyword;
                entity.Author = model.Author;
                entity.CopyFrom = model.CopyFrom;
                entity.Status = model.Status;
                entity.NodeId = model.NodeId;
                entity.AuditProcessStepStatus = model.AuditProcessStepStatus;
                entity.VirtualNodeIds = model.VirtualNodeIds;
            }
            return AuditProcessModify(entity, isRelease);
        }

        /// <summary>
        /// 批量通过文章
        /// </summary>
        /// <param name="ids">id集合</param>
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchApprove(ICollection<int> ids)
        {
            // The override adds the Audit node-permission attribute for the ids and otherwise uses
            // the base behaviour.
            return base.BatchApprove(ids);
        }

        /// <summary>
        /// 批量不通过文章
        /// </summary>
        /// <param name="ids">id集合</param>
        [NodePermissionSetPermission("ids", Purview = "Audit")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchNotApprove(ICollection<int> ids)
        {
            // Picks the requested articles whose status is not already PendingAudit, so an article
            // already in that state gets no history row. Each Details field is a JSON string
            // shaped like {"NewData":{"Status":P},"OldData":{"Status":S}}. Here P is
            // (int)Status.PendingAudit and S the article's status as read before the change.
            var articles = base.Logic.GetMany(m => ids.Contains(m.ContentId) && m.Status != Status.PendingAudit);
            List<ArticleHistory> histotys = new List<ArticleHistory>();
            foreach (Article item in articles)
            {
                ArticleHistory history = new ArticleHistory
                {
                    SourceId = item.ContentId,
                    Details = $"{{\"NewData\":{{\"Status\":{(int)Status.PendingAudit}}},\"OldData\":{{\"Status\":{(int)item.Status}}}}}",
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };

                histotys.Add(history);
            }
            // The histories are stored in one batch before base.BatchNotApprove changes any
            // status. The OldData values therefore reflect the statuses as they were before this
            // request.
            ArticleHistoryLogic.BatchAdd(histotys);

            // The full ids collection is passed on unfiltered. Articles already in PendingAudit
            // still go through the base operation; they just received no history row above.
            var result = base.BatchNotApprove(ids);

            return result;
        }

        #region 预览

        /// <summary>
        /// 预览
        /// </summary>
        /// <param name="model">文章内容</param>
        [ExcludeActionLog]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Preview(Article model)
        {
            // A null model, or a NodeId that is null or not positive, returns a warning. The
            // lifted comparison null > 0 is false, so a null NodeId also lands here.
            if (model == null || (!(model.NodeId > 0)))
            {
                return WarningMessage($"预览出错，请刷新页面或等待页面加载完成之后再预览！");

            }
            // Must be stored before base.Preview, so that SuperordinateId, as read by the base,
            // resolves to the posted node instead of the base default.
            superordinateId = model.NodeId.Value;

            return base.Preview(model);
        }
        #endregion

        /// <summary>
        /// 文章评分
        /// </summary>
        /// <param name="contentId">内容Id</param>
        [NodePermissionSetPermission("contentId", Purview = "Score")]
        [HttpGet]
        public ActionResult Score(int contentId)
        {
            // showPageSide and pagesourcetype are forwarded unchanged to the ArticleScore redirect
            // below.
            var showPageSide = Request.Query("showPageSide");
            var sourceTypes = Request.Get("pagesourcetype");
            // Looks for a score for this content on the current site. If one is found the user
            // goes to its Modify page with its ScoreId; otherwise to Create with the contentId.
            ArticleScore articleScore = articleScoreLogic.GetEntity(x => x.ContentId == contentId && x.SiteId == SiteContext.Current.SiteId);
            if (articleScore != null)
            {
                return RedirectToAdminAction("Modify", "ArticleScore", new { articleScore.ScoreId, contentId, pagesourcetype = sourceTypes, showPageSide });
            }
            return RedirectToAdminAction("Create", "ArticleScore", new { contentId, pagesourcetype = sourceTypes, showPageSide });
        }
        /// <summary>
        /// 上报组配置消息用于下载
        /// </summary>
        /// <param name="articleIds">文章Id,英文逗号连接 1,2,3</param>
        [ExcludeActionLog]
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public JsonNetResult BatchGetArticles(string articleIds)
        {
            // articleIds is a comma-joined list such as "1,2,3". Each piece goes through
            // Convert.ToInt32, so an empty piece, such as one from a trailing comma, or a
            // non-numeric piece throws a FormatException.
            string[] array = articleIds.Split(',');
            var list = new List<Article>();
            foreach (string item in array)
            {
                int articleId = Convert.ToInt32(item);
                Article article = Logic.GetEntity(articleId);
                // The content URL is built from the route first and then made absolute. The site
                // used is the one that owns the article's node, with
                // siteLogic.GetSiteByDefaultSiteId handed to SiteHelper.GetAbsoluteUrl.
                var url = contentRouteUrlHelperExtend.ContentUrl(article);

                Node node = contentNodeLogic.GetEntity(x => x.NodeId == article.NodeId.Value);
                var site = siteLogic.GetEntity(x => x.SiteId == node.SiteId);
                url = SiteHelper.GetAbsoluteUrl(site, siteLogic.GetSiteByDefaultSiteId, url);

                // LinkUrl is set on the loaded entity in memory for the JSON reply; nothing here
                // saves it.
                article.LinkUrl = url;

                list.Add(article);
            }

            // Six fields are projected. The settings camel-case them as title, author, content,
            // featuredImage, intro and linkUrl, keep null values, skip reference loops and format
            // dates as yyyy-MM-dd.
            var jsonResult = list.Select(a => new { Title = a.Title, Author = a.Author, Content = a.Content, FeaturedImage = a.FeaturedImage, Intro = a.Intro, LinkUrl = a.LinkUrl });
            return new JsonNetResult { Data = jsonResult, Settings = GetJsonSerializerSettings() };
        }

        #region AngularJS请求

        /// <summary>
        /// 创建内容
        /// </summary>
        /// <param name="article">文章内容</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult CreateArticle(Article article, bool isEdit = false)
        {
            // Edit rights on the node decide whether the article may be added at all. Audit rights
            // decide whether the posted status is kept; without them the status is forced to
            // PendingAudit. Example: an editor without Audit who posts Approve gets PendingAudit.
            // The (int) cast needs a non-null NodeId.
            bool isAddPermission = nodeInformationPermissionHelper.AuthorizeByNodeId((int)article.NodeId, "Edit");
            bool isAuditPermission = nodeInformationPermissionHelper.AuthorizeByNodeId((int)article.NodeId, "Audit");
            if (!isAuditPermission)
            {
                article.Status = Status.PendingAudit;
            }
            //添加
            if (!isAddPermission)
            {
                // A bare 0 is the script caller's signal that Edit permission is missing.
                return Json(0);
            }

            // With isEdit set, the node id and flag are echoed back and nothing is saved.
            if (isEdit)
            {
                var newObj = new { NodeId = article.NodeId, IsEdit = isEdit };

                return Json(newObj);
            }

            base.Logic.ComputeElementQuantity(article);
            // BelongSiteId is taken from the current site context, not from the node's site as
            // SendCreateArticle does.
            article.BelongSiteId = SiteContext.Current.SiteId;

            // The node id is kept aside because Node is cleared before BeforeModelSave and
            // Logic.Add. tempNodeId is then reused for the identifier rule and the JSON reply.
            int? tempNodeId = article.NodeId;
            article.Node = null;
            BeforeModelSave(article);
            Logic.Add(article);
            // These calls read article.ContentId, so they follow Logic.Add.
            UpdateSigninLog(article);
            base.Logic.SendSigninMessage(article.ContentId);

            //只有开启了标识自动生成规则，并且配置了生成规则值，才做处理
            if (DynamicSettingModelProperty.IdentifierRuleValue()
                && !string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule))
            {
                // Runs when the dynamic identifier setting is on and IdentifierRule is non-empty.
                // FormatIdentifier fills article.Identifier using the article's node. BatchUpdate
                // then writes just the Identifier column for this ContentId.
                Logic.FormatIdentifier(article, contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(tempNodeId)));

                Logic.BatchUpdate(m => m.ContentId.Equals(article.ContentId), m => new Article()
                {
                    Identifier = article.Identifier
                });
            }

            var currentArticleId = article.ContentId;
            // The route URL is updated after the identifier step, from the article as it stands at
            // that point.
            base.Logic.UpdateContentRouteUrl(article);
            if (article.IsApprove())
            {
                // For an approved article, any cached copy held under this ContentId is cleared.
                baseContentLogicHelper.DeleteContentCache<Article>(article.ContentId);
                var model = Logic.GetEntity(article.ContentId);
            }
            // The reply carries the new ContentId, the original node id and the isEdit flag.
            var newObject = new { ContentId = currentArticleId, NodeId = tempNodeId, IsEdit = isEdit };
            return Json(newObject);
        }

        /// <summary>
        /// 从第三方站点发送文章到内容管理
        /// </summary>
        /// <param name="article">文章实体对象</param>
        [NotSiteConstraintDataPurview]
        [ValidateInput(false)]
        [HttpGet]
        public ActionResult SendCreateArticle(Article article)
        {
            // A third-party article starts as a new create. SourceSiteId is cleared, and the
            // owning site is taken from the target node. The node must exist, because node.SiteId
            // is read directly.
            article.SourceSiteId = null;
            Node node = contentNodeLogic.GetEntity(x => x.NodeId == (int)article.NodeId);
            article.BelongSiteId = node.SiteId;

            // The form is rendered in create state, with NodeId read-only so that the content
            // stays on the target node chosen by the caller.
            ViewBag.IsRefreshNavigation = true;
            ViewBag.EditState = EditState.Create;
            //设置节点字段不可修改
            InjectPropertyDynamicMetadata<int?>(n => n.NodeId, new DynamicPropertySetting() { ReadOnly = true });

            // The edit hook runs first (field metadata, copy-from options, signin guid), then the
            // create hook (default EnabledComment, study legend). The create hook can therefore
            // override what the edit hook set.
            OnEditExecuting(article);
            OnCreateExecuting(article);

            // Default labels are used unless one of the hooks above already set PageTitle.
            if (ViewBag.PageTitle == null)
            {
                ViewBag.ModelDisplayName = "文章";
                ViewBag.PageTitle = "创建文章";
            }

            // A mold with a CreateViewPath gets that view. A null, empty or whitespace path falls
            // back to the shared Create view.
            var contentMold = ContentMoldLogic.GetEntity(x => x.MoldId == node.MoldId);
            //指定单独视图
            if (string.IsNullOrWhiteSpace(contentMold.CreateViewPath))
            {
                return View("Create", article);
            }
            else
            {
                return View(contentMold.CreateViewPath, article);
            }
        }

        /// <summary>
        /// 批量创建文章
        /// </summary>
        /// <param name="article">文章实体对象</param>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult BatchCreateArticle(SendToContentManageViewModel article)
        {
            //判断是否有添加权限
            bool isPermission = nodeInformationPermissionHelper.AuthorizeByNodeId(article.NodeId, "Edit");
            // Edit permission on the target node is checked once for the whole batch. If it fails,
            // Json(0) is returned before ContentList is parsed.
            if (!isPermission)
            {
                return Json(0);
            }
            // Audit permission is also checked once and applied to every item in the loop.
            bool isAuditPermission = nodeInformationPermissionHelper.AuthorizeByNodeId(article.NodeId, "Audit");

            // ContentList is a JSON array of SendToContentManageViewModel. Each element supplies
            // ContentId, title, content, intro, keyword and publish time. Node, status and site
            // come from the outer model and the current context for every item.
            var contentList = JsonConvert.DeserializeObject<List<SendToContentManageViewModel>>(article.ContentList);
            foreach (var item in contentList)
            {
                //添加
                var articles = new Article
                {
                    ContentId = item.ContentId,
                    Title = item.Title,
                    Content = item.Content,
                    Intro = item.Intro,
                    Keyword = item.Keyword,
                    Inputter = SiteContext.Current.Admin.AdministratorName,
                    NodeId = article.NodeId,
                    PublishTime = item.PublishTime,
                    Status = article.Status,
                    CreateTime = DateTime.Now,
                    BelongSiteId = SiteContext.Current.SiteId,
                    UpdateTime = DateTime.Now,
                };
                // An item keeps the batch status when the user holds Audit rights on the node;
                // otherwise it becomes PendingAudit.
                if (!isAuditPermission)
                {
                    articles.Status = Status.PendingAudit;
                }
                // Same save sequence as CreateArticle: counts, Node cleared, BeforeModelSave, then
                // Add. Items are handled one at a time in list order.
                base.Logic.ComputeElementQuantity(articles);
                articles.Node = null;
                BeforeModelSave(articles);
                base.Logic.Add(articles);

                //只有开启了标识自动生成规则，并且配置了生成规则值，才做处理
                if (DynamicSettingModelProperty.IdentifierRuleValue()
                    && !string.IsNullOrEmpty(ContentManageConfig.Instance.IdentifierRule))
                {
                    //文章的标识格式化
                    Logic.FormatIdentifier(articles, contentNodeLogic.GetEntity(x => x.NodeId == Convert.ToInt32(articles.NodeId)));

                    // The identifier rule is applied per item, looking up that item's node.
                    // BatchUpdate writes just the Identifier column.
                    Logic.BatchUpdate(m => m.ContentId.Equals(articles.ContentId), m => new Article()
                    {
                        Identifier = articles.Identifier
                    });
                }
                base.Logic.UpdateContentRouteUrl(articles);
                // This reads the batch status on the outer model, not the item's status, which may
                // have been lowered to PendingAudit above.
                if (article.Status == Status.Approve)
                {
                    baseContentLogicHelper.DeleteContentCache<Article>(articles.ContentId);
                }
            }
            // IsError is false once the loop finishes. Exceptions from any item are not caught
            // here.
            var newJson = new { IsError = false };
            return Json(newJson);
        }

        #endregion

        #region IPlimit

        /// <summary>
        /// 设置IP访问权限
        /// </summary>
        /// <param name="id">实体编号</param>
        [HttpGet]
        public ActionResult SetIPLimit(int id)
        {
            // IPLimit holds a serialized IPLimitViewModel, and an empty value yields a fresh
            // model. The white and black lists are stored encoded and are decoded into ViewBag for
            // display.
            ViewBag.id = id;
            Article model = Logic.GetEntity(id);
            var iPLimitModel = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(model.IPLimit))
            {
                iPLimitModel = IPHelper.DeserializeIPLimit<IPLimitViewModel>(model.IPLimit);
            }
            ViewBag.whiteIPs = IPHelper.GetDecodeIPRange(iPLimitModel.WhiteList);
            ViewBag.blackIPs = IPHelper.GetDecodeIPRange(iPLimitModel.BlackList);

            return View(iPLimitModel);
        }

        /// <summary>
        /// 设置IP访问权限
        /// </summary>
        /// <param name="id">内容Id</param>
        /// <param name="model">视图模型</param>
        [ValidateAntiForgeryToken]
        [DataChanged]
        [HttpPost]
        [NodePermissionSetPermission("id", Purview = "Manage")]
        public ActionResult SetIPLimit(int id, IPLimitViewModel model)
        {
            Article article = Logic.GetEntity(id);

            // oldArticle comes from AutoMapperHelper.AutoMapTo before IPLimit is reassigned. Its
            // IPLimit drives the static-page transitions and the cache update below.
            Article oldArticle = AutoMapperHelper.AutoMapTo<Article, Article>(article);
            var oldIPLimit = new IPLimitViewModel();
            if (!string.IsNullOrEmpty(oldArticle.IPLimit))
            {
                oldIPLimit = IPHelper.DeserializeIPLimit<IPLimitViewModel>(oldArticle.IPLimit);
            }
            // The lists are encoded before serialization, the reverse of the decoding done in the
            // GET action.
            model.WhiteList = IPHelper.GetEncodeIPRang(model.WhiteList);
            model.BlackList = IPHelper.GetEncodeIPRang(model.BlackList);

            article.IPLimit = IPHelper.SerializeIPLimit(model);

            #region 标题

            // The article is saved and its route URL refreshed first, so the static-page and cache
            // steps see the updated article.
            Logic.Modify(article);
            Logic.UpdateContentRouteUrl(article);
            var modelNode = contentNodeLogic.GetEntity((int)article.NodeId);
            string pagesourcetype = Request.Query("pagesourcetype");

            //此处已做了静态化处理
            if (article.IsApprove())
            {
                // For approved articles the static HTML follows the change of limit. Going from no
                // limit (empty IPLimit, or type None) to any limit deletes the static page. Going
                // from a non-None limit to None regenerates it. A change between two non-None
                // types does neither.
                if ((string.IsNullOrEmpty(oldArticle.IPLimit) || oldIPLimit.IPLimitType == IPLimitType.None) && model.IPLimitType != IPLimitType.None)
                {
                    staticHtmlContentHelper.Delete(article, "设置文章IP访问限定");
                }
                else if (oldIPLimit.IPLimitType != IPLimitType.None && model.IPLimitType == IPLimitType.None)
                {
                    //变成无限定之后，重新生成静态内容
                    staticHtmlContentHelper.Add(article, "删除文章IP访问限定");
                }
            }

            var isNone = model.IPLimitType == IPLimitType.None;
            // The cache helper receives the route URL, the old and new serialized limits, the node
            // and content ids, the mold type and whether the new type is None.
            baseContentLogicHelper.SetContentIPLimtCache(article.ContentRouteUrl, oldArticle.IPLimit, article.IPLimit, (int)article.NodeId, article.ContentId, MoldType.Article, isNone);

            #endregion

            //默认回调
            if (pagesourcetype == "MyWorkbench")
            {
                // Requests from the workbench return to ManageMywork for the node's mold. Others
                // go back to the node's manage list, with pagesourcetype kept.
                var contentMold = ContentMoldLogic.GetEntity(x => x.MoldId == (int)modelNode.MoldId);
                return SuccessMessage($"文章IP访问限定", Url.AdminAction("ManageMywork", new { moldId = contentMold.MoldId, pagesourcetype }));
            }

            return SaveSuccessMessage($"文章IP访问限定", Url.AdminAction("manage", new { nodeId = (int)article.NodeId, pagesourcetype }));

        }
        #endregion
        #region 内容校对

        /// <summary>
        /// 内容校对
        /// </summary>
        /// <param name="articleId">文章编号</param>
        /// <param name="isRelease">是否回调发布页面</param>
        /// <param name="status">文章状态，用于跳转到审批页面，传递状态搜索条件，99表示所有</param>
        /// <param name="reserveHtmlTag">是否保留HTML标签</param>
        [HttpGet]
        public ActionResult CheckTyposDetails(int articleId, bool isRelease = false, string status = "99", bool reserveHtmlTag = true)
        {
            Article model = Logic.GetEntity(articleId);

            // Nodes with an audit process send users whose SiteAuthorize result is not
            // SiteUserIdentity.网站管理员 to AuditProcessApprove, passing isRelease. Everyone else goes
            // to Audit, filtered by the status argument.
            var modelNode = contentNodeLogic.GetEntity((int)model.NodeId);
            ViewBag.ApproveUrl = (modelNode.AuditProcessId != null && siteProvider.SiteAuthorize() != SiteUserIdentity.网站管理员) ? Url.AdminAction("AuditProcessApprove", "Article", new { isRelease }) : Url.AdminAction("Audit", "Article", new { Status = status });
            ViewBag.ArticleId = articleId;
            ViewBag.ActualContentId = model.ActualContentId;

            #region 校对
            ViewBag.IsShowTimedPublishModal = Request.Get("isshowtimedpublishmodal");

            // The checker runs on the stored Content, and reserveHtmlTag is forwarded to it. Its
            // result is the view model.
            var typos = typosChecker.Check(model.Content, reserveHtmlTag);

            return View(typos);
            #endregion

        }

        #endregion

        #region 发布微博
        /// <summary>
        /// 推送微博
        /// </summary>
        /// <param name="id">文章ID</param>
        [HttpGet]
        [NotSiteConstraintDataPurview]
        public ActionResult PushWeibo(int id)
        {
            // Builds the push form without returning early. Each failing check assigns
            // errorMessage, so when several fail, the last one assigned is what the view shows.
            Article model = Logic.GetEntity(id);
            string errorMessage = string.Empty;
            var weiboViewModel = new WeiboViewModel();
            if (model == null)
            {
                errorMessage = "推送微博的文章不存在！";
            }
            else
            {
                if (!model.IsApprove())
                {
                    errorMessage = "文章必须是终审通过的才能推送微博！";
                }

                var weiboAccountListItems = weiboAccountLogic.GetAuthorizeWeiboAccountListItems();
                if (!weiboAccountListItems.Any())
                {
                    errorMessage = "不存在微博平台授权或管理员授权通过的微博账号，请联系超级管理员！";
                }
                // The post text is the title followed by a link. For an article without LinkUrl,
                // the subdomain segment is stripped from the content URL and the owning site's
                // base URL is prefixed. For a path-mode site under a subdomain, the foreground
                // scheme and default domain are prefixed as well.
                var subDomain = SiteContext.Current.SiteSubdomain;
                var url = contentRouteUrlHelperExtend.ContentUrl(model);
                if (string.IsNullOrWhiteSpace(model.LinkUrl))
                {
                    if (!string.IsNullOrEmpty(subDomain))
                    {
                        url = url.Replace(subDomain + "/", string.Empty);
                    }
                    var node = contentNodeLogic.GetEntity((int)model.NodeId);
                    var site = siteLogic.GetEntity(node.SiteId);
                    url = siteHelperBusiness.GetSiteUrl(site.SiteId) + url;
                    if (!string.IsNullOrEmpty(subDomain))
                    {
                        if (site.ForegroundAccessMode == ForegroundAccessMode.Path)
                        {
                            url = SiteConfig.Instance.GetForegroundScheme() + "://" + Common.Business.SiteHelper.GetDefaultDomain() + url;
                        }
                    }
                    if (url.Split('.').Length > 3) url = url.Replace("://www.", "://");
                }
                ViewBag.WeiboAccounts = weiboAccountListItems;
                // When LinkUrl is set, the content URL from ContentUrl is used without the
                // rewriting above.
                weiboViewModel.Intro = model.Title + url;
                weiboViewModel.FeaturedImage = model.FeaturedImage;
                weiboViewModel.ArticleId = id;
            }

            ViewBag.SuperordinateId = SuperordinateId;
            ViewBag.ErrorMessage = errorMessage;

            return View(weiboViewModel);
        }

        /// <summary>
        /// 推送微博
        /// </summary>
        /// <param name="model">微博视图模型</param>
        [ModifyAction]
        [HttpPost, ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        public ActionResult PushWeibo(WeiboViewModel model)
        {
            // The POST repeats the account availability check, then requires a non-empty token for
            // the chosen account before anything is sent.
            if (!IsAuthorizePushWeibo())
            {
                return ErrorMessage($"推送微博失败！", "不存在微博平台授权或管理员授权通过的微博账号，请联系超级管理员！");
            }
            //获取微博账号授权码
            string accessToken = weiboAccountLogic.GetWeiboAccountAuthorizationToken(model.WeiboAccountId);
            if (string.IsNullOrEmpty(accessToken))
            {
                return ErrorMessage($"推送微博失败！", "微博账号授权已过期，请通过微博账号管理，重新验证授权！");
            }
            model.AccessToken = accessToken;
            try
            {
                string errorMessage = string.Empty;
                // SendToWeibo reports failure through the ref errorMessage. A non-empty message
                // returns before any push record is written.
                string weiboId = weiboHelper.SendToWeibo(model, ref errorMessage);
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    return ErrorMessage($"推送微博失败！", errorMessage);
                }

                // After a successful send, a record stores the text, image, account, time, current
                // admin and the returned weibo id. The article is then reloaded and flagged
                // PushToWeibo.
                var weiboPushRecord = new WeiboPushRecord
                {
                    Intro = model.Intro,
                    FeaturedImage = model.FeaturedImage,
                    WeiboAccountId = model.WeiboAccountId,
                    PushTime = DateTime.Now,
                    Pusher = SiteContext.Current.Admin.AdministratorName,
                    WeiboId = weiboId
                };
                weiboPushRecordLogic.Add(weiboPushRecord);

                var article = Logic.GetEntity(model.ArticleId);
                article.PushToWeibo = true;
                Logic.Update(article);

            }
            catch (Exception ex)
            {
                // Any exception from sending or saving becomes an error message carrying the
                // exception text.
                return ErrorMessage($"推送微博失败！", ex.Message);
            }

            return SuccessMessage($"推送微博成功！");
        }

        #endregion

        #region 启用评论
        /// <summary>
        /// 启用评论
        /// </summary>
        [NodePermissionSetPermission("id", Purview = "Comment")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult EnableComment(int id, bool isReturnDetails = false)
        {
            var article = Logic.GetEntity(id);
            // Enabling needs the current site's config to allow comments (a missing config counts
            // as disabled) and the article's node to allow comments too.
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            var enabledComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            var sourceType = Request.Get("pagesourcetype");
            if (!enabledComment)
            {
                return WarningMessage("启用评论失败，站点评论功能不可使用，请联系管理员！");
            }
            var node = contentNodeLogic.GetEntity((int)article.NodeId);
            if (!node.EnabledComment)
            {
                return WarningMessage("启用评论失败，该文章的所属节点评论未启用！");
            }
            article.EnabledComment = true;
            Logic.Update(article);
            // With isReturnDetails, the success message points back to Details for this article
            // and keeps pagesourcetype.
            return isReturnDetails
                ? SuccessMessage($"启用评论成功！", Url.AdminAction(nameof(Details), new { id, pagesourcetype = sourceType }))
                : SuccessMessage($"启用评论成功！");
        }
        #endregion

        #region 禁用评论
        /// <summary>
        /// 禁用评论
        /// </summary>
        [NodePermissionSetPermission("id", Purview = "Comment")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult DisableComment(int id, bool isReturnDetails = false)
        {
            var article = Logic.GetEntity(id);
            // Disabling applies the same site and node checks as EnableComment. An article under a
            // node with comments off is therefore refused here too.
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            var enabledComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            var sourceType = Request.Get("pagesourcetype");
            if (!enabledComment)
            {
                return WarningMessage("禁用评论失败，当前站点评论未启用！");
            }
            var node = contentNodeLogic.GetEntity((int)article.NodeId);
            if (!node.EnabledComment)
            {
                return WarningMessage("禁用评论失败，该文章的所属节点评论未启用！");
            }

            article.EnabledComment = false;
            Logic.Update(article);


            return isReturnDetails
                ? SuccessMessage($"禁用评论成功！", Url.AdminAction(nameof(Details), new { id, pagesourcetype = sourceType }))
                : SuccessMessage($"禁用评论成功！");
        }
        #endregion

        #region 批量启用评论
        /// <summary>
        /// 批量启用评论
        /// </summary>
        [NodePermissionSetPermission("ids", Purview = "Comment")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult BatchEnableComment(ICollection<int> ids)
        {
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            var enabledComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            if (!enabledComment)
            {
                return WarningMessage("批量启用评论失败，站点评论功能不可使用，请联系管理员！");
            }

            // Collects the node ids of the requested articles. The batch goes on if at least one
            // of those nodes, in the current site, has comments enabled.
            int?[] articleNodeIds = base.Logic.GetMany(a => ids.Contains(a.ContentId)).Select(n => n.NodeId).ToArray();
            if (!contentNodeLogic.Exists(pi => pi.EnabledComment && pi.SiteId == SiteContext.Current.SiteId && articleNodeIds.Contains(pi.NodeId)))
            {
                return WarningMessage("批量启用评论失败，节点未开启评论！");
            }
            // Only articles whose node has comments enabled are updated. Example: with ids {1,2},
            // article 1 under an enabled node and article 2 under a disabled one, only article 1
            // changes.
            List<int> contentids = base.Logic.GetMany(pi => ids.Contains(pi.ContentId) && pi.Node.EnabledComment).Select(c => c.ContentId).ToList();
            ActionResult result;
            // The controller's BatchUpdate writes EnabledComment for the filtered ids and returns
            // the given success text.
            return result = BatchUpdate(pi => contentids.Contains(pi.ContentId), article => new Article { EnabledComment = true }, "批量启用评论成功！");
        }
        #endregion

        #region 批量禁用评论
        /// <summary>
        /// 批量禁用评论
        /// </summary>
        [NodePermissionSetPermission("ids", Purview = "Comment")]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult BatchDisableComment(ICollection<int> ids)
        {
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            var enabledComment = siteContentManageConfig != null && siteContentManageConfig.EnabledComment;
            if (!enabledComment)
            {
                return WarningMessage("批量禁用评论失败，当前站点评论未启用！");
            }
            // Same node test as BatchEnableComment: at least one requested article's node in this
            // site must allow comments.
            int?[] articleNodeIds = base.Logic.GetMany(a => ids.Contains(a.ContentId)).Select(n => n.NodeId).ToArray();
            if (!contentNodeLogic.Exists(pi => pi.EnabledComment && pi.SiteId == SiteContext.Current.SiteId && articleNodeIds.Contains(pi.NodeId)))
            {
                return WarningMessage("批量禁用评论失败，节点未开启评论！");
            }

            // As in the enable case, articles under nodes with comments disabled are left out of
            // the update.
            List<int> contentids = base.Logic.GetMany(pi => ids.Contains(pi.ContentId) && pi.Node.EnabledComment).Select(c => c.ContentId).ToList();
            return BatchUpdate(pi => contentids.Contains(pi.ContentId), article => new Article { EnabledComment = false }, "批量禁用评论成功！");
        }
        #endregion

        #region 获取文章列表
        /// <summary>
        /// 获取文章列表
        /// </summary>
        [NotSiteConstraintDataPurview]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public ActionResult GetSelectArticleList(PageSearchParameters searchParameters, int nodeId, int moldId = 1)
        {
            // GetNodeIds expands nodeId for the given mold. The predicate keeps articles in those
            // nodes with status Approve, ApproveWait, PendingAudit or Audit. Paging and search
            // come from searchParameters, and GridResult shapes the page for the grid.
            List<int> nodeList = contentNodeLogic.GetNodeIds(nodeId, moldId).ToList();
            Expression<Func<Article, bool>> pridicate = x =>
                (nodeList.Contains((int)x.NodeId)) && (x.Status == Status.Approve || x.Status == Status.ApproveWait || x.Status == Status.PendingAudit || x.Status == Status.Audit);
            IPagedList<Article> models = base.Logic.GetPagedList(searchParameters, pridicate);
            return GridResult.Create(models);
        }
        #endregion

        #region 管理员管理我的工作
        /// <summary>
        /// 管理员管理我的工作
        /// </summary>
        /// <param name="moldId">模型Id</param>
        /// <param name="moldType">指定模型类型</param>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public override ActionResult ManageMyWork(int? moldId = null, int? moldType = null)
        {
            // Tag options for the current site feed the Tags column before the base builds the
            // page. ManageMoldContent and OnManageExecuting build the same list.
            var listTags = articleTagLogic.GetMany(a => a.SiteId == SiteContext.Current.SiteId).ToList();
            var listItems = new List<SelectListItem>();
            foreach (ArticleTag item in listTags)
            {
                listItems.Add(new SelectListItem { Text = item.TagName, Value = item.TagId.ToString() });
            }
            InjectDataSource<ICollection<ArticleTagRelation>>(s => s.Tags, listItems);

            ActionResult result = base.ManageMyWork(moldId, moldType);

            return result;
        }
        #endregion

        #region 管理内容页面

        /// <summary>
        /// Prepares tag options, the comment-permission flags, the Weibo flag and the remuneration
        /// columns before the base renders the mold content page.
        /// </summary>
        [NotSiteConstraintDataPurview]
        [HttpGet]
        public override ActionResult ManageMoldContent(int? moldType, int? moldId, int? nodeId)
        {

            var listTags = articleTagLogic.GetMany(a => a.SiteId == SiteContext.Current.SiteId).ToList();
            var listItems = new List<SelectListItem>();
            foreach (ArticleTag item in listTags)
            {
                listItems.Add(new SelectListItem { Text = item.TagName, Value = item.TagId.ToString() });
            }
            InjectDataSource<ICollection<ArticleTagRelation>>(s => s.Tags, listItems);
            //检查管理员是否开放文章评论权限
            GetArticleCommentPermission();

            // GetArticleCommentPermission above is called for the ViewBag flags it sets; its
            // return value is not used.
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            // With remuneration on, the fee and status columns are unhidden in the grid. Otherwise
            // the fee is removed from grid filter and search, and the status from the filter.
            if (siteContentManageConfig != null && siteContentManageConfig.EnabledRemuneration)
            {
                ViewBag.EnabledRemuneration = true;
                InjectPropertyDynamicMetadata<decimal>(n => n.Remuneration, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", false));//稿费
                InjectPropertyDynamicMetadata<RemunerationStatus>(n => n.RemunerationStatus, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", false));//稿酬状态
            }
            else
            {
                DynamicPropertySetting settings = new DynamicPropertySetting();
                settings.AdditionalValue("GridFilter.IsGridFilter", false);
                settings.AdditionalValue("GridSearch.IsGridSearch", false);
                InjectPropertyDynamicMetadata<decimal>(n => n.Remuneration, settings);//稿费
                InjectPropertyDynamicMetadata<RemunerationStatus>(n => n.RemunerationStatus, new DynamicPropertySetting().AdditionalValue("GridFilter.IsGridFilter", false));//稿酬状态

            }

            ActionResult result = base.ManageMoldContent(moldType, moldId, nodeId);

            return result;
        }
        #endregion

        #region 重写方法

        /// <summary>
        /// 重写SetModelFields
        /// </summary>
        /// <param name="model">文章实体对象</param>
        protected override void SetModelFields(Article model)
        {
            // Tags, PhotosList and ArticleRelatedPhotosListFullUrl are nulled first, so the base
            // SetModelFields receives the model without them.
            model.Tags = null;
            model.PhotosList = null;
            model.ArticleRelatedPhotosListFullUrl = null;
            base.SetModelFields(model);
        }
        /// <summary>
        ///  计算元素的数量
        /// </summary>
        /// <param name="model">文章实体对象</param>
        protected override void ComputeElementQuantity(Article model)
        {
            // Routes the base hook to the logic layer, the same call the actions above make
            // directly.
            base.Logic.ComputeElementQuantity(model);
        }

        /// <summary>
        /// 修改虚拟内容
        /// </summary>
        /// <param name="virtualModel">虚拟内容</param>
        /// <param name="actualModel">实际内容</param>
        protected override void ModifyVirtualContent(Article virtualModel, Article actualModel)
        {
            // A virtual article takes its body from the actual article. Content is copied before
            // the base handles the remaining shared fields.
            virtualModel.Content = actualModel.Content;
            base.ModifyVirtualContent(virtualModel, actualModel);
        }

        #endregion

        #region 覆盖基类过程方法
        /// <summary>
        /// 覆盖基类管理过程方法
        /// </summary>
        protected override void OnManageExecuting(int nodeId)
        {
            //检查管理员是否开放文章评论权限
            GetArticleCommentPermission();
            var listTags = articleTagLogic.GetMany(a => a.SiteId == SiteContext.Current.SiteId).ToList();
            var listItems = new List<SelectListItem>();
            foreach (ArticleTag item in listTags)
            {
                listItems.Add(new SelectListItem { Text = item.TagName, Value = item.TagId.ToString() });
            }
            InjectDataSource<ICollection<ArticleTagRelation>>(s => s.Tags, listItems);
            // NodeId and the Weibo flag go to the view. SecretTips is passed as lowercased text
            // for use in page script.
            ViewBag.NodeId = nodeId;
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            var siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            // Same remuneration column rules as in ManageMoldContent, applied before the base
            // manage hook runs.
            if (siteContentManageConfig != null && siteContentManageConfig.EnabledRemuneration)
            {
                InjectPropertyDynamicMetadata<decimal>(n => n.Remuneration, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", false));//稿费
                InjectPropertyDynamicMetadata<RemunerationStatus>(n => n.RemunerationStatus, new DynamicPropertySetting().AdditionalValue("GridColumn.Hidden", false));//稿酬状态
            }
            else
            {
                DynamicPropertySetting settings = new DynamicPropertySetting();
                settings.AdditionalValue("GridFilter.IsGridFilter", false);
                settings.AdditionalValue("GridSearch.IsGridSearch", false);
                InjectPropertyDynamicMetadata<decimal>(n => n.Remuneration, settings);//稿费
                InjectPropertyDynamicMetadata<RemunerationStatus>(n => n.RemunerationStatus, new DynamicPropertySetting().AdditionalValue("GridFilter.IsGridFilter", false));//稿酬状态
            }

            base.OnManageExecuting(nodeId);
        }


        /// <summary>
        /// 覆盖基类编辑过程方法
        /// </summary>
        /// <param name="model">文章实体对象</param>
        protected override void OnEditExecuting(Article model)
        {
            // Decides whether this is a link article. When an islink request value is present, it
            // is parsed with Convert.ToBoolean, so it must be true or false text, and then ORed
            // with a non-empty LinkUrl. Without it, LinkUrl alone decides. Example: islink=false
            // with a LinkUrl set still yields a link article.
            SiteContentManageConfig siteContentManageConfig = siteContentManageConfigLogic.GetEntity(pi => pi.SiteId == SiteContext.Current.SiteId);
            bool isLink = !string.IsNullOrEmpty(Request.Get("islink")) ? Convert.ToBoolean(Request.Get("islink")) ||
                !string.IsNullOrEmpty(model.LinkUrl) : !string.IsNullOrEmpty(model.LinkUrl);
            // Link articles hide related photos, Content and the comment switch, and mark LinkUrl
            // required with ShowForEdit false. Normal articles hide LinkUrl, require Content, show
            // the comment switch and show related photos when the site config enables them.
            if (isLink)
            {
                InjectPropertyDynamicMetadata<string>(n => n.ArticleRelatedPhotos, new DynamicPropertySetting { ShowForEdit = false });//相关图片集
                InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting { ShowForEdit = false });//内容
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true, ShowForEdit = false });//链接地址
                InjectPropertyDynamicMetadata<bool>(n => n.EnabledComment, new DynamicPropertySetting { ShowForEdit = false });//是否评论

            }
            else
            {
                if (siteContentManageConfig != null && siteContentManageConfig.EnabledRelatedPhotos)
                {
                    InjectPropertyDynamicMetadata<string>(n => n.ArticleRelatedPhotos, new DynamicPropertySetting { ShowForEdit = true });//相关图片集
                }
                else
                {
                    InjectPropertyDynamicMetadata<string>(n => n.ArticleRelatedPhotos, new DynamicPropertySetting { ShowForEdit = false });//相关图片集
                }
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForEdit = false });//链接地址
                InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting { IsRequired = true });//内容
                InjectPropertyDynamicMetadata<bool>(n => n.EnabledComment, new DynamicPropertySetting { ShowForEdit = true });//是否评论

            }
            // The fee and its status are editable when the site config enables remuneration, and
            // hidden from edit otherwise, including when no config exists.
            if (siteContentManageConfig != null && siteContentManageConfig.EnabledRemuneration)
            {
                InjectPropertyDynamicMetadata<decimal>(n => n.Remuneration, new DynamicPropertySetting { ShowForEdit = true });//稿费
                InjectPropertyDynamicMetadata<RemunerationStatus>(n => n.RemunerationStatus, new DynamicPropertySetting { ShowForEdit = true });//稿酬状态
            }
            else
            {
                InjectPropertyDynamicMetadata<decimal>(n => n.Remuneration, new DynamicPropertySetting { ShowForEdit = false });//稿费
                InjectPropertyDynamicMetadata<RemunerationStatus>(n => n.RemunerationStatus, new DynamicPropertySetting { ShowForEdit = false });//稿酬状态
            }
            // For a virtual article (ActualContentId above 0), these fields are explicitly set not
            // hidden.
            if (model.ActualContentId.GetValueOrDefault() > 0)
            {
                InjectPropertyDynamicMetadata<string>(c => c.Author, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata<string>(c => c.Content, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata<string>(c => c.Keyword, new DynamicPropertySetting { Hidden = false });
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { Hidden = false });//链接地址
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { Hidden = false });//内容来源
            }
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            // Comment rights are checked against the content for an existing article (ContentId
            // not 0) and against the node for a new one.
            var modelNode = contentNodeLogic.GetEntity((int)model.NodeId);
            bool added = false;
            if (model.ContentId != 0)
            {
                added = nodeInformationPermissionHelper.AuthorizeByContentId<Article>(model.ContentId, "Comment");
            }
            else
            {
                added = nodeInformationPermissionHelper.AuthorizeByNodeId((int)model.NodeId, "Comment");
            }
            //节点未启用评论&文章未启用评论则不显示启用评论
            if (modelNode != null && (!(modelNode.EnabledComment && siteContentManageConfig != null && siteContentManageConfig.EnabledComment) || !(added)) && !(isLink))
            {
                // For non-link articles with a known node, the switch is read-only when the node
                // or site disallows comments, the site config is missing, or the user lacks
                // Comment rights. Example: node and site allow comments but Comment permission is
                // missing, so the switch is read-only.
                InjectPropertyDynamicMetadata<bool>(c => c.EnabledComment, new DynamicPropertySetting { ReadOnly = true });//是否评论
            }
            InjectPropertyDynamicMetadata<string>(c => c.FeaturedImage, new DynamicPropertySetting { ShowForEdit = true });
            // Whether CopyFrom and Author are required follows ContentManageConfig, and the
            // CopyFrom flag is also passed to the view.
            InjectPropertyDynamicMetadata<string>(c => c.CopyFrom, new DynamicPropertySetting() { IsRequired = ContentManageConfig.Instance.ContentSourceRequired });
            InjectPropertyDynamicMetadata<string>(c => c.Author, new DynamicPropertySetting() { IsRequired = ContentManageConfig.Instance.ContentAuthorRequired });
            ViewBag.ContentSourceRequired = ContentManageConfig.Instance.ContentSourceRequired;

            // The base hook runs after these injections and before the copy-from list, so the
            // settings above are in place when it runs.
            base.OnEditExecuting(model);

            #region 来源设置
            // The initial true is always replaced, because InitMoldFields assigns IsPermission
            // through its out parameter.
            bool IsPermission = true;

            //初始化文章模型权限
            InitMoldFields(model, out IsPermission);


            if (!isLink)
            {
                if (IsPermission)
                {
                    // When ShowContentOutside is off, an empty-valued placeholder option comes
                    // first. ContentSources is split on CRLF, blank lines are skipped, and the
                    // option equal to CopyFrom is selected. Example: "A\r\n\r\nB" with CopyFrom
                    // "B" gives the placeholder, A, then B selected.
                    ViewBag.ShowContentOutside = ContentManageConfig.Instance.ShowContentOutside;
                    var contentSources = ContentManageConfig.Instance.ContentSources;
                    var listItems = new List<SelectListItem>();
                    //默认可输入一个空值 ，用户可以忽略
                    if (!ViewBag.ShowContentOutside)
                    {
                        SelectListItem list = new SelectListItem();
                        list.Text = "请选择";
                        list.Value = "";
                        listItems.Add(list);
                    }
                    if (contentSources != null)
                    {
                        // The split uses "\r\n" alone, so sources separated only by "\n" stay
                        // together as one option.
                        var sourcesList = ContentManageConfig.Instance.ContentSources.Split(new string[] { "\r\n" }, StringSplitOptions.None).ToList();
                        foreach (string item in sourcesList)
                        {
                            if (item.Trim() == string.Empty) continue;

                            var selectListItem = new SelectListItem();
                            selectListItem.Text = item;
                            selectListItem.Value = item;
                            if (!string.IsNullOrWhiteSpace(model.CopyFrom) && model.CopyFrom == item)
                            {
                                selectListItem.Selected = true;
                            }
                            listItems.Add(selectListItem);
                        }
                    }
                    // A null or whitespace CopyFrom is normalised to an empty string, which
                    // matches the placeholder's empty value.
                    if (string.IsNullOrWhiteSpace(model.CopyFrom))
                    {
                        model.CopyFrom = "";
                    }
                    // ViewBag.ActualContent is false for a virtual article and true otherwise.
                    if (model.ActualContentId.GetValueOrDefault() > 0)
                    {
                        ViewBag.ActualContent = false;
                    }
                    else
                    {
                        ViewBag.ActualContent = true;
                    }
                    ViewData["CopyFromSelectList"] = listItems;
                }
                ViewBag.CopyFromPermission = IsPermission;
            }

            #endregion
            // A fresh guid is issued for each edit page. UpdateSigninLog later reads a SigninGuid
            // request value to find the sign-in rows created under it.
            ViewBag.SigninGuid = Guid.NewGuid().ToString();
        }

        /// <summary>
        /// 覆盖基类创建过程方法
        /// </summary>
        /// <param name="model">文章实体对象</param>
        protected override void OnCreateExecuting(Article model)
        {
            //根据节点是否开启评论功能进行判断
            if (model.NodeId > 0)
            {
                // A new article gets comments on when the node enables comments and also defaults
                // content comments on. A missing node gives false, and a NodeId of zero or null
                // leaves the posted value.
                var node = contentNodeLogic.GetEntity((int)model.NodeId);
                //注意要判断节点是否开启评论及是否默认开启内容评论
                model.EnabledComment = node?.EnabledComment == true && (node?.DefaultEnabledContentComment ?? false);
            }

            base.OnCreateExecuting(model);
            // ShowStudyLegend runs after the base hook, so its study-time setting is added on top
            // of the base metadata.
            ShowStudyLegend(model);
        }

        /// <summary>
        /// 覆盖基类的ModifyExexuting方法
        /// </summary>
        protected override void OnModifyExecuting(Article model)
        {
            // Modify and Details both add the study legend after their own setup.
            base.OnModifyExecuting(model);
            ShowStudyLegend(model);
        }

        /// <summary>
        /// 覆盖详细内容页方法
        /// </summary>
        protected override void OnDetailsExecuting(Article model)
        {
            GetArticleCommentPermission();
            // Here link status depends on LinkUrl alone, not on the islink request value used by
            // OnEditExecuting. The two branches below mirror each other's display flags.
            bool isLink = !string.IsNullOrEmpty(model.LinkUrl);
            if (isLink)
            {
                InjectPropertyDynamicMetadata<string>(n => n.ArticleRelatedPhotos, new DynamicPropertySetting { ShowForDisplay = false });//相关图片集
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });//链接地址
                InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting { ShowForDisplay = false });//文章内容
                InjectPropertyDynamicMetadata<bool>(n => n.EnabledComment, new DynamicPropertySetting { ShowForDisplay = false });//是否评论
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = false });//内容来源
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });//历史id
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });//外部同步状态

            }
            else
            {
                InjectPropertyDynamicMetadata<string>(n => n.ArticleRelatedPhotos, new DynamicPropertySetting { ShowForDisplay = true });//相关图片集
                InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });//链接地址
                InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting { ShowForDisplay = true });//文章内容
                InjectPropertyDynamicMetadata<bool>(n => n.EnabledComment, new DynamicPropertySetting { ShowForDisplay = true });//是否评论
                InjectPropertyDynamicMetadata<string>(n => n.CopyFrom, new DynamicPropertySetting { ShowForDisplay = true });//内容来源
                InjectPropertyDynamicMetadata<int>(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });//历史id
                InjectPropertyDynamicMetadata<ExternalSyncStatus>(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });//外部同步状态

            }
            // Weibo availability and SecretTips are set for the details view before the study
            // legend and the base hook.
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo();
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
            ShowStudyLegend(model);
            base.OnDetailsExecuting(model);
        }

        #endregion

        #region 辅助方法

        /// <summary>
        /// 显示否为学习素材对应的控件
        /// </summary>
        /// <param name="model">文章实体对象</param>
        private void ShowStudyLegend(Article model)
        {
            //将默认的新闻节点的是否为研学素材的值为checked
            if (!model.IsStudyMaterial && model.NodeId > 0)
            {
                // An article not yet marked as study material, but with a positive NodeId, takes
                // its node's IsStudyNode flag as its default.
                model.IsStudyMaterial = contentNodeLogic.GetEntity((int)model.NodeId).IsStudyNode;
            }

            if (model.IsStudyMaterial)
            {
                // Once IsStudyMaterial is true, the study time field is shown for editing.
                InjectPropertyDynamicMetadata<int?>(m => m.StudyMaterialTime, dy => dy.ShowForEdit = true);
            }
        }

        /// <summary>
        /// 序列化设置
        /// </summary>
        private JsonSerializerSettings GetJsonSerializerSettings()
        {
            // Used by BatchGetArticles. The settings ignore reference loops, include nulls, write
            // dates as yyyy-MM-dd and camel-case property names.
            return new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Include,
                DateFormatString = "yyyy-MM-dd",
                ContractResolver = new Newtonsoft.Json.Serialization.CamelCasePropertyNamesContractResolver()
            };
        }

        /// <summary>
        /// 下载首页图片
        /// </summary>
        /// <param name="featuredImage">图片路径</param>
        private string DownloadFeaturedImage(string featuredImage)
        {
            if (!string.IsNullOrEmpty(featuredImage))
            {
                if (featuredImage.ToLower().IndexOf("http://", StringComparison.Ordinal) == 0 ||
                    featuredImage.ToLower().IndexOf("https://", StringComparison.Ordinal) == 0)
                {
                    DownloadResult result = DownloadImage(featuredImage);

                    if (result.IsSuccess)
                    {
                        return result.Path;
                    }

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

            // Non-URL values, empty values and failed downloads all return the input unchanged.
            return featuredImage;
        }

        /// <summary>
        /// 下载图片
        /// </summary>
        /// <param name="url">下载图片的地址</param>
        /// <returns>下载图片成功或失败</returns>
        private DownloadResult DownloadImage(string url)
        {
            // Starts as a failure, so an exception leaves IsSuccess false. The exception text with
            // its URL replaces any earlier DownloadImageExceptionMessage, which the
            // success-message builders then show as a warning.
            var result = new DownloadResult { IsSuccess = false };

            try
            {
                result = downloadProvider.DownloadImage(url, "ArticleFeaturedImage");
            }
            catch (Exception e)
            {
                DownloadImageExceptionMessage = new StringBuilder("首页图片下载失败：" + url + "，异常原因：" + e.Message).AppendLine().ToString();
            }

            return result;
        }

        /// <summary>
        /// 验证是否有推送微博权限
        /// </summary>
        /// <returns>有推送微博权限返回True，无权限则返回False</returns>
        private bool IsAuthorizePushWeibo()
        {
            // An account qualifies when it is authorized, belongs to the current site, has an
            // unexpired token and is in state Normal. A non-null id list from the relation logic
            // further limits the accounts to those ids; a null list adds no limit.
            Expression<Func<WeiboAccount, bool>> predicate = x => x.IsAuthorize && x.SiteId == SiteContext.Current.SiteId && x.AccessTokenExpiresDate.Value > DateTime.Now && x.WeiboAccountState == WeiboAccountState.Normal;
            var authorizedWeiboAccountIds = weiboAccountRelationLogic.GetAuthorizedWeiboAccountIds();
            if (authorizedWeiboAccountIds != null)
            {
                predicate = predicate.And(x => authorizedWeiboAccountIds.Contains(x.WeiboAccountId));
            }
            return weiboAccountLogic.Exists(predicate);
        }

        /// <summary>
        /// 获取评论权限
        /// </summary>
        private bool GetArticleCommentPermission()
        {
            //检查管理员是否开放文章评论权限
            bool openArticleCommentPermission;
            // Super admins and users whose SiteAuthorize result is SiteUserIdentity.网站管理员 get the
            // permission outright. Others need one of this module's site permission sets for
            // ArticleComment/ViewComment.
            if (SiteContext.Current.Admin.IsSuperAdmin || siteProvider.SiteAuthorize() == SiteUserIdentity.网站管理员)
            {
                openArticleCommentPermission = true;
            }
            else
            {
                var sitePermissionSets = siteProvider.GetSitePermissionSetIds(ModuleName, "ArticleComment", "ViewComment");
                openArticleCommentPermission = SiteContext.Current.Admin.HasSitePermissionSet(sitePermissionSets);
            }
            ViewBag.ArticleCommentPermission = openArticleCommentPermission;//用于前台操作按钮的隐藏
            // The same result is stored twice: as a bool for the view, and as lowercased text for
            // grid script.
            ViewBag.OpenArticleComment = openArticleCommentPermission.ToString().ToLower();//用于前台Grid显示事件的验证
            return openArticleCommentPermission;
        }

        /// <summary>
        /// 更新签收记录
        /// </summary>
        /// <param name="model">文章实体对象</param>
        private void UpdateSigninLog(Article model)
        {
            // Sign-in rows created under this guid and not yet bound to content (ContentId null or
            // 0) are bound to the saved article, taking its deadline and title. They are enabled
            // just when the article's status is Approve. The article is then set to BeginSignin.
            // With no matching rows, nothing changes.
            string guid = Request.Get("SigninGuid");
            bool enabled = model.Status == Status.Approve;
            if (signinLogLogic.Exists(v => v.Guid == guid && (v.ContentId == null || v.ContentId == 0)))
            {
                signinLogLogic.BatchUpdate(v => v.Guid == guid && (v.ContentId == null || v.ContentId == 0), v => new SigninLog
                {
                    ContentId = model.ContentId,
                    SigninDeadlines = model.SigninDeadlines,
                    Title = model.Title,
                    Enabled = enabled
                });
                Logic.BatchUpdate(x => x.ContentId == model.ContentId, x => new Article
                {
                    SigninSchedule = SigninSchedule.BeginSignin
                });
            }
        }
        #endregion

        #region 成功提示

        /// <summary>
        /// 创建成功的提示信息
        /// </summary>
        /// <param name="model">文章实体对象</param>
        [NotSiteConstraintDataPurview]
        protected override ActionResult CreateSuccessMessage(Article model)
        {
            // Looks up the article's node and mold. When DisplayOnFront holds, the user goes to
            // the status list for the article's status and mold; otherwise to the mold's manage
            // URL. A non-empty DownloadImageExceptionMessage turns either success into a warning
            // carrying that text.
            Node modelNode = contentNodeLogic.GetEntity((int)model.NodeId);
            ContentMold contentMold = ContentMoldLogic.GetEntity((int)modelNode.MoldId);

            if (Logic.DisplayOnFront(model))
            {
                var statusListUrl = Url.AdminAction("ManageStatusList", new { status = model.Status, moldId = (int)modelNode.MoldId });
                if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
                {
                    return WarningMessage("创建" + contentMold.MoldName + "成功，部分外链图片下载失败，图片保留原地址！", DownloadImageExceptionMessage, statusListUrl);
                }
                return SuccessMessage("创建" + contentMold.MoldName + "成功！", statusListUrl);
            }

            var manageUrl = GenerateUrlToManage((int)modelNode.MoldId, 0);
            if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
            {
                return WarningMessage("创建" + contentMold.MoldName + "成功，部分外链图片下载失败，图片保留原地址！", DownloadImageExceptionMessage, manageUrl);
            }
            return SuccessMessage("创建" + contentMold.MoldName + "成功！", manageUrl);
        }

        /// <summary>
        /// 修改成功的提示信息
        /// </summary>
        /// <param name="model">文章实体对象</param>
        /// <param name="nodeId">节点Id</param>
        [NotSiteConstraintDataPurview]
        protected ActionResult ModifySuccessMessage(Article model, int nodeId = 0)
        {
            var state = Request.Query("status");
            Node modelNode = null;
            // The node comes from nodeId when model.NodeId is null and nodeId is non-zero, and
            // from model.NodeId otherwise.
            if (!model.NodeId.HasValue && nodeId != 0)
            {
                modelNode = contentNodeLogic.GetEntity(nodeId);
            }
            else
            {
                modelNode = contentNodeLogic.GetEntity((int)model.NodeId);
            }
            ContentMold contentMold = ContentMoldLogic.GetEntity(x => x.MoldId == (int)modelNode.MoldId);

            string pagesourcetype = Request.Get("pagesourcetype");

            //工作台传递了页面参数类型
            if (pagesourcetype == "MyWorkbench")
            {
                // Redirects are checked in order: workbench first, which ignores the image
                // warning; then the status list when a status query value exists; then the manage
                // URL. Example: status=2 in the query goes to ManageStatusList with status 2.
                return SuccessMessage($"修改" + contentMold.MoldName + "成功！", Url.AdminAction("ManageMywork", new { moldId = contentMold.MoldId, pagesourcetype }));
            }

            if (!string.IsNullOrEmpty(state))
            {
                var statusListUrl = Url.AdminAction("ManageStatusList", new { status = state, moldId = contentMold.MoldId, pagesourcetype });
                if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
                {
                    return WarningMessage("修改" + contentMold.MoldName + "成功，部分外链图片下载失败，图片保留原地址！", DownloadImageExceptionMessage, statusListUrl);
                }
                return SuccessMessage($"修改" + contentMold.MoldName + "成功！", statusListUrl);
            }

            var modifyUrl = GenerateUrlToManage((int)modelNode.MoldId, 0);

            string isPhoneRequest = Request.Get("isPhoneRequest");
            // A non-empty isPhoneRequest value is appended to the manage URL as an extra query
            // parameter.
            if (!string.IsNullOrEmpty(isPhoneRequest))
            {
                modifyUrl = modifyUrl + "&isPhoneRequest=" + isPhoneRequest;
            }

            if (!string.IsNullOrEmpty(DownloadImageExceptionMessage))
            {
                return WarningMessage("修改" + contentMold.MoldName + "成功，部分外链图片下载失败，图片保留原地址！", DownloadImageExceptionMessage, modifyUrl);
            }

            //默认回调
            return SuccessMessage($"修改" + contentMold.MoldName + "成功！", modifyUrl);

        }

        #endregion
        #endregion
    }
}
