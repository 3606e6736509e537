/*
 * Admin MVC controller for information-center articles, built on a generic base controller that
 * handles most content operations while this class adds article-specific behavior. GetList takes
 * the base grid result and copies each article's Tags onto its view model. Delete takes one of two
 * paths depending on status and ActualContentId: a soft delete that marks the row deleted and
 * clears favorites, static HTML, search index and view caches, or a hard delete that removes audit
 * records, special-section links and the row itself. Detail rendering switches field visibility
 * depending on whether the article is an external link, and flags whether the site has a usable
 * Weibo account.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.WebGrid;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic.TimedPublish;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.Controllers;

[LicensedModule("ContentManage")]
[AdminAuthorize(ControllerName = "InformationCenterArticle", OperationName = "Manage")]
[Area("ContentManage")]
public class InformationCenterArticleController
    : BaseInformationCenterController<Article, InformationCenterArticleViewModel, ArticleLogic>
{
    private readonly WeiboAccountRelationLogic weiboAccountRelationLogic;
    private readonly WeiboAccountLogic weiboAccountLogic;
    private readonly TyposChecker typosChecker;
    private readonly NodeLogic nodeLogic;
    private readonly BaseContentLogicHelper baseContentLogicHelper;
    private readonly ICollectionHistoryProvider collectionHistoryProvider;
    private readonly StaticHtmlContentHelper staticHtmlContentHelper;

    private readonly IIndexInstructionProvider indexInstructionProvider;
    private readonly ContentManageViewCacheManager contentManageViewCacheManager;
    private readonly ContentMoldLogic contentMoldLogic;
    private readonly SpecialSectionContentLogic specialSectionContentLogic;

    /// <summary>
    /// Most dependencies go to the base constructor; this class also keeps its own references to
    /// the ones its overrides call directly.
    /// </summary>
    public InformationCenterArticleController(
        ArticleLogic logic, ExternalSiteLogic externalSiteLogic, SharedDataLogic sharedDataLogic,
        CategoryRelationLogic categoryRelationLogic, CategoryLogic categoryLogic, CategorySiteLogic categorySiteLogic,
        DataExchangeInterfaceLogic dataExchangeInterfaceLogic, TemporaryPreviewDataLogic temporaryPreviewDataLogic,
        NodeUpdateCycleStatisticsLogic nodeUpdateCycleStatisticsLogic, WeiboAccountRelationLogic weiboAccountRelationLogic,
        WeiboAccountLogic weiboAccountLogic, DispatchDepartmentLogic dispatchDepartmentLogic,
        AdministratorLogic administratorLogic, AuditProcessLogic auditProcessLogic,
        AuditProcessStepLogic auditProcessStepLogic, NodeLogic nodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic,
        RelatedContentRelationLogic relatedContentRelationLogic, ContentExtendFieldLogic contentExtendFieldLogic,
        NodeInformationPermissionHelper nodeInformationPermissionHelper, BaseContentLogic<Article> baseContentLogicArticle,
        BaseContentLogicHelper baseContentLogicHelper, SiteHelperBusiness siteHelperBusiness, ICollectionHistoryProvider collectionHistoryProvider,
        ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, IIndexInstructionProviderFactory indexInstructionProviderFactory,
        ContentManageViewCacheManager contentManageViewCacheManager, IUserProvider userProvider, ILogger<InformationCenterArticleController> logger,
        StaticHtmlContentHelper staticHtmlContentHelper,
        SpecialSectionContentLogic specialSectionContentLogic, NodeLogicHelper nodeLogicHelper, ContentApiHelper<Article> contentApiHelper,
        GlobalDepartmentCategoryLogic globalDepartmentCategoryLogic, TyposChecker typosChecker, TimedPublishCacheLogic timedPublishCacheLogic,
        SiteContentManageConfigLogic siteContentManageConfigLogic, PurviewHelper purviewHelper)
        : base(logic,
            externalSiteLogic, sharedDataLogic, categoryRelationLogic, categoryLogic, categorySiteLogic,
            dataExchangeInterfaceLogic, temporaryPreviewDataLogic, nodeUpdateCycleStatisticsLogic, dispatchDepartmentLogic, administratorLogic,
            auditProcessLogic, auditProcessStepLogic, nodeLogic, contentMoldLogic, siteLogic, relatedContentRelationLogic, contentExtendFieldLogic,
            nodeInformationPermissionHelper, baseContentLogicArticle, siteHelperBusiness, baseContentLogicHelper, collectionHistoryProvider,
            contentRouteUrlHelperExtend, indexInstructionProviderFactory, contentManageViewCacheManager, logger, staticHtmlContentHelper,
            specialSectionContentLogic, nodeLogicHelper, contentApiHelper, globalDepartmentCategoryLogic, timedPublishCacheLogic,
            siteContentManageConfigLogic, purviewHelper, userProvider)
    {
        this.weiboAccountRelationLogic = weiboAccountRelationLogic;
        this.weiboAccountLogic = weiboAccountLogic;
        this.typosChecker = typosChecker;
        this.nodeLogic = nodeLogic;
        this.baseContentLogicHelper = baseContentLogicHelper;
        this.collectionHistoryProvider = collectionHistoryProvider;
        this.staticHtmlContentHelper = staticHtmlContentHelper;
        // The index provider is built here from the factory with the Database implementation
        // rather than injected, so both delete paths queue their index instructions through this
        // one provider.
        indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
        this.contentMoldLogic = contentMoldLogic;
        this.specialSectionContentLogic = specialSectionContentLogic;
        this.contentManageViewCacheManager = contentManageViewCacheManager;
    }


    [AdminAuthorize(ControllerName = "InformationCenterArticle", OperationName = "Manage")]
    [HttpPost]
    [ValidateAntiForgeryToken]
    public override ActionResult GetList([IoCParameter] PageSearchParameters searchParameters)
    {
        // The base result is changed only when it is a GridResult whose DataSource enumerates
        // InformationCenterArticleViewModel; any other result is returned as it came.
        var listResult = base.GetList(searchParameters);
        if (listResult != null && listResult is GridResult && (listResult as GridResult).DataSource != null && (listResult as GridResult).DataSource is IEnumerable<InformationCenterArticleViewModel>)
        {
            // Materializing with ToList keeps the Tags set in the loop on the same objects that
            // are then assigned back to DataSource, even if the original source was a deferred
            // sequence.
            var viewModels = ((listResult as GridResult).DataSource as IEnumerable<InformationCenterArticleViewModel>).ToList();
            foreach (var viewModel in viewModels)
            {
                // View models with no ContentData, or with ContentData that is not an Article,
                // keep whatever Tags they already had.
                if (viewModel != null && viewModel.ContentData != null && viewModel.ContentData is Article)
                {
                    var contentData = viewModel.ContentData as Article;
                    viewModel.Tags = contentData.Tags;
                }
            }
            (listResult as GridResult).DataSource = viewModels;
        }

        return listResult;
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    public ActionResult AsyncUpdateArticleWordQuantity()
    {
        // The recount runs in the background and is not awaited, so exceptions from it are not
        // observed by this request.
        Task.Run(() => Logic.AsyncUpdateArticleWordQuantity());

        // The request thread blocks for one second before replying; the success message and
        // redirect to Manage are returned whether or not the recount has finished.
        Thread.Sleep(1000);

        return this.SuccessMessage("重新统计内容文章字数成功！", Url.AdminAction("Manage"));
    }

    /// <summary>
    /// 检查文章详情错别字
    /// </summary>
    [HttpGet]
    public ActionResult CheckTyposDetails(int articleId, bool isRelease = false, string status = "99", bool reserveHtmlTag = true)
    {
        var article = Logic.GetEntity(articleId);
        // Status, default "99", is passed through to the Approve URL the view posts to; the other
        // ViewBag values and the timed-publish modal flag from the request are also handed to the
        // view.
        ViewBag.ApproveUrl = Url.AdminAction("Approve", new { status = status });
        ViewBag.ArticleId = articleId;
        ViewBag.ActualContentId = article.ActualContentId;
        ViewBag.IsShowTimedPublishModal = Request.Get<string>("isshowtimedpublishmodal");
        // The view's model is the checker's result over the article body, with reserveHtmlTag
        // passed through and defaulting to true.
        return View(typosChecker.Check(article.Content, reserveHtmlTag));
    }

    [HttpPost]
    [ValidateAntiForgeryToken]
    [AdminAuthorize(ControllerName = "TController", PurviewType = typeof(PurviewOperation))]
    public override ActionResult Delete(int id)
    {
        var article = Logic.GetEntity(id); //得到Entity
        //清除内容缓存
        baseContentLogicHelper.DeleteContentCache<Article>(article);
        // Soft-delete path: the article is not yet Deleted and ActualContentId is null or 0. For
        // example, a Normal article with ActualContentId null is marked deleted, while an already
        // Deleted article, or one with ActualContentId 5, goes to the hard-delete branch.
        if (article.Status != Status.Deleted && (article.ActualContentId == null || article.ActualContentId == 0))
        {
            // AutoSync is recomputed after the status change and before Modify, so the saved row
            // carries both values.
            article.Status = Status.Deleted;
            //设置模型数据状态字段
            article.AutoSync = Logic.SetAutoSync(article);
            //修改状态
            Logic.Modify(article);
            Logic.UpdateContentRouteUrl(article);

            // This passes only when the runtime type's immediate base type is named Article; an
            // object whose exact type is Article has a different base type and skips the favorites
            // and pending-audit cleanup.
            if (article.GetType().BaseType?.Name == typeof(Article).Name)
            {
                //删除历史收藏
                collectionHistoryProvider.Delete("Article", id);
                Logic.UpdateNodeAnyPendingAuditCommentByDelete(article.ContentId);
            }

            //虚拟内容
            baseContentLogicHelper.SendVirtualContent(article, Status.Audit);
            //删除静态HTML
            staticHtmlContentHelper.Delete(article, "删除{MoldName}", true, article.BelongSiteId);

            //将删除添加到指令调度队列
            indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);

            // NodeId is assumed set: a null value throws InvalidOperationException here. Caches
            // are cleared for the node and for every node returned by GetAffectedNodes.
            contentManageViewCacheManager.ClearViewCachesByNodeId(article.NodeId!.Value, nodeLogic.GetAffectedNodes);

            return DeleteSuccessMessage();
        }
        else
        {
            // Hard-delete path: the node and its content mold are loaded so that audit records can
            // be deleted by content id together with the mold type.
            var node = nodeLogic.GetEntity(article.NodeId!.Value); //得到Node Entity
            var contentMold = contentMoldLogic.GetEntity(n => n.MoldId == node.MoldId); //得到ContentMold
            Logic.DeleteAuditRecord(article.ContentId, contentMold.MoldType);
            // A second mold lookup by the node's MoldId supplies the mold type for the
            // special-section filter below.
            var cntMold = node.MoldId == null ? null : contentMoldLogic.GetEntity(node.MoldId.Value);
            var mode = cntMold;
            // Only special-section entries for this content id whose section belongs to a mold of
            // the same type are removed.
            specialSectionContentLogic.BatchDelete(c => c.ContentId == id
                && c.SpecialSection.ContentMold.MoldType == mode.MoldType);

            contentManageViewCacheManager.ClearViewCachesByNodeId(article.NodeId!.Value, nodeLogic.GetAffectedNodes);

            // Same static HTML cleanup as the soft path, except the flag passed is false instead
            // of true.
            staticHtmlContentHelper.Delete(article, "删除{MoldName}", false, article.BelongSiteId);

            // An index delete is queued only when ActualContentId is null or positive. A Deleted
            // article with ActualContentId 0 queues nothing here, while one with null or 7 does.
            if (article.ActualContentId == null || article.ActualContentId > 0) indexInstructionProvider.AddDeleteInstruction(Logic.GetIndexContentProviderName(), id);

            // The row itself is removed last, after its audit records, special-section links,
            // caches and static HTML have been handled.
            Logic.Delete(id);
            return DeleteSuccessMessage();
        }
    }

    protected override void OnDetailsExecuting(Article model)
    {
        // A non-empty LinkUrl marks an external-link article. Such an article shows LinkUrl and
        // hides photos, body, comment switch, CopyFrom, HistoryId and ExternalSyncStatus; every
        // other article gets exactly the reverse.
        if (!string.IsNullOrEmpty(model.LinkUrl))
        {
            InjectPropertyDynamicMetadata(n => n.ArticleRelatedPhotos, new DynamicPropertySetting()
            {
                ShowForDisplay = false
            });
            InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting()
            {
                ShowForDisplay = true
            });
            InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting()
            {
                ShowForDisplay = false
            });
            InjectPropertyDynamicMetadata(n => n.EnabledComment, new DynamicPropertySetting()
            {
                ShowForDisplay = false
            });
            InjectPropertyDynamicMetadata(n => n.CopyFrom, new DynamicPropertySetting()
            {
                ShowForDisplay = false
            });
            InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting()
            {
                ShowForDisplay = false
            });
            InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting()
            {
                ShowForDisplay = false
            });
        }
        else
        {
            InjectPropertyDynamicMetadata(n => n.ArticleRelatedPhotos, new DynamicPropertySetting()
            {
                ShowForDisplay = true
            });
            InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting()
            {
                ShowForDisplay = false
            });
            InjectPropertyDynamicMetadata(n => n.Content, new DynamicPropertySetting()
            {
                ShowForDisplay = true
            });
            InjectPropertyDynamicMetadata(n => n.EnabledComment, new DynamicPropertySetting()
            {
                ShowForDisplay = true
            });
            InjectPropertyDynamicMetadata(n => n.CopyFrom, new DynamicPropertySetting()
            {
                ShowForDisplay = true
            });
            InjectPropertyDynamicMetadata(n => n.HistoryId, new DynamicPropertySetting()
            {
                ShowForDisplay = true
            });
            InjectPropertyDynamicMetadata(n => n.ExternalSyncStatus, new DynamicPropertySetting()
            {
                ShowForDisplay = true
            });
        }

        // A null BelongSiteId is checked as site 0.
        ViewBag.IsAuthorizePushWeibo = IsAuthorizePushWeibo(model.BelongSiteId.GetValueOrDefault());
        // The view receives the lowercased string form of the SecretTips setting.
        ViewBag.SecretTips = SecurityConfig.Instance.SecretTips.ToString().ToLower();
        // The base handler runs after the per-property display metadata has been injected.
        base.OnDetailsExecuting(model);
    }

    private bool IsAuthorizePushWeibo(int siteId)
    {
        // An account qualifies only if it is authorized, belongs to the site, is in Normal state
        // and has a token expiry later than the current local time.
        var condition = (Expression<Func<Weibo.Models.WeiboAccount, bool>>)(x => x.IsAuthorize && x.SiteId == siteId
            && x.AccessTokenExpiresDate.Value > DateTime.Now
            && x.WeiboAccountState == Weibo.Models.WeiboAccountState.Normal);
        // A null id list leaves the query unrestricted. A non-null list narrows it to those
        // account ids, so an empty list makes the result false.
        var authorizedWeiboAccountIds = weiboAccountRelationLogic.GetAuthorizedWeiboAccountIds();
        if (authorizedWeiboAccountIds != null)
        {
            condition = PredicateBuilder.And(condition, x => authorizedWeiboAccountIds.Contains(x.WeiboAccountId));
        }

        // Returns true as soon as any account meets every condition.
        return weiboAccountLogic.Exists(condition);
    }
}
