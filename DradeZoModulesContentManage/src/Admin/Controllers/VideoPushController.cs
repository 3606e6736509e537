/*
 * Provides admin endpoints for pushing videos, and hands most of the work to the shared content
 * push controller base. The single-item GET and POST push go to base methods. Batch GET sends a
 * lone selection with no cacheKey to the single push page once it is approved and not archived.
 * Batch POST copies a submitted template onto each stored video and passes the list on for
 * pushing. Batch re-push retries only when no selected video has already succeeded.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using Microsoft.AspNetCore.Mvc;
    using DradeZo.Foundation.Compatible;
    using DradeZo.Foundation.Mvc;
    using DradeZo.Foundation.Security;
    using DradeZo.Foundation.Utilities;
    using DradeZo.Modules.Administration.Admin.BusinessLogic;
    using DradeZo.Modules.Common.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Admin.ViewModels;
    using DradeZo.Modules.ContentManage.Business;
    using DradeZo.Modules.ContentManage.Data;
    using DradeZo.Modules.ContentManage.Hubs;
    using DradeZo.Modules.ContentManage.Models;
    using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
    using DradeZo.Foundation.Principal;
    using DradeZo.Infrastructure.FulltextSearch.IndexManage;
    using Microsoft.Extensions.Logging;
    using System.Linq.Expressions;
    using Microsoft.Extensions.DependencyInjection;

    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class VideoPushController : BaseContentPushController<Video, VideoPushLogic, VideoLogic>
    {
        #region 构造函数

        /// <summary>
        /// Kept here to give the batch view the default site id.
        /// </summary>
        private readonly SiteLogic siteLogic;
        /// <summary>
        /// Used to load the videos chosen for re-push.
        /// </summary>
        private readonly VideoLogic videoLogic;

        public VideoPushController(VideoPushLogic logic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ExternalSiteLogic externalSiteLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic, AdministratorLogic administratorLogic, AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic contentNodeLogic, SiteLogic siteLogic, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, PhotoLogic photoLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentLogic contentLogic, NodePermissionSetLogic nodePermissionSetLogic, NoticeRemindHelper noticeRemindHelper, BaseContentLogic<Video> baseContentLogicVideo, ContentManager contentManager, ISiteProvider siteProvider,
            PurviewHelper purviewHelper, IIndexInstructionProviderFactory indexInstructionProviderFactory, ILogger<VideoPushController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper, ContentMoldLogic contentMoldLogic, ContentExtendFieldLogic extendFieldLogic,
            IServiceScopeFactory serviceScopeFactory, ArticleLogic articleLogic, BaseContentLogicHelper baseContentLogicHelper,
            AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic, BaseContentPushLogicHelper baseContentPushLogicHelper
            , AsyncHelper asyncHelper, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic)
            : base(logic, dataExchangeInterfaceLogic, externalSiteLogic, siteAllowDesignatedSiteRelationLogic, dispatchDepartmentLogic, interfaceAllowPushSiteRelationLogic,
                administratorLogic, auditProcessStepLogic, contentNodeLogic, siteLogic, nodeAllowDesignatedSiteRelationLogic, nodePermissionSetLogic, videoLogic,
                publicInformationLogic, archiveLogic, photoLogic, nodePermissionSetRelationLogic, contentLogic, noticeRemindHelper,
                baseContentLogicVideo, contentManager, siteProvider, purviewHelper, indexInstructionProviderFactory,
                logger, staticHtmlContentHelper, contentMoldLogic, extendFieldLogic, serviceScopeFactory, articleLogic, baseContentLogicHelper,
                allowCrossMoldPushTargetContentMoldLogic, baseContentPushLogicHelper, asyncHelper, interfaceAllowDesignatedSiteRelationLogic)
        {
            this.siteLogic = siteLogic;
            this.videoLogic = videoLogic;
        }

        #endregion 构造函数

        /// <summary>
        /// Overridden to declare the HTTP GET binding; the work is the base Push.
        /// </summary>
        [HttpGet]
        public override ActionResult Push(int id = 0)
        {
            return base.Push(id);
        }

        /// <summary>
        /// 批量推报送
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="moldId"></param>
        /// <returns></returns>
        [HttpGet]
        public override ActionResult BatchPush(ICollection<int> ids, int moldId)
        {
            var cacheKey = Request.Get("cacheKey");
            // With no cacheKey and exactly one id, the batch screen is skipped in favour of the
            // single push page.
            if (String.IsNullOrEmpty(cacheKey) && ids.Count == 1)
            {
                var contentId = ids.ToList()[0];
                // Archived videos, and videos whose Status is not Approve, cannot be pushed; the
                // message uses the display name of the Approve status.
                if (Logic.Exists(c => (c.Archived || c.Status != Status.Approve) && c.ContentId == contentId))
                {
                    return Error("选择了已归档或未" + TypeExtensions.GetDisplayName(typeof(Status), Status.Approve.ToString()) + "的视频！");
                }
                // status and sourceType are passed on as integers from the query; Convert.ToInt32
                // gives 0 for a null string and throws FormatException for non-numeric text.
                return RedirectToAdminAction("Push", new { id = contentId, contentType = SuperordinateId, status = Convert.ToInt32(Request.Get("status")), sourceType = Convert.ToInt32(Request.Get("sourceType")) });
            }
            // The batch view gets the default site id, which needs GetDefaultSite to return a
            // site.
            ViewBag.DefaultSiteId = siteLogic.GetDefaultSite().SiteId;
            return base.BatchPush(ids, moldId);
        }

        [HttpPost, ValidateAntiForgeryToken, ModifyAction]
        public override ActionResult Push(Video model, PushViewModel pushViewModel)
        {
            // PushCommonMethod does the push work for the posted model, and the reply is built
            // from that same model.
            PushCommonMethod(model, pushViewModel);
            return CreateSuccessMessage(model);
        }

        /// <summary>
        /// 批量重新推报送
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [HttpPost, ValidateAntiForgeryToken]
        public override ActionResult BatchAgainPush(ICollection<int> ids)
        {
            // A null or empty selection is rejected before any query runs.
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            // Ids with no matching video are dropped without notice; a selection where no id
            // matches gets the same message as an empty one.
            var models = videoLogic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!models.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            // One video already in Success rejects the whole batch. Example: for ids {3, 7} where
            // 7 has succeeded, an error is returned and 3 is not retried either.
            if (models.Any(x => x.PushState == PushState.Success))
            {
                return ErrorMessage("需要操作的信息不能含有成功状态。");
            }

            // The reply is sent once AnsyAgainBatchPush returns, and its text tells the user the
            // re-push goes on in the background.
            AnsyAgainBatchPush(models);
            return SuccessMessage("后台重新推报送中！");
        }

        [HttpPost, ValidateAntiForgeryToken]
        public override ActionResult BatchPush(ICollection<int> ids, Video model, PushViewModel pushViewModel)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            // Same selection checks as BatchAgainPush, but the videos are loaded through Logic and
            // there is no check on push state.
            var models = Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!models.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            var list = new List<Video>();
            // A Video-to-Video map clones the posted template for each item, so each entry is its
            // own object; with one shared instance, the per-video overwrites below would overwrite
            // each other.
            var config = new AutoMapper.MapperConfiguration(cfg => cfg.CreateMap<Video, Video>());
            var mapper = config.CreateMapper();
            foreach (var storedVideo in models)
            {
                var item = mapper.Map<Video, Video>(model);
                // Identity and content fields come from the stored video, and the push settings
                // come from the template. Example: stored videos 3 and 7 give two items, each with
                // its own ContentId, Title, VideoUrl and NodeId and the template's values
                // everywhere else.
                item.ContentId = storedVideo.ContentId;
                item.Title = storedVideo.Title;
                item.Subheading = storedVideo.Subheading;
                item.TitleIntact = storedVideo.TitleIntact;
                item.VideoUrl = storedVideo.VideoUrl;
                item.LinkUrl = storedVideo.LinkUrl;
                item.Intro = storedVideo.Intro;
                item.NodeId = storedVideo.NodeId;
                list.Add(item);
            }
            AnsyBatchPushCommonMethod(list, pushViewModel);
            // The reply is built from the first stored video only, which stands for the whole
            // batch.
            return CreateSuccessMessage(models[0]);
        }

        protected override void OnEditExecuting(Video model)
        {
            // Marks VideoUrl as required on the edit form before the base setup runs.
            InjectPropertyDynamicMetadata(n => n.VideoUrl, new DynamicPropertySetting { IsRequired = true });
            base.OnEditExecuting(model);
        }
    }
}
