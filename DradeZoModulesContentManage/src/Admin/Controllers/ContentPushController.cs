/*
 * Serves the content push pages and actions for ordinary content by building on the generic push
 * base controller. The controller forwards all its dependencies to that base. A single-item batch
 * request is turned into the single push page, and a posted batch push is fanned out as one copy
 * of the posted settings per selected item. A re-push of failed items is refused if any selected
 * item already pushed successfully. When an edited item has a link URL, that field is marked as
 * required.
 */
using AutoMapper;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Hubs;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容推送管理
    /// </summary>
    [LicensedModule("ContentManage")]
    [Area("ContentManage")]
    public class ContentPushController : BaseContentPushController<Content, ContentPushLogic, ContentLogic>
    {
        /// <summary>
        /// Used by BatchAgainPush to load the selected items, while the posted BatchPush loads
        /// through the base Logic.
        /// </summary>
        private readonly ContentLogic contentLogic;

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="logic"></param>
        public ContentPushController(ContentPushLogic logic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ExternalSiteLogic externalSiteLogic, SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,
            InterfaceAllowPushSiteRelationLogic interfaceAllowPushSiteRelationLogic, DispatchDepartmentLogic dispatchDepartmentLogic, AdministratorLogic administratorLogic, AuditProcessStepLogic auditProcessStepLogic, NodeLogic contentNodeLogic,
            SiteLogic siteLogic, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic,
            PhotoLogic photoLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, ContentLogic contentLogic,
            NodePermissionSetLogic nodePermissionSetLogic, NoticeRemindHelper noticeRemindHelper, BaseContentLogic<Content> baseContentLogicContent, ContentManager contentManager, ISiteProvider siteProvider, PurviewHelper purviewHelper, IIndexInstructionProviderFactory indexInstructionProviderFactory, ILogger<ContentPushController> logger, StaticHtmlContentHelper staticHtmlContentHelper, ContentMoldLogic contentMoldLogic, ContentExtendFieldLogic extendFieldLogic, IServiceScopeFactory serviceScopeFactory, ArticleLogic articleLogic,
            BaseContentLogicHelper baseContentLogicHelper, AllowCrossMoldPushTargetContentMoldLogic allowCrossMoldPushTargetContentMoldLogic,
            BaseContentPushLogicHelper baseContentPushLogicHelper, AsyncHelper asyncHelper, InterfaceAllowDesignatedSiteRelationLogic interfaceAllowDesignatedSiteRelationLogic) : base(logic, dataExchangeInterfaceLogic, externalSiteLogic, siteAllowDesignatedSiteRelationLogic, dispatchDepartmentLogic, interfaceAllowPushSiteRelationLogic, administratorLogic, auditProcessStepLogic, contentNodeLogic, siteLogic, nodeAllowDesignatedSiteRelationLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, photoLogic, nodePermissionSetRelationLogic, contentLogic, noticeRemindHelper, baseContentLogicContent, contentManager, siteProvider, purviewHelper, indexInstructionProviderFactory, logger, staticHtmlContentHelper, contentMoldLogic, extendFieldLogic, serviceScopeFactory, articleLogic, baseContentLogicHelper, allowCrossMoldPushTargetContentMoldLogic, baseContentPushLogicHelper, asyncHelper, interfaceAllowDesignatedSiteRelationLogic)
        {
            this.contentLogic = contentLogic;
        }

        #endregion

        #region 重写方法

        /// <summary>
        /// 内容推送页面
        /// </summary>
        /// <param name="id">信息编号</param>
        /// <returns>页面</returns>
        [HttpGet]
        public override ActionResult Push(int id = 0)
        {
            return base.Push(id);
        }

        /// <summary>
        /// 批量推送页面
        /// </summary>
        /// <param name="ids">编号</param>
        /// <param name="moldId">模型编号</param>
        /// <returns>页面</returns>
        [HttpGet]
        public override ActionResult BatchPush(ICollection<int> ids, int moldId)
        {
            // A present cacheKey means the request belongs to an ongoing batch flow, so only a
            // fresh request with exactly one id is redirected.
            string cacheKey = Request.Get("cacheKey");
            // 防止刷新
            if (string.IsNullOrEmpty(cacheKey) && ids.Count == 1)
            {
                var id = ids.ToList()[0];
                // The single item must be approved and not archived. If either check fails, the
                // user gets an error instead of the push page.
                if (Logic.Exists(c => (c.Archived || c.Status != Status.Approve) && c.ContentId == id))
                {
                    return Error("选择了已归档或未" + typeof(Status).GetDisplayName(Status.Approve.ToString()) + "的内容！");
                }

                // Convert.ToInt32 turns a missing status or sourceType into 0. SuperordinateId is
                // passed along so the single push page keeps the same parent context.
                return RedirectToAdminAction("Push", new { id, SuperordinateId, status = Convert.ToInt32(Request.Get("status")), sourceType = Convert.ToInt32(Request.Get("sourceType")) });
            }

            return base.BatchPush(ids, moldId);
        }

        /// <summary>
        /// 推送
        /// </summary>
        /// <param name="model">内容</param>
        /// <param name="pushViewModel">推送设置ViewModel</param>
        /// <returns>页面</returns>
        [ModifyAction]
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult Push(Content model, PushViewModel pushViewModel)
        {
            // The shared push routine does the work, and the success message is built from the
            // posted model.
            PushCommonMethod(model, pushViewModel);
            return CreateSuccessMessage(model);
        }

        #endregion

        /// <summary>
        /// 批量重发
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchAgainPush(ICollection<int> ids)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            // Ids with no matching content are silently ignored. An empty result is treated the
            // same as an empty selection.
            var list = contentLogic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!list.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            // One successfully pushed item rejects the whole batch, so the re-push only ever runs
            // on items that have not yet succeeded.
            if (list.Any(x => x.PushState == PushState.Success))
            {
                return ErrorMessage("需要操作的信息不能含有成功状态。");
            }

            // The reply comes back right after the list is handed off, and its text reports the
            // re-push as running in the background.
            AnsyAgainBatchPush(list);
            return SuccessMessage("后台重新推报送中！");
        }

        /// <summary>
        /// 批量推送
        /// </summary>
        /// <param name="ids">编号</param>
        /// <param name="model">内容</param>
        /// <param name="pushViewModel">推送设置ViewModel</param>
        /// <returns></returns>
        [ValidateAntiForgeryToken]
        [HttpPost]
        public override ActionResult BatchPush(ICollection<int> ids, Content model, PushViewModel pushViewModel)
        {
            if (ids == null || !ids.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            var list = base.Logic.GetMany(c => ids.Contains(c.ContentId)).ToList();
            if (!list.Any())
            {
                return ErrorMessage("请选择需要操作的信息。");
            }

            var resultList = new List<Content>();
            // A Content-to-Content map is built on each request and used only to clone the posted
            // model below.
            IMapper mapper = new MapperConfiguration(cfg =>
            {
                cfg.CreateMap<Content, Content>();
            }).CreateMapper();
            foreach (var content in list)
            {
                // Each item gets its own copy of the posted settings, so later changes to one copy
                // cannot leak into the others. The id, link, node and title then come from the
                // stored item. For example, with ids 5 and 9 this makes two copies whose ContentId
                // is 5 and 9 and whose titles are the stored ones.
                var linkContent = mapper.Map<Content, Content>(model);
                linkContent.ContentId = content.ContentId;
                linkContent.LinkUrl = content.LinkUrl;
                linkContent.NodeId = content.NodeId;
                linkContent.Title = content.Title;
                resultList.Add(linkContent);
            }

            this.AnsyBatchPushCommonMethod(resultList, pushViewModel);

            // list[0] exists because an empty list returned earlier, and the message is built from
            // the first stored item, not from the copies.
            return CreateSuccessMessage(list[0]);
        }


        /// <summary>
        /// When the item being edited already has a link URL, LinkUrl is registered as required
        /// through dynamic property metadata before the base edit handling runs.
        /// </summary>
        protected override void OnEditExecuting(Content model)
        {
            if (!string.IsNullOrEmpty(model.LinkUrl))
            {
                InjectPropertyDynamicMetadata(n => n.LinkUrl, new DynamicPropertySetting { IsRequired = true });
            }
            base.OnEditExecuting(model);
        }

    }



}
