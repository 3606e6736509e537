/*
 * Admin MVC controller for public-information content; the generic information-center base class
 * it derives from handles most of the listing, editing and approval work. This class adds a
 * background recount of content word counts, a typo-check view for one item, category choices on
 * the manage page, and a details page whose visible fields depend on whether the item is a link.
 * The details page also reports whether the item's site can push to Weibo. The two page hooks set
 * up view data first and call the base hook last. The services they need are kept in readonly
 * fields set once in the constructor.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 公开信息 控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [AdminAuthorize("Information", "InformationCenterPublicInformation", "Manage")]
    [Area("ContentManage")]
    public class InformationCenterPublicInformationController : BaseInformationCenterController<PublicInformation,
        InformationCenterPublicInformationViewModel, PublicInformationLogic>
    {
        /// <summary>
        /// Used only by IsAuthorizePushWeibo: this one yields the optional list of account ids that
        /// narrows the Weibo check.
        /// </summary>
        private readonly WeiboAccountRelationLogic weiboAccountRelationLogic;
        private readonly WeiboAccountLogic weiboAccountLogic;
        /// <summary>
        /// These three category services supply the choice lists injected in OnManageExecuting.
        /// </summary>
        private readonly CustomerCategoryLogic customerCategoryLogic;
        private readonly GroupCategoryLogic groupCategoryLogic;
        private readonly ThemeCategoryLogic themeCategoryLogic;
        /// <summary>
        /// The same NodeLogic instance is also handed to the base constructor; this copy is used by
        /// CheckTyposDetails.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        /// <summary>
        /// Runs the typo scan whose result becomes the model of the CheckTyposDetails view.
        /// </summary>
        private readonly TyposChecker typosChecker;




        /// <summary>
        /// Most dependencies go straight to the base controller. Only the Weibo, category, node and
        /// typo services are kept here for this class's own members.
        /// </summary>
        public InformationCenterPublicInformationController(PublicInformationLogic logic, ExternalSiteLogic externalSiteLogic,
            SharedDataLogic sharedDataLogic, CategoryRelationLogic categoryRelationLogic,
            CategoryLogic categoryLogic, CategorySiteLogic categorySiteLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic, TemporaryPreviewDataLogic temporaryPreviewDataLogic,
            NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic,
            WeiboAccountRelationLogic weiboAccountRelationLogic,
            WeiboAccountLogic weiboAccountLogic,
            CustomerCategoryLogic customerCategoryLogic,
            GroupCategoryLogic groupCategoryLogic,
            ThemeCategoryLogic themeCategoryLogic,
            AdministratorLogic administratorLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            AuditProcessLogic auditProcessLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic nodeLogic,
            ContentMoldLogic contentMoldLogic,
            SiteLogic siteLogic,
            RelatedContentRelationLogic relatedContentRelationLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            NodeInformationPermissionHelper nodeInformationPermissionHelper,
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            BaseContentLogicHelper baseContentLogicHelper,
            SiteHelperBusiness siteHelperBusiness, ICollectionHistoryProvider collectionHistoryProvider,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ContentManageViewCacheManager contentManageViewCacheManager, IUserProvider userProvider,
            ILogger<InformationCenterPublicInformationController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            SpecialSectionContentLogic specialSectionContentLogic,
            NodeLogicHelper nodeLogicHelper,
            ContentApiHelper<PublicInformation> contentApiHelper,
            GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic,
            TyposChecker typosChecker,
            TimedPublishCacheLogic timedPublishCacheLogic,
            SiteContentManageConfigLogic siteContentManageConfigLogic,
            PurviewHelper purviewHelper)
            : base(logic, externalSiteLogic, sharedDataLogic, categoryRelationLogic, categoryLogic, categorySiteLogic, dataExchangeInterfaceLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic,
                  dispatchDepartmentLogic, administratorLogic,
                  auditProcessLogic, auditProcessStepLogic, nodeLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic, contentExtendFieldLogic, nodeInformationPermissionHelper,
                  baseContentLogicPublicInformation,
                  siteHelperBusiness, baseContentLogicHelper, collectionHistoryProvider, contentRouteUrlHelperExtend,
                  indexInstructionProviderFactory, contentManageViewCacheManager, logger,
                  staticHtmlContentHelper,
                  specialSectionContentLogic, nodeLogicHelper, contentApiHelper, globalDepartmentCategoryLogic, timedPublishCacheLogic, siteContentManageConfigLogic, purviewHelper, userProvider)
        {
            // Assignments only store the injected instances; no call on them happens during
            // construction.
            this.weiboAccountRelationLogic = weiboAccountRelationLogic;
            this.weiboAccountLogic = weiboAccountLogic;
            this.customerCategoryLogic = customerCategoryLogic;
            this.groupCategoryLogic = groupCategoryLogic;
            this.themeCategoryLogic = themeCategoryLogic;
            this.nodeLogic = nodeLogic;
            this.typosChecker = typosChecker;
        }



        /// <summary>
        ///     重新统计公开信息内容字数
        /// </summary>
        /// <returns>成功消息-JsonResult消息</returns>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult AsyncUpdatePublicInformationWordQuantity()
        {
            // The recount is started on a thread-pool task and never awaited, so the reply does
            // not wait for it to finish.
            Task.Run(() => Logic.AsyncUpdatePublicInformationWordQuantity());
            // Blocks the request thread for one second before replying, while the recount keeps
            // running in the background.
            Thread.Sleep(1000);
            // The success reply carries the admin Manage URL along with the message.
            return SuccessMessage("重新统计公开信息内容字数成功！", Url.AdminAction("Manage", true));
        }



        /// <summary>
        ///     获取信息列表
        /// </summary>
        /// <param name="searchParameters">分页搜索参数</param>
        /// <returns>内容列表-JsonResult消息</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        [AdminAuthorize("Information", "InformationCenterPublicInformation", "Manage")]
        public override ActionResult GetList(PageSearchParameters searchParameters)
        {
            // The list itself comes from the base class; this override restates the POST,
            // anti-forgery and authorization attributes on the action.
            return base.GetList(searchParameters);
        }

        /// <summary>
        /// 查看公开信息错别字详细
        /// </summary>
        /// <param name="contentId">公开信息ID</param>
        /// <param name="isRelease">如果未false,则是检查错别字；如果是true，则是检查已发布内容的错别字</param>
        ///  <param name="status">审核状态 99 发布  1通过  0未通过</param>
        ///  <param name="reserveHtmlTag">保留html标记</param>
        /// <returns>公开信息错别字-View消息</returns>
        [HttpGet]
        public ActionResult CheckTyposDetails(int contentId, bool isRelease = false, string status = "99", bool reserveHtmlTag = true)
        {
            // The item must have a NodeId, because reading .Value on a null NodeId throws
            // InvalidOperationException before any view is built.
            var model = Logic.GetEntity(contentId);
            var node = nodeLogic.GetEntity(model.NodeId.Value);

            // The status given to this action is passed as a route value, so the Approve link
            // keeps the same status (for example "99") that the typo page was opened with.
            ViewBag.ApproveUrl = Url.AdminAction("Approve", new { status });
            ViewBag.ArticleId = contentId;
            // Both the requested id and the entity's ActualContentId go to the view, so the page
            // has both values available.
            ViewBag.ActualContentId = model.ActualContentId;
            // The raw request value is passed to the view unchanged; it is not parsed here.
            ViewBag.IsShowTimedPublishModal = Request.Get("isshowtimedpublishmodal");
            // The page model is the checker's result for the stored HTML body. When reserveHtmlTag
            // is true, which is the default, markup is kept during the check.
            return View(typosChecker.Check(model.Content, reserveHtmlTag));
        }

        #region 共有方法

        /// <summary>
        ///     加载文档管理页面时
        /// </summary>
        protected override void OnManageExecuting()
        {
            // Theme categories are given as a flat select list, while customer and group
            // categories below are given as trees.
            InjectDataSource(u => u.ThemeCategoryId, themeCategoryLogic.GetSelectListItems());
            InjectDataSource(pi => pi.CustomerCategoryId, customerCategoryLogic.GetTreeListItems());
            InjectDataSource(pi => pi.GroupCategoryId, groupCategoryLogic.GetTreeListItems());
            // The base hook runs after the three data sources are registered.
            base.OnManageExecuting();
        }

        /// <summary>
        /// 查看公开信息详细信息时
        /// </summary>
        protected override void OnDetailsExecuting(PublicInformation model)
        {
            // A non-empty LinkUrl marks the item as an external link. Its page then shows only the
            // URL and hides the body, source, author, publisher, history and external-sync fields.
            if (!String.IsNullOrEmpty(model.LinkUrl))
            {
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ContentSource, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Publisher, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = false });
            }
            else
            {
                // Each branch sets all seven fields explicitly, with the visibility reversed, so
                // the display rules never depend on settings left over from the other case.
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { ShowForDisplay = false });
                InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ContentSource, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Author, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.Publisher, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting { ShowForDisplay = true });
                InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting { ShowForDisplay = true });

            }
            // A null BelongSiteId is checked as site 0.
            ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo(model.BelongSiteId ?? 0);
            // The setting is passed to the view as lowercase text, not as its original value.
            ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();

            // The base hook is called after the field visibility and ViewBag values are set.
            base.OnDetailsExecuting(model);
        }

        #endregion


        /// <summary>
        /// 判断指定站点是否能进行微博推送
        /// </summary>
        private bool IsAuthorizePushWeibo(int siteId)
        {
            // An account qualifies only if it is authorized, belongs to the site, has a token
            // expiring after the current local time, and is in the Normal state.
            Expression<Func<Weibo.Models.WeiboAccount, bool>> predicateWeibo =
                x => x.IsAuthorize && x.SiteId == siteId && x.AccessTokenExpiresDate.Value > DateTime.Now && x.WeiboAccountState == Weibo.Models.WeiboAccountState.Normal;

            // A null result means no restriction by account id. A non-null list narrows the match
            // to those ids; an empty list therefore makes the check false.
            var authorizedWeiboAccountIds = weiboAccountRelationLogic.GetAuthorizedWeiboAccountIds();
            if (authorizedWeiboAccountIds != null)
            {
                // PredicateBuilder.And joins the id filter onto the base conditions, so both must
                // hold.
                predicateWeibo = PredicateBuilder.And(predicateWeibo, x => authorizedWeiboAccountIds.Contains(x.WeiboAccountId));
            }

            // Returns true as soon as any account matches the combined predicate. For example, one
            // authorized Normal account on site 5 with a future token expiry gives true for siteId
            // 5.
            return weiboAccountLogic.Exists(predicateWeibo);
        }
    }
}
