/*
 * Serves the admin screens that turn existing articles into study materials, list them with their
 * study time, change that time and take articles back out of the study set. Marking and unmarking
 * never create or delete articles: each action only writes the IsStudyMaterial flag and
 * StudyMaterialTime on Article rows, singly or through Logic.BatchUpdate. Listing runs through the
 * overridden GetList, which builds its filter from SetListRules and the current site and fills
 * missing times from the node's default. Node context comes from the "nodeId" request value
 * through GetNodeId, where 0 means no particular node. Most shared behaviour, permissions and
 * message helpers come from BaseContentController, and this class overrides only the pieces that
 * must act on the study-material flag.
 */
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.Business;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.WebGrid;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using System.Web;
using DradeZo.Foundation.Search;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Security;
using System;
using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Infrastructure.StandardData;
using DradeZo.Modules.Common.PetitionPush;
using DradeZo.Modules.Common.Business;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using Microsoft.Extensions.Logging;
using MediatR;
using Microsoft.Extensions.DependencyInjection;


namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// Specialises the generic article controller for study materials by overriding Manage,
    /// GetList, Delete, BatchDelete, SetListRules and OnManageExecuting, so the inherited article
    /// screens work on the study-material flag instead of on whole article rows.
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class StudyMaterialController : BaseContentController<Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        /// <summary>
        /// Resolves node site ids, study node lists, single nodes and not-yet-selected content for
        /// the pickers and list filters.
        /// </summary>
        private readonly IContentManageProvider contentManageProvider;
        /// <summary>
        /// Used by OnManageExecuting to read whether the current node is a study node.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        /// <summary>
        /// Builds the front-end link shown as FrontUrl in each list row.
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;
        /// <summary>
        /// Supplies the default study-material time shown on the manage page.
        /// </summary>
        private readonly IStudyRecordManageProvider studyRecordManageProvider;

        /// <summary>
        /// Passes almost every dependency straight to the base controller and keeps four of them
        /// locally for the study-material actions.
        /// </summary>
        public StudyMaterialController(ArticleLogic logic, ArticleHistoryLogic articleHistoryLogic,
           DataExchangeInterfaceLogic dataExchangeInterfaceLogic, SharedDataLogic sharedDataLogic, ExternalCategoryRelationLogic externalCategoryRelationLogic, CategorySiteLogic categorySiteLogic, CategoryLogic categoryLogic, CategoryRelationLogic categoryRelationLogic,
           GlobalDepartmentLogic globalDepartmentLogic, GlobalDepartmentRelationLogic globalDepartmentRelationLogic, TemporaryPreviewDataLogic temporaryPreviewDataLogic, NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic, StatisticalRecordLogic statisticalRecordLogic,
           ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic, ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic, PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic,
           VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic, PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic,
           ArticleScoreLogic articleScoreLogic, WeiboAccountLogic weiboAccountLogic, WeiboAccountRelationLogic weiboAccountRelationLogic, WeiboPushRecordLogic weiboPushRecordLogic, WeiboHelper weiboHelper, SiteContentManageConfigLogic siteContentManageConfigLogic, DispatchDepartmentLogic dispatchDepartmentLogic, NodeLogic contentNodeLogic,
           AdministratorLogic administratorLogic, FieldPermissionLogic fieldPermissionLogic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic,
           ArticleTagLogic articleTagLogic, RelatedContentRelationLogic relatedContentRelationLogic, NodeCollectRelationLogic nodeCollectRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic,
           VideoLogic videoLogic, ArticleLogic articleLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentLogic contentLogic, PhotoLogic photoLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
           NodeInformationPermission nodeInformationPermission, BaseContentLogic<Article> baseContentLogicArticle, BaseContentLogicHelper baseContentLogicHelper,
           NodeInformationPermissionHelper nodeInformationPermissionHelper, KnowledgeRepositoryHelper knowledgeRepositoryHelper, NodeLogicHelper nodeLogicHelper, IManagerProvider managerProvider, ILogProvider logProvider
            , DradeZo.Modules.ContentManage.Services.ArticleExtend articleExtend, TyposChecker typosChecker, NotificationManager notificationManager, ISiteProvider siteProvider, SiteHelperBusiness siteHelperBusiness,
           IFulltextSearchProvider fulltextSearchProvider, ICollectionHistoryProvider collectionHistoryProvider,IDownloadProvider downloadProvider, UEditorDownHelper uEditorDownHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IPetitionPushHelper petitionPushHelper, IKnowledgeRepositorySearchProvider knowledgeRepositorySearchProvider, IMediaConverterProvider mediaConverterProvider, IMessageManagerProvider messageManagerProvider, PurviewHelper purviewHelper
            , IIndexInstructionProviderFactory indexInstructionProviderFactory, ContentManageViewCacheManager contentManageViewCacheManager, IUserProvider userProvider
           , ILogger<ArticleController> logger, IMediator mediator, StaticHtmlContentHelper staticHtmlContentHelper, IServiceScopeFactory serviceScopeFactory, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic, SpecialSectionContentLogic specialSectionContentLogic, SpecialLogic specialLogic, SigninLogLogic signinLogLogic
            , IPhoneMessageHandleProvider phoneMessageHandleProvider, IStudyRecordManageProvider studyRecordManageProvider,
            IContentManageProvider contentManageProvider, DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish.TimedPublishCacheLogic timedPublishCacheLogic,
            DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedApproveWait.TimedApproveWaitCacheLogic timedApproveWaitCacheLogic,
            AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic
            , ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic)
           : base(logic, articleHistoryLogic, dataExchangeInterfaceLogic, sharedDataLogic, externalCategoryRelationLogic, categorySiteLogic, categoryLogic, categoryRelationLogic, globalDepartmentLogic, dispatchDepartmentLogic, globalDepartmentRelationLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic, statisticalRecordLogic, articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, administratorLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, contentExtendFieldLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic, nodeCollectRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic, photoLogic, videoLogic, publicInformationLogic, archiveLogic, contentLogic, articleLogic, nodeInformationPermission, nodePermissionSetRelationLogic, baseContentLogicArticle, baseContentLogicHelper, nodeInformationPermissionHelper, knowledgeRepositoryHelper, nodeLogicHelper, managerProvider,  articleExtend, notificationManager, siteProvider, siteHelperBusiness, fulltextSearchProvider, collectionHistoryProvider, uEditorDownHelper, contentRouteUrlHelperExtend, petitionPushHelper, knowledgeRepositorySearchProvider, mediaConverterProvider, messageManagerProvider, purviewHelper, indexInstructionProviderFactory, contentManageViewCacheManager, userProvider, logger, mediator, staticHtmlContentHelper, serviceScopeFactory, interfaceAllowDesignatedSiteRelationLogic, specialSectionContentLogic, specialLogic, phoneMessageHandleProvider, timedPublishCacheLogic, timedApproveWaitCacheLogic, siteContentManageConfigLogic, allowCrossMoldPushTargetContentMoldLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic)
        {
            // The base receives the same contentNodeLogic instance, so both levels read nodes
            // through one object.
            this.nodeLogic = contentNodeLogic;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.studyRecordManageProvider = studyRecordManageProvider;
            this.contentManageProvider = contentManageProvider;
        }

        /// <summary>
        /// 资料导航条
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult Navigation()
        {
            // Renders the navigation bar view with no model or view data.
            return View();
        }

        /// <summary>
        /// 添加相关资料
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public ActionResult RelatedStudyMaterial()
        {
            // The value read here is the "contentType" request parameter, handed to the view as
            // the mold type for the picker.
            var returnUrl = Request.Get("contentType");
            ViewBag.MoldType = returnUrl;
            return View();
        }

        
        /// <summary>
        /// 选择文章为资料
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AllActionLog("选择学习资料")]
        public ActionResult RelatedStudyMaterial(int nodeId, string ids )
        {
            // The default time arrives as a separate request value, not as an action parameter, so
            // it is parsed by hand below.
            var setDefaultMaterialTime = Request.Get("setDefaultMaterialTime");
            // Turns a comma-separated id string such as "3,7" into the sequence {3, 7}; every
            // entry goes through int.Parse, so a non-numeric entry throws a FormatException.
            var articleList = ids.Split(',').Select(i => int.Parse(i));
           
            int siteId = contentManageProvider.GetNodeSiteId(nodeId);
            // One parsed time is applied to every selected article, e.g. "45" gives all ids the
            // value 45.
            var defaultStudyTime = int.Parse(setDefaultMaterialTime);
            // A single batch update flags every listed ContentId as study material and overwrites
            // any earlier time with the default.
            Logic.BatchUpdate(o => articleList.Contains(o.ContentId), article => new Article { IsStudyMaterial = true, StudyMaterialTime = defaultStudyTime });
            // The success message sends the user back to Manage for the same node so the newly
            // flagged articles show up in the list.
            return CreateSuccessMessage(GetModelDisplayName(typeof(StudySetContentStudyMaterialViewModel)), Url.AdminAction("Manage", new { nodeId = nodeId }), false);
            
        }

        /// <summary>
        /// 选中资料批量设置资料时间弹窗
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="materialTime"></param>
        /// <param name="nodeId"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult BatchSetStudyMaterialTimeModal(string ids, int materialTime,int nodeId)
        {
            // An empty or blank id string skips the update entirely but still falls through to the
            // success message.
            if (!string.IsNullOrWhiteSpace(ids))
            {
                IEnumerable<int> idList = ids.Split(',').Select(i => int.Parse(i));
                // Only StudyMaterialTime is written; the IsStudyMaterial flag of the selected rows
                // is left as it is.
                Logic.BatchUpdate(a => idList.Contains(a.ContentId), a => new Article { StudyMaterialTime = materialTime });
            }

            return ModifySuccessMessage(GetModelDisplayName(typeof(StudySetContentStudyMaterialViewModel)), Url.AdminAction("Manage", new { nodeId = nodeId }), false);
        }

        /// <summary>
        /// Opens the picker for content that is not yet study material; mold id defaults to 0 and
        /// mold type to null when the request omits them.
        /// </summary>
        [HttpGet]
        public ActionResult SetContentMaterialRelation(int nodeId,int moldId=0 ,string moldType = null)
        {
            ViewBag.NodeId = nodeId;
            ViewBag.MoldId = moldId;
            ViewBag.MoldType = moldType;
            // The empty view model only gives the view its column metadata; the rows come from
            // GetContentMaterialRelationList.
            return View(new StudySetContentStudyMaterialViewModel());
        }

        /// <summary>
        /// 获取非资料文章列表
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [AdminAuthorize("Manage")]
        public ActionResult GetContentMaterialRelationList(PageSearchParameters searchParameters)
        {
            // Reads the node from the lower-case "nodeid" request value with int.Parse, so a
            // missing value throws before any query runs.
            var nodeId = int.Parse(Request.Get("nodeid"));
            var moldType = Request.Get("moldType");
            List<(int, int, string)> getNotInListContentInfoList;
            int totalRecord;
            // The provider returns tuples of (id, second value, title) for content not yet in the
            // list, and writes the unpaged match count to totalRecord.
            getNotInListContentInfoList = contentManageProvider.GetNotInListContentInfo(nodeId, moldType, searchParameters,out totalRecord);

            List<StudySetContentStudyMaterialViewModel> resultList = new List<StudySetContentStudyMaterialViewModel>();
            foreach (var i in getNotInListContentInfoList)
            {
                // Each row copies the first tuple element as ContentId and the third as Title, and
                // tags it with the requested node.
                resultList.Add(new StudySetContentStudyMaterialViewModel
                {
                    ContentId = i.Item1,
                    Title = i.Item3,
                    NodeId = nodeId
                });
            }
            var gr = new GridResult();
            gr.SetDataSource(resultList);
            // Page count is the ceiling of total over page size, e.g. 21 records at 10 per page
            // give 3 pages; zero records give 0 pages without dividing.
            gr.PageCount = totalRecord > 0 ? (int)Math.Ceiling(totalRecord * 1.0 / searchParameters.PageSize) : 0;
            gr.PageIndex = searchParameters.PageIndex;
            gr.TotalItemCount = totalRecord;
            return gr;
        }

        #region 学习资料管理

        /// <summary>
        /// 资料管理界面
        /// </summary>
        /// <returns></returns>
        [HttpGet]
        public override ActionResult Manage()
        {
            // SuperordinateId comes from the base controller and identifies the node the page was
            // opened for.
            int nodeId = SuperordinateId;

            ViewBag.SuperordinateId = nodeId;
            ViewBag.ModelDisplayName = GetModelDisplayName();
            // Keeps a page title already set elsewhere and uses the study-material title only as a
            // fallback.
            if (ViewBag.PageTitle == null)
                ViewBag.PageTitle = "学习资料管理";
            ViewData["Page::SuperordinateName"] = ModelTypeData.GetSuperordinateIdName();
            // Must run before the view is returned because the view reads NodeId, IsStudyNode and
            // DefaultTime from ViewBag.
            OnManageExecuting(nodeId);
            return View(new StudyMaterialViewModel());
        }

        /// <summary>
        /// 资料列表
        /// </summary>
        /// <param name="searchParameters"></param>
        /// <param name="gridActionPurviews"></param>
        /// <returns></returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [NotSiteConstraintDataPurview]
        [AdminAuthorize("BaseContent", "Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters, [ModelBinder(typeof(GridActionPurviewModelBinder))]ICollection<string> gridActionPurviews)
        {
            // A node id of 0 means the list is not restricted to one node.
            var nodeId = GetNodeId();
            var siteId = SiteContext.Current.SiteId;
            var nodeIdList = contentManageProvider.GetNodeIdList(SiteContext.Current.SiteId);
            // Adds an equality rule on NodeId to the search constraint passed to
            // Logic.GetPagedList, creating the constraint first when the request sent none.
            if (nodeId != 0)
            {
                if (searchParameters.Where == null)
                {
                    searchParameters.Where = new SearchConstraint();
                }
                searchParameters.Where.AddRule("NodeId", nodeId, ConditionalOperator.Equal);

            }
            // SetListRules supplies the study-material and title conditions, and the site
            // condition is appended so only articles owned by the current site are returned.
            Expression<Func<Article, bool>> rules = SetListRules(searchParameters);
            rules = rules.And(o => o.BelongSiteId == siteId);
            var models = Logic.GetPagedList(searchParameters, rules);

            // Row-level operation permissions are worked out from the fetched page and the grid
            // actions posted by the client.
            var operatePurviews = GetOperateColumnPurviews(models, gridActionPurviews);
            var dataSource = new List<StudyMaterialViewModel>();
            foreach (var model in models)
            {
                var viewModel = new StudyMaterialViewModel
                {
                    ContentId = model.ContentId,
                    IsStudyMaterial = model.IsStudyMaterial,
                    NodeId = model.NodeId,
                    StudyMaterialTime = model.StudyMaterialTime,
                    Title = model.Title,
                    Archived = model.Archived,
                    WordQuantity = model.WordQuantity,
                    AuditProcessId = model.Node.AuditProcessId,
                    AuditProcessStepStatus = model.AuditProcessStepStatus,
                    IsNotApprove = model.IsNotApprove,
                    PushToWeibo = model.PushToWeibo,
                    Status = model.Status,
                    TimedPublishTime = model.TimedPublishTime,
                    FrontUrl = contentRouteUrlHelperExtend.ContentUrl(model)

                };
                // A missing or zero time is replaced for display only with the node's default,
                // e.g. an article with time 0 in a node whose default is 30 shows 30; nothing is
                // written back to the article.
                if ((viewModel.StudyMaterialTime == null || viewModel.StudyMaterialTime == 0) && viewModel.NodeId != null)
                {
                    // The node is fetched through the provider and read as an IStudyNode to get
                    // its default time.
                    var studynode = contentManageProvider.GetNode((int)viewModel.NodeId) as IStudyNode;
                    viewModel.StudyMaterialTime = studynode.StudyNodeDefaultTime;
                }
                dataSource.Add(viewModel);
            }

            // Paging figures are copied from the paged result, not recomputed, so they match the
            // query that built the rows.
            return new GridResult
            {
                DataSource = dataSource,
                PageCount = models.PageCount,
                PageIndex = models.PageIndex,
                TotalItemCount = models.TotalItemCount,
                RowPurviews = operatePurviews
            };
        }

        
        /// <summary>
        /// 修改学习资料时间弹窗
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [HttpGet]
        public ActionResult ModifyStudyMaterialTime(int id)
        {
            // Loads the article and copies only the fields the time dialog needs into the view
            // model.
            var article = Logic.GetEntity(id);
            StudyMaterialViewModel viewModel = new StudyMaterialViewModel
            {
                ContentId = article.ContentId,
                IsStudyMaterial = article.IsStudyMaterial,
                NodeId = article.NodeId,
                StudyMaterialTime = article.StudyMaterialTime,
                Title = article.Title
            };

            return View(viewModel);
        }

        /// <summary>
        /// The permission attribute checks Edit rights on the node of the ContentId posted in the
        /// form before the action runs.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [NodePermissionSetPermission("ContentId", Purview = "Edit")]
        public ActionResult ModifyStudyMaterialTime(StudyMaterialViewModel model)
        {
            // The entity is reloaded from storage so that only StudyMaterialTime is taken from the
            // posted model and every other field keeps its stored value.
            var article = Logic.GetEntity(model.ContentId);
            article.StudyMaterialTime = model.StudyMaterialTime;
            Logic.Update(article);
            // Redirects to Manage for the node posted with the form.
            return ModifySuccessMessage("资料时间", Url.AdminAction("Manage", new { nodeId = model.NodeId }), false);
        }

        /// <summary>
        /// 移除学习资料文章
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]        
        public override ActionResult Delete(int id)
        {
            // Removing an item from the study set keeps the article itself and only clears the
            // flag and the time.
            var entity = Logic.GetEntity(id);
            // An article whose node is in the site's study node list still matches the list filter
            // through its node, even with the flag cleared.
            entity.IsStudyMaterial= false;
            entity.StudyMaterialTime = null;
            Logic.Update(entity);
            return DeleteSuccessMessage(GetModelDisplayName());
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        public override ActionResult BatchDelete(ICollection<int> ids)
        {
            // Clears the flag and the time for every posted id in one batch update, with no
            // per-item reload.
            Logic.BatchUpdate(a => ids.Contains(a.ContentId), a => new Article { IsStudyMaterial =false ,StudyMaterialTime = null});
            return SuccessMessage("批量移除学习资料成功!");
        }
        #endregion

        #region 公共方法
        /// <summary>
        /// 设置查询条件
        /// </summary>
        /// <param name="searchParameters">查询实体</param>
        /// <returns>条件</returns>
        protected override Expression<Func<Article, bool>> SetListRules(PageSearchParameters searchParameters)
        {
            // An article qualifies when it is flagged as study material or when its node is one of
            // the site's study nodes.
            Expression<Func<Article, bool>> queryFilter = PredicateBuilder.Create<Article>(a => a.IsStudyMaterial == true);
            var  studyNodeList = contentManageProvider.GetStudyNodeList(SiteContext.Current.SiteId);
            // The study node ids are fetched once for the current site and then used inside the
            // expression as a fixed list.
            queryFilter = queryFilter.Or(n => studyNodeList.Contains(n.NodeId.Value));
            // With no search groups the two base conditions are returned as they are.
            if (searchParameters.Where == null || !searchParameters.Where.Groups.Any())
                return queryFilter;
            // Rules from all groups are flattened and handled one by one; only the Title field
            // adds a condition, and any other field is ignored here.
            foreach (var rule in searchParameters.Where.Groups.SelectMany(o => o.Rules))
            {
                switch (rule.Field)
                {
                    case "Title":
                        // Each Title rule is appended with And as a substring match on the title,
                        // so two Title rules require both texts.
                        queryFilter = queryFilter.And(m => m.Title.Contains(rule.Data));
                        break;
                }
            }
            
            return queryFilter;
        }

        /// <summary>
        /// 管理页面执行时设置视图数据
        /// </summary>
        /// <param name="nodeId"></param>
        protected override void OnManageExecuting(int nodeId)
        {
            // The node shown to the view comes from the request through GetNodeId, while the
            // default time below uses the nodeId argument passed in by Manage.
            ViewBag.NodeId = GetNodeId();
            // With no specific node (id 0) the page is treated as a study node; otherwise the
            // stored IsStudyNode value of that node is used.
            ViewBag.IsStudyNode = true;
            if (ViewBag.NodeId != 0)
                ViewBag.IsStudyNode = nodeLogic.GetEntity(GetNodeId()).IsStudyNode;
            // Supplies the default time the view offers when times are set in bulk.
            ViewBag.DefaultTime = studyRecordManageProvider.GetDefaultStudyMaterialTime(nodeId);
        }
        #endregion

        #region 内部方法

        /// <summary>
        /// Shared by GetList and OnManageExecuting, so both read the node from the same "nodeId"
        /// request value.
        /// </summary>
        private int GetNodeId()
        {
            string strnodeid = Request.Get("nodeId");
            int nodeId;
            // TryParse turns a missing or non-numeric value into 0 instead of throwing, e.g. "12"
            // gives 12 and "abc" gives 0.
            if (int.TryParse(strnodeid, out nodeId))
            {
                return nodeId;
            }
            else return 0;  //查全部或新增全部
        }

        #endregion
    }
}
