/*
 * Serves public-information content on the front site, and handles the submission, edit, delete,
 * list and search actions for it. Index does most of the work. It loads the content and its node,
 * and can swap in preview data. It checks that the content may be shown under the requested node
 * and validates the page number. It then fills ViewBag with SEO, paging, view-path and
 * related-content data before rendering a template. VisualizationViewIndex picks a content item
 * and hands it to Index. The edit and delete overrides adjust the submitted data or history
 * records and then defer to BaseContentController. Dependencies are injected once and kept in
 * readonly fields.
 */
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Services;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Security;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace DradeZo.Modules.ContentManage.Controllers
{
    /// <summary>
    /// 内容管理-公开信息内容控制器
    /// </summary>
    [LicensedModuleAttribute("ContentManage")]
    [PreventCrossSite]
    [Area("ContentManage")]
    [FrontPageAuthorize]
    public class PublicInformationController :
        BaseContentController<PublicInformation, PublicInformationService, PublicInformationLogic>
    {
        /// <summary>
        /// Used only by Index, which loads the related-content list when the content has relations.
        /// </summary>
        private readonly ContentServiceHelper contentServiceHelper;

        /// <summary>
        /// 临时预览数据服务。
        /// </summary>
        private readonly TemporaryPreviewDataService temporaryPreviewDataService;

        /// <summary>
        /// 内容模型服务。
        /// </summary>
        private readonly ContentMoldService contentMoldService;

        /// <summary>
        /// 节点服务。
        /// </summary>
        private readonly NodeService nodeService;

        /// <summary>
        /// 公开信息服务。
        /// </summary>
        private readonly PublicInformationService publicInformationService;

        /// <summary>
        /// 公开信息历史记录逻辑器。
        /// </summary>
        private readonly PublicInformationHistoryLogic publicInformationHistoryLogic;

        /// <summary>
        /// 公开信息业务逻辑器。
        /// </summary>
        private readonly PublicInformationLogic publicInformationLogic;

        /// <summary>
        /// Used by Index to turn the node's content page route into the paging URL template.
        /// </summary>
        private readonly ContentRouteUrlHelperExtend contentRouteUrlHelperExtend;

        /// <summary>
        /// 系统用户信息提供器。
        /// </summary>
        private readonly IUserProvider userProvider;

        /// <summary>
        /// 流程用户字段权限逻辑器。 
        /// </summary>
        private readonly FieldUserPermissionLogic fieldUserPermissionLogic;

        /// <summary>
        /// 公开信息扩展操作。
        /// </summary>
        private readonly PublicInformationExtend publicInformationExtend;

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="temporaryPreviewDataService">临时预览数据服务。</param>
        /// <param name="siteService">站点服务。</param>
        /// <param name="nodeService">节点服务。</param>
        /// <param name="contentExtendFieldService">内容扩展字段服务。</param>
        /// <param name="contentMoldService">内容模型服务。</param>
        /// <param name="publicInformationService">公开信息服务。</param>
        /// <param name="publicInformationHistoryLogic">公开信息历史记录逻辑器。</param>
        /// <param name="publicInformationLogic">公开信息业务逻辑器。</param>
        /// <param name="managerProvider">系统管理员提供器。</param>
        /// <param name="publicInformationExtend">公开信息扩展操作。</param>
        /// <param name="userProvider">系统用户信息提供器。</param>
        /// <param name="fieldUserPermissionLogic">流程用户字段权限逻辑器。</param>
        public PublicInformationController(FieldPermissionLogic fieldPermissionLogic
            , ContentExtendFieldLogic contentExtendFieldLogic
            , ContentServiceHelper contentServiceHelper
            , TemporaryPreviewDataService temporaryPreviewDataService
            , SiteService siteService
            , NodeLogic nodeLogic
            , NodeService nodeService
            , UserLikesRecordService userLikesRecordService
            , UserFavoritesRecordService userFavoritesRecordService
            , ContentExtendFieldService contentExtendFieldService
            , NodeReferenceRelationService nodeReferenceRelationService
            , ContentMoldService contentMoldService
            , PublicInformationService publicInformationService
            , PublicInformationHistoryLogic publicInformationHistoryLogic
            , NodePermissionSetLogic nodePermissionSetLogic
            , ContentBaseService<PublicInformation> publicInformationContentBaseService
            , PublicInformationLogic contentBaseLogic
            , VideoLogic videoLogic
            , ArticleLogic articleLogic
            , PublicInformationLogic publicInformationLogic
            , IManagerProvider managerProvider
            , PhotoLogic photoLogic
            , PublicInformationExtend publicInformationExtend
            , NotificationManager notificationManager
            , ContentRouteUrlHelperExtend contentRouteUrlHelperExtend
            , IMediaConverterProvider mediaConverterProvider
            , IUserProvider userProvider
            , IMessageManagerProvider messageManagerProvider
            , IPowerCache powerCache
            , ILogger<PublicInformationController> logger
            , BaseContentLogicHelper baseContentLogicHelper
            , ContentLogic contentLogic
            , IIndexInstructionProviderFactory indexInstructionProviderFactory
            , StaticHtmlContentHelper staticHtmlContentHelper
            , RelatedContentRelationService relatedContentRelationService
            , IGlobalDepartmentProvider globalDepartmentProvider
            , ArchiveLogic archiveLogic
            , SiteLogic siteLogic
            , NodeCollectRelationLogic nodeCollectRelationLogic
            , ContentManageExtendFieldService contentManageExtendFieldService
            , FieldUserPermissionLogic fieldUserPermissionLogic) :
               base(fieldPermissionLogic
                   , contentExtendFieldLogic
                   , siteService
                   , nodeLogic
                   , nodeService
                   , userLikesRecordService
                   , userFavoritesRecordService
                   , contentExtendFieldService
                   , nodeReferenceRelationService
                   , contentMoldService
                   , nodePermissionSetLogic
                   , publicInformationContentBaseService
                   , contentBaseLogic
                   , videoLogic
                   , articleLogic
                   , publicInformationLogic
                   , photoLogic
                   , managerProvider
                   , notificationManager
                   , mediaConverterProvider
                   , userProvider
                   , messageManagerProvider
                   , powerCache
                   , logger
                   , baseContentLogicHelper
                   , contentLogic
                   , indexInstructionProviderFactory
                   , staticHtmlContentHelper
                   , relatedContentRelationService
                   , globalDepartmentProvider
                   , archiveLogic
                   , siteLogic
                   , nodeCollectRelationLogic
                   , contentManageExtendFieldService
                   , fieldUserPermissionLogic)
        {
            // Only these eleven dependencies are kept locally. The remaining constructor arguments
            // are used only by passing them to the base constructor.
            this.contentServiceHelper = contentServiceHelper;
            this.temporaryPreviewDataService = temporaryPreviewDataService;
            this.contentMoldService = contentMoldService;
            this.nodeService = nodeService;
            this.publicInformationService = publicInformationService;
            this.publicInformationHistoryLogic = publicInformationHistoryLogic;
            this.publicInformationLogic = publicInformationLogic;
            this.contentRouteUrlHelperExtend = contentRouteUrlHelperExtend;
            this.userProvider = userProvider;
            this.fieldUserPermissionLogic = fieldUserPermissionLogic;
            this.publicInformationExtend = publicInformationExtend;
        }

        #region 内容展示

        /// <summary>
        /// 公开信息内容展示页面。
        /// </summary>
        /// <param name="nodeId">节点编号。</param>
        /// <param name="contentId">公开信息编号。</param>
        /// <param name="token">token。</param>
        /// <param name="isTemporaryPreviewData">是否临时预览数据。</param>
        /// <param name="pageId">pageId。</param>
        [HttpGet]
        [ResponseCache(CacheProfileName = "ContentPage", VaryByHeader = "publicInformation.index")]
        public ActionResult Index(int nodeId, int contentId, string token, bool isTemporaryPreviewData = false, string pageId = "")
        {
            // A request that carries a token goes through SetNoServerCaching before any other
            // work, because its output can depend on per-token preview data.
            if (!string.IsNullOrEmpty(token))
            {
                SetNoServerCaching(HttpContext);
            }

            PublicInformation content = new PublicInformation();
            // An entity already stored in HttpContext.Items under the key "ContetModel" is used
            // instead of a service lookup, so that key must match whatever writes it. The `as`
            // cast gives null for an entry of another type, which ends in NotFound unless preview
            // data replaces it.
            if (HttpContext.Items["ContetModel"] != null)
            {
                content = HttpContext.Items["ContetModel"] as PublicInformation;
            }
            else
            {
                content = publicInformationService.GetEntity(contentId);
            }

            // The node drives breadcrumbs, site, mold, view path and routing throughout the rest
            // of the method. Its result is used without a null check.
            var node = nodeService.GetNodeWithExtendContent(nodeId);

            ViewBag.NodeIdentifier = node.Identifier;//CMS标签使用
            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);
            ViewBag.SiteId = node.SiteId;

            ViewBag.IsPreview = isTemporaryPreviewData;
            ViewData["NodeId"] = node.NodeId;

            PublicInformation temporaryContent = null;
            // Preview data is fetched only when the flag is set. It is looked up by token and
            // limited by the configured FrontPreviewCacheTime.
            if (isTemporaryPreviewData)
            {
                temporaryContent = temporaryPreviewDataService.GetTemporaryPreviewData<PublicInformation>(token, BaseConfig<ContentManageConfig>.Instance.FrontPreviewCacheTime);
            }

            // When preview data is found, it replaces the stored entity and the visibility and
            // node checks below are skipped. A preview with an ActualContentId but no body borrows
            // the stored entity's body. For example, a preview that only changes the title still
            // shows the saved text.
            if (temporaryContent != null)
            {
                temporaryContent.Node = node;
                if (temporaryContent?.ActualContentId != null && temporaryContent.Content == null)
                {
                    temporaryContent.Content = content.Content;
                }
                content = temporaryContent;
            }
            else
            {
                if (content == null || !content.ShowOnFront())
                {
                    return NotFound();
                }

                if (!content.ShowOnFront())
                {
                    return new ErrorResult("没有相关权限！");
                }

                // For a node that references other nodes, the content is accepted if its own node
                // is in the reference dictionary or is the requested node. It is then rebound to
                // the requested node. For example, content in node 12 requested through node 5,
                // which references 12, renders as belonging to node 5.
                if (node.NodeReferenceCount > 0)
                {
                    var refNodeDictionary = NodeReferenceRelationService.GetNodeReferenceRelation(node);
                    if (!refNodeDictionary.ContainsKey(content.NodeId.Value) && content.NodeId != node.NodeId)
                    {
                        return NotFound();
                    }

                    content.NodeId = nodeId;
                    content.Node = node;
                }
                else
                {
                    // A node without references shows only content that belongs directly to it.
                    if (content.NodeId != node.NodeId)
                    {
                        return NotFound();
                    }
                }
            }

            if (!string.IsNullOrEmpty(content.Content))
            {
                // The body is split on the editor's page-break tag. Example: two tags give 3
                // pages, so pageId must be 1 to 3. A missing pageId means page 1. A non-numeric
                // pageId parses to 0 and is answered with 404, and so is 4.
                var result = content.Content.Split(new[] { "_ueditor_page_break_tag_" }, StringSplitOptions.None);
                int curPageId = 1;
                if (!string.IsNullOrEmpty(pageId))
                {
                    int.TryParse(pageId, out curPageId);
                }
                if (curPageId > result.Length || curPageId <= 0)
                {
                    return NotFound();
                }
            }

            //公开信息-显示SEO相关
            ViewBag.PageMetas = publicInformationExtend.GetPageMetas(content);
            // Joins the content title, the node names from GetNodeLevelDirectory in reverse order,
            // and the site title with underscores. If the directory yields Root then Sub, the
            // title becomes "Title_Sub_Root_SiteTitle".
            ViewBag.PageTitle = content.Title + "_" + string.Join("_", nodeService.GetNodeLevelDirectory(node).Select(n => n.NodeName).Reverse()) + "_" + HttpContext.GetCurrentSite().SiteTitle;

            // Extend fields exist only through a mold, so a node without MoldId passes null to
            // InitExtendContent.
            IEnumerable<ContentExtendField> contentExtendFieldList = node.MoldId == null
                ? null
                : ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);

            content.ExtendContentObject.InitExtendContent(contentExtendFieldList, content.ExtendContent);

            if (isTemporaryPreviewData)
            {
                // For previews, the paging URL is the current URL with "pageid=" plus the
                // requested value turned into a placeholder. With pageId "2", "...&pageid=2"
                // becomes "...&pageid={pageid}".
                var pagingUrl = Request.GetDisplayUrl().Replace("pageid=" + pageId, "pageid={pageid}");
                ViewBag.PagingUrl = pagingUrl;
            }
            else
            {
                string template = contentRouteUrlHelperExtend.AnalyzeContentPageRoute(node, true);
                // Replaces an optional segment of the form {?...{pageid}} with its inner text
                // followed by {pageid}. For example, "news/{id}{?_{pageid}}" becomes
                // "news/{id}_{pageid}".
                template = Regex.Replace(template, @"{\?(.*?){pageid}}", "$1{pageid}", RegexOptions.IgnoreCase);//如果CMS自身的路由参数中有pageid的话，优先用自身的替换。
                // The decision reads the node's raw ContentPageRouteRule, not the processed
                // template. When the rule has no {pageid}, the literal "{pageurl}" placeholder is
                // left for the view to resolve.
                if (node.ContentPageRouteRule.Contains("{pageid}"))
                {
                    // The URL is rooted with a leading slash and {id} is filled with the content
                    // id. For example, content 42 gives "/news/42_{pageid}".
                    ViewBag.PagingUrl = $"/{template.Replace("{id}", content.ContentId.ToString())}";
                }
                else
                {
                    ViewBag.PagingUrl = "{pageurl}";
                }
            }

            ViewBag.NavigationIdentifier = nodeService.CreateNodePath(node);

            ContentMold mold = node.MoldId == null ? null : contentMoldService.GetEntity(node.MoldId.Value);
            ViewBag.MoldType = mold?.MoldType;

            // View path precedence is: the content's own path (only when the node references no
            // other nodes), then the node's ContentViewPath, then the mold's default path. The
            // result can be null when none of these is set.
            string viewPath = !string.IsNullOrWhiteSpace(node.ContentViewPath)
                               ? node.ContentViewPath
                               : mold?.DefaultContentViewPath;
            if (node.NodeReferenceCount == 0 && !string.IsNullOrWhiteSpace(content.ContentViewPath))
            {
                viewPath = content.ContentViewPath;
            }

            var powerHelper = GetPowerHelper();
            string dispatchDepartmentIdentifier = powerHelper.DispatchDepartmentIdentifier;
            // The dispatch-department home URL starts as the current node's URL. It is replaced by
            // the URL of the parent with the largest Right value whenever the node has parents.
            if (dispatchDepartmentIdentifier != null)
            {
                var directory = nodeService.GetParentNodes(node).OrderBy(n => n.Right);
                ViewBag.dispatchDepartmentHomeUrl = node.NodeUrl(Url, dispatchDepartmentIdentifier);
                if (directory.Any())
                {
                    var nodel = directory.Last();
                    ViewBag.dispatchDepartmentHomeUrl = nodel.NodeUrl(Url, dispatchDepartmentIdentifier);
                }
            }

            if (content.RelationCount > 0)
            {
                // Related items whose node appears in the reference dictionary get that node's
                // route URL as a prefix. For example, NodeRouteUrl "policy" and ContentRouteUrl
                // "doc-8" give "policy__doc-8".
                var nodeDictionary = NodeReferenceRelationService.GetNodeReferenceRelation(node);
                var relatedContentList = contentServiceHelper.GetRelatedContentList(content);
                foreach (var related in relatedContentList)
                {
                    if (related.NodeId != null && nodeDictionary.ContainsKey(related.NodeId.Value))
                    {
                        related.ContentRouteUrl = nodeDictionary[related.NodeId.Value].NodeRouteUrl + "__" + related.ContentRouteUrl;
                    }
                }
                ViewBag.RelatedContentList = relatedContentList;
            }

            // 敏感词过滤
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // Masking runs only when the global SensitiveInformationFiltering switch is on and
                // the content has not opted out through IsCloseSensitiveInformationFiltering.
                if (!content.IsCloseSensitiveInformationFiltering)
                {
                    content.Content = content.Content.MaskingSensitiveInformation();
                }
            }

            ViewBag.Mold = "PublicInformation";

            // These entries tag the response for output caching. They use the requested nodeId
            // rather than the content's original node, so content reached through a referencing
            // node is keyed under the requesting node.
            HttpContext.Items["OutputCache::SiteId"] = node.SiteId;
            HttpContext.Items["OutputCache::NodeId"] = nodeId;
            HttpContext.Items["OutputCache::ContentId"] = content.ContentId;
            HttpContext.Items["OutputCache::PageLevel"] = PageLevel.ContentPage;
            // The node's PhoneViewEnabled and PadViewEnabled flags decide whether device-specific
            // variants of the template may be used.
            return TemplateView(viewPath, content, node.PhoneViewEnabled, node.PadViewEnabled);
        }

        /// <summary>
        /// 显示可视化展示页
        /// </summary>       
        [HttpGet]
        public ActionResult VisualizationViewIndex(int contentId = 0)
        {
            PublicInformation content = new PublicInformation();
            var contentService = publicInformationService;

            // A positive id must match an existing entity or the request gets NotFound.
            if (contentId > 0)
            {
                content = contentService.GetEntity(contentId);
                if (content == null)
                {
                    return NotFound();
                }
                contentId = content.ContentId;
            }

            if (contentId == 0)
            {
                // Without an id, falls back to a content item that meets all of these: approved,
                // in an open node of the current site with no IP limit, and with neither the item
                // nor its node archived.
                content = contentService.GetEntity(n => n.Status == Status.Approve &&
                                                        n.Node.PurviewType == PurviewType.Open &&
                                                        n.BelongSiteId == SiteContext.Current.SiteId &&
                                                        String.IsNullOrEmpty(n.Node.IPLimit) &&
                                                        n.Archived == false &&
                                                        n.Node.Archived == false);
                if (content == null)
                {
                    return NotFound();
                }
                contentId = content.ContentId;
            }

            // Delegates to Index with a null token, so the cache bypass and preview lookup are not
            // used and the page number defaults to the first page.
            return Index(content.NodeId.Value, contentId, null);
        }
        #endregion

        #region 公开信息公开列表
        /// <summary>
        /// 获取公开信息数据。
        /// </summary>
        [DisableValidateAntiForgeryToken]
        [OwnRefererAttribute]
        public ActionResult AjaxPublicInformationList(string partialViewName, string parameters, int cacheMinutes = 0)
        {
            var powerHelper = GetPowerHelper();
            // An empty parameters string gives an empty dictionary. Otherwise the string must be a
            // JSON object whose values become the list options.
            Dictionary<string, object> dictionary = String.IsNullOrEmpty(parameters) ? new Dictionary<string, object>() :
                JsonConvert.DeserializeObject<Dictionary<string, object>>(parameters);
            var htmlContent = PublicInformationExtendHelper.PublicInformationList(powerHelper, partialViewName, dictionary, cacheMinutes);
            // Returns the rendered list HTML as "value" together with the power helper's PageModel
            // as "pageModel", for the client to update paging.
            var result = new
            {
                value = htmlContent.ToString(),
                pageModel = powerHelper.PageModel
            };
            return new JsonResult(result);
        }

        #endregion 公开信息公开列表

        #region 批量操作
        [HttpGet]
        public override ActionResult OnlineSubmission(int id = 0)
        {
            // Marks LinkUrl as required before the base action builds the submission form.
            InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting()
            {
                IsRequired = true
                
            });
            return base.OnlineSubmission(id);
        }
        [HttpGet]
        public override ActionResult Modify(int id)
        {
            // The same LinkUrl requirement applies on the edit form, so posted edits are validated
            // the same way as new submissions.
            InjectPropertyDynamicMetadata<string>(n => n.LinkUrl, new DynamicPropertySetting()
            {               
                IsRequired = true             
            });
            return base.Modify(id);
        }
        /// <summary>
        /// 修改。
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ModifyActionAttribute]
        public override ActionResult Modify(PublicInformation model, string pos = "MySubmissionList")
        {
            // Reloads the stored entity instead of trusting the posted model. Content under audit,
            // approved or in filing is not changed, and the GET edit page is shown again instead.
            var content = ContentBaseLogic.GetEntity(model.ContentId);
            if (content.Status == Status.Audit || content.IsApprove() || content.Status == Status.Filing)
            {
                return Modify(content.ContentId);
            }
            // Only these six fields are copied from the post. Every other field keeps its stored
            // value when the base Modify saves the entity.
            content.Status = model.Status;
            content.Title = model.Title;
            content.Subheading = model.Subheading;
            content.TitleIntact = model.TitleIntact;
            content.Intro = model.Intro;
            content.LinkUrl = model.LinkUrl;
            return base.Modify(content, pos);
        }

        /// <summary>
        /// 以ajax的方式删除
        /// </summary>       
        [HttpPost]
        [ValidateAntiForgeryToken]
        public override bool AjaxDelete(int id)
        {
            // Removes the history record whose SourceId matches, at most one per call (the one
            // GetEntity returns), before the base delete runs.
            var history = publicInformationHistoryLogic.GetEntity(x => x.SourceId == id);
            if (history != null)
            {
                publicInformationHistoryLogic.Delete(history.HistoryId);
            }
            return base.AjaxDelete(id);
        }
        #endregion
        #region 搜索

        /// <summary>
        /// 列表页搜索
        /// </summary>
        [HttpGet]
        public ActionResult Search(string fruit, string keyword, string nodeId)
        {
            // A non-numeric nodeId gives NotFound. The node lookup itself is not null-checked.
            if (!int.TryParse(nodeId, out int nodeIdInt))
            {
                return NotFound();
            }
            var node = nodeService.GetEntity(nodeIdInt);
            ViewData["IsSearch"] = true;
            // The search field defaults to "文件名" when none is given, and a missing keyword becomes
            // an empty string, so the template always receives non-null values.
            ViewData["Fruit"] = string.IsNullOrEmpty(fruit) ? "文件名" : fruit;
            ViewData["Keyword"] = keyword ?? string.Empty;
            ViewData["NodeId"] = nodeId;
            ViewData["Node"] = node;
            ViewBag.PageTitle = "公开信息搜索结果";
            // Paging stays on the search action, with {pageid} left for the template to fill.
            ViewBag.PagingUrl = "/contentmanage/publicinformation/search?pageid={pageid}";
            // Renders the fixed list template with the node as its model, and always allows phone
            // and pad variants.
            return TemplateView("_Common/ContentManage/InfoPublicity/公开信息-列表页.cshtml", node, true, true);
        }
        #endregion

    }
}
