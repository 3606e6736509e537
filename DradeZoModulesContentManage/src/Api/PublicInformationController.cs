using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Html;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Text.RegularExpressions;
using System.Web;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// Closes the generic base over the public-information entity, its logic, its history entity
    /// and its history logic; the inherited Logic property used throughout is the
    /// PublicInformationLogic passed to base.
    /// </summary>
    [Area("ContentManage")]
    public class PublicInformationController : BaseContentController<PublicInformation, PublicInformationLogic, PublicInformationHistory, PublicInformationHistoryLogic>
    {
        /// <summary>
        /// Used only by GetNodeTreeList, to collect every mold whose MoldType is PublicInformation
        /// when the caller gives no moldId.
        /// </summary>
        private readonly ContentMoldLogic contentMoldLogic;
        /// <summary>
        /// 资讯节点
        /// </summary>
        private readonly NodeLogic nodeLogic;
        /// <summary>
        /// 节点
        /// </summary>
        private readonly NodeService nodeService;
        /// <summary>
        /// 信息服务公开
        /// </summary>
        private readonly PublicInformationService publicInformationService;
        private readonly BaseContentLogic<PublicInformation> baseContentLogicPublicInformation;
        /// <summary>
        /// Supplies the site name for the synthetic root row that GetNodeTreeList puts at the top
        /// of a non-empty tree.
        /// </summary>
        private readonly ISiteProvider siteProvider;
        /// <summary>
        /// Resolves a site's base URL so the attachment file-type icon paths inside returned
        /// content can be made absolute.
        /// </summary>
        private readonly SiteHelperBusiness siteHelperBusiness;
        /// <summary>
        /// Turns stored image and route paths into URL form before PathHelper.GetAbsoluteUrl
        /// prefixes them, in every projection below.
        /// </summary>
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly IDownloadProvider downloadProvider;
        private readonly ILogger<PublicInformationController> logger;
        /// <summary>
        /// Run on pushed or changed entities with the "SiteGroupData" argument before the base
        /// exchange methods save or forward them.
        /// </summary>
        private readonly UEditorDownHelper uEditorDownHelper;
        private readonly SiteLogic siteLogic;

        /// <summary>
        /// 初始化一个<see cref="PublicInformationController"/>类型的实例
        /// </summary>
        public PublicInformationController(PublicInformationLogic publicInformationLogic, CategorySiteLogic categorySiteLogic, SharedDataLogic sharedDataLogic, CategoryRelationLogic categoryRelationLogic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, ArticleTagLogic articleTagLogic, PhotoTagLogic photoTagLogic, NodeLogic nodeLogic, NodeService nodeService, UserNodeSubscribeService userNodeSubscribeService, UserLikesRecordService userLikesRecordService, UserBrowseRecordService userBrowseRecordService, UserFavoritesRecordService userFavoritesRecordService, ContentExtendFieldService contentExtendFieldService, NodeTrafficService nodeTrafficService, NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, PublicInformationService publicInformationService, ContentBaseService<PublicInformation> publicInformationContentBaseService, BaseContentLogic<PublicInformation> baseContentLogicPublicInformation, BaseContentLogicHelper baseContentLogicHelper, IManagerProvider managerProvider, ISiteProvider siteProvider, SiteHelperBusiness siteHelperBusiness, IFulltextSearchProvider fulltextSearchProvider, StringExtensionsHelper stringExtensionsHelper, IDownloadProvider downloadProvider, UEditorDownHelper uEditorDownHelper, IUserProvider userProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache,
            ILogger<PublicInformationController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            PublicInformationHistoryLogic tHistory,
            AdministratorLogic administratorLogic,
            ContentLogic contentLogic,
            ArticleLogic articleLogic,
            WebApiHelper webApiHelper) : base(publicInformationLogic, categorySiteLogic, sharedDataLogic, categoryRelationLogic, dataExchangeInterfaceLogic,
            siteAllowDesignatedSiteRelationLogic, siteLogic, articleTagLogic, photoTagLogic, nodeLogic, nodeService, userNodeSubscribeService, userLikesRecordService, userBrowseRecordService, userFavoritesRecordService, contentExtendFieldService, nodeTrafficService, nodeReferenceRelationService, contentMoldService, nodeAllowDesignatedSiteRelationLogic, publicInformationContentBaseService, baseContentLogicHelper, managerProvider, fulltextSearchProvider, stringExtensionsHelper, downloadProvider, userProvider, indexInstructionProviderFactory, powerCache, logger, staticHtmlContentHelper, tHistory, contentMoldLogic, administratorLogic, contentLogic, articleLogic, webApiHelper, siteHelperBusiness)
        {
            // Most constructor arguments go straight to the base constructor; only the services
            // this class calls itself are kept in fields here.
            this.contentMoldLogic = contentMoldLogic;
            this.nodeLogic = nodeLogic;
            this.nodeService = nodeService;
            this.publicInformationService = publicInformationService;
            this.baseContentLogicPublicInformation = baseContentLogicPublicInformation;
            this.siteProvider = siteProvider;
            this.siteHelperBusiness = siteHelperBusiness;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.downloadProvider = downloadProvider;
            this.uEditorDownHelper = uEditorDownHelper;
            this.logger = logger;
            this.siteLogic = siteLogic;
        }

        #region 站群功能

        /// <summary>
        /// 更新内容是否被采用.0
        /// </summary>
        /// <param name="model">实体对象</param>
        /// <param name="dataExchangeInterfaceId"></param>
        /// <param name="contentId"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdateByUse([FromBody] PublicInformation model,
            [FromQuery] int dataExchangeInterfaceId,
            [FromQuery] int contentId)
        {
            // Each invalid input is written to the file log and answered with 200 OK, so the
            // caller never gets an error status. The checks run in order: interface id, then
            // source content id, then body.
            if (dataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,站群Id无效！\r\n dataExchangeInterfaceId:" + dataExchangeInterfaceId);
                return Ok();
            }
            if (contentId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,源内容Id无效！\r\n contentId:" + contentId);
                return Ok();
            }
            if (model == null)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,被采用实体模型为空！\r\n model:null");
                return Ok();
            }
            // All three values are valid at this point (both ids above zero, model not null), so
            // the real adoption update is left to the base implementation.
            return base.UpdateByUse(model, dataExchangeInterfaceId, contentId);
        }

        /// <summary>
        /// 更新内容 .0
        /// </summary>
        /// <param name="model">更新实体</param>
        /// <param name="targetDataExchangeInterfaceId">站群Id</param>
        /// <param name="submittingPerson">报送人</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdatePush([FromBody] PublicInformation model, int targetDataExchangeInterfaceId,
            string submittingPerson)
        {
            // Same pattern as UpdateByUse: a non-positive interface id or a missing body is logged
            // and answered with a plain OK, and nothing is stored.
            if (targetDataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId);
                return Ok();
            }
            if (model == null)
            {
                logger.AddFileLog("更新内容失败,实体模型为空！\r\n model:null");
                return Ok();
            }
            // Finds the local copy of the pushed item by ExternalSiteId and source id. When
            // model.SourceId is 0, the sender's own ContentId serves as the source id. Example:
            // SourceId 0 and ContentId 57 match the local row whose SourceId is 57.
            var entity = Logic.Repository.Get(c => c.ExternalSiteId == model.ExternalSiteId && (model.SourceId == 0 ? c.SourceId == model.ContentId : c.SourceId == model.SourceId));
            if (entity != null)
            {
                // Only these text, summary and extend fields are copied from the incoming model.
                // Every other column of the local copy, such as node and dates, keeps its stored
                // value.
                entity.Title = model.Title;
                entity.Content = model.Content;
                entity.Subheading = model.Subheading;
                entity.TitleIntact = model.TitleIntact;
                entity.AutoSync = model.AutoSync;
                entity.Intro = model.Intro;
                entity.ExtendContent = model.ExtendContent;
                entity.FeaturedImage = model.FeaturedImage;
                // The incoming image path is first copied and then replaced by whatever the
                // inherited DownloadFile returns for it.
                entity.FeaturedImage = DownloadFile(entity.FeaturedImage);
                // The status is saved before it is overwritten so that the transition can be
                // checked after the base update has run.
                var oldStatus = entity.Status;
                entity.Status = model.Status;
                // Editor-embedded files are handled on the entity before base.UpdatePush, so the
                // update sees any changes DownFiles makes to it.
                uEditorDownHelper.DownFiles(entity, "SiteGroupData");
                var result = base.UpdatePush(entity, targetDataExchangeInterfaceId, submittingPerson);
                // Notifications go out only when the status moves from negative to zero or higher,
                // for example from -1 to 0. An item that was already at zero or above does not
                // notify again, and the notifications run only after the base update.
                if (oldStatus < 0 && model.Status >= 0)
                {
                    Logic.ContentManageNotify(entity, true, Url);
                    Logic.SendNoticeRemindActualAndVirtual(entity, 1);
                }

                return result;
            }
            else
            {
                // With no local copy the change is treated as a new push. SavePush's bool result
                // is discarded and the caller still gets OK.
                SavePush(model, targetDataExchangeInterfaceId, submittingPerson);
            }
            return Ok();
        }

        /// <summary>
        /// 保存报送内容
        /// </summary>
        /// <param name="model">实体对象</param>
        /// <param name="targetDataExchangeInterfaceId">站群Id</param>
        /// <param name="submittingPerson">报送人</param>
        /// <param name="isSendNoticeRemind">是否发送消息提醒</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override bool SavePush([FromBody] PublicInformation model, [FromQuery] int targetDataExchangeInterfaceId,
            [FromQuery] string submittingPerson, [FromQuery] bool? isSendNoticeRemind = true)
        {
            // Unlike the OkResult endpoints, invalid input here is reported back as false, after
            // it is written to the file log.
            if (targetDataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("保存报送内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId);
                return false;
            }
            if (model == null)
            {
                logger.AddFileLog("保存报送内容失败,实体模型为空！\r\n model:null");
                return false;
            }

            // The featured image is localized before anything else so that the base save stores
            // the path DownloadFile returns.
            model.FeaturedImage = DownloadFile(model.FeaturedImage);
            // The site is reached through the target node: model.NodeId.Value throws
            // InvalidOperationException when NodeId is null, and node.SiteId is read from the
            // loaded node.
            var node = nodeLogic.GetEntity(s => s.NodeId == model.NodeId.Value);
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            var map = new NameValueCollection()
                {
                    { "SiteId",site.SiteId.ToString()},
                    { "SiteIdentifier",site.Identifier}
                };
            // Editor files in the body are downloaded into the "SiteGroupData" area before the
            // base save.
            uEditorDownHelper.DownFiles(model, "SiteGroupData");
            // The notice flag defaults to true and is forwarded unchanged, so the base decides
            // whether reminders are sent.
            return base.SavePush(model, targetDataExchangeInterfaceId, submittingPerson, isSendNoticeRemind);
        }
        #endregion

        #region Api
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetPageList(string identifier,
            int pageId, int pageSize, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", string keyword = "", int siteId = 1, bool includeActualContent = true)
        {
            // Passes the arguments in the order the base GetContentDataPage expects, which differs
            // from this action's own parameter order. Child nodes are included by default and the
            // site defaults to 1.
            var pageData = GetContentDataPage(identifier, pageId, pageSize, includeChildNodes, initExtendContent, orderBy,
                keyword, includePic, siteId, null, includeActualContent);

            var pageCount = pageData.PageCount;
            var totalCount = pageData.TotalItemCount;
            // Projects each row of the page. The image and route paths become absolute URLs, Intro
            // is stripped of HTML, and PublishTime is sent twice (also as PublishDate).
            // ExtendContent is parsed only when initExtendContent is true and the stored string is
            // not empty.
            var data = pageData.Select(x => new
            {
                x.ContentId,
                x.NodeId,
                FeaturedImage = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                x.Author,
                x.Title,
                x.Node.MoldId,
                NodeName = x.Node.NodeName,
                x.LinkUrl,
                Intro = x.Intro.RemoveHtml(),
                x.Hits,
                x.PublishTime,
                PublishDate = x.PublishTime,
                x.Status,
                x.Inputter,
                x.Subheading,
                x.WordQuantity,
                x.AudioQuantity,
                x.MultimediaQuantity,
                x.PhotoQuantity,
                Node = new
                {
                    x.NodeId,
                    NodeName = x.Node.NodeName
                },
                ExtendContent = (initExtendContent && !string.IsNullOrEmpty(x.ExtendContent)) ? ConverJson(x.ExtendContent) : null,
                ContentRouteUrl = string.IsNullOrEmpty(x.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.ContentRouteUrl))
            }).ToList();
            // The page and item counts come from the pager itself, not from the projected list, so
            // they describe the whole result set.
            return JsonSuccessPageResult(data, pageCount, totalCount);
        }

        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetList(int count, string identifier, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "", int siteId = 1, string fruit = "", string nodeId = "")
        {
            // The base helper applies count, filters, ordering, site and the fruit/nodeId
            // arguments; ToList runs the query once before either projection.
            var data = GetContentData(identifier, count, includePic, includeChildNodes, initExtendContent, keyword, orderBy, siteId, fruit, nodeId, "").ToList();
            // The two shapes differ. With extend content, the link is named Url and ExtentJson
            // carries the raw stored string. Without it, the link is named LinkUrl and no extend
            // data is sent.
            if (initExtendContent)
            {
                var result = data.Select(p => new
                {
                    NodeId = p.NodeId,
                    NodeName = p.Node.NodeName,
                    ContentId = p.ContentId,
                    Title = p.Title,
                    Url = p.LinkUrl == null ? null : PathHelper.GetAbsoluteUrl(p.LinkUrl),
                    Intro = p.Intro.RemoveHtml(),
                    Hits = p.Hits,
                    MoldId = p.Node.MoldId,
                    PublishTime = p.PublishTime,
                    ExtentJson = p.ExtendContent,
                    ContentRouteUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(p.ContentRouteUrl))
                }).ToList();
                return JsonSuccessResult(result);
            }
            else
            {
                var result = data.Select(p => new
                {
                    NodeId = p.NodeId,
                    NodeName = p.Node.NodeName,
                    ContentId = p.ContentId,
                    Title = p.Title,
                    LinkUrl = p.LinkUrl == null ? null : PathHelper.GetAbsoluteUrl(p.LinkUrl),
                    Intro = p.Intro.RemoveHtml(),
                    Hits = p.Hits,
                    MoldId = p.Node.MoldId,
                    PublishTime = p.PublishTime,
                    ContentRouteUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(p.ContentRouteUrl))
                }).ToList();
                return JsonSuccessResult(result);
            }
        }

        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetDateGroupPageList(string identifier, int pageid, int pageSize, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", string keyword = "", int siteId = 1)
        {
            // Same query as GetPageList, except that an empty string goes in the slot where
            // GetPageList passes null and actual content is always included.
            var dataPager = GetContentDataPage(identifier, pageid, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic, siteId, "", true);
            var pageCount = dataPager.PageCount;
            var totalCount = dataPager.TotalItemCount;
            // Groups only the current page by the publish day formatted "yyyy-MM-dd". LINQ GroupBy
            // keeps first-appearance order, so the groups follow the page's sort. PageCount and
            // TotalItemCount still count items, not day groups.
            var pagedata = dataPager.GroupBy(x => x.PublishTime.ToString("yyyy-MM-dd")).ToList();
            // Each group becomes a Key/Value pair. Intros here go through ContentIntro, which cuts
            // them at 100 with "..." and may also set the entity's own Intro.
            var data = pagedata.Select(b => new
            {
                Key = b.Key,
                Value = b.Select(x => new
                {
                    ContentId = x.ContentId,
                    NodeId = x.NodeId,
                    FeaturedImage = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    Author = x.Author,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    LinkUrl = x.LinkUrl,
                    Intro = ContentIntro(x, 100, "..."),
                    Hits = x.Hits,
                    PublishTime = x.PublishTime,
                })
            }).ToList();
            return JsonSuccessPageResult(data, pageCount, totalCount);
        }

        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetFirstPublicInformation(string identifier, int siteId)
        {
            // The local variable shadows the field with the same service; the lookup below
            // resolves the identifier within the given site only.
            var nodeService = this.nodeService;
            var node = nodeService.GetNodeByIdentifier(identifier, siteId);
            if (node == null)
            {
                // An unknown identifier is answered as success with an empty object, not as a
                // failure code.
                return JsonSuccessResult(new { });
            }
            // Takes the newest approved item placed directly in this node of this site, using a
            // raw "PublishTime desc" order string. Items in child nodes are not considered.
            var data = Logic.FirstOrDefault(a => a.NodeId == node.NodeId && a.Status == Status.Approve && a.Node.SiteId == siteId, " PublishTime desc ");
            if (data != null)
            {
                var result = new
                {
                    data.ContentId,
                    data.NodeId,
                    data.Title,
                    FeaturedImage = data.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(data.FeaturedImage)),
                    NodeName = node.NodeName,
                    Intro = ContentIntro(data, 100, "..."),
                    data.Hits,
                    data.PublishTime
                };
                return JsonSuccessResult(result);
            }
            return JsonSuccessResult(new { });
        }

        /// <summary>
        /// The response is cached per contentId, and only approved items are returned.
        /// </summary>
        [ApiContentCache("contentId")]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetPublicInformationById(int contentId)
        {
            // Unapproved or missing ids give an empty success object instead of an error.
            var entity = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (entity == null)
            {
                return JsonSuccessResult(new { });
            }
            // Leading whitespace and &nbsp; are removed before upload paths are rewritten.
            entity.Content = entity.Content.TrimStart().TrimStarString("&nbsp;");
            var content = PathHelper.ReplaceUploadPath(entity.Content);
            // NodeId.Value assumes an approved item always has a node; the node supplies mold,
            // site, identifier and its own filtering opt-out.
            var node = nodeService.GetEntity(entity.NodeId.Value);
            var contentExtendFieldService = this.ContentExtendFieldService;
            // Loads the extend-field definitions of the node's mold, so that the stored
            // ExtendContent string can be expanded into ExtendContentObject.
            var contentExtendFields = contentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
            //展开拓展内容
            entity.ExtendContentObject.InitExtendContent(contentExtendFields, entity.ExtendContent);
            var siteUrl = siteHelperBusiness.GetSiteUrl(node.SiteId);
            // Makes the editor's attachment file-type icon paths absolute against the site URL.
            // String.Replace is ordinal and case-sensitive, so only this lowercase spelling of the
            // path is rewritten.
            content = content.Replace("/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages", siteUrl + "/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages");
            // Masking needs the global SecurityConfig switch turned on and neither the item nor
            // its node opting out. Body and intro are then masked together, and an empty intro is
            // left as it is.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                if (!entity.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    content = content.MaskingSensitiveInformation();
                    entity.Intro = !string.IsNullOrEmpty(entity.Intro) ? entity.Intro.MaskingSensitiveInformation() : entity.Intro;
                }
            }
            // Only an exact empty string for ExtendContent gives an empty JObject; any other value
            // goes through ConverJson. Missing department or category links turn into empty names.
            var result = new
            {
                entity.ContentId,
                entity.NodeId,
                Identifier = node.Identifier,
                Title = Title(entity),
                NodeName = node.NodeName,
                entity.Hits,
                entity.PublishTime,
                Content = content,
                ExtendContent = entity.ExtendContent == string.Empty ? new JObject() : ConverJson(entity.ExtendContent),
                FeaturedImage = entity.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(entity.FeaturedImage)),
                node.MoldId,
                Keyword = entity.Keyword,
                Intro = entity.Intro,
                entity.DepartmentId,
                DepartmentName = entity.GlobalDepartment?.DepartmentName ?? string.Empty,
                ThemeCategoryName = entity.ThemeCategory?.ThemeCategoryName ?? string.Empty,
                CustomerCategoryName = entity.CustomerCategory?.CustomerCategoryName ?? string.Empty,
                GroupCategoryName = entity.GroupCategory?.GroupCategoryName ?? string.Empty,
                ShortIdentifier = entity.Identifier,
                entity.Date,
                entity.EffectDate,
                entity.AbolitionDate,
                entity.Publisher,
                entity.DocumentNumber,
                Subheading = entity.Subheading
            };
            return JsonSuccessResult(result);
        }

        /// <summary>
        /// 获取图文列表
        /// </summary>
        /// <param name="identifier">节点标识</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="count">数量</param>
        /// <param name="includeChildNodes">是否包含子节点</param>
        /// <param name="initExtendContent">是否展开拓展内容</param>
        /// <param name="keyword">关键字</param>
        /// <param name="orderBy">排序</param>
        /// <returns></returns>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetImageTextList(string identifier, int siteId, int count, bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "")
        {
            // Builds a mixed list whose first item is the newest entry with a featured image,
            // followed by other entries, all capped at count.
            var notificationList = new List<PublicInformation>();
            // An image entry is one whose FeaturedImage has at least one character.
            Expression<Func<PublicInformation, bool>> filter = c => c.FeaturedImage.Length > 0;
            // Asks the service for a single image entry (count 1) using the caller's node, site,
            // child-node and ordering options.
            var data = publicInformationService.GetList(identifier, siteId, 1, includeChildNodes, false, orderBy, false, filter, true);
            notificationList = data?.ToList();

            var otherList = new List<PublicInformation>();
            if (notificationList != null && notificationList.Count > 0)
            {
                // The image entry's id is excluded from the second query, which asks for count - 1
                // more items. Example: count 5 gives 1 image entry plus up to 4 others, and
                // Take(5) caps the result.
                var picId = notificationList.Select(x => x.ContentId).ToList()[0];
                filter = x => x.ContentId != picId;
                otherList = publicInformationService.GetList(identifier, siteId, count - 1, includeChildNodes, false, orderBy, false, filter, true).ToList();
            }
            else
            {
                // Without an image entry, the base helper fills the whole list with includePic set
                // to true. This is the only path that applies keyword and initExtendContent to the
                // query.
                otherList = GetContentData(identifier, count, true, includeChildNodes, initExtendContent, keyword, orderBy, siteId)
                    .ToList();
            }
            if (notificationList == null)
            {
                notificationList = otherList;
            }
            // The image entry, when found, stays first, because the other items are appended after
            // it.
            notificationList.AddRange(otherList);

            // Unlike GetList, ExtentJson here is the parsed JSON, and an empty stored string
            // becomes an empty JObject.
            if (initExtendContent)
            {
                var result = notificationList.Select(x => new
                {
                    ContentId = x.ContentId,
                    NodeId = x.NodeId,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    LinkUrl = x.LinkUrl,
                    FeaturedImage = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    Author = x.Author,
                    Hits = x.Hits,
                    PublishTime = x.PublishTime,
                    ExtentJson = x.ExtendContent == string.Empty ? new JObject() : ConverJson(x.ExtendContent)
                }).Take(count).ToList();
                return JsonSuccessResult(result);
            }
            else
            {
                var result = notificationList.Select(x => new
                {
                    ContentId = x.ContentId,
                    NodeId = x.NodeId,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    LinkUrl = x.LinkUrl,
                    FeaturedImage = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    Author = x.Author,
                    Hits = x.Hits,
                    PublishTime = x.PublishTime
                }).Take(count).ToList();
                return JsonSuccessResult(result);
            }
        }

        /// <summary>
        /// 获取单页节点详情
        /// </summary>
        /// <param name="nodeIdentifier"></param>
        /// <param name="siteId"></param>
        /// <returns></returns>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetSinglePageNodeContent(string nodeIdentifier, int siteId)
        {
            // A single-page node keeps its body in the node's Description, so no content row is
            // read; unknown identifiers give an empty success object.
            var entity = nodeService.GetNodeByIdentifier(nodeIdentifier, siteId);
            if (entity == null)
            {
                return JsonSuccessResult(new { });
            }
            var content = PathHelper.ReplaceUploadPath(entity.Description);
            var result = new
            {
                entity.NodeId,
                entity.NodeName,
                Content = content
            };
            return JsonSuccessResult(result);
        }

        /// <summary>
        /// 获取节点树列表
        /// </summary>
        /// <param name="moldId"></param>
        /// <param name="nodeId"></param>
        /// <param name="siteId"></param>
        /// <param name="nodeIdentifier"></param>
        /// <returns></returns>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetNodeTreeList(int? moldId, int? nodeId, int siteId, string nodeIdentifier = "")
        {
            // Validation order: a moldId that is given must be positive. Otherwise a given nodeId
            // is checked first, and the identifier is checked only when there was no nodeId check
            // or it passed. The first failure is returned with its status code and message.
            WebApiCheckResult webApiCheckResult = null;
            if (moldId != null && moldId <= 0)
            {
                webApiCheckResult = new WebApiCheckResult(false, WebApiStatusCode.EffectiveParameterRequirements_CheckContent_MoldId_Invalid, null);
            }
            else
            {
                if (nodeId != null)
                {
                    webApiCheckResult = ContentApiValidationHelper.CheckNodeId(nodeLogic, nodeId.Value);
                }
                if (webApiCheckResult == null || webApiCheckResult.Result)
                {
                    webApiCheckResult = ContentApiValidationHelper.CheckIdentifier(nodeLogic, nodeIdentifier, siteId);
                }
            }
            if (webApiCheckResult != null && !webApiCheckResult.Result)
            {
                return JsonFailedResult(webApiCheckResult.StatusCode, webApiCheckResult.Message);
            }
            var validMoldIds = new List<int>();
            // With no moldId, every public-information mold is allowed; with one, the tree is
            // limited to that mold.
            if (moldId == null)
            {
                validMoldIds = contentMoldLogic.GetMany(m => m.MoldType == MoldType.PublicInformation).Select(m => m.MoldId).ToList();
            }
            else
            {
                validMoldIds.Add(moldId.Value);
            }
            // The base filter keeps the site's nodes and drops link-type nodes.
            Expression<Func<Node, bool>> predicate = n => n.SiteId == siteId && n.NodeType != NodeType.Link;
            // Nested-set test with strict bounds, so only descendants match and the anchor node
            // itself is left out. Example: anchor Left 10, Right 20 includes a node with Left 11,
            // Right 12 but not the anchor. A positive nodeId takes precedence over nodeIdentifier.
            if (nodeId != null && nodeId > 0)
            {
                var node = nodeLogic.GetEntity(nodeId.Value);
                predicate = predicate.And(n => n.Left > node.Left && n.Right < node.Right);
            }
            else if (!string.IsNullOrEmpty(nodeIdentifier))
            {
                var node = nodeLogic.GetEntity(n => n.Identifier == nodeIdentifier && n.SiteId == siteId);
                predicate = predicate.And(n => n.Left > node.Left && n.Right < node.Right);
            }
            // The tree items come from the node logic, filtered by the allowed molds and by the
            // predicate built above.
            var list = nodeLogic.GetFilterTreeListItems(string.Empty, siteId, validMoldIds, predicate, false).ToList();
            // A disabled, open root row carrying the site name is added at index 0 only when at
            // least one node matched; an empty result stays an empty array.
            if (list.Count > 0)
            {
                list.Insert(0, new MenuNodeViewModel
                {
                    TreeParentNodeId = 0,
                    ParentId = 0,
                    Name = siteProvider.GetSiteName(siteId),
                    IconSkin = "site",
                    NodeStatus = NodeStatus.Open,
                    DisabledClick = true,
                    Enable = false
                });
            }
            // Only display and state fields go to the client, so the projection decides what the
            // tree widget receives.
            var clientNodes = list.Select(c => new
            {
                c.TreeParentNodeId,
                c.ParentId,
                c.DisabledClick,
                c.Name,
                c.Enable,
                c.Visible,
                c.Checked,
                c.IndexUrl,
                c.IconSkin,
                c.MoldName,
                c.ContentChangeless,
                c.PurviewType,
                c.NodeStatus,
                c.Archived
            });
            return JsonSuccessResult(clientNodes);
        }

        /// <summary>
        /// 通过generalIds获取相关联的节点及节点对应的内容Id
        /// </summary>
        /// <param name="generalIds">通用标识Id集</param>
        /// <returns></returns>
        [HttpGet]
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetRelatedContentByGeneralIds(string generalIds)
        {
            // The generalIds string is validated before any lookup; a failure returns its status
            // code and message.
            var webApiCheckResult = ContentApiValidationHelper.CheckGeneralIds(generalIds);
            if (!webApiCheckResult.Result)
            {
                return JsonFailedResult(webApiCheckResult.StatusCode, webApiCheckResult.Message);
            }
            // The base helper resolves the ids into related content rows with their node and
            // category links loaded.
            var entityList = GetRelatedContentListByGeneralIds(generalIds);
            // Each body is cleaned as in GetPublicInformationById: leading whitespace and a
            // leading &nbsp; are trimmed, then upload paths are rewritten.
            var res = entityList.Select(r => new
            {
                r.ContentId,
                r.NodeId,
                NodeIdentifier = r.Node.Identifier,
                r.Title,
                NodeName = r.Node.NodeName,
                r.PublishTime,
                Content = PathHelper.ReplaceUploadPath(r.Content.TrimStart().TrimStarString("&nbsp;")),
                FeaturedImage = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),
                r.Node.MoldId,
                r.Intro,
                r.DepartmentId,
                DepartmentName = r.GlobalDepartment?.DepartmentName ?? string.Empty,
                ThemeCategoryName = r.ThemeCategory?.ThemeCategoryName ?? string.Empty,
                CustomerCategoryName = r.CustomerCategory?.CustomerCategoryName ?? string.Empty,
                GroupCategoryName = r.GroupCategory?.GroupCategoryName ?? string.Empty,
                ShortIdentifier = r.Identifier,
                r.Date,
                r.EffectDate,
                r.AbolitionDate,
                r.Publisher,
                r.DocumentNumber,
            }).ToList();
            return JsonSuccessResult(res);
        }

        /// <summary>
        /// Unlike the other content reads, this action carries no cache attribute, so every call
        /// reads the current approved row.
        /// </summary>
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetContentById(int contentId)
        {
            // Only approved items are returned; any other status, or an unknown id, yields an
            // empty success object.
            var entity = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (entity == null)
            {
                return JsonSuccessResult(new { });
            }
            entity.Content = entity.Content.TrimStart().TrimStarString("&nbsp;");
            var content = PathHelper.ReplaceUploadPath(entity.Content);
            // Extend fields come from the navigation path Node.Mold.ExtendFields instead of a
            // separate service query.
            entity.ExtendContentObject.InitExtendContent(entity.Node.Mold.ExtendFields, entity.ExtendContent);
            var siteUrl = siteHelperBusiness.GetSiteUrl(entity.Node.SiteId);
            // This Replace matches the capitalized form of the attachment icon path, and being
            // case-sensitive it leaves the lowercase form untouched.
            content = content.Replace("/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages", siteUrl + "/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages");
            // Returns more metadata than GetPublicInformationById (title styling, push flags,
            // route URL). PPath is the push source node directory for NodeId, with 0 when NodeId
            // is null.
            var result = new
            {
                entity.ContentId,
                entity.NodeId,
                entity.Identifier,
                entity.Title,
                entity.TitleIntact,
                entity.Subheading,
                entity.TitleColor,
                entity.TitleFontStyle,
                entity.Node.NodeName,
                entity.Hits,
                entity.Date,
                entity.Status,
                entity.EffectDate,
                entity.PublishTime,
                entity.Node.MoldId,
                entity.Intro,
                entity.MetadataDate,
                entity.DocumentNumber,
                entity.ContentRouteUrl,
                entity.BelongSiteId,
                entity.IsSubmited,
                entity.IsPushed,
                entity.Keyword,
                Content = content,
                NodeIdentifier = entity.Node.Identifier,
                FeaturedImage = string.IsNullOrEmpty(entity.FeaturedImage) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(entity.FeaturedImage)),
                ExtendContent = string.IsNullOrEmpty(entity.ExtendContent) ? new JObject() : ConverJson(entity.ExtendContent),
                PPath = GetPushSourceNodeDirectory(entity.NodeId.GetValueOrDefault())
            };
            return JsonSuccessResult(result);
        }

        /// <summary>
        /// 更新内容  .0
        /// 如果站群数据交互接口设置为自动交互，则在站群信息发生修改时调用此方法更新外部接口
        /// </summary>
        /// <param name="model"></param>
        /// <param name="siteInterfaceId"></param>
        /// <param name="contentIdNodeIdsStr"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public override OkResult SendToExternalSiteContents([FromBody] PublicInformation model,
            [FromQuery] int siteInterfaceId,
            [FromQuery] string contentIdNodeIdsStr)
        {
            // A non-positive interface id or a content/node id string that fails the JSON check is
            // logged and answered with OK, so nothing is forwarded.
            if (siteInterfaceId <= 0)
            {
                logger.AddFileLog("自动同步外站群的更改失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId);
                return Ok();
            }
            var checkResult = ContentApiValidationHelper.CheckContentIdNodeIdsJson(contentIdNodeIdsStr);
            if (!checkResult.Result)
            {
                logger.AddFileLog("自动同步外站群的更改失败,内容Id无效！\r\n contentIdNodeIdsStr:" + contentIdNodeIdsStr);
                return Ok();
            }
            // Editor files in the changed model are downloaded into "SiteGroupData" before the
            // base forwards the change to the external site contents.
            uEditorDownHelper.DownFiles(model, "SiteGroupData");
            return base.SendToExternalSiteContents(model, siteInterfaceId, contentIdNodeIdsStr);
        }
        #endregion

        /// <summary>
        /// Removes every img tag whose src or href starts with the lowercase attachment file-type
        /// icon path. Example: an img with src
        /// "/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages/icon.gif" becomes an
        /// empty string. Null or empty input is returned unchanged.
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public string ReplaceImgUploadPath(string body)
        {
            if (!string.IsNullOrEmpty(body))
            {
                return Regex.Replace(body, @"<img[^>]*?((src|href)\s*=\s*(""|'))/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages/[^>]*?>", string.Empty);
            }
            return body;
        }

        #region 简介处理

        /// <summary>
        /// Builds a summary. When Intro is empty and the body is not, it parses the body: if the
        /// body has text, it takes the first p element's inner text, or else the HTML-stripped body
        /// cut to 100. Otherwise it uses the stored Intro, masking it in place.
        /// </summary>
        private string Intro(PublicInformation publicInformation)
        {
            if (string.IsNullOrEmpty(publicInformation.Intro) && !string.IsNullOrEmpty(publicInformation.Content))
            {
                var doc = new HtmlDocument();
                doc.LoadHtml(publicInformation.Content);
                var contentSubstr = doc.DocumentNode.InnerText;
                if (!string.IsNullOrEmpty(contentSubstr))
                {
                    // The XPath "//p" matches paragraphs anywhere in document order, and the first
                    // one's text is used whole, without the 100 cut.
                    var contentSubstrNode = doc.DocumentNode.SelectNodes("//p");
                    if (contentSubstrNode != null && contentSubstrNode.Count > 0)
                    {
                        contentSubstr = contentSubstrNode[0].InnerText;
                    }
                    else
                    {
                        contentSubstr = publicInformation.Content.RemoveHtml();
                        // CutText(100) is used only when no paragraph exists; the null-conditional
                        // calls keep a null result from throwing here.
                        contentSubstr = contentSubstr?.CutText(100)?.ToString();
                    }
                }
                // Masking follows the same rule as the detail endpoint: the global switch is on
                // and neither the item nor its node has opted out. The node is loaded for each
                // call.
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var node = nodeLogic.GetEntity(publicInformation.NodeId.Value);
                    if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        contentSubstr = contentSubstr.MaskingSensitiveInformation();
                    }
                }
                // Leading whitespace and a leading &nbsp; are removed from the derived summary.
                return contentSubstr.TrimStart().TrimStarString("&nbsp;");
            }
            else
            {
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var node = nodeLogic.GetEntity(publicInformation.NodeId.Value);
                    if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        // This branch writes the masked text back to the entity's Intro, so the
                        // caller's object changes and does not just receive a return value.
                        publicInformation.Intro = publicInformation.Intro.MaskingSensitiveInformation();
                    }
                }
                // An empty intro gives null rather than an empty string, which lets ContentIntro
                // fall back to the body.
                if (string.IsNullOrEmpty(publicInformation.Intro))
                {
                    return null;
                }
                return publicInformation.Intro.TrimStart().TrimStarString("&nbsp;");
            }
        }

        /// <summary>
        /// First stores Intro's result on the entity. When that is empty, it falls back to the
        /// HTML-decoded, tag-stripped body. It then masks, trims, strips again and cuts to length
        /// with substitute; callers here use 100 and "...".
        /// </summary>
        private string ContentIntro(PublicInformation publicInformation, int length, string substitute = "")
        {
            publicInformation.Intro = Intro(publicInformation);
            var extract = publicInformation.Intro;
            if (string.IsNullOrEmpty(extract) && !string.IsNullOrEmpty(publicInformation.Content))
            {
                extract = publicInformation.Content;
                // Decoding comes before RemoveHtml so that entity-encoded markup becomes real
                // markup and gets stripped too.
                extract = HttpUtility.HtmlDecode(extract);
                extract = extract.RemoveHtml();
            }
            // Masking can run again here on text Intro already masked, and it also covers the body
            // fallback, which Intro never masked.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                var node = nodeLogic.GetEntity(publicInformation.NodeId.Value);
                if (!publicInformation.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    extract = extract.MaskingSensitiveInformation();
                }
            }
            // Null is returned when neither intro nor body gives any text, so projections emit
            // null, not an empty string.
            if (string.IsNullOrEmpty(extract))
            {
                return null;
            }
            return extract.TrimStart().TrimStarString("&nbsp;").RemoveHtml()
                .CutText(length, substitute).ToString();
        }

        /// <summary>
        /// Supplies the base class with its featured-image test: an entry counts as pictured when
        /// FeaturedImage has at least one character.
        /// </summary>
        protected override Expression<Func<PublicInformation, bool>> GetFeaturedImage()
        {
            return x => x.FeaturedImage.Length > 0;
        }
        #endregion
    }
}
