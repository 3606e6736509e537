/*
 * Admin push actions for photo collections, layered over the shared content push controller. The
 * page actions put the default site id in ViewBag and adjust which photo fields the form shows or
 * requires before deferring to the base. A batch request for a single item with no cache key is
 * redirected to the single push page, after a check that the item is approved and not archived.
 * Batch posts load the chosen photos and build one push model per photo from the posted form plus
 * that photo's own content fields, then hand the list to a batch push. Re-push refuses any batch
 * that already holds a successful push.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Weibo;
using AutoMapper;
using Microsoft.Extensions.Logging;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 图集报送
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PhotoPushController : BaseContentPushController<Photo, PhotoPushLogic, PhotoLogic>
    {
        private readonly SiteLogic siteLogic;
        /// <summary>
        /// Loads the stored photos for batch re-push.
        /// </summary>
        private readonly PhotoLogic photoLogic;
        public PhotoPushController(PhotoPushLogic logic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ExternalSiteLogic externalSiteLogic, SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic, DispatchDepartmentLogic dispatchDepartmentLogic, AdministratorLogic administratorLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic contentNodeLogic, SiteLogic siteLogic, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentLogic contentLogic, PhotoLogic photoLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, NoticeRemindHelper noticeRemindHelper, BaseContentLogic<Photo> baseContentLogicPhoto, ContentManager contentManager, ISiteProvider siteProvider, PurviewHelper purviewHelper, IIndexInstructionProviderFactory indexInstructionProviderFactory, ILogger<PhotoPushController> logger, StaticHtmlContentHelper staticHtmlContentHelper, ContentMoldLogic contentMoldLogic, ContentExtendFieldLogic extendFieldLogic, IServiceScopeFactory serviceScopeFactory, ArticleLogic articleLogic, BaseContentLogicHelper baseContentLogicHelper, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic, BaseContentPushLogicHelper baseContentPushLogicHelper, AsyncHelper asyncHelper, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic)
            : base(logic, dataExchangeInterfaceLogic, externalSiteLogic, siteAllowDesignatedSiteRelationLogic, dispatchDepartmentLogic, interfaceAllowPushSiteRelationLogic, administratorLogic, auditProcessStepLogic, contentNodeLogic, siteLogic, nodeAllowDesignatedSiteRelationLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, photoLogic, nodePermissionSetRelationLogic, contentLogic, noticeRemindHelper, baseContentLogicPhoto, contentManager, siteProvider, purviewHelper, indexInstructionProviderFactory, logger, staticHtmlContentHelper, contentMoldLogic, extendFieldLogic, serviceScopeFactory, articleLogic, baseContentLogicHelper, allowCrossMoldPushTargetContentMoldLogic, baseContentPushLogicHelper, asyncHelper, interfaceAllowDesignatedSiteRelationLogic)
        {
            this.siteLogic = siteLogic;
            this.photoLogic = photoLogic;
        }
        [HttpGet]
        public override ActionResult Push(int id = 0)
        {
            // Set before base.Push runs, so the view that the base renders has the default site id
            // available.
            ViewBag.DefaultSiteId = siteLogic.GetDefaultSite().SiteId;
            // Marks Intro as shown for editing on the push form.
            InjectPropertyDynamicMetadata(n => n.Intro, new DynamicPropertySetting { ShowForEdit = true });

            return base.Push(id);
        }

        [HttpGet]
        public override ActionResult BatchPush(ICollection<int> ids, int moldId)
        {
            var cacheKey = Request.Get("cacheKey");
            // With no cacheKey and exactly one id, the batch page is skipped in favour of the
            // single push page; with a cacheKey or with several ids the batch flow continues
            // below.
            if (string.IsNullOrEmpty(cacheKey) && ids.Count == 1)
            {
                var contentId = ids.ToList()[0];
                // Refuses the item if it is archived or if its status is anything other than
                // Approve.
                if (Logic.Exists(c => (c.Archived || c.Status != Status.Approve) && c.ContentId == contentId))
                {
                    return Error("选择了已归档或未" + Status.Approve.GetDisplayName() + "的图片！");
                }
                // The redirect carries the current superordinate id and the status and sourceType
                // request values converted to integers, so the single push page keeps the list's
                // context.
                return RedirectToAdminAction("Push", new
                {
                    id = contentId,
                    superordinateId = SuperordinateId,
                    status = Convert.ToInt32(Request.Get("status")),
                    sourceType = Convert.ToInt32(Request.Get("sourceType"))
                });
            }

            ViewBag.DefaultSiteId = siteLogic.GetDefaultSite().SiteId;
            return base.BatchPush(ids, moldId);
        }
        /// <summary>
        /// 报送
        /// </summary>
        [HttpPost]
        [ModifyAction]
        [ValidateAntiForgeryToken]
        public override ActionResult Push(Photo model, PushViewModel pushViewModel)
        {
            PushCommonMethod(model, pushViewModel);
            return CreateSuccessMessage(model);
        }

        /// <summary>
        /// 批量再报送
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchAgainPush(ICollection<int> ids)
        {
            // Checks run in this order: empty selection, then ids matching no photo, then any push
            // that has already succeeded.
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            var contents = photoLogic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!contents.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            // One successful item rejects the whole batch instead of being skipped; e.g. three
            // photos with states failed, success, failed are all refused.
            if (contents.Any(x => x.PushState == PushState.Success))
            {
                return ErrorMessage("需要操作的信息不能含有成功状态。");
            }

            // The reply reports the re-push as running in the background, not its outcome.
            AnsyAgainBatchPush(contents);
            return this.SuccessMessage("后台重新推报送中！");
        }

        /// <summary>
        /// 批量报送
        /// </summary>
        /// <param name="ids">报送内容id</param>
        /// <param name="model">报送内容</param>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchPush(ICollection<int> ids, Photo model, PushViewModel pushViewModel)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            // Ids with no matching photo are left out; this query does not filter by archive state
            // or approval status.
            var contents = Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!contents.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            var models = new List<Photo>();

            // A mapping from Photo to Photo copies the posted model's mapped properties into a new
            // object, so each item gets its own copy of the shared push settings; the mapper is
            // built again on every request.
            var mapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Photo, Photo>();
            }).CreateMapper();

            foreach (var content in contents)
            {
                var entity = mapper.Map<Photo, Photo>(model);
                // Content-identifying fields are then taken from the stored photo, so the form
                // supplies only push settings; e.g. posting two ids yields two models that share
                // the form's values but keep their own titles, images, link, intro and node.
                entity.ContentId = content.ContentId;
                entity.Title = content.Title;
                entity.Subheading = content.Subheading;
                entity.TitleIntact = content.TitleIntact;
                entity.Photos = content.Photos;
                entity.LinkUrl = content.LinkUrl;
                entity.Intro = content.Intro;
                entity.NodeId = content.NodeId;
                models.Add(entity);
            }
            AnsyBatchPushCommonMethod(models, pushViewModel);
            // The success message is built from the first loaded photo only, whatever the batch
            // size.
            return CreateSuccessMessage(contents[0]);
        }

        protected override void OnEditExecuting(Photo model)
        {
            //模型中动态控制属性的样例
            InjectPropertyDynamicMetadata(n => n.Photos, new DynamicPropertySetting() { IsRequired = true });
            // Photos is marked required before base processing so that the edit form treats the
            // image list as mandatory.
            base.OnEditExecuting(model);
        }
    }
}
