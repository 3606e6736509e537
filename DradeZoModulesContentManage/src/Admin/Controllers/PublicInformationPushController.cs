/*
 * Handles pushing public information items to other targets, one at a time or in batches, and
 * passes every injected service on to the shared base push controller, which does most of the
 * work. The GET batch entry sends a lone selection with no cache key to the single-item Push page,
 * but only after checking that the item is approved and not archived. The POST batch entry builds
 * one copy of the submitted push settings for each stored item and hands the list to the base
 * async batch push. Re-push accepts only items that have no Success push state. Before editing,
 * Content is marked required.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 公开信息推送控制器
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class PublicInformationPushController : BaseContentPushController<PublicInformation,
        PublicInformationPushLogic, PublicInformationLogic>
    {
        /// <summary>
        /// Kept alongside the copy passed to the base so that BatchAgainPush can load items by
        /// ContentId directly.
        /// </summary>
        private readonly PublicInformationLogic publicInformationLogic;

        /// <summary>
        /// 公开信息推送控制器构造函数
        /// </summary>
        public PublicInformationPushController(
            PublicInformationPushLogic logic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ExternalSiteLogic externalSiteLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic,
            AdministratorLogic administratorLogic,
            AuditProcessStepLogic auditProcessStepLogic,
            NodeLogic contentNodeLogic,
            SiteLogic siteLogic,
            NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            VideoLogic videoLogic,
            PublicInformationLogic publicInformationLogic,
            ArchiveLogic archiveLogic,
            PhotoLogic photoLogic,
            NodePermissionSetRelationLogic nodePermissionSetRelationLogic,
            ContentLogic contentLogic,
            NodePermissionSetLogic nodePermissionSetLogic,
            NoticeRemindHelper noticeRemindHelper,
            BaseContentLogic<PublicInformation> baseContentLogicPublicInformation,
            ContentManager contentManager,
            ISiteProvider siteProvider,
            PurviewHelper purviewHelper,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            ILogger<PublicInformationPushController> logger,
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
            : base(
                logic,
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
                baseContentLogicPublicInformation,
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
            this.publicInformationLogic = publicInformationLogic;
        }

        #region 推送
        /// <summary>
        /// 单个推送信息。
        /// </summary>
        /// <param name="id">需要推送的信息的Id</param>
        /// <returns>推送页</returns>
        [HttpGet]
        public override ActionResult Push(int id = 0)
        {
            // Passes straight to the base implementation; this override only adds the HttpGet
            // attribute here.
            return base.Push(id);
        }

        /// <summary>
        /// 批量推送信息。
        /// </summary>
        /// <param name="ids">需要进行批量推送操作的文章的Id</param>
        /// <param name="moldId">模型Id</param>
        /// <returns>推送界面。</returns>
        [HttpGet]
        public override ActionResult BatchPush(ICollection<int> ids, int moldId)
        {
            // A non-empty cacheKey forces the batch path even when only one id is selected.
            var cacheKey = Request.Get("cacheKey");
            // Example: ids {5} with no cacheKey takes the single-item route below, while ids {5}
            // with a cacheKey, or ids {5, 8}, fall through to base.BatchPush.
            if (string.IsNullOrEmpty(cacheKey) && ids.Count == 1)
            {
                // 单个文章操作
                int id = ids.ToList()[0];
                // The predicate matches when the item is archived or its status is anything other
                // than Approve, so either condition blocks the push.
                if (Logic.Exists(c => (c.Archived || c.Status != Status.Approve) && c.ContentId == id))
                {
                    // The message takes its wording from the display name of Status.Approve, so
                    // changing that display name changes this text.
                    return Error(@"选择了已归档或未" +
                        typeof(Status).GetDisplayName(Status.Approve.ToString()) + "的公开信息！");
                }
                // Forwards the id and SuperordinateId, plus status and sourceType from the request
                // converted to int, so the single Push page keeps the caller's context.
                return this.RedirectToAdminAction("Push", new { id = id, superordinateId = SuperordinateId, status = Convert.ToInt32(Request.Get("status")), sourceType = Convert.ToInt32(Request.Get("sourceType")) });
            }
            // 批量预处理操作
            return base.BatchPush(ids, moldId);
        }

        /// <summary>
        /// 推送信息
        /// </summary>
        /// <param name="model"></param>
        /// <param name="pushViewModel">推送ViewModel</param>
        /// <returns></returns>
        [ModifyAction]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Push(PublicInformation model, PushViewModel pushViewModel)
        {
            // The shared base routine performs the whole push for the submitted model and
            // pushViewModel.
            PushCommonMethod(model, pushViewModel);
            // The success message is built from the submitted model, not from a reloaded copy.
            return CreateSuccessMessage(model);
        }

        /// <summary>
        /// 批量推送信息。
        /// </summary>
        /// <param name="ids">需要批量推送的信息的ID列表</param>
        /// <returns>成功信息</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchAgainPush(ICollection<int> ids)
        {
            // Catches both a missing and an empty selection before any query runs.
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            // Ids with no matching ContentId are dropped without notice, so this list can be
            // shorter than ids.
            var infos = publicInformationLogic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            // If none of the selected ids exist, the response is the same as for an empty
            // selection.
            if (!infos.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            //是否存在含成功状态的信息
            if (infos.Any(x => x.PushState == PushState.Success))
            {
                // A single item in Success state rejects the whole batch, so none of the items are
                // re-pushed.
                return ErrorMessage("需要操作的信息不能含有成功状态。");
            }

            // Only items that passed the checks above are handed over; the response returns right
            // after this call.
            AnsyAgainBatchPush(infos);//推送操作
            return SuccessMessage("后台重新推报送中！");
        }

        /// <summary>
        /// 批量推送信息
        /// </summary>
        /// <param name="ids">需要批量推送的信息的ID列表</param>
        /// <param name="model"></param>
        /// <param name="pushViewModel">推送ViewModel</param>
        /// <returns>成功信息</returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchPush(ICollection<int> ids, PublicInformation model, PushViewModel pushViewModel)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            // Loads through the base Logic, unlike BatchAgainPush, which uses
            // publicInformationLogic.
            var articles = Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            // As in BatchAgainPush, ids that match nothing lead to the empty-selection error.
            if (!articles.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }
            var newItems = new List<PublicInformation>();//结果集
            // A self-map for PublicInformation, built on every request, is used only to clone the
            // submitted model.
            var config = new MapperConfiguration(cfg => cfg.CreateMap<PublicInformation, PublicInformation>());
            IMapper mapper = config.CreateMapper();
            foreach (var item in articles)
            {
                // Each stored item gets its own copy of the form model, so push settings from the
                // form are shared while the next lines replace identity and text fields. Example:
                // ids {3, 7} give two copies with ContentId 3 and 7, each with its own stored
                // Title, Content and NodeId.
                var newModel = mapper.Map<PublicInformation, PublicInformation>(model);
                // ContentId, titles, Content, LinkUrl and NodeId come from the stored item. Every
                // other field keeps the value posted in the form.
                newModel.ContentId = item.ContentId;
                newModel.Title = item.Title;
                newModel.Subheading = item.Subheading;
                newModel.TitleIntact = item.TitleIntact;
                newModel.Content = item.Content;
                newModel.LinkUrl = item.LinkUrl;
                newModel.NodeId = item.NodeId;
                newItems.Add(newModel);
            }

            // The prepared copies and the shared pushViewModel go to the base batch push together.
            AnsyBatchPushCommonMethod(newItems, pushViewModel);
            // articles is non-empty here because of the check above, so taking its first item for
            // the message is safe.
            return CreateSuccessMessage(articles[0]);
        }
        #endregion 推送

        #region 萃取实现
        /// <summary>
        /// 编辑前调用
        /// </summary>
        /// <param name="model">要编辑的对象</param>
        protected override void OnEditExecuting(PublicInformation model)
        {
            // Content is made a required field through injected metadata before the base edit
            // handling runs.
            InjectPropertyDynamicMetadata<string>(n => n.Content, new DynamicPropertySetting() { IsRequired = true });
            base.OnEditExecuting(model);
        }
        #endregion
    }
}
