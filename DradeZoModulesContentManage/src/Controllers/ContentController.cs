/*
 * Serves the public side of the ContentManage area: it renders one content item under a node,
 * returns ajax-loaded content lists, and limits how members edit and delete their submissions
 * before handing off to the base controller. Index resolves the node, then takes the content from
 * HttpContext.Items, the service or a preview token, and checks whether it may be shown. It then
 * builds the page title and metadata, picks a template, and stores site, node, content and page
 * level in HttpContext.Items for output caching. The edit actions require LinkUrl and refuse
 * content in audit, approved or filing states, and deletion first removes a matching history
 * record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation;
using DradeZo.Foundation.Mvc;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using Newtonsoft.Json;
using DradeZo.Foundation.Power;

namespace DradeZo.Modules.ContentManage.Controllers
{
	[LicensedModule("ContentManage")]
	[PreventCrossSite]
	[Area("ContentManage")]
	[FrontPageAuthorize]
	public class ContentController : BaseContentController<Content, ContentService, ContentLogic>
	{
		private readonly ContentService contentService;
		private readonly ContentServiceHelper contentServiceHelper;
		private readonly TemporaryPreviewDataService temporaryPreviewDataService;
		private readonly ContentMoldService contentMoldService;
		private readonly ContentHistoryLogic contentHistoryLogic;
		private readonly NodeService nodeService;
		private readonly ContentExtend contentExtend;
		private readonly IUserProvider userProvider;
		private readonly FieldUserPermissionLogic fieldUserPermissionLogic;

		/// <summary>
		/// Nearly every dependency goes straight to the base constructor; only the nine services
		/// used by this class's own actions are also kept in fields.
		/// </summary>
		public ContentController(FieldPermissionLogic fieldPermissionLogic, ContentService contentService, ContentExtendFieldLogic contentExtendFieldLogic,
			ContentServiceHelper contentServiceHelper, TemporaryPreviewDataService temporaryPreviewDataService,SiteService siteService, NodeLogic nodeLogic, NodeService nodeService, UserLikesRecordService userLikesRecordService,
			UserFavoritesRecordService userFavoritesRecordService, ContentExtendFieldService contentExtendFieldService, NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService,
		ContentHistoryLogic contentHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic, ContentBaseService<Content> contentBaseService, ContentLogic contentBaseLogic,
			VideoLogic videoLogic, ArticleLogic articleLogic, PublicInformationLogic publicInformationLogic, PhotoLogic photoLogic, IManagerProvider managerProvider, ContentExtend contentExtend,
	NotificationManager notificationManager, IMediaConverterProvider mediaConverterProvider, IUserProvider userProvider, IMessageManagerProvider messageManagerProvider,
			IPowerCache powerCache, ILogger<ContentController> logger, BaseContentLogicHelper baseContentLogicHelper, ContentLogic contentLogic, IIndexInstructionProviderFactory indexInstructionProviderFactory,
			StaticHtmlContentHelper staticHtmlContentHelper, RelatedContentRelationService relatedContentRelationService, IGlobalDepartmentProvider globalDepartmentProvider,
	ArchiveLogic archiveLogic, SiteLogic siteLogic, NodeCollectRelationLogic nodeCollectRelationLogic, ContentManageExtendFieldService contentManageExtendFieldService,
			FieldUserPermissionLogic fieldUserPermissionLogic) : base(fieldPermissionLogic, contentExtendFieldLogic, siteService, nodeLogic, nodeService, userLikesRecordService,
	userFavoritesRecordService, contentExtendFieldService, nodeReferenceRelationService, contentMoldService, nodePermissionSetLogic, contentBaseService, contentBaseLogic,
			videoLogic, articleLogic, publicInformationLogic, photoLogic, managerProvider, notificationManager, mediaConverterProvider, userProvider, messageManagerProvider,
			powerCache, logger, baseContentLogicHelper, contentLogic, indexInstructionProviderFactory,
			staticHtmlContentHelper, relatedContentRelationService, globalDepartmentProvider, archiveLogic, siteLogic, nodeCollectRelationLogic, contentManageExtendFieldService, fieldUserPermissionLogic)
		{
			this.contentService = contentService;
			this.contentServiceHelper = contentServiceHelper;
			this.temporaryPreviewDataService = temporaryPreviewDataService;
			this.contentMoldService = contentMoldService;
			this.contentHistoryLogic = contentHistoryLogic;
			this.nodeService = nodeService;
			this.contentExtend = contentExtend;
			this.userProvider = userProvider;
			this.fieldUserPermissionLogic = fieldUserPermissionLogic;
		}
		#region 内容页
		/// <summary>
		/// 默认模板呈现的视图模型
		/// 返回：默认为成功模板
		/// </summary>
		[HttpGet]
		[ResponseCache(CacheProfileName = "ContentPage", VaryByHeader = "content.index")]
		public ActionResult Index(int nodeId, int contentId, string token, bool isTemporaryPreviewData = false, string pageId = "")
		{
			// An IP-limit flag or any non-empty token turns off server caching, so a response
			// shaped by either is not kept in the server cache.
			if (Convert.ToBoolean(HttpContext.Items["IPLimit"]) || !string.IsNullOrEmpty(token))
			{
				SetNoServerCaching(HttpContext);
			}

			Node node = nodeService.GetNodeWithExtendContent(nodeId);
			ViewBag.NodeIdentifier = node.Identifier;
			ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);
			ViewBag.SiteId = node.SiteId;
			// A node without a MoldId leaves mold null, and ViewBag.MoldType is then null too.
			var mold = node.MoldId != null ? contentMoldService.GetEntity(node.MoldId.Value) : null;
			ViewBag.MoldType = mold?.MoldType;

			var contentService = this.contentService;
			var content = new Content();
			// A Content already placed in HttpContext.Items under "ContetModel" is used instead of
			// loading by contentId.
			if (HttpContext.Items["ContetModel"] != null)
			{
				content = HttpContext.Items["ContetModel"] as Content;
			}
			else
			{
				content = contentService.GetEntity(contentId);
			}
			Content temporaryPreviewDataContent = null;
			if (isTemporaryPreviewData)
			{
				// When preview is requested but the token yields nothing, the normal stored
				// content and all its checks are used instead.
				temporaryPreviewDataContent = temporaryPreviewDataService.GetTemporaryPreviewData<Content>(token, BaseConfig<ContentManageConfig>.Instance.FrontPreviewCacheTime);
			}
			// Preview content skips every visibility and node-membership check and is attached to
			// the requested node.
			if (temporaryPreviewDataContent != null)
			{
				temporaryPreviewDataContent.Node = node;
				content = temporaryPreviewDataContent;
			}
			else
			{
				if (content == null || !content.ShowOnFront())
				{
					return this.NotFound();
				}
				//判断是否显示已归档的内容
				if (!content.ShowOnFront())
				{
					return new ErrorResult("没有相关权限！");
				}

				//如果栏目有外部节点，则判断内容是否显示在该栏目
				if (node.NodeReferenceCount > 0)
				{
					// With referenced nodes, the content passes if there is no relation map, or
					// the map contains the content's NodeId, or the content belongs to this node.
					// Its NodeId is then set to the requested node. For example, content in node
					// 12 shown through node 30, whose map holds 12, renders with NodeId 30.
					var nodeReferenceRelation = NodeReferenceRelationService.GetNodeReferenceRelation(node);
					if (nodeReferenceRelation != null && !nodeReferenceRelation.ContainsKey((int)content.NodeId) && content.NodeId != node.NodeId)
					{
						return this.NotFound();
					}
					content.NodeId = nodeId;
				}
				else
				{
					// Without references, the content must belong to exactly the requested node,
					// or the result is 404.
					if (content.NodeId != node.NodeId)
					{
						return this.NotFound();
					}
				}
			}
			// Only an empty pageId or "1" is accepted, so a request for page "2" of a content page
			// returns 404.
			if (!string.IsNullOrEmpty(pageId) && pageId != "1")
			{
				return this.NotFound();
			}
			ViewBag.PageMetas = contentExtend.GetPageMetas(content);
			// The title is the content title, then the node names from GetNodeLevelDirectory in
			// reversed order, then the site title, all joined by underscores. For example,
			// "Report", ["A", "B"] and "Site" give "Report_B_A_Site".
			ViewBag.PageTitle = content.Title + "_" +
								string.Join("_",
									nodeService.GetNodeLevelDirectory(node).Select(n => n.NodeName).Reverse()) + "_"
								+ HttpContext.GetCurrentSite().SiteTitle;

			// The extend fields of the node's mold tell InitExtendContent how to read the
			// content's ExtendContent into ExtendContentObject.
			var extendFields = ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
			content.ExtendContentObject.InitExtendContent(extendFields, content.ExtendContent);

			// The template comes from the node's ContentViewPath, or else the mold default. The
			// content's own ContentViewPath overrides both, but only when the node has no
			// references.
			var template = string.IsNullOrWhiteSpace(node.ContentViewPath) ? mold.DefaultContentViewPath : node.ContentViewPath;
			if (node.NodeReferenceCount == 0 && !string.IsNullOrWhiteSpace(content.ContentViewPath))
			{
				template = content.ContentViewPath;
			}

			//派件
			var powerHelper = GetPowerHelper();
			// For a dispatch department, the home URL is first built from this node and then
			// replaced by the parent with the largest Right value, if there are any parents.
			var dispatchDepartmentIdentifier = powerHelper.DispatchDepartmentIdentifier;
			if (dispatchDepartmentIdentifier != null)
			{
				var parentNodes = nodeService.GetParentNodes(node).OrderBy(n => n.Right);
				//派件的首页
				ViewBag.dispatchDepartmentHomeUrl = node.NodeUrl(Url, dispatchDepartmentIdentifier);

				if (parentNodes.Any())
				{
					var parentNode = parentNodes.Last();
					ViewBag.dispatchDepartmentHomeUrl = parentNode.NodeUrl(Url, dispatchDepartmentIdentifier);
				}
			}

            //文章关联
            if (content.RelationCount > 0)
            {
                // The related list is loaded only when the content records at least one relation.
                ViewBag.RelatedContentList = contentServiceHelper.GetRelatedContentList(content);
            }

			ViewBag.Mold = "Content";

			//将 OutputCache相关内容传到全局Filter，
			HttpContext.Items["OutputCache::SiteId"] = node.SiteId;
			// These keys, with the site id above and the page level below, carry the cache
			// identity of this page to the output-cache handling.
			HttpContext.Items["OutputCache::NodeId"] = nodeId;
			HttpContext.Items["OutputCache::ContentId"] = content.ContentId;

			HttpContext.Items["OutputCache::PageLevel"] = PageLevel.ContentPage;
			// The phone and pad flags of the node are passed on so TemplateView can choose
			// device-specific views.
			return TemplateView(template, content, node.PhoneViewEnabled, node.PadViewEnabled);
		}

		/// <summary>
		/// 文章页动态加载列表 
		/// </summary>
		[OwnReferer]
		[DisableValidateAntiForgeryToken]
		public ActionResult AjaxContentList(string partialViewName, string parameters, int cacheMinutes = 0)
		{
			var powerHelper = GetPowerHelper();
			// The parameters must be a JSON object; an empty string gives an empty dictionary,
			// while malformed JSON makes Json.NET throw.
			var formDataDictionary = String.IsNullOrEmpty(parameters) ? new Dictionary<string, object>() : JsonConvert.DeserializeObject<Dictionary<string, object>>(parameters);
			var htmlContent = ContentExtendHelper.ContentList(powerHelper, partialViewName, formDataDictionary, cacheMinutes);

			// The rendered list HTML goes back as a string together with the helper's PageModel.
			return new JsonResult(new { BodyHtml = htmlContent.ToString(), powerHelper.PageModel });
		}

		#endregion

		#region 会员投稿管理

		/// <summary>
		/// 会员中心投稿视图
		/// </summary>
		[HttpGet]
		public override ActionResult OnlineSubmission(int id)
		{
			// LinkUrl is marked required before the base builds the submission view.
			InjectPropertyDynamicMetadata(ol => ol.LinkUrl, new DynamicPropertySetting { IsRequired = true });

			return base.OnlineSubmission(id);
		}

		#endregion

		#region 修改
		/// <summary>
		/// 编辑视图
		/// </summary>
		[HttpGet]
		public override ActionResult Modify(int id)
		{
			// The same LinkUrl requirement applies to the edit view, including when the POST below
			// falls back to it.
			InjectPropertyDynamicMetadata(ol => ol.LinkUrl, new DynamicPropertySetting { IsRequired = true });

			return base.Modify(id);
		}

		#endregion

		/// <summary>
		/// 会员中心编辑投稿
		/// </summary>
		[ModifyAction]
		[HttpPost]
		[ValidateAntiForgeryToken]
		public override ActionResult Modify(Content model, string pos = "MySubmissionList")
		{
			// The stored entity is reloaded, and content in audit, approved or filing state is not
			// changed; the edit view is shown again with the stored values.
			var content = ContentBaseLogic.GetEntity(model.ContentId);
			if (content.Status == Status.Audit
				|| content.IsApprove()
				|| content.Status == Status.Filing
				)
			{
				return Modify(content.ContentId);
			}
			// Only these six fields are copied from the posted model, so every other stored field
			// keeps its value when the base saves.
			content.Status = model.Status;
			content.Title = model.Title;
			content.Subheading = model.Subheading;
			content.TitleIntact = model.TitleIntact;
			content.Intro = model.Intro;
			content.LinkUrl = model.LinkUrl;

			return base.Modify(content, pos);
		}


		/// <summary>
		/// 删除
		/// </summary>
		[HttpPost]
		[ValidateAntiForgeryToken]
		public override bool AjaxDelete(int id)
		{
			// The history record whose SourceId equals the content id is deleted before the
			// content itself; if none exists, deletion goes straight to the base.
			var data = contentHistoryLogic.GetEntity(x => x.SourceId == id);
			if (data != null)
			{
				contentHistoryLogic.Delete(data.HistoryId);
			}

			return base.AjaxDelete(id);
		}
	}
}
