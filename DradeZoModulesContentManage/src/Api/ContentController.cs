/*
 * Serves published content to API callers and accepts content pushed or adopted between sites. The
 * three read actions get content through helpers inherited from the base controller. They then
 * project each item into an anonymous object, strip HTML from the intro, and turn stored relative
 * paths into absolute URLs. UpdateHitCount records a mobile hit for an item and adds traffic to
 * its node. UpdateByUse and UpdatePush check their ids and model, log any bad input to the file
 * log and return 200 OK, and otherwise delegate to the base class. UpdatePush first looks for an
 * existing row that came from the same external site and source, then either updates that row in
 * place or saves a new one through SavePush.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System.IO.Compression;
using System.Web;

namespace DradeZo.Modules.ContentManage.Api
{
    [Area("ContentManage")]
    public class ContentController : BaseContentController<Models.Content, ContentLogic, ContentHistory, ContentHistoryLogic>
    {
        /// <summary>
        /// Every dependency is passed to the base constructor; these fields keep the ones this
        /// controller's own actions call directly.
        /// </summary>
        private readonly NodeService nodeService;
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly IDownloadProvider downloadProvider;
        private readonly ContentService contentService;
        private readonly UEditorDownHelper uEditorDownHelper;
        private readonly ILogger<ContentController> logger;

        /// <summary>
        /// 内容管理
        /// </summary>
        public ContentController(ContentLogic contentLogic, CategorySiteLogic categorySiteLogic, SharedDataLogic sharedDataLogic,
            CategoryRelationLogic categoryRelationLogic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, ContentService contentService, SiteLogic siteLogic,
            ArticleTagLogic articleTagLogic, PhotoTagLogic photoTagLogic, NodeLogic nodeLogic, NodeService nodeService,
            UserNodeSubscribeService userNodeSubscribeService, UserLikesRecordService userLikesRecordService,
            UserBrowseRecordService userBrowseRecordService, UserFavoritesRecordService userFavoritesRecordService,
            ContentExtendFieldService contentExtendFieldService, NodeTrafficService nodeTrafficService,
            NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService,
            NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, ContentBaseService<Models.Content> contentBaseService,
            BaseContentLogicHelper baseContentLogicHelper, IManagerProvider managerProvider, IFulltextSearchProvider fulltextSearchProvider,
            StringExtensionsHelper stringExtensionsHelper, IDownloadProvider downloadProvider, IUserProvider userProvider,
            IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache,
            ILogger<ContentController> logger, StaticHtmlContentHelper staticHtmlContentHelper, ContentHistoryLogic tHistory, ContentMoldLogic contentMoldLogic, AdministratorLogic administratorLogic, UEditorDownHelper uEditorDownHelper, ArticleLogic articleLogic, WebApiHelper webApiHelper, SiteHelperBusiness siteHelperBusiness)
            : base(contentLogic, categorySiteLogic, sharedDataLogic, categoryRelationLogic, dataExchangeInterfaceLogic, siteAllowDesignatedSiteRelationLogic,
                siteLogic, articleTagLogic, photoTagLogic, nodeLogic, nodeService, userNodeSubscribeService, userLikesRecordService,
                userBrowseRecordService, userFavoritesRecordService, contentExtendFieldService, nodeTrafficService,
                nodeReferenceRelationService, contentMoldService, nodeAllowDesignatedSiteRelationLogic, contentBaseService,
                baseContentLogicHelper, managerProvider, fulltextSearchProvider, stringExtensionsHelper, downloadProvider, userProvider,
                indexInstructionProviderFactory, powerCache, logger, staticHtmlContentHelper, tHistory, contentMoldLogic, administratorLogic,
                contentLogic,articleLogic,webApiHelper, siteHelperBusiness)
        {
            this.nodeService = nodeService;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.downloadProvider = downloadProvider;
            this.contentService = contentService;
            this.uEditorDownHelper = uEditorDownHelper;
            this.logger = logger;
        }

        [ContentApiValidation]
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public virtual IActionResult GetPageList(string identifier, int pageId, int pageSize,
            bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", string keyword = "", int siteId = 1, bool includeActualContent = true)
        {
            // Filtering, ordering, keyword search and paging are done by the inherited
            // GetContentDataPage; this action only shapes the output.
            var siteList = GetContentDataPage(identifier, pageId, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic, siteId, includeActualContent: includeActualContent);
            // Page and total counts are read from the paged list before projecting, because Select
            // returns a plain list that no longer carries them.
            int pageCount = siteList.PageCount, totalCount = siteList.TotalItemCount;
            // Each item's Node must be loaded, since MoldId and NodeName are read from it without
            // a null check. ImageUrl is null only when FeaturedImage is null. AddTime repeats
            // PublishTime. ExtendContentObject is parsed only when initExtendContent is true and
            // the raw text is non-empty; otherwise it is null.
            var dataList = siteList.Select(x => new
            {
                x.ContentId,
                x.NodeId,
                ImageUrl = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                x.Title,
                x.CopyFrom,
                x.Node.MoldId,
                x.Node.NodeName,
                x.LinkUrl,
                Intro = x.Intro.RemoveHtml(),
                x.Hits,
                x.PublishTime,
                AddTime = x.PublishTime,
                x.Status,
                x.Inputter,
                x.WordQuantity,
                x.AudioQuantity,
                x.MultimediaQuantity,
                x.PhotoQuantity,
                NodeInfo = new { x.NodeId, x.Node.NodeName },
                ExtendContentObject = initExtendContent && !string.IsNullOrEmpty(x.ExtendContent) ? ConverJson(x.ExtendContent) : null,
                ActualUrl = string.IsNullOrEmpty(x.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.ContentRouteUrl)),
            }).ToList();
            // The list goes back with pageCount and totalCount so the caller can page further.
            return JsonSuccessPageResult(dataList,pageCount, totalCount);
        }

        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdateByUse([FromBody] Content model, [FromQuery] int dataExchangeInterfaceId, [FromQuery] int contentId)
        {
            // Each guard writes to the file log and still answers 200 OK, so the caller gets the
            // same response for rejected and handled requests. The base method runs only when all
            // three checks pass.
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

            return base.UpdateByUse(model, dataExchangeInterfaceId, contentId);
        }

        #region 视图数据

        [HttpGet]
        public void UpdateHitCount(int contentId)
        {
            if (contentId <= 0)
            {
                return;
            }
            // Hits are updated before the entity is loaded, so a positive id with no matching row
            // still reaches UpdateHits. Node traffic is added only when the content is found. Both
            // counts are always recorded as Mobile.
            contentService.UpdateHits(contentId, DeviceType.Mobile);
            var content = contentService.GetEntity(contentId);
            if (content != null)
            {
                // The content's NodeId must have a value and its node must exist, because .Value
                // and node.SiteId are read without checks.
                var node = nodeService.GetEntity(content.NodeId.Value);
                NodeTrafficService.AddNodeTraffic(Convert.ToInt32(content.NodeId), DeviceType.Mobile, node.SiteId);
            }
        }
        #endregion
        [ContentApiValidation] 
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetList(int count, string identifier, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false,
         string keyword = "", string orderBy = "", int siteId = 1)
        {
            // count limits how many items the inherited GetContentData returns; the other
            // arguments filter and order them.
            var siteList = GetContentData(identifier, count, includePic, includeChildNodes, initExtendContent, keyword, orderBy, siteId);
            // When extended content is requested, the raw ExtendContent string is returned as it
            // is stored. GetPageList parses it with ConverJson instead.
            if (initExtendContent)
            {
                var result = siteList.Select(p => new
                {
                    p.NodeId,
                    p.Node.NodeName,
                    p.ContentId,
                    p.Title,
                    LinkUrl = p.LinkUrl == null ? null : PathHelper.GetAbsoluteUrl((string)p.LinkUrl),
                    Intro = p.Intro.RemoveHtml(),
                    p.Hits,
                    p.Node.MoldId,
                    p.PublishTime,
                    ExtendContentObject = p.ExtendContent,
                    ActualUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(p.ContentRouteUrl)),
                }).ToList();
                return JsonSuccessResult(result);
            }

            // Same fields as the branch above, without ExtendContentObject.
            var data = siteList.Select(p => new
            {
                p.NodeId,
                p.Node.NodeName,
                p.ContentId,
                p.Title,
                LinkUrl = p.LinkUrl == null ? null : PathHelper.GetAbsoluteUrl((string)p.LinkUrl),
                Intro = p.Intro.RemoveHtml(),
                p.Hits,
                p.Node.MoldId,
                p.PublishTime,
                ActualUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(p.ContentRouteUrl)),
            }).ToList();

            return JsonSuccessResult(data);
        }

        [ContentApiValidation]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetContentById(int contentId)
        {
            // Only approved content is returned. Any other status, or an unknown id, gives a
            // success response with an empty object rather than an error.
            var content = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (content == null)
            {
                return JsonSuccessResult(new { });
            }

            // The cast requires NodeId to have a value.
            var node = nodeService.GetEntity((int)content.NodeId);
            // Loads the extended field definitions of the node's mold, which InitExtendContent
            // uses to fill the entity's ExtendContentObject from the stored text.
            var contentExtendFields = ContentExtendFieldService.GetMany(x => x.MoldId == (int)node.MoldId);
            content.ExtendContentObject.InitExtendContent(contentExtendFields, content.ExtendContent);

            // The intro is masked only when the global setting is on and neither the content nor
            // its node opts out. The title and other fields are never masked here.
            if (SecurityConfig.Instance.SensitiveInformationFiltering)//敏感信息过滤
            {
                if (!content.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    content.Intro = !string.IsNullOrEmpty(content.Intro) ? StringExtensions.MaskingSensitiveInformation(content.Intro) : content.Intro;
                }
            }

            // IsHot is always false. Directory comes from the entity's own Node, while NodeName
            // and MoldId come from the separately loaded node. An empty ExtendContent gives an
            // empty JObject. FilePullDirectory uses node id 0 when NodeId is null.
            var data = new
            {
                content.ContentId,
                content.NodeId,
                content.Identifier,
                content.Title,
                content.TitleIntact,
                content.Hits,
                PublishTime = content.PublishTime,
                Intro = content.Intro,
                content.Subheading,
                AddTime = content.CreateTime,
                content.UpdateTime,
                content.Status,
                content.ContentRouteUrl,
                content.BelongSiteId,
                NodeName = node.NodeName,
                node.MoldId,
                content.IsSubmited,
                content.IsPushed,
                content.Keyword,
                IsHot = false,
                Directory = content.Node.Identifier,
                LinkUrl = string.IsNullOrEmpty(content.LinkUrl) ? null : (string)PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(content.LinkUrl)), //非空则返回绝对URL
                ImageUrl = string.IsNullOrEmpty(content.FeaturedImage) ? null : (string)PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(content.FeaturedImage)), //非空则返回绝对URL
                ExtendContentObject = string.IsNullOrEmpty(content.ExtendContent) ? new JObject() : ConverJson(content.ExtendContent),
                FilePullDirectory = GetPushSourceNodeDirectory(content.NodeId.GetValueOrDefault())
            };
            return JsonSuccessResult(data);
        }

        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdatePush([FromBody] Content model, int targetDataExchangeInterfaceId, string submittingPerson)
        {
            // Same pattern as UpdateByUse: invalid input is logged and acknowledged with 200 OK.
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
            // Finds the local copy of pushed content: same ExternalSiteId, and a SourceId equal to
            // the model's SourceId, or to its ContentId when SourceId is 0. For example, with
            // SourceId 0 and ContentId 57, it looks for a row whose SourceId is 57.
            var entity = Logic.Repository.Get(c => c.ExternalSiteId == model.ExternalSiteId && ((model.SourceId == 0) ? c.SourceId == model.ContentId : c.SourceId == model.SourceId));

            if (entity != null)
            {
                entity.Title = model.Title;
                entity.Subheading = model.Subheading;
                entity.TitleIntact = model.TitleIntact;
                entity.AutoSync = model.AutoSync;
                entity.Intro = model.Intro;
                entity.ExtendContent = model.ExtendContent;
                entity.FeaturedImage = model.FeaturedImage;
                // The incoming image path goes through the inherited DownloadFile, and the entity
                // stores whatever path that returns.
                entity.FeaturedImage = DownloadFile(entity.FeaturedImage);
                // The old status is kept before it is overwritten, so a transition can be detected
                // after the base update.
                var oldStatus = entity.Status;
                entity.Status = model.Status;
                entity.LinkUrl = model.LinkUrl;
                // Runs DownFiles with the "SiteGroupData" argument before base.UpdatePush, so the
                // entity handed on already carries its result.
                uEditorDownHelper.DownFiles(entity, "SiteGroupData", null);
                var result = base.UpdatePush(entity, targetDataExchangeInterfaceId, submittingPerson);
                // Notifications go out only when the status crosses from negative to non-negative,
                // e.g. from -1 to 0. An update that stays negative, or stays non-negative, sends
                // none. They are sent after the base update has run.
                if (oldStatus < 0 && model.Status >= 0)
                {
                    Logic.ContentManageNotify(entity, true, Url, false);// 发布通知
                    Logic.SendNoticeRemindActualAndVirtual(entity, 1);
                }
                return result;
            }
            // With no existing match the model is saved as new content, and the caller gets 200 OK
            // whatever SavePush does.
            SavePush(model, targetDataExchangeInterfaceId, submittingPerson, true);
            return Ok();
        }
    }
}
