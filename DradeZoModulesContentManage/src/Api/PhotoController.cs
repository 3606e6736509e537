/*
 * Serves photo-gallery content over a web API, both for exchange between site groups and for
 * front-end reads. The push endpoints (SavePush, UpdatePush, SendToExternalSiteContents) check
 * their ids, download every gallery image through DownloadFile, rewrite the Photos JSON with the
 * local URLs, and then hand the model to the base controller. The read endpoints load Photo
 * entities through the base helpers, Logic or photoService, and rewrite each PhotoUrl to an
 * absolute URL before projecting anonymous JSON objects. Because that rewrite changes the loaded
 * entities and the projections copy PhotosList by reference, it must run before the Select. The
 * browse, like and favorite endpoints join the user's records with approved photos in memory and
 * page the joined result.
 */
using AutoMapper;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// Specializes the generic content controller for Photo, with PhotoLogic as Logic and
    /// PhotoHistory as the history type, and overrides the push, read and record hooks with
    /// gallery-specific image handling.
    /// </summary>
    [Area("ContentManage")]
    public class PhotoController : BaseContentController<Photo, PhotoLogic, PhotoHistory, PhotoHistoryLogic>
    {
        /// <summary>
        /// These references are also passed to the base constructor, so NodeTrafficService,
        /// UserBrowseRecordService and the other base members reached later point to the same
        /// instances as these fields.
        /// </summary>
        readonly NodeService nodeService;
        readonly PhotoService photoService;
        readonly ContentBaseService<Photo> contentBaseService;
        private readonly BaseContentLogic<Photo> baseContentLogicPhoto;
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly ContentExtendFieldService contentExtendFieldService;
        private readonly ILogger<PhotoController> logger;
        /// <summary>
        /// Forwards every dependency to the base class except photoService and
        /// baseContentLogicPhoto, which are only stored in this class.
        /// </summary>
        public PhotoController(PhotoLogic photoLogic, CategorySiteLogic categorySiteLogic, SharedDataLogic sharedDataLogic,
            CategoryRelationLogic categoryRelationLogic, DataExchangeInterfaceLogic dataExchangeInterfaceLogic,SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, SiteLogic siteLogic, ArticleTagLogic articleTagLogic, PhotoTagLogic photoTagLogic,
            NodeLogic nodeLogic, NodeService nodeService, UserNodeSubscribeService userNodeSubscribeService, UserLikesRecordService userLikesRecordService,
            UserBrowseRecordService userBrowseRecordService, UserFavoritesRecordService userFavoritesRecordService, ContentExtendFieldService contentExtendFieldService,
            NodeTrafficService nodeTrafficService, NodeReferenceRelationService nodeReferenceRelationService, ContentMoldService contentMoldService,
            PhotoService photoService, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic, ContentBaseService<Photo> contentBaseService,
            BaseContentLogic<Photo> baseContentLogicPhoto, BaseContentLogicHelper baseContentLogicHelper, IManagerProvider managerProvider,
            IFulltextSearchProvider fulltextSearchProvider, StringExtensionsHelper stringExtensionsHelper,
            IDownloadProvider downloadProvider, IUserProvider userProvider,IIndexInstructionProviderFactory indexInstructionProviderFactory,IPowerCache powerCache, ILogger<PhotoController> logger,
            StaticHtmlContentHelper staticHtmlContentHelper, PhotoHistoryLogic tHistory, ContentMoldLogic contentMoldLogic,AdministratorLogic administratorLogic, ContentLogic contentLogic,ArticleLogic articleLogic,WebApiHelper webApiHelper, SiteHelperBusiness siteHelperBusiness) : base(photoLogic, categorySiteLogic, sharedDataLogic, categoryRelationLogic, dataExchangeInterfaceLogic,siteAllowDesignatedSiteRelationLogic, siteLogic, articleTagLogic, photoTagLogic, nodeLogic, nodeService, userNodeSubscribeService, userLikesRecordService, userBrowseRecordService, userFavoritesRecordService,contentExtendFieldService,nodeTrafficService,nodeReferenceRelationService,contentMoldService,nodeAllowDesignatedSiteRelationLogic, contentBaseService, baseContentLogicHelper, managerProvider, fulltextSearchProvider, stringExtensionsHelper, downloadProvider, userProvider,indexInstructionProviderFactory,powerCache,logger,staticHtmlContentHelper,tHistory,contentMoldLogic,administratorLogic, contentLogic, articleLogic,webApiHelper, siteHelperBusiness)
        {
            this.nodeService = nodeService;
            this.photoService = photoService;
            this.contentBaseService = contentBaseService;
            this.baseContentLogicPhoto = baseContentLogicPhoto;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.contentExtendFieldService = contentExtendFieldService;
            this.logger = logger;
        }
        /// <summary>
        /// Receives a gallery pushed from another site group. Returns false after writing a file
        /// log when the interface id is not positive or the model is null. Otherwise it replaces
        /// each image URL with a downloaded local copy and saves through base.SavePush.
        /// </summary>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override bool SavePush([FromBody]Photo model, int targetDataExchangeInterfaceId, string submittingPerson, [FromQuery]bool? isSendNoticeRemind = true)
        {
            // The id is checked before the model, so a call with both a bad id and a null model
            // logs only the id message.
            if (targetDataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("保存报送内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId, null);
                return false;
            }
            if (model == null)
            {
                logger.AddFileLog("保存报送内容失败,实体模型为空！\r\n model:null", null);
                return false;
            }

            // The incoming list is kept and the property is given a fresh list, so the loop below
            // rebuilds it in the same order with the same PhotoParameters objects; only PhotoUrl
            // changes on each one.
            var photoParameterses = model.PhotosListFullUrl;
            model.PhotosListFullUrl = new List<PhotoParameters>();
            //把图集地址下载到本地

            foreach (var photoParameterse in photoParameterses)
            {
                // Each remote URL is swapped for what DownloadFile returns. For example, an item
                // pointing at another site's image ends up holding the local path of the
                // downloaded copy.
                var photoUrl = DownloadFile(photoParameterse.PhotoUrl);
                photoParameterse.PhotoUrl = photoUrl;
                model.PhotosListFullUrl.Add(photoParameterse);
            }
            // Photos is the JSON text form of the gallery. It is serialized only after the loop,
            // so it stores the local URLs and not the remote ones.
            model.Photos = JsonConvert.SerializeObject(model.PhotosListFullUrl);
            return base.SavePush(model, targetDataExchangeInterfaceId, submittingPerson);
        }
        /// <summary>
        /// 采用
        /// </summary>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdateByUse([FromBody] Photo model, [FromQuery]int dataExchangeInterfaceId,[FromQuery]int contentId)
        {
            // Checks the interface id, the source content id and the model in that order before
            // calling the base. Every failure still answers Ok(), and the reason goes only to the
            // file log, so the HTTP status alone does not show whether anything was updated.
            if (dataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,站群Id无效！\r\n dataExchangeInterfaceId:" + dataExchangeInterfaceId, null);
                return Ok();
            }

            if (contentId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,源内容Id无效！\r\n contentId:" + contentId, null);
                return Ok();
            }
            if (model == null)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,被采用实体模型为空！\r\n model:null", null);
                return Ok();
            }

            return base.UpdateByUse(model, dataExchangeInterfaceId, contentId);
        }
        /// <summary>
        /// 多图
        /// </summary>
        /// <param name="model">多图文章Model</param>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdatePush([FromBody]Photo model, int targetDataExchangeInterfaceId, string submittingPerson)
        {
            // Same guard style as UpdateByUse: a bad interface id or a null model is logged and
            // answered with Ok().
            if (targetDataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId, null);
                return Ok();
            }
            if (model == null)
            {
                logger.AddFileLog("更新内容失败,实体模型为空！\r\n model:null", null);
                return Ok();
            }
            // Looks up the local copy of the pushed content within the same external site. When
            // model.SourceId is 0, the model's own ContentId is matched against the local
            // SourceId; otherwise the two SourceIds are compared. Example: a model with SourceId 0
            // and ContentId 42 finds the local photo whose SourceId is 42.
            var photo = Logic.Repository.Get(c => c.ExternalSiteId == model.ExternalSiteId && (model.SourceId == 0 ? c.SourceId == model.ContentId : c.SourceId == model.SourceId));
            if (photo != null)
            {
                // Only these fields are copied from the pushed model onto the stored entity; all
                // other stored fields keep their current values.
                photo.Title = model.Title;
                photo.Intro = model.Intro;
                photo.ExtendContent = model.ExtendContent;
                // The status is captured before it is overwritten so that the transition can be
                // tested after saving.
                var oldStatus = photo.Status;
                photo.Status = model.Status;
                photo.Subheading = model.Subheading;
                photo.TitleIntact = model.TitleIntact;
                photo.AutoSync = model.AutoSync;
                // The loop walks the model's list, downloads each image and adds the same objects
                // to the stored entity's fresh list.
                var photoParameterses = model.PhotosListFullUrl;
                photo.PhotosListFullUrl = new List<PhotoParameters>();
                foreach (var photoParameters in photoParameterses)
                {
                    photoParameters.PhotoUrl = DownloadFile(photoParameters.PhotoUrl);
                    photo.PhotosListFullUrl.Add(photoParameters);
                }
                // The loop above rewrote the items of model.PhotosListFullUrl in place.
                // Serializing that list therefore stores the local URLs.
                photo.Photos = JsonConvert.SerializeObject(model.PhotosListFullUrl);
                // The stored entity, not the incoming model, is what the base update receives.
                var result = base.UpdatePush(photo, targetDataExchangeInterfaceId, submittingPerson);
                // Notifications fire only when the status crosses into approval, comparing the
                // enum values by order. Example: going from a state below Approve to Approve
                // notifies, while updating content that was already approved does not notify
                // again. Both calls run after the base update has returned.
                if (oldStatus < Status.Approve && model.Status >= Status.Approve)
                {
                    Logic.ContentManageNotify(photo, true, Url, false);
                    Logic.SendNoticeRemindActualAndVirtual(photo, 1);
                }
                return result;
            }
            else
            {
                // With no local copy, the push is treated as new and goes through this class's
                // SavePush, which downloads the images itself. Its boolean result is dropped, and
                // Ok() is returned either way.
                SavePush(model, targetDataExchangeInterfaceId, submittingPerson);
                return Ok();
            }
        }
        /// <summary>
        /// 前台更新该内容点击量
        /// </summary>
        /// <param name="contentId">记录触发单击该版块下的内容Id</param>
        [HttpGet]
        public void UpdateHitCount(int contentId)
        {
            // Ignores ids of zero or less.
            if (contentId <= 0) return;
            // The hit is recorded as a mobile hit before the entity is looked up, so an id with no
            // matching photo still reaches UpdateHits.
            photoService.UpdateHits(contentId, DeviceType.Mobile);
            var photo = photoService.GetEntity(contentId);
            if (photo != null)
            {
                // The node is loaded only to supply its SiteId, so the traffic is booked against
                // the photo's node and that node's site.
                var node = nodeService.GetEntity(photo.NodeId.Value);
                NodeTrafficService.AddNodeTraffic(Convert.ToInt32(photo.NodeId), DeviceType.Mobile, node.SiteId);
            }
        }
        /// <summary>
        /// 通过站群适配器获取栏目下图集(Api支持分页功能，有些接口为了保证内容缓存数据更新)
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetList(int count, string identifier, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "", int siteId = 1)
        {
            //获取到结果
            var results = GetContentData(identifier, count, includePic, includeChildNodes, initExtendContent, keyword, orderBy, siteId).ToList();

            // The results were materialized with ToList, so the absolute URLs written here stay on
            // the same objects that the projection below reads.
            foreach (var photo in results)
            {
                foreach (var item in photo.PhotosList)
                {
                    item.PhotoUrl = PathHelper.GetAbsoluteUrl(item.PhotoUrl);
                }
            }
            // The two projections are identical except that the first also carries extendContent
            // as the raw stored string. In both, titlePhoto is the first gallery item, or null
            // when the list is null or empty.
            if (initExtendContent)
            {
                var resultsJson = results.Select(p => new
                {
                    nodeId = p.NodeId,
                    nodeName = p.Node.NodeName,
                    contentId = p.ContentId,
                    title = p.Title,
                    photoQuantity = p.PhotoQuantity,
                    linkUrl = p.LinkUrl?.GetAbsoluteUrl(),
                    intro = p.Intro.RemoveHtml(),
                    photo = p.PhotosList,
                    titlePhoto = p.PhotosList?.Count > 0 ? p.PhotosList[0] : null,
                    author = p.Author,
                    copyFrom = p.CopyFrom,
                    hits = p.Hits,
                    moldId = p.Node.MoldId,
                    publishTime = p.PublishTime,
                    extendContent =p.ExtendContent,
                    contentRouteUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : stringExtensionsHelper.ToUrl(p.ContentRouteUrl).GetAbsoluteUrl(),
                }).ToList<object>();
                // Each element is an anonymous object, and the whole list is wrapped as a success
                // result.
                return JsonSuccessResult(resultsJson);
            }
            else
            {
                var resultsJson = results.Select(p => new
                {
                    nodeId = p.NodeId,
                    nodeName = p.Node.NodeName,
                    contentId = p.ContentId,
                    title = p.Title,
                    photoQuantity = p.PhotoQuantity,
                    linkUrl = p.LinkUrl?.GetAbsoluteUrl(),
                    intro = p.Intro.RemoveHtml(),
                    photo = p.PhotosList,
                    titlePhoto = p.PhotosList?.Count > 0 ? p.PhotosList[0] : null,
                    author = p.Author,
                    copyFrom = p.CopyFrom,
                    hits = p.Hits,
                    moldId = p.Node.MoldId,
                    publishTime = p.PublishTime,
                    contentRouteUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : stringExtensionsHelper.ToUrl(p.ContentRouteUrl).GetAbsoluteUrl(),
                }).ToList<object>();
                // Without initExtendContent the extendContent key is absent from the output, not
                // null.
                return JsonSuccessResult(resultsJson);
            }
        }
        /// <summary>
        /// 获取分页列表
        /// </summary>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetPageList(string identifier, int pageId, int pageSize, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", string keyword = "", int siteId = 1, bool includeActualContent = true)
        {
            // Fetches one page through the base helper. The paging totals are read from the
            // returned page object, not from the projected list.
            var results =
            //获取到结果
            GetContentDataPage(identifier, pageId, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic, siteId, includeActualContent: includeActualContent);

            // PageCount and TotalItemCount describe the whole query, so they stay correct even
            // though only this page is projected.
            var pageCount = results.PageCount;
            var totalItemCount = results.TotalItemCount;

            foreach (var photo in results)
            {
                // A null or empty gallery is skipped, so photos without images still appear in the
                // output with photo set to null or empty.
                if (photo.PhotosList != null && photo.PhotosList.Any())
                {
                    foreach (var item in photo.PhotosList)
                    {
                        item.PhotoUrl = PathHelper.GetAbsoluteUrl(item.PhotoUrl);
                    }
                }
            }

            // extendContent is parsed into JSON by ConverJson only when it was requested and the
            // stored text is not empty; otherwise it is null. customPhoto calls GetCustomPhoto for
            // each row, which builds a separate copy of the entity.
            var resultsJson = results.Select(p => new
            {
                nodeId = p.NodeId,
                nodeName = p.Node.NodeName,
                contentId = p.ContentId,
                title = p.Title,
                linkUrl = p.LinkUrl?.GetAbsoluteUrl(),
                intro = p.Intro.RemoveHtml(),
                photo = p.PhotosList,
                titlePhoto = p.PhotosList?.Count > 0 ? p.PhotosList[0] : null,
                author = p.Author,
                copyFrom = p.CopyFrom,
                moldId = p.Node.MoldId,
                hits = p.Hits,
                publishTime = p.PublishTime,
                wordQuantity = p.WordQuantity,
                audioQuantity = p.AudioQuantity,
                multimediaQuantity = p.MultimediaQuantity,
                photoQuantity = p.PhotoQuantity,
                guide = new { nodeId = p.NodeId, nodeName = p.Node.NodeName },
                customPhoto = GetCustomPhoto(p),
                extendContent = initExtendContent && !string.IsNullOrEmpty(p.ExtendContent) ? ConverJson(p.ExtendContent) : null,
                status = p.Status,
                featuredImage = PathHelper.GetAbsoluteUrl(p.FeaturedImage),
                contentRouteUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : stringExtensionsHelper.ToUrl(p.ContentRouteUrl).GetAbsoluteUrl(),
            }).ToList<object>();
            // The page's items go out together with the page count and total item count taken
            // earlier.
            return JsonSuccessPageResult(resultsJson, pageCount, totalItemCount);
        }

        /// <summary>
        /// (旧的)采访动态获取图集接口
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public IActionResult GetInterviewPicPageList(string photoIds)
        {
            // The id string is validated before parsing, and a failure returns the checker's own
            // status code and message.
            var checkInfo = ContentApiValidationHelper.CheckGeneralIds(photoIds);
            if (!checkInfo.Result) return JsonFailedResult(checkInfo.StatusCode, checkInfo.Message);

            // Splits on commas and parses each piece. Example: "3,7,12" becomes the list 3, 7, 12.
            var photoIdsList = Array.ConvertAll(photoIds.Split(','), s => int.Parse(s)).ToList();

            // Loads every photo whose ContentId is in the list. Ids with no photo are simply
            // absent, and the order is whatever GetMany returns, not necessarily the input order.
            var list = photoService.GetMany(c => photoIdsList.Contains(c.ContentId)).ToList();

            // possessFeaturedImage is the first gallery image made absolute, or null when the
            // photo has no gallery images.
            var obj = list.Select(x => new
            {
                title = x.Title,
                contentId = x.ContentId,
                possessFeaturedImage = x.PhotosList == null || x.PhotosList.Count == 0 ? null : stringExtensionsHelper.ToUrl(x.PhotosList[0].PhotoUrl).GetAbsoluteUrl(),
            }).ToList<object>();
            return JsonSuccessResult(obj);
        }

        /// <summary>
        /// 单条内容详情  服务库没有配置接口路径
        /// </summary>
        [ApiContentCache(idFieldName: "contentId")]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetPhotoById(int contentId)
        {
            // Loads by id with no status condition, unlike GetContentById below, which also
            // requires Approve.
            var photo = Logic.GetEntity(x => x.ContentId == contentId);
            if (photo != null)
            {
                if (photo.PhotosList != null)
                {
                    foreach (var item in photo.PhotosList)
                    {
                        if (item.PhotoUrl.ToLower().Contains("http"))
                            continue;
                        item.PhotoUrl = item.PhotoUrl.GetAbsoluteUrl();
                    }
                }
                // The node supplies the name, identifier and mold id, and also takes part in the
                // filtering decision below.
                var node = nodeService.GetEntity(photo.NodeId.Value);
                // 根据站群设置第三方敏感词进行内容过滤
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    // Masking applies only when the global switch is on and neither the photo nor
                    // its node has turned filtering off. Only Intro is masked here; the title goes
                    // out through Title(photo).
                    if (!photo.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        photo.Intro = !string.IsNullOrEmpty(photo.Intro) ? photo.Intro.MaskingSensitiveInformation() : photo.Intro;
                    }
                }
                // contentId echoes the requested id. titlePhoto checks for null before checking
                // the count, so an empty or missing gallery gives null.
                var list = new
                {
                    nodeId = photo.NodeId,
                    nodeName = node.NodeName,
                    identifier = node.Identifier,
                    linkUrl = photo.LinkUrl?.GetAbsoluteUrl(),
                    photo = photo.PhotosList,
                    titlePhoto = photo.PhotosList == null ? null : photo.PhotosList.Count > 0 ? photo.PhotosList[0] : null,
                    author = photo.Author,
                    publishTime = photo.PublishTime,
                    title = Title(photo),
                    intro = photo.Intro,
                    moldId = node.MoldId,
                    copyFrom = photo.CopyFrom,
                    hits = photo.Hits,
                    extendContent = photo.ExtendContent,
                    contentId = contentId,
                    subheading = photo.Subheading
                };
                return JsonSuccessResult(list);
            }
            else
            {
                // A missing photo still yields a success result, with an empty object instead of a
                // failure code.
                return JsonSuccessResult(new object());
            }
        }

        /// <summary>
        /// The user comes from the mini-program context. Browse records are limited to this site,
        /// this user and the photo mold type, and are ordered by orderBy through the service.
        /// Approved photos are optionally narrowed by title and keyword. Both sets are loaded and
        /// joined in memory on ContentId, so records whose photo is not approved or does not match
        /// the filters drop out.
        /// </summary>
        [WeixinMiniProgramUserAuthorize]//开启用户认证
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public override IActionResult GetUserBrowseRecordList(int pageIndex, int pageSize, string title = "", string keyword = "", int siteId = 1, string orderBy = "CreateTime Desc")
        {
            //获取当前用户ID
            var userId = WeixinMiniProgramContext.Current.User.UserId;
            //获取浏览记录
            Expression<Func<UserBrowseRecord, bool>> predicate = PredicateBuilder.True<UserBrowseRecord>();
            // PredicateBuilder.True starts from an always-true condition, so And leaves only these
            // three conditions in effect.
            predicate = predicate.And(x => x.SiteId == siteId && x.UserId == userId && x.MoldType == MoldType.Photo);
            // Photos start from an Approve-only condition; each non-empty filter below narrows it
            // with a Contains match.
            Expression<Func<Photo, bool>> photoPredicate = x => x.Status == DradeZo.Modules.ContentManage.Models.Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                photoPredicate = photoPredicate.And(r => r.Title.Contains(title));
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                photoPredicate = photoPredicate.And(r => r.Keyword.Contains(keyword));
            }
            // The matching photos are fully loaded into a list before the join.
            var photos = Logic.GetMany(photoPredicate).ToList();
            // AsEnumerable moves the join into memory. Enumerable.Join keeps the outer order, so
            // the records' orderBy sorting carries through to the result.
            var records = UserBrowseRecordService.GetMany(predicate, orderBy).AsEnumerable();
            // nodeService is called twice per joined row, once for MoldId and once for NodeName.
            // FeaturedImage uses the photo's own image as stored, or else the first gallery image
            // made absolute, or null when there is neither.
            var query = records.Join(
                photos,
                records => records.ContentId,
                photos => photos.ContentId,
                (records, photos) =>
                    new ContentRecordViewModel
                    {
                        ContentId = records.ContentId,
                        Title = photos.Title,
                        CreateTime = records.CreateTime,
                        ContentRouteUrl = photos.ContentRouteUrl,
                        MoldId = nodeService.GetEntity(photos.NodeId.Value)?.MoldId,
                        LinkUrl = photos.LinkUrl,
                        NodeName= nodeService.GetEntity(photos.NodeId.Value)?.NodeName,
                        FeaturedImage= string.IsNullOrEmpty(photos.FeaturedImage) ? (photos.PhotosList?.Count > 0 ? photos.PhotosList[0].PhotoUrl.GetAbsoluteUrl() : null) : photos.FeaturedImage
                    }
                );
            // The join is deferred. Count() here, the paging and each countQuantity below all
            // enumerate it again and repeat the node lookups for every row. Paging happens over
            // the in-memory result, using pageIndex and pageSize.
            var pagedRecords = new PagedList<ContentRecordViewModel>(query.AsQueryable<ContentRecordViewModel>(), pageIndex, pageSize, (query.Count()));

            // countQuantity carries the total number of joined rows on every item, the same value
            // as TotalItemCount.
            var list = pagedRecords.Select(r => new
            {
                contentId = r.ContentId,
                title = r.Title,
                createTime = r.CreateTime,
                contentRouteUrl = r.ContentRouteUrl,
                linkUrl = r.LinkUrl,
                moldId=r.MoldId,
                nodeName=r.NodeName,
                featuredImage=r.FeaturedImage,
                countQuantity=query.Count()
            }).ToList<object>();

            // The result returns the paged items with the page count and total from the PagedList.
            return JsonSuccessPageResult(list, pagedRecords.PageCount, pagedRecords.TotalItemCount);
        }

        /// <summary>
        /// Same flow as the browse list, but reading like records. Unliked or unapproved photos
        /// drop out in the join, and paging is done in memory.
        /// </summary>
        [WeixinMiniProgramUserAuthorize]//开启用户认证
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public override IActionResult GetUserLikeRecordList(int pageIndex, int pageSize, string title = "", string keyword = "", int siteId = 1, string orderBy = "CreateTime Desc")
        {
            //获取当前用户ID
            var userId = WeixinMiniProgramContext.Current.User.UserId;
            //获取喜欢记录
            Expression<Func<UserLikesRecord, bool>> predicate = PredicateBuilder.True<UserLikesRecord>();
            // The conditions are restricted to this site, this user and photo-type records.
            predicate = predicate.And(x => x.SiteId == siteId && x.UserId == userId && x.MoldType == MoldType.Photo);
            Expression<Func<Photo, bool>> photoPredicate = x => x.Status == DradeZo.Modules.ContentManage.Models.Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                photoPredicate = photoPredicate.And(r => r.Title.Contains(title));
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                photoPredicate = photoPredicate.And(r => r.Keyword.Contains(keyword));
            }
            // The filtered approved photos are loaded before joining.
            var photos = Logic.GetMany(photoPredicate).ToList();
            var records = UserLikesRecordService.GetMany(predicate, orderBy).AsEnumerable();
            var query = records.Join(
                photos,
                records => records.ContentId,
                photos => photos.ContentId,
                (records, photos) =>
                    new ContentRecordViewModel
                    {
                        ContentId = records.ContentId,
                        Title = photos.Title,
                        CreateTime = records.CreateTime,
                        ContentRouteUrl = photos.ContentRouteUrl,
                        MoldId = nodeService.GetEntity(photos.NodeId.Value)?.MoldId,
                        LinkUrl = photos.LinkUrl,
                        NodeName = nodeService.GetEntity(photos.NodeId.Value)?.NodeName,
                        FeaturedImage = string.IsNullOrEmpty(photos.FeaturedImage) ? (photos.PhotosList?.Count > 0 ? photos.PhotosList[0].PhotoUrl.GetAbsoluteUrl() : null) : photos.FeaturedImage
                    }
                );
            // The deferred join is counted here and enumerated again for paging.
            var pagedRecords = new PagedList<ContentRecordViewModel>(query.AsQueryable<ContentRecordViewModel>(), pageIndex, pageSize, (query.Count()));
            var list = pagedRecords.Select(r => new
            {
                contentId = r.ContentId,
                title = r.Title,
                createTime = r.CreateTime,
                contentRouteUrl = r.ContentRouteUrl,
                linkUrl = r.LinkUrl,
                moldId = r.MoldId,
                nodeName = r.NodeName,
                featuredImage = r.FeaturedImage,
                countQuantity = query.Count()
            }).ToList<object>();
            return JsonSuccessPageResult(list, pagedRecords.PageCount, pagedRecords.TotalItemCount);
        }

        /// <summary>
        /// Same flow as the browse list, but reading favorite records joined with approved photos.
        /// </summary>
        [WeixinMiniProgramUserAuthorize]//开启用户认证
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public override IActionResult GetUserFavoriteRecordList(int pageIndex, int pageSize, string title = "", string keyword = "", int siteId = 1, string orderBy = "CreateTime Desc")
        {
            //获取当前用户ID
            var userId = WeixinMiniProgramContext.Current.User.UserId;
            //获取收藏记录
            Expression<Func<UserFavoritesRecord, bool>> predicate = PredicateBuilder.True<UserFavoritesRecord>();
            // The conditions are restricted to this site, this user and photo-type records.
            predicate = predicate.And(x => x.SiteId == siteId && x.UserId == userId && x.MoldType == MoldType.Photo);
            Expression<Func<Photo, bool>> photoPredicate = x => x.Status == DradeZo.Modules.ContentManage.Models.Status.Approve;
            if (!string.IsNullOrEmpty(title))
            {
                photoPredicate = photoPredicate.And(r => r.Title.Contains(title));
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                photoPredicate = photoPredicate.And(r => r.Keyword.Contains(keyword));
            }
            // The filtered approved photos are loaded before joining.
            var photos = Logic.GetMany(photoPredicate).ToList();
            var records = UserFavoritesRecordService.GetMany(predicate, orderBy).AsEnumerable();
            var query = records.Join(
                photos,
                records => records.ContentId,
                photos => photos.ContentId,
                (records, photos) =>
                    new ContentRecordViewModel
                    {
                        ContentId = records.ContentId,
                        Title = photos.Title,
                        CreateTime = records.CreateTime,
                        ContentRouteUrl = photos.ContentRouteUrl,
                        MoldId = nodeService.GetEntity(photos.NodeId.Value)?.MoldId,
                        LinkUrl = photos.LinkUrl,
                        NodeName = nodeService.GetEntity(photos.NodeId.Value)?.NodeName,
                        FeaturedImage = string.IsNullOrEmpty(photos.FeaturedImage) ? (photos.PhotosList?.Count > 0 ? photos.PhotosList[0].PhotoUrl.GetAbsoluteUrl() : null) : photos.FeaturedImage
                    }
                );
            // The deferred join is counted here and enumerated again for paging.
            var pagedRecords = new PagedList<ContentRecordViewModel>(query.AsQueryable<ContentRecordViewModel>(), pageIndex, pageSize, (query.Count()));
            var list = pagedRecords.Select(r => new
            {
                contentId = r.ContentId,
                title = r.Title,
                createTime = r.CreateTime,
                contentRouteUrl = r.ContentRouteUrl,
                linkUrl = r.LinkUrl,
                moldId = r.MoldId,
                nodeName = r.NodeName,
                featuredImage = r.FeaturedImage,
                countQuantity = query.Count()
            }).ToList<object>();
            return JsonSuccessPageResult(list, pagedRecords.PageCount, pagedRecords.TotalItemCount);
        }

        /// <summary>
        /// 获取随机图集列表(基于订阅的图集)
        /// </summary>
        /// <param name="count">随机图集条数</param>
        [HttpGet]
        [WeixinMiniProgramUserAuthorize]//开启用户认证
        [DisableValidateAntiForgeryToken]
        public override IActionResult GetRandomArticleList(int count)
        {
            // A count of zero or less is rejected with ParameterInvalid before any data is read.
            if (count <= 0)
            {
                return JsonFailedResult(WebApiStatusCode.ParameterInvalid);
            }
            //获取当前用户ID
            var userId = WeixinMiniProgramContext.Current.User.UserId;
            //得到用户订阅的栏目
            var userNodeSubscribe = UserNodeSubscribeService.GetUserSubscribeList(userId);

            //得到所有栏目的标识LIstString
            var userNodeIdentifiers = userNodeSubscribe.Select(x => x.Node.Identifier);
            // The identifiers of the subscribed nodes are joined into one comma-separated string
            // for the service call.
            var userNodeIdentifier = string.Join(",", userNodeIdentifiers);

            // The service is passed 10 as its count and is ordered by newest publish time. The
            // pool therefore holds at most what the service returns for that count, and the answer
            // cannot be longer than the pool.
            var articlesALL = contentBaseService.WeiXinGetList(userNodeIdentifier, 10, true, false, "PublishTime desc").ToList();
            var articlesHaveNew = new List<Photo>();
            var articlesNotHaveNew = new List<Photo>();

            // Now is read once, so every item is compared against the same moment.
            var checkTime = DateTime.Now;

            foreach (var a in articlesALL)
            {
                // An item counts as new when it was published no more than three days ago.
                // Example: published four days ago, publish time plus three days is before now, so
                // it goes to the older list.
                if (checkTime <= a.PublishTime.AddDays(3))
                {
                    articlesHaveNew.Add(a);
                }
                else
                {
                    articlesNotHaveNew.Add(a);
                }
            }
            // With enough new items, only new ones are returned, shuffled and cut to count.
            if (articlesHaveNew.Count() >= count)
            {
                foreach (var photo in articlesHaveNew)
                {
                    foreach (var item in photo.PhotosList)
                    {
                        item.PhotoUrl = PathHelper.GetAbsoluteUrl(item.PhotoUrl);
                    }
                }
                // Ordering by a fresh Guid for each element gives a random order, and Take keeps
                // the first count items.
                var ret = articlesHaveNew.OrderBy(r => Guid.NewGuid()).Take(count).Select(r => new
                {
                    contentId = r.ContentId,
                    nodeId = r.NodeId,
                    logoUrl = r.Node.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(r.Node.FeaturedImage).GetAbsoluteUrl(),
                    title = r.Title,
                    nodeName = r.Node.NodeName,
                    moldId = r.Node.MoldId,
                    linkUrl = r.LinkUrl?.GetAbsoluteUrl(),
                    intro = r.Intro.RemoveHtml(),
                    featuredImage = r.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(r.FeaturedImage).GetAbsoluteUrl(),
                    hits = r.Hits,
                    publishTime = r.PublishTime,
                    photos = r.PhotosList,
                    titlePhoto = r.PhotosList?.Count > 0 ? r.PhotosList[0] : null,
                    extendContent = r.ExtendContent == string.Empty ? new JObject() : ConverJson(r.ExtendContent),
                }).ToList<object>();
                return JsonSuccessResult(ret);
            }
            else//如果不满足最近三天内订阅的栏目存在新内容条数大于等于N  则需要取历史订阅栏目列表中的新闻一起加到离返回相同的列表中
            {
                // Fills the shortfall with randomly chosen older items. Example: count 5 with 3
                // new and 7 older returns the 3 new items in their original order followed by 2
                // random older ones. The list can still be shorter than count when the pool runs
                // out.
                var lastCount = count - articlesHaveNew.Count();
                //随机取出来的封相关文章集合
                var randomLstArtices = articlesNotHaveNew.OrderBy(r => Guid.NewGuid()).Take(lastCount).ToList();
                //加入到最新文章集合中
                foreach (var item in randomLstArtices)
                {
                    articlesHaveNew.Add(item);
                }

                // The rewrite covers both the new items and the older items appended to them.
                foreach (var photo in articlesHaveNew)
                {
                    foreach (var item in photo.PhotosList)
                    {
                        item.PhotoUrl = PathHelper.GetAbsoluteUrl(item.PhotoUrl);
                    }
                }

                // In this branch the combined list is not shuffled again, so the new items always
                // come first.
                var ret = articlesHaveNew.Select(r => new
                {
                    contentId = r.ContentId,
                    nodeId = r.NodeId,
                    logoUrl = r.Node.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(r.Node.FeaturedImage).GetAbsoluteUrl(),
                    title = r.Title,
                    nodeName = r.Node.NodeName,
                    moldId = r.Node.MoldId,
                    linkUrl = r.LinkUrl?.GetAbsoluteUrl(),
                    intro = r.Intro.RemoveHtml(),
                    featuredImage = r.FeaturedImage == null ? null : stringExtensionsHelper.ToUrl(r.FeaturedImage).GetAbsoluteUrl(),
                    hits = r.Hits,
                    publishTime = r.PublishTime,
                    photos = r.PhotosList,
                    titlePhoto = r.PhotosList?.Count > 0 ? r.PhotosList[0] : null,
                    extendContent = r.ExtendContent == string.Empty ? new JObject() : ConverJson(r.ExtendContent),
                }).ToList<object>();

                // The combined list is returned as a success result.
                return JsonSuccessResult(ret);
            }
        }

        /// <summary>
        /// 通过generalIds获取稿（适用于报道相关内容、专题相关信息、观点相关信息、评论相关信息等)
        /// </summary>
        /// <param name="generalIds">搜索返回或自主选取的相关id格式，如multimedia_2,photo_3,video_5</param>
        [HttpGet]
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetRelatedContentByGeneralIds(string generalIds)
        {
            // The generalIds string is validated before the base lookup, and a failure returns the
            // checker's status code and message.
            var checkInfo = ContentApiValidationHelper.CheckGeneralIds(generalIds);
            if (!checkInfo.Result) return JsonFailedResult(checkInfo.StatusCode, checkInfo.Message);

            // The base helper resolves the ids into photos.
            var result = GetRelatedContentListByGeneralIds(generalIds);

            // Every gallery URL is made absolute before projecting.
            foreach (var item in result)
            {
                foreach (var p in item.PhotosList)
                {
                    p.PhotoUrl = stringExtensionsHelper.ToUrl(p.PhotoUrl).GetAbsoluteUrl();
                }
            }
            // The fields match the GetPageList projection, except that there is no extendContent.
            // featuredImage goes through ToUrl before being made absolute.
            var json = result.Select(p => new
            {
                nodeId = p.NodeId,
                nodeName = p.Node.NodeName,
                contentId = p.ContentId,
                title = p.Title,
                linkUrl = p.LinkUrl?.GetAbsoluteUrl(),
                intro = p.Intro.RemoveHtml(),
                photo = p.PhotosList,
                titlePhoto = p.PhotosList?.Count > 0 ? p.PhotosList[0] : null,
                author = p.Author,
                copyFrom = p.CopyFrom,
                moldId = p.Node.MoldId,
                hits = p.Hits,
                publishTime = p.PublishTime,
                wordQuantity = p.WordQuantity,
                audioQuantity = p.AudioQuantity,
                multimediaQuantity = p.MultimediaQuantity,
                photoQuantity = p.PhotoQuantity,
                guide = new { nodeId = p.NodeId, nodeName = p.Node.NodeName },
                customPhoto = GetCustomPhoto(p),
                status = p.Status,
                featuredImage = stringExtensionsHelper.ToUrl(p.FeaturedImage).GetAbsoluteUrl()
            }).ToList<object>();

            // The list of projected objects is returned as a success result.
            return JsonSuccessResult(json);
        }

        /// <summary>
        /// 通过内容ID来获取内容
        /// </summary>
        /// <param name="contentId">内容的唯一标识</param>
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetContentById(int contentId)
        {
            // Only approved content is returned; anything else gives an empty success object.
            var model = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (model == null)
            {
                return JsonSuccessResult(new object());
            }
            else
            {
                // The node supplies the mold id used to load the extension field definitions, and
                // also the filtering opt-out.
                var node = nodeService.GetEntity(model.NodeId.Value);
                var extenFields = contentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
                // The extension field definitions of the node's mold are loaded first so that
                // InitExtendContent can fill ExtendContentObject from the stored ExtendContent
                // text.
                model.ExtendContentObject.InitExtendContent(extenFields, model.ExtendContent);
                // 根据站群设置第三方敏感词进行内容过滤
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    // Intro is masked only when global filtering is on and neither the content nor
                    // its node opts out.
                    if (!model.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        model.Intro = !string.IsNullOrEmpty(model.Intro) ? model.Intro.MaskingSensitiveInformation() : model.Intro;
                    }
                }
                // Gallery URLs are made absolute first, so the photos JSON string built below
                // already holds absolute URLs.
                if (model.PhotosList != null && model.PhotosList.Any())
                {
                    foreach (var p in model.PhotosList)
                    {
                        p.PhotoUrl = stringExtensionsHelper.ToUrl(p.PhotoUrl).GetAbsoluteUrl();
                    }
                }
                // photos is a JSON string, not an array, and is null when there are no images.
                // isTopStories is always false. identifier comes from the content, while treeId
                // comes from its node. extendContent is an empty JObject when the stored text is
                // empty.
                var photoJson = new
                {
                    id = model.ContentId,
                    nodeId = model.NodeId,
                    identifier = model.Identifier,
                    title = model.Title,
                    titleIntact = model.TitleIntact,
                    publishTime = model.PublishTime,
                    intro = model.Intro,
                    subheading = model.Subheading,
                    createTime = model.CreateTime,
                    updateTime = model.UpdateTime,
                    status = model.Status,
                    contentRouteUrl = model.ContentRouteUrl,
                    belongSiteId = model.BelongSiteId,
                    moldId = node.MoldId,
                    isSubmited = model.IsSubmited,
                    isPushed = model.IsPushed,
                    keyword = model.Keyword,
                    isTopStories = false,
                    treeId = model.Node.Identifier,
                    photos = model.PhotosList != null && model.PhotosList.Any() ? JsonConvert.SerializeObject(model.PhotosList) : null,
                    logoUrl = string.IsNullOrEmpty(model.FeaturedImage) ? null : stringExtensionsHelper.ToUrl(model.FeaturedImage).GetAbsoluteUrl(),
                    extendContent = string.IsNullOrEmpty(model.ExtendContent) ? new JObject() : ConverJson(model.ExtendContent),
                    pushSourceNodeDirectory = GetPushSourceNodeDirectory(model.NodeId.GetValueOrDefault()),
                    linkUrl = model.LinkUrl?.GetAbsoluteUrl()//补充外链地址
                };
                // The single object is returned as a success result.
                return JsonSuccessResult(photoJson);
            }
        }
        /// <summary>
        /// 发布到外站群
        /// </summary>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public override OkResult SendToExternalSiteContents([FromBody]Photo model, [FromQuery]int siteInterfaceId, [FromQuery]string contentIdNodeIdsStr)
        {
            // Checks the site interface id and then the content/node id JSON. Each failure is
            // logged and answered with Ok().
            if (siteInterfaceId <= 0)
            {
                logger.AddFileLog("自动同步外站群的更改失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId, null);
                return Ok();
            }

            var checkInfo = ContentApiValidationHelper.CheckContentIdNodeIdsJson(contentIdNodeIdsStr);
            if (!checkInfo.Result)
            {
                logger.AddFileLog("自动同步外站群的更改失败,内容Id无效！\r\n contentIdNodeIdsStr:" + contentIdNodeIdsStr, null);
                return Ok();
            }
            // Same download pass as SavePush: the list is rebuilt with local URLs and reserialized
            // into Photos before the base call.
            var photoParameterses = model.PhotosListFullUrl;
            model.PhotosListFullUrl = new List<PhotoParameters>();
            //把图集地址下载到本地

            foreach (var photoParameterse in photoParameterses)
            {
                var photoUrl = DownloadFile(photoParameterse.PhotoUrl);
                photoParameterse.PhotoUrl = photoUrl;
                model.PhotosListFullUrl.Add(photoParameterse);
            }
            model.Photos = JsonConvert.SerializeObject(model.PhotosListFullUrl);
            // The base call gets the model with the local URLs and the original interface and id
            // arguments.
            return base.SendToExternalSiteContents(model, siteInterfaceId, contentIdNodeIdsStr);
        }

        /// <summary>
        /// Returns null when the tag list is null or empty. Otherwise it matches photos that have
        /// at least one tag belonging to siteId whose name is in the list.
        /// </summary>
        protected override Expression<Func<Photo, bool>> GetConditionByTagNames(int siteId, List<string> tagNames)
        {
            Expression<Func<Photo, bool>> predicate = null;
            if (tagNames != null && tagNames.Any())
            {
                // Both the site and the name must match on the same tag, so a tag with the right
                // name from another site does not count.
                predicate = (x => x.Tags.Any(t => t.Tag.SiteId == siteId && tagNames.Contains(t.Tag.TagName)));
            }
            return predicate;
        }

        /// <summary>
        /// 自定义一个稿件
        /// </summary>
        private Photo GetCustomPhoto(Photo photo)
        {

            // A new AutoMapper configuration is built on each call. The Node-to-Node map gives the
            // copy its own Node, so clearing navigation properties below does not touch the entity
            // that the other fields of the projection read.
            var config = new MapperConfiguration(cfg => {
                cfg.CreateMap<Photo, Photo>();
                cfg.CreateMap<Node, Node>();
            });
            var mapper = config.CreateMapper();
            var customPhoto = mapper.Map<Photo, Photo>(photo);

            // Setting these to null on the copy keeps those related objects out of the serialized
            // customPhoto.
            customPhoto.Node.Mold = null;
            customPhoto.Node.Site = null;
            customPhoto.Node.NodePermissionSetRelations = null;
            customPhoto.GlobalDepartment = null;

            // Only the copy's FeaturedImage and ContentRouteUrl are made absolute; the original
            // entity keeps its stored values.
            customPhoto.FeaturedImage = stringExtensionsHelper.ToUrl(customPhoto.FeaturedImage).GetAbsoluteUrl();
            customPhoto.ContentRouteUrl = customPhoto.ContentRouteUrl.GetAbsoluteUrl();
            return customPhoto;
        }
    }
}
