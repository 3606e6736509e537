/*
 * Admin controller that pushes archive records to other targets, reusing the generic push flow of
 * its base class and overriding only the entry points that need archive rules. GET requests either
 * go to the base or, for a single selected record with no cache key, check that record and
 * redirect to the single-item push page. POST batch requests copy the posted push settings onto
 * each stored archive before passing the list to the base batch routine. Re-push is refused when
 * any selected record has already succeeded, and six archive-only fields are cleared before
 * saving.
 */
namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    using AutoMapper;
    using DradeZo.Foundation.Compatible;
    using DradeZo.Foundation.Mvc;
    using DradeZo.Foundation.Principal;
    using DradeZo.Foundation.Security;
    using DradeZo.Foundation.Utilities;
    using DradeZo.Infrastructure.FulltextSearch.IndexManage;
    using DradeZo.Modules.Administration.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
    using DradeZo.Modules.ContentManage.Admin.ViewModels;
    using DradeZo.Modules.ContentManage.Business;
    using DradeZo.Modules.ContentManage.Hubs;
    using DradeZo.Modules.ContentManage.Models;
    using DradeZo.Modules.Common.Admin.BusinessLogic;
    using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.AspNetCore.Mvc;
    using DradeZo.Modules.ContentManage.Admin;
    using Microsoft.Extensions.Logging;
    using Microsoft.Extensions.DependencyInjection;
    using Microsoft.Extensions.Caching.Memory;
    
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ArchivePushController : BaseContentPushController<Archive, ArchivePushLogic,
        ArchiveLogic>
    {
        #region Ctor
        /// <summary>
        /// Archive data access kept apart from the base's Logic; only BatchAgainPush reads through
        /// it, while the POST BatchPush loads through Logic.
        /// </summary>
        private readonly ArchiveLogic archiveLogic;
        /// <summary>
        /// Every dependency goes to the base, but in a different order from this list
        /// (dispatchDepartmentLogic and interfaceAllowPushSiteRelationLogic swap places,
        /// nodePermissionSetLogic moves), so match arguments by name when adding one.
        /// </summary>
        public ArchivePushController(
            ArchivePushLogic logic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ExternalSiteLogic externalSiteLogic
            , SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic, AdministratorLogic administratorLogic,
            AuditProcessStepLogic auditProcessStepLogic, NodeLogic contentNodeLogic,
            SiteLogic siteLogic, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, PhotoLogic photoLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic, ContentLogic contentLogic,
            NodePermissionSetLogic nodePermissionSetLogic, NoticeRemindHelper noticeRemindHelper,
            BaseContentLogic<Archive> baseContentLogicArchive,
            ContentManager contentManager, ISiteProvider siteProvider, PurviewHelper purviewHelper
            , IIndexInstructionProviderFactory indexInstructionProviderFactory, ILogger<ArchivePushController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper, ContentMoldLogic contentMoldLogic,
            ContentExtendFieldLogic extendFieldLogic, IServiceScopeFactory serviceScopeFactory,
            ArticleLogic articleLogic, BaseContentLogicHelper baseContentLogicHelper
            , AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic,
            BaseContentPushLogicHelper baseContentPushLogicHelper,
            AsyncHelper asyncHelper,
            InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic
            ) : base(
            logic, dataExchangeInterfaceLogic, externalSiteLogic
            , siteAllowDesignatedSiteRelationLogic, dispatchDepartmentLogic, interfaceAllowPushSiteRelationLogic,
            administratorLogic,
            auditProcessStepLogic, contentNodeLogic,
            siteLogic, nodeAllowDesignatedSiteRelationLogic, nodePermissionSetLogic, videoLogic,
            publicInformationLogic, archiveLogic, photoLogic,
            nodePermissionSetRelationLogic, contentLogic, noticeRemindHelper, baseContentLogicArchive,
            contentManager, siteProvider, purviewHelper
            , indexInstructionProviderFactory, logger, staticHtmlContentHelper, contentMoldLogic,
            extendFieldLogic, serviceScopeFactory,
            articleLogic, baseContentLogicHelper, allowCrossMoldPushTargetContentMoldLogic,
            baseContentPushLogicHelper, asyncHelper, interfaceAllowDesignatedSiteRelationLogic)
        {
            this.archiveLogic = archiveLogic;
        }
        #endregion
        #region Action
        [HttpGet]
        public override ActionResult Push(int id = 0)// id 未归档稿件的id
        {
            return base.Push(id);
        }

        /// <summary>
        /// A single selection with no cacheKey in the query is checked here and sent to the single
        /// Push page; with a cacheKey, or with zero or several ids, the base batch action handles
        /// it. For ids {42}, if record 42 is approved and unarchived, the user is redirected to
        /// Push with id 42 and the status and sourceType query values converted to integers.
        /// </summary>
        [HttpGet]
        public override ActionResult BatchPush(ICollection<int> ids, int moldId)
        {
            var cacheKey = Request.Get("cacheKey");
            if (string.IsNullOrEmpty(cacheKey))
            {
                if (ids.Count == 1)
                {
                    int contentId = ids.ToList()[0];
                    // Rejects the record if it is already archived or its Status is anything but
                    // Approve; the error text shows Approve by its display name.
                    if (Logic.Exists(c =>
                        (c.Archived || c.Status != Status.Approve) && c.ContentId == contentId))
                    {
                        return Error("选择了已归档或未" + TypeExtensions.GetDisplayName(typeof(Status), Status.Approve.ToString()) + "的档案！");
                    }
                    return RedirectToAdminAction("Push",
                        new
                        {
                            id = contentId,
                            superordinateId = SuperordinateId,
                            status = Convert.ToInt32(Request.Get("status")),
                            sourceType = Convert.ToInt32(Request.Get("sourceType"))
                        });
                }
            }
            return base.BatchPush(ids, moldId);
        }
        /// <summary>
        /// Runs the shared push routine on the posted archive and builds the success reply from
        /// that same model.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Push(Archive model, PushViewModel pushViewModel)
        {
            PushCommonMethod(model, pushViewModel);
            return CreateSuccessMessage(model);
        }
        /// <summary>
        /// Re-pushes stored archives as they are, with no posted settings. A null or empty id list,
        /// or ids that match no archive, give the same "select items" error; a selection holding
        /// any record whose PushState is Success is refused as a whole.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchAgainPush(ICollection<int> ids)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。", "", "", false);
            }
            var archives = archiveLogic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!archives.Any())
            {
                return ErrorMessage("请选择需要操作的信息。", "", "", false);
            }

            if (archives.Any(x => x.PushState == PushState.Success))
            {
                return ErrorMessage("需要操作的信息不能含有成功状态。", "", "", false);
            }
            AnsyAgainBatchPush(archives);
            // The reply only says re-pushing is under way in the background; it gives no result
            // for each record.
            return this.SuccessMessage("后台重新推报送中！", "", false);

        }
        /// <summary>
        /// Applies one set of posted push settings to many archives; the id checks match
        /// BatchAgainPush, and the success reply is built from the first loaded archive.
        /// </summary>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchPush(ICollection<int> ids, Archive model, PushViewModel pushViewModel)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。", "", "", false);
            }
            var archives = Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!archives.Any())
            {
                return ErrorMessage("请选择需要操作的信息。", "", "", false);
            }
            var list = new List<Archive>();
            // An identity map gives a fresh Archive for each record; if the one posted model were
            // reused, every list entry would be the same object, and all of them would end up with
            // the last ContentId.
            IMapper mapper =
                new MapperConfiguration(
                    cfg => cfg.CreateMap<Archive, Archive>())
                    .CreateMapper();
            foreach (var storedArchive in archives)
            {
                var archiveCopy = mapper.Map<Archive, Archive>(model);
                // Identity, text, link and node come from the stored row, while every other field
                // keeps the posted value; with ids {3,8}, two copies go out with ContentId 3 and 8
                // and the same form settings.
                archiveCopy.ContentId = storedArchive.ContentId;
                archiveCopy.Title = storedArchive.Title;
                archiveCopy.Subheading = storedArchive.Subheading;
                archiveCopy.TitleIntact = storedArchive.TitleIntact;
                archiveCopy.Content = storedArchive.Content;
                archiveCopy.LinkUrl = storedArchive.LinkUrl;
                archiveCopy.NodeId = storedArchive.NodeId;
                list.Add(archiveCopy);
            }
            AnsyBatchPushCommonMethod(list, pushViewModel);
            return CreateSuccessMessage(archives[0]);

        }
        #endregion
        #region Ovrride
        protected override void OnEditExecuting(Archive model)
        {
            base.OnEditExecuting(model);

        }
        /// <summary>
        /// Clears the six archive classification fields so they are saved empty, then runs the base
        /// save preparation.
        /// </summary>
        protected override void BeforeModelSave(Archive model, string enableImageDown = null)
        {
            model.ConfidentialityLevel = null;
            model.FileCategory = null;
            model.ConfidentialityPeriod = null;
            model.EmergencyLevel = null;
            model.ArchiveCategory = null;
            model.UndertakeOffice = null;
            base.BeforeModelSave(model, enableImageDown);
        }
        #endregion
    }
}
