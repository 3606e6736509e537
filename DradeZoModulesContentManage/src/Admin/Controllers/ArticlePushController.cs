/*
 * Handles pushing articles from the admin area, adding article-specific rules to the shared
 * content push controller. A single push forces comments off before the common push routine. A
 * batch push with one id and no cache key checks that article and redirects to the single push
 * page. A real batch copies the posted push settings onto each selected article and hands the
 * copies to the base batch routine. Re-push refuses any selection that contains a successful push.
 * A statistics endpoint returns per-site push figures as JSON after a permission check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using AutoMapper;
using MediatR;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 文章管理推报送
    /// </summary>
    [LicensedModule("ContentManage"), Area("ContentManage")]
    public class ArticlePushController : BaseContentPushController<Article, ArticlePushLogic, ArticleLogic>
    {
        private readonly ArticleLogic articleLogic;

        /// <summary>
        /// Dependencies go to the base constructor by position, and that order differs from this
        /// parameter list (dispatchDepartmentLogic, interfaceAllowPushSiteRelationLogic and
        /// nodePermissionSetLogic sit elsewhere), so any signature change must be matched argument
        /// by argument.
        /// </summary>
        public ArticlePushController(
            ArticlePushLogic logic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ExternalSiteLogic externalSiteLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic,
            AdministratorLogic administratorLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic contentNodeLogic,
            SiteLogic siteLogic,
            NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            VideoLogic videoLogic,
            BaseContentLogic<Article> baseContentLogicArticle,
            PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic,
            PhotoLogic photoLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentLogic contentLogic,
            NoticeRemindHelper noticeRemindHelper,
            NodePermissionSetLogic nodePermissionSetLogic,
            ContentManager contentManager,
            ISiteProvider siteProvider,
            PurviewHelper purviewHelper,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ILogger<ArticlePushController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            ContentMoldLogic contentMoldLogic,
            ContentExtendFieldLogic extendFieldLogic,
            IServiceScopeFactory serviceScopeFactory,
            ArticleLogic articleLogic,
            BaseContentLogicHelper baseContentLogicHelper,
            AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic,
            BaseContentPushLogicHelper baseContentPushLogicHelper,
            AsyncHelper asyncHelper,
            InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic)
            : base(logic,
                      dataExchangeInterfaceLogic,
                      externalSiteLogic,
                      siteAllowDesignatedSiteRelationLogic,
                      dispatchDepartmentLogic,
                      interfaceAllowPushSiteRelationLogic,
                      administratorLogic,
                      auditProcessStepLogic,
                      contentNodeLogic,
                      siteLogic,
                      nodeAllowDesignatedSiteRelationLogic,
                      nodePermissionSetLogic,
                      videoLogic,
                      publicInformationLogic,
                      archiveLogic,
                      photoLogic,
                      nodePermissionSetRelationLogic,
                      contentLogic,
                      noticeRemindHelper,
                      baseContentLogicArticle,
                      contentManager,
                      siteProvider,
                      purviewHelper,
                      indexInstructionProviderFactory,
                      logger,
                      staticHtmlContentHelper,
                      contentMoldLogic,
                      extendFieldLogic,
                      serviceScopeFactory,
                      articleLogic,
                      baseContentLogicHelper,
                      allowCrossMoldPushTargetContentMoldLogic,
                      baseContentPushLogicHelper,
                      asyncHelper,
                      interfaceAllowDesignatedSiteRelationLogic)
        {
            // Kept here as well as passed to the base, so BatchAgainPush can query articles
            // directly.
            this.articleLogic = articleLogic;
        }

        /// <summary>
        /// 推报送
        /// </summary>
        /// <param name="id">内容id</param>
        [HttpGet]
        public override ActionResult Push(int id)
        {
            return base.Push(id);
        }

        /// <summary>
        /// 推报送
        /// </summary>
        /// <param name="model">文章实体</param>
        /// <param name="pushViewModel">推送视图实体</param>
        [ModifyAction, ValidateAntiForgeryToken, HttpPost]
        public override ActionResult Push(Article model,
            PushViewModel pushViewModel)
        {
            // Whatever the form posted, comments are switched off, and this must happen before
            // PushCommonMethod reads the model.
            model.EnabledComment = false;
            PushCommonMethod(model, pushViewModel);
            return CreateSuccessMessage(model);
        }


        /// <summary>
        /// 批量推报送
        /// </summary>
        /// <param name="ids">文章ids</param>
        /// <param name="moldId">内容模型id</param>
        [HttpGet]
        public override ActionResult BatchPush(
            ICollection<int> ids,
            int moldId)
        {
            // One selected id with no cacheKey is handled as a single push: for ids = {42} the
            // code checks article 42 and then redirects to Push(42). Two or more ids, or any
            // cacheKey, go to the base batch page.
            var cacheKey = Request.Get("cacheKey");
            if (string.IsNullOrEmpty(cacheKey) && ids.Count == 1)
            {
                var id = ids.ToList()[0];
                // The article is rejected if it is archived or its status is anything other than
                // Approve; if no article matches, the result is false and the redirect still
                // happens.
                var result = Logic.Exists(c => (c.Archived || c.Status != Status.Approve || c.Status == Status.Deleted) && c.ContentId == id);
                if (result)
                    return Error("选择了已归档或未" + Status.Approve.GetDisplayName() + "的文章！");
                // status and sourceType are read from the request and passed through
                // Convert.ToInt32, so a null value becomes 0 and a non-numeric string throws a
                // FormatException.
                return RedirectToAdminAction<ArticlePushController>("Push", new
                {
                    id,
                    SuperordinateId,
                    status = Convert.ToInt32(Request.Get("status")),
                    sourceType = Convert.ToInt32(Request.Get("sourceType")),
                });
            }
            return base.BatchPush(ids, moldId);
        }

        /// <summary>
        /// 批量重推
        /// </summary>
        /// <param name="ids">文章ids</param>
        [ValidateAntiForgeryToken, HttpPost]
        public override ActionResult BatchAgainPush(ICollection<int> ids)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            var articles = articleLogic
                .GetMany(c => ids.Contains(c.ContentId))
                .ToList();
            // An empty selection and ids that match no article both give the same message.
            if (!articles.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            // One successfully pushed article blocks the whole batch: of three selected articles,
            // if one has PushState.Success, none is re-pushed.
            if (articles.Any(x => x.PushState == PushState.Success))
            {
                return ErrorMessage("需要操作的信息不能含有成功状态。");
            }
            // The action answers at once with a "re-pushing in background" message, so this
            // response does not report how the re-push turns out.
            AnsyAgainBatchPush(articles);
            return SuccessMessage("后台重新推报送中！");
        }

        /// <summary>
        /// 批量推报送
        /// </summary>
        /// <param name="ids">选择文章的id</param>
        /// <param name="model">文章实体</param>
        /// <param name="pushViewModel">推送视图实体</param>
        [ValidateAntiForgeryToken, HttpPost]
        public override ActionResult BatchPush(ICollection<int> ids,
            Article model,
            PushViewModel pushViewModel)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            // Loaded through the push Logic here, whereas BatchAgainPush reads through
            // articleLogic.
            var articles = Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!articles.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            var pushArticles = new List<Article>();
            //此配置必须放在方法内，defaultValue并不能保证上传值为null时设置默认值成功
            var cfg = new MapperConfiguration(p => p.CreateMap<Article, Article>());
            var mapper = cfg.CreateMapper();

            // Each selected article gets its own copy of the posted model, so settings filled in
            // once on the form apply to all of them.
            foreach (var article in articles)
            {
                var pushArticle = mapper.Map<Article, Article>(model);
                // The id, titles, subheading, body, link and node come from the stored article and
                // override what the form sent, while every other field keeps the posted value. For
                // selected articles A and B, both copies share the form's settings but carry A's
                // and B's own titles and content.
                pushArticle.ContentId = article.ContentId;
                pushArticle.Title = article.Title;
                pushArticle.TitleIntact = article.TitleIntact;
                pushArticle.Subheading = article.Subheading;
                pushArticle.Content = article.Content;
                pushArticle.LinkUrl = article.LinkUrl;
                pushArticle.NodeId = article.NodeId;

                pushArticles.Add(pushArticle);
            }

            // The mapped copies, not the loaded articles, are what get pushed.
            AnsyBatchPushCommonMethod(pushArticles, pushViewModel);
            // Index 0 exists because an empty list returned earlier; only the first article feeds
            // the success message.
            return CreateSuccessMessage(articles[0]);
        }

        [HttpGet, AllowAnyRole]
        public ActionResult GetSitePushStatisticsList(
            int? targetSiteId,
            string type,
            string getType,
            System.DateTime? beginTime,
            System.DateTime? overTime,
            int sourceType)
        {
            // The permission check runs first, so a caller without permission gets the error
            // whether or not a site was given.
            if (!CheckStatisticsPermission()) return ErrorMessage("没有权限！");
            // A null targetSiteId, or a null result from the logic, both return a JSON null rather
            // than an error.
            if (targetSiteId != null)
            {
                var viewModels = Logic.GetSitePushStatisticsList(
                    (int)targetSiteId,
                    type,
                    getType,
                    beginTime,
                    overTime,
                    sourceType,
                    0);
                if (viewModels != null)
                    return JsonNet(viewModels);
            }
            return JsonNet(null);
        }

        protected override void OnEditExecuting(Article model)
        {
            // Content is marked required for the edit form before the base edit setup runs.
            InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting()
            {
                IsRequired = true
            });
            base.OnEditExecuting(model);
        }
    }
}
