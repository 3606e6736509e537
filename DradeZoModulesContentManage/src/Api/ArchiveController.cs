/*
 * Exposes archive-type content over HTTP in two ways. The site-group actions accept content pushed
 * or synced from other site-group interfaces. They log and answer OK on bad input, process the
 * entity's files through UEditorDownHelper under the "SiteGroupData" name, and then hand the
 * entity to the base controller's implementation. The read actions resolve nodes and approved
 * archives through the base Logic and the node services, and project them into anonymous JSON
 * objects with absolute image and route URLs. The private Intro and ContentIntro helpers build
 * plain-text summaries. They mask sensitive information only when the global SecurityConfig switch
 * is on and neither the archive nor its node has opted out.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Authorization;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Services;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using HtmlAgilityPack;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using DradeZo.Foundation.Down;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using System.Text.RegularExpressions;
using DradeZo.Modules.Common.Business;
using DradeZo.Foundation.Power;
using System.Web;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// Most of the behaviour comes from the generic base controller, including Logic,
    /// JsonSuccessResult, GetContentData, GetContentDataPage, DownloadFile and the base push and
    /// sync actions; this class narrows it to Archive and ArchiveHistory.
    /// </summary>
    [Area("ContentManage")]
    public class ArchiveController : BaseContentController<Archive, ArchiveLogic, ArchiveHistory, ArchiveHistoryLogic>
    {
        /// <summary>
        /// Used by GetNodeTreeList to collect every mold of type Archive when the caller gives no
        /// moldId.
        /// </summary>
        private readonly ContentMoldLogic contentMoldLogic;
        /// <summary>
        /// Looks up nodes by id or identifier for the tree endpoint and for the per-node
        /// sensitive-information opt-out in the summary helpers.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        /// <summary>
        /// Resolves a node identifier plus site id to a node in the read actions, and loads a node
        /// by id in GetArchiveById.
        /// </summary>
        private readonly NodeService nodeService;
        /// <summary>
        /// Read only by GetImageTextList, for its two filtered list queries.
        /// </summary>
        private readonly ArchiveService archiveService;
        private readonly BaseContentLogic<Archive> baseContentLogicArchive;
        /// <summary>
        /// Supplies the site name shown on the synthetic root entry that GetNodeTreeList puts in
        /// front of the node tree.
        /// </summary>
        private readonly ISiteProvider siteProvider;
        /// <summary>
        /// Gives the site base URL that is prefixed to editor attachment icon paths in the content
        /// bodies returned by GetArchiveById and GetContentById.
        /// </summary>
        private readonly SiteHelperBusiness siteHelperBusiness;
        /// <summary>
        /// Its ToUrl turns stored image and route paths into URLs, which PathHelper.GetAbsoluteUrl
        /// then makes absolute for API output.
        /// </summary>
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly IDownloadProvider downloadProvider;
        /// <summary>
        /// DownFiles is called with the "SiteGroupData" name on every pushed or synced entity
        /// before the base controller persists it.
        /// </summary>
        private readonly UEditorDownHelper uEditorDownHelper;
        /// <summary>
        /// Rejected site-group calls are written to a file log through AddFileLog, because the
        /// caller only ever receives a plain OK.
        /// </summary>
        private readonly ILogger<ArchiveController> logger;
        /// <summary>
        /// SavePush uses it to load the site that owns the pushed content's node.
        /// </summary>
        private readonly SiteLogic siteLogic;

        /// <summary>
        /// Nearly every dependency is forwarded to the base controller; only the ones this class
        /// reads directly are also kept in fields.
        /// </summary>
        public ArchiveController(ArchiveLogic archiveLogic, CategorySiteLogic categorySiteLogic,
            SharedDataLogic sharedDataLogic, CategoryRelationLogic categoryRelationLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic,
            ArticleTagLogic articleTagLogic, PhotoTagLogic photoTagLogic,
            NodeLogic nodeLogic,
            NodeService nodeService, UserNodeSubscribeService userNodeSubscribeService,
            UserLikesRecordService userLikesRecordService, UserBrowseRecordService userBrowseRecordService,
            UserFavoritesRecordService userFavoritesRecordService, ContentExtendFieldService contentExtendFieldService,
            NodeTrafficService nodeTrafficService, NodeReferenceRelationService nodeReferenceRelationService,
            ContentMoldService contentMoldService, NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            ArchiveService archiveService, ContentBaseService<Archive> archiveContentBaseService,
            BaseContentLogic<Archive> baseContentLogicarchive, BaseContentLogicHelper baseContentLogicHelper,
            IManagerProvider managerProvider, ISiteProvider siteProvider, SiteHelperBusiness siteHelperBusiness,
            IFulltextSearchProvider fulltextSearchProvider, StringExtensionsHelper stringExtensionsHelper, 
            IDownloadProvider downloadProvider, UEditorDownHelper uEditorDownHelper,
            IUserProvider userProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IPowerCache powerCache, ILogger<ArchiveController> logger, StaticHtmlContentHelper staticHtmlContentHelper,
            ArchiveHistoryLogic tHistory, AdministratorLogic administratorLogic, ContentLogic contentLogic, ArticleLogic articleLogic,WebApiHelper webApiHelper)
            : base(archiveLogic, categorySiteLogic, sharedDataLogic, categoryRelationLogic, dataExchangeInterfaceLogic, siteAllowDesignatedSiteRelationLogic,siteLogic,
                  articleTagLogic, photoTagLogic, nodeLogic, nodeService, userNodeSubscribeService,
                  userLikesRecordService, userBrowseRecordService, userFavoritesRecordService,
                  contentExtendFieldService, nodeTrafficService, nodeReferenceRelationService,
                  contentMoldService, nodeAllowDesignatedSiteRelationLogic, archiveContentBaseService, baseContentLogicHelper,
                  managerProvider, fulltextSearchProvider, stringExtensionsHelper, downloadProvider, userProvider, 
                indexInstructionProviderFactory, powerCache,logger, staticHtmlContentHelper, tHistory, contentMoldLogic, administratorLogic, contentLogic, articleLogic, webApiHelper,siteHelperBusiness)
        {
            // These assignments fill the readonly fields that the actions below use; the base
            // constructor already holds its own references.
            this.contentMoldLogic = contentMoldLogic;
            this.nodeLogic = nodeLogic;
            this.nodeService = nodeService;
            this.archiveService = archiveService;
            this.baseContentLogicArchive = baseContentLogicarchive;
            this.siteProvider = siteProvider;
            this.siteHelperBusiness = siteHelperBusiness;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.downloadProvider = downloadProvider;
            this.uEditorDownHelper = uEditorDownHelper;
            this.logger = logger;
            this.siteLogic = siteLogic;
        }

        #region 站群接口
        /// <summary>
        /// 更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录
        /// </summary>
        /// <param name="model">被采用实体模型</param>
        /// <param name="dataExchangeInterfaceId">站群Id</param>
        /// <param name="contentId">源内容Id</param>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdateByUse([FromBody] Archive model, [FromQuery] int dataExchangeInterfaceId, [FromQuery] int contentId)
        {
            // Each invalid argument is logged and answered with 200 OK instead of an error status,
            // so the calling site never sees a failure. The checks run in the order interface id,
            // content id, model.
            if (dataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,站群Id无效！\r\n dataExchangeInterfaceId:" + dataExchangeInterfaceId);
                return this.Ok();
            }
            if (contentId <= 0)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,源内容Id无效！\r\n contentId:" + contentId);
                return this.Ok();
            }
            if (model == null)
            {
                logger.AddFileLog("更新内容是否报送状态,以及创建影子内容，用于显示报/推送记录失败,被采用实体模型为空！\r\n model:null");
                return this.Ok();
            }
            // Reached only when all three inputs are valid; the real status update and
            // shadow-record creation are done by the base implementation.
            return base.UpdateByUse(model, dataExchangeInterfaceId, contentId);
        }

        /// <summary>
        /// 更新内容
        /// </summary>
        /// <param name="model">被采用实体模型</param>
        /// <param name="targetDataExchangeInterfaceId">目标站群Id</param>
        /// <param name="submittingPerson">报送人</param>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdatePush([FromBody] Archive model, int targetDataExchangeInterfaceId, string submittingPerson)
        {
            // Follows the same convention as UpdateByUse: an invalid interface id or a null model
            // is logged and acknowledged with OK, and nothing is stored.
            if (targetDataExchangeInterfaceId <= 0)
            {
                logger.AddFileLog("更新内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId);
                return this.Ok();
            }

            if (model == null)
            {
                logger.AddFileLog("更新内容失败,实体模型为空！\r\n model:null");
                return this.Ok();
            }

            // Finds the local copy of the pushed item from the same external site. When the
            // incoming SourceId is 0, the pushed item is matched through its own ContentId.
            // Example: SourceId 0 and ContentId 42 match a local row whose SourceId is 42, while
            // SourceId 17 matches a local row whose SourceId is 17.
            var cs = Logic.Repository.Get(c => c.ExternalSiteId == model.ExternalSiteId && (model.SourceId == 0 ? c.SourceId == model.ContentId : c.SourceId == model.SourceId));
            if (cs != null)
            {
                // Only the editable text, image, sync flag and status fields are copied; the local
                // node, ids and other fields of the stored copy stay as they were.
                cs.Title = model.Title;
                cs.Content = model.Content;
                cs.Subheading = model.Subheading;
                cs.TitleIntact = model.TitleIntact;
                cs.AutoSync = model.AutoSync;
                cs.Intro = model.Intro;
                cs.ExtendContent = model.ExtendContent;
                cs.FeaturedImage = model.FeaturedImage;
                // The image path copied from the model is immediately replaced by whatever
                // DownloadFile returns for it, so the stored value is the processed path.
                cs.FeaturedImage = DownloadFile(cs.FeaturedImage);
                cs.Status = model.Status;

                // Files referenced by the entity are processed before the base update, so the
                // saved copy carries the result of DownFiles.
                this.uEditorDownHelper.DownFiles(cs, "SiteGroupData");

                // The base result is kept and returned only after the optional notifications
                // below.
                var result = base.UpdatePush(cs, targetDataExchangeInterfaceId, submittingPerson);
                // The two notification calls run only if, after the base update, the local status
                // is below Deleted while the incoming model's status is Deleted or higher.
                if(cs.Status <Status.Deleted &&model.Status>=Status.Deleted)
                {
                     Logic.ContentManageNotify(cs, true, base.Url, false);
                     Logic.SendNoticeRemindActualAndVirtual(cs, (int)PushType.ExternalStation, false);
                }
                return result;
            }

            // When no local copy exists, the update is treated as a first push and goes through
            // this class's SavePush, so its validation and file processing apply again.
            this.SavePush(model, targetDataExchangeInterfaceId, submittingPerson);

            // OK is returned whatever SavePush reports, which matches the acknowledge-only
            // convention of the other site-group actions.
            return this.Ok();
        }

        /// <summary>
        /// 保存报送的内容
        /// </summary>
        /// <param name="model">报送内容实体模型</param>
        /// <param name="targetDataExchangeInterfaceId">报送出去的目标站群接口Id</param>
        /// <param name="submittingPerson">报送人</param>
        /// <param name="isSendNoticeRemind">是否发送消息</param>
        /// <returns>报送是否成功</returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override bool SavePush([FromBody] Archive model, [FromQuery] int targetDataExchangeInterfaceId, [FromQuery] string submittingPerson, [FromQuery] bool? isSendNoticeRemind = true)
        {
            // Unlike the OkResult actions, this one reports rejection with false, which the caller
            // receives as the action result.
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

            // The featured image is processed before the node and site lookups, so it is replaced
            // even if a later step throws.
            model.FeaturedImage = DownloadFile(model.FeaturedImage);
            // Requires model.NodeId to have a value, since Nullable.Value throws when it is empty.
            // The node found there supplies the SiteId for the site lookup that follows.
            var node = nodeLogic.GetEntity(s => s.NodeId == model.NodeId.Value);
            var site = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            var nameValueCollection = new NameValueCollection { ["SiteId"] = site.SiteId.ToString(), ["SiteIdentifier"] = site.Identifier };
            // Files inside the entity are processed under "SiteGroupData" just before the base
            // save, in the same way as in UpdatePush.
            this.uEditorDownHelper.DownFiles(model, "SiteGroupData");
            // The base implementation performs the actual save and the optional notice; its
            // boolean result is passed straight back.
            return base.SavePush(model, targetDataExchangeInterfaceId, submittingPerson, isSendNoticeRemind);
        }

        #endregion

        #region 读取接口

        /// <summary>
        /// 获取分页列表
        /// </summary>
        /// <param name="identifier">栏目或者专题唯一标识</param>
        /// <param name="pageId">当前页码</param>
        /// <param name="pageSize">页面记录数</param>
        /// <param name="includePic">是否包含图片，只有包含图片的内容会被返回</param>
        /// <param name="includeChildNodes">是否包含子栏目的内容列表</param>
        /// <param name="initExtendContent">是否初始化扩展字段</param>
        /// <param name="orderBy">排序字符串:Key-排序字段名称,Value:true-升序,false-降序,1-置顶降序,-1-置顶升序</param>
        /// <param name="keyword">关键字</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="includeActualContent">是否包含占位标签ActualId,默认true（包含）,只有站群使用</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetPageList(string identifier, int pageId, int pageSize, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", string keyword = "", int siteId = 1, bool includeActualContent = true)
        { 
            // Filtering, ordering, paging and the picture-only restriction are all delegated to
            // the base GetContentDataPage; null is passed positionally before
            // includeActualContent.
            var pagedList = this.GetContentDataPage(identifier, pageId, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic,siteId,null,includeActualContent);
            var pageCount = pagedList.PageCount;
            var totalCount = pagedList.TotalItemCount;
            // Each Node navigation property must be loaded, because NodeName and MoldId are read
            // from it. The featured image becomes an absolute URL via ToUrl and then
            // GetAbsoluteUrl, and EditTime simply repeats PublishTime. ExtendContent is parsed
            // through ConverJson only when initExtendContent is true and the string is not empty;
            // otherwise it is null.
            var data = pagedList.Select(x => new
            {
                ID = x.ContentId,
                ChannelID = x.NodeId,
                Img = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                AddUserName = x.Author,
                Title = x.Title,
                ModelID = x.Node.MoldId,
                ChannelName = x.Node.NodeName,
                NewsUrl = x.LinkUrl,
                Summary = StringExtensions.RemoveHtml(x.Intro),
                Hits = x.Hits,
                AddTime = x.PublishTime,
                EditTime = x.PublishTime,
                Status = x.Status,
                AddUser = x.Inputter,
                Subheading = x.Subheading,
                WordQuantity = x.WordQuantity,
                AudioQuantity = x.AudioQuantity,
                MultimediaQuantity = x.MultimediaQuantity,
                PhotoQuantity = x.PhotoQuantity,
                Node = new
                {
                    ID = x.NodeId,
                    Title = x.Node.NodeName
                },
                ExtendContent = !initExtendContent || string.IsNullOrEmpty(x.ExtendContent) ? null : this.ConverJson(x.ExtendContent),
                ContentUrl = string.IsNullOrEmpty(x.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.ContentRouteUrl))
            }).ToList();

            // The page and total counts come from the paged list itself, not from the projected
            // data.
            return JsonSuccessPageResult(data, pageCount, totalCount);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="count">返回记录数</param>
        /// <param name="identifier">栏目或者专题唯一标识</param>
        /// <param name="includePic">当为true时,只返回有图片的内容</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="initExtendContent">是否初始化扩展字段</param>
        /// <param name="keyword">关键字</param>
        /// <param name="orderBy">排序字符串:Key-排序字段名称,Value:true-升序,false-降序,1-置顶降序,-1-置顶升序</param>
        /// <param name="siteId">站点Id</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetList(int count, string identifier, bool includePic = false, bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "", int siteId = 1, string fruit="",string nodeId="")
        {
            // The base GetContentData does the selection, including the extra fruit and nodeId
            // filters; the result is materialised once so both branches below reuse it.
            var list = GetContentData(identifier, count, includePic, includeChildNodes, initExtendContent, keyword, orderBy,siteId,fruit, nodeId).ToList();

            // Both projections are identical except that this one adds ExtendContent. Here it is
            // the raw stored string rather than the ConverJson object that GetPageList returns.
            // NewsUrl is made absolute here, while GetPageList returns LinkUrl as stored.
            if (initExtendContent)
            {
                var data = list.Select(p => new
                {
                    NodeId = p.NodeId,
                    NodeName = p.Node.NodeName,
                    ID = p.ContentId,
                    Title = p.Title,
                    NewsUrl = p.LinkUrl == null ? null : PathHelper.GetAbsoluteUrl(p.LinkUrl),
                    Summary = StringExtensions.RemoveHtml(p.Intro),
                    Hits = p.Hits,
                    MoldId = p.Node.MoldId,
                    AddTime = p.PublishTime,
                    ExtendContent = p.ExtendContent,
                    ContentUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(p.ContentRouteUrl))
                }).ToList();

                return JsonSuccessResult(data);
            }
            else
            {
                var data = list.Select(p => new
                {
                    NodeId = p.NodeId,
                    NodeName = p.Node.NodeName,
                    ID = p.ContentId,
                    Title = p.Title,
                    NewsUrl = p.LinkUrl == null ? null : PathHelper.GetAbsoluteUrl(p.LinkUrl),
                    Summary = StringExtensions.RemoveHtml(p.Intro),
                    Hits = p.Hits,
                    MoldId = p.Node.MoldId,
                    AddTime = p.PublishTime,
                    ContentUrl = string.IsNullOrEmpty(p.ContentRouteUrl) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(p.ContentRouteUrl))
                }).ToList();

                return JsonSuccessResult(data);
            }

        }

        /// <summary>
        /// 获取分页列表,返回按文章内容发布时间分组
        /// </summary>
        /// <param name="identifier">栏目或者专题唯一标识</param>
        /// <param name="pageid">页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="includePic">当为true时,只返回有图片的内容</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="initExtendContent">是否初始化扩展字段</param>
        /// <param name="keyword">关键字</param>
        /// <param name="orderBy">排序字符串:Key-排序字段名称,Value:true-升序,false-降序,1-置顶降序,-1-置顶升序</param>
        /// <param name="siteId">站点Id</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetDateGroupPageList(string identifier, int pageid, int pageSize, bool includePic = false,
            bool includeChildNodes = true, bool initExtendContent = false, string orderBy = "", string keyword = "", int siteId = 1)
        {
            // Gets the page exactly as GetPageList does but without the includeActualContent and
            // null arguments, so the base defaults apply to them.
            var pagedList = this.GetContentDataPage(identifier, pageid, pageSize, includeChildNodes, initExtendContent, orderBy, keyword, includePic, siteId);
            var pageCount = pagedList.PageCount;
            var totalCount = pagedList.TotalItemCount;

            // Groups only the items on the current page, keyed by the date part of PublishTime.
            // Example: two items published on one day and one on the next give two groups of 2 and
            // 1. pageCount and totalCount still count items, not groups.
            var query = pagedList.GroupBy(x => x.PublishTime.ToString("yyyy-MM-dd")).ToList();
            // The summary comes from ContentIntro with a 100-character limit and "..." as the
            // substitute, and it may be masked for sensitive information.
            var result = query.Select(b => new
            {
                groupKey = b.Key,
                data = b.Select(x => new
                {
                    ID = x.ContentId,
                    NodeId = x.NodeId,
                    Img = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    Author = x.Author,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    NewsUrl = x.LinkUrl,
                    Summary = this.ContentIntro(x, 100, "..."),
                    Hits = x.Hits,
                    AddTime = x.PublishTime
                })
            }).ToList();
            return JsonSuccessPageResult(result, pageCount, totalCount);
        }

        /// <summary>
        /// 获取第一条内容
        /// </summary>
        /// <param name="identifier">栏目或者专题唯一标识</param>
        /// <param name="siteId">站点Id</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetFirstArchive(string identifier, int siteId)
        {
            // This local variable shadows the field of the same name but refers to the same
            // instance.
            var nodeService = this.nodeService;
            var node = nodeService.GetNodeByIdentifier(identifier, siteId);
            if (node == null)
            {
                // An unknown identifier is answered with a successful empty object rather than a
                // failure code.
                return JsonSuccessResult(new { });
            }
            // Only approved archives placed directly in this node (not its children) and belonging
            // to the requested site are considered; the latest PublishTime wins.
            var archive = Logic.FirstOrDefault(a => a.NodeId == node.NodeId && a.Status == Status.Approve && a.Node.SiteId == siteId, " PublishTime desc ");

            if (archive != null)
            {

                // NodeName is taken from the node already resolved above rather than from the
                // archive's navigation property.
                var data = new
                {
                    ID = archive.ContentId,
                    NodeId = archive.NodeId,
                    Title = archive.Title,
                    Img = archive.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(archive.FeaturedImage)),
                    NodeName = node.NodeName,
                    Summary = ContentIntro(archive, 100, "..."),
                    Hits = archive.Hits,
                    AddTime = archive.PublishTime
                };
                return JsonSuccessResult(data);

            }

            return JsonSuccessResult(new { });
        }

        /// <summary>
        /// 根据id获取内容
        /// </summary>
        /// <param name="contentId">内容id</param>
        [ApiContentCache("contentId")]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetArchiveById(int contentId)
        {
            // Only approved content is served; a missing or unapproved id gives a successful empty
            // object.
            var archive = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (archive == null)
            {
                return JsonSuccessResult(new { });
            }
             
            // Content must not be null, because TrimStart would throw on it. The stored Content is
            // trimmed on the entity itself before the upload-path rewrite.
            archive.Content = archive.Content.TrimStart().TrimStarString("&nbsp;");
            var content = PathHelper.ReplaceUploadPath(archive.Content, true);
            // The node is loaded separately by id; NodeId must have a value and the node's MoldId
            // must be set for the extend-field query below.
            var node = this.nodeService.GetEntity(archive.NodeId.Value);
            //获取扩张字段
            var extendMold = this.ContentExtendFieldService.GetMany(x => x.MoldId == node.MoldId.Value);
            // The extend fields defined for the node's mold are combined with the stored
            // ExtendContent string to fill ExtendContentObject.
            archive.ExtendContentObject.InitExtendContent(extendMold, archive.ExtendContent);


            // String.Replace is ordinal and case-sensitive, so only the lowercase form of the
            // attachment icon path is prefixed with the site URL here. GetContentById rewrites the
            // mixed-case form instead.
            var siteUrl = this.siteHelperBusiness.GetSiteUrl(node.SiteId);
            content =
                content.Replace("/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages",
                    $"{siteUrl}/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages");
            //如果开了网站敏感信息维护则启用替换
            if (SecurityConfig.Instance.SensitiveInformationFiltering){
                // Masking applies only when the global switch is on and neither the archive nor
                // its node has turned filtering off. The intro is masked only when it is not
                // empty.
                if(!archive.IsCloseSensitiveInformationFiltering&&!node.IsCloseSensitiveInformationFiltering){
                    content = content.MaskingSensitiveInformation();
                    archive.Intro = !string.IsNullOrEmpty(archive.Intro) ? archive.Intro.MaskingSensitiveInformation() : archive.Intro;
                }
            }

            // An exactly empty ExtendContent becomes an empty JObject, and anything else goes
            // through ConverJson. Lookup-based names fall back to an empty string when their
            // related entity is absent. Title comes from the base Title helper, not the raw field.
            var data = new
            {
                ID = archive.ContentId,
                NodeId = archive.NodeId,
                NodeIdentifier = node.Identifier,
                Title = Title(archive),
                NodeName = node.NodeName,
                Hits = archive.Hits,
                AddTime = archive.PublishTime,
                Content = content,
                ExtendContent = archive.ExtendContent == string.Empty ? new JObject() : this.ConverJson(archive.ExtendContent),
                Img = archive.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(archive.FeaturedImage)),
                ModelID = node.MoldId,
                Keyword = archive.Keyword,
                Summary = archive.Intro,
                DepartmentId =archive.DepartmentId,//发文机关Id
                DepartmentName = archive.GlobalDepartment?.DepartmentName ?? string.Empty,//发文机关
                ConfidentialityLevelName =archive.ConfidentialityLevel?.ConfidentialityLevelName ?? string.Empty,//密级
                FileCategoryName = archive.FileCategory?.FileCategoryName ?? string.Empty,//档案类别
                ConfidentialityPeriodName = archive.ConfidentialityPeriod?.ConfidentialityPeriodName ?? string.Empty,//保密期限
                EmergencyLevelName = archive.EmergencyLevel?.EmergencyLevelName ?? string.Empty,//紧急程度
                ArchiveCategoryName = archive.ArchiveCategory?.ArchiveCategoryName ?? string.Empty,//文书类型名称
                UndertakeOfficeName = archive.UndertakeOffice?.UndertakeOfficeName ?? string.Empty,//承办单位
                Identifier = archive.Identifier,//标识
                FileNumber = archive.FileNumber,//文件字号
                ReferenceNumber = archive.ReferenceNumber,//参考编号
                WritingDepartment = archive.WritingDepartment,//拟制科室
                WritingDate = archive.WritingDate,//拟制日期
                RegistrationDate = archive.RegistrationDate,//归档日期
                TotalPage = archive.TotalPage,//总页数
                TotalCopies = archive.TotalCopies,//总份数
                ArchivesRoom = archive.ArchivesRoom,//库房
                FileCabinet = archive.FileCabinet,//卷柜
                FileBox = archive.FileBox,//卷盒
                Subheading = archive.Subheading,//副标题
                ArchiveDate = archive.ArchiveDate//应归档日期
            };

            return JsonSuccessResult(data);
        }

        /// <summary>
        /// 移除上传文件中的多余内容
        /// </summary>
        [DisableValidateAntiForgeryToken]
        public string ReplaceImgUploadPath(string body)
        {
            // Removes every whole img tag whose src or href starts with the editor's
            // fileTypeImages path. The lazy [^>]*? keeps each match inside one tag. Example: <img
            // src="/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages/x.gif" /> is
            // dropped, while <img src="/upload/a.jpg"> is left alone. The match is case-sensitive.
            if (!string.IsNullOrEmpty(body))
            {
                return Regex.Replace(body, "<img[^>]*?((src|href)\\s*=\\s*(\"|'))/content/_common/assets/ueditor/dialogs/attachment/fileTypeImages/[^>]*?>", string.Empty);
            }
            // A null or empty body is returned unchanged.
            return body;
        }

        /// <summary>
        /// 获取图文列表
        /// </summary>
        /// <param name="identifier">栏目或者专题唯一标识</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="count">获取记录数量</param>
        /// <param name="includeChildNodes">是否包含子栏目</param>
        /// <param name="initExtendContent">是否包含扩展</param>
        /// <param name="keyword">关键字</param>
        /// <param name="orderBy">排序字符串:Key-排序字段名称,Value:true-升序,false-降序,1-置顶降序,-1-置顶升序</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public virtual IActionResult GetImageTextList(string identifier, int siteId, int count, bool includeChildNodes = true, bool initExtendContent = false, string keyword = "", string orderBy = "")
        {
            // Builds a list that leads with one pictured item and continues with other content.
            List<Archive> dd = new List<Archive>();
            //指定排序获取一条
            Expression<Func<Archive, bool>> predicate = c => c.FeaturedImage.Length > 0;
            // First query: a single item that has a featured image, in the requested order. The
            // null-conditional call yields null if the service returns null.
            var list = archiveService.GetList(identifier, siteId, 1, includeChildNodes, false, orderBy,false,predicate)?.ToList();
            if (list != null && list.Count > 0)
            {
                // The id of that leading pictured item is kept so the second query can exclude it.
                int picId = list.Select(x => x.ContentId).ToList()[0];
                //获取另外的记录
                predicate = x => x.ContentId != picId;
                // Second query: up to count - 1 further items other than the leading one, with no
                // image requirement. Example: count 5 gives 1 pictured item plus at most 4 others.
                dd = archiveService.GetList(identifier, siteId, count - 1, includeChildNodes, false, orderBy, false, predicate).ToList();
            }
            else
            {
                // When no pictured item exists, the base GetContentData is used with includePic
                // true instead, so every item returned must carry an image.
                dd = GetContentData(identifier, count, true, includeChildNodes, initExtendContent, keyword, orderBy,siteId).ToList();
            }

            if (list == null)
            {
                list = dd;
            }
            list.AddRange(dd);
            // Both branches cap the output at count items with Take. They differ only in
            // ExtendContent, where an empty string becomes an empty JObject and other values go
            // through ConverJson.
            if (initExtendContent)
            {
                var picturesData = list.Select(x => new
                {
                    ID = x.ContentId,
                    NodeId = x.NodeId,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    NewsUrl = x.LinkUrl,
                    Img = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    Author = x.Author,
                    Hits = x.Hits,
                    AddTime = x.PublishTime,
                    ExtendContent = x.ExtendContent == string.Empty ? new JObject() : this.ConverJson(x.ExtendContent)
                }).Take(count).ToList();
                return JsonSuccessResult(picturesData);
            }
            else
            {
                var picturesData = list.Select(x => new
                {
                    ID = x.ContentId,
                    NodeId = x.NodeId,
                    Title = x.Title,
                    NodeName = x.Node.NodeName,
                    NewsUrl = x.LinkUrl,
                    Img = x.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(x.FeaturedImage)),
                    Author = x.Author,
                    Hits = x.Hits,
                    AddTime = x.PublishTime
                }).Take(count).ToList();
                return JsonSuccessResult(picturesData);
            }
        }

        /// <summary>
        /// 根据单页栏目Identifier获取内容
        /// </summary>
        /// <param name="nodeIdentifier">单页栏目Identifier</param>
        /// <param name="siteId">站点Id</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetSinglePageNodeContent(string nodeIdentifier, int siteId)
        {
            // A single-page node keeps its body in the node's Description, so no archive is read
            // here.
            var node = this.nodeService.GetNodeByIdentifier(nodeIdentifier, siteId);
            if (node == null)
            {
                return JsonSuccessResult(new { });
            }
            // Upload paths in the description are rewritten the same way as archive bodies.
            var content = PathHelper.ReplaceUploadPath(node.Description, true);

            var data = new
            {
                NodeId = node.NodeId,
                Title = node.NodeName,
                Content = content
            };

            return JsonSuccessResult(data);
        }

        /// <summary>
        /// 获取栏目分类数据
        /// </summary>
        /// <param name="moldId">模型Id;为空则、获取所有的栏目分类数据,否则获取moldId模型下的栏目分类数据</param>
        /// <param name="nodeId">父栏目Id;为空则、获取所有的栏目分类数据,否则获取nodeId栏目下的栏目分类数据</param>
        /// <param name="siteId">站点Id</param>
        /// <param name="nodeIdentifier">父栏目唯一标识</param>
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetNodeTreeList(int? moldId, int? nodeId, int siteId, string nodeIdentifier = "")
        {
            #region Check

            // while (true) with break is used as a single-pass block that stops at the first
            // failed check; the final break ends it when every check passes.
            WebApiCheckResult result = null;
            while (true)
            {
                // moldId is optional, but a value of zero or below is rejected with its own status
                // code.
                if (moldId.HasValue)
                {
                    if (moldId.Value <= 0)
                    {
                        result = new WebApiCheckResult(false, WebApiStatusCode.栏目Api栏目模型Id无效, null);
                        break;
                    }
                }

                if (nodeId.HasValue)
                {
                    // A supplied nodeId must pass the base helper's node check before anything
                    // else is queried.
                    result = ContentApiValidationHelper.CheckNodeId(nodeLogic, nodeId.Value);
                    if (!result.Result)
                        break;
                }


                // The identifier check runs whether or not nodeId was given, and its result
                // replaces the earlier one.
                result = ContentApiValidationHelper.CheckIdentifier(nodeLogic, nodeIdentifier, siteId);
                if (!result.Result)
                    break;

                break;
            }
            // result stays null only if the loop never assigned it; in that case the request
            // simply proceeds.
            if (result != null && !result.Result)
            {
                return JsonFailedResult(result.StatusCode, result.Message);
            }

            #endregion

            // With no moldId, every mold whose MoldType is Archive is included; otherwise only the
            // given mold is.
            var moldIdList = !moldId.HasValue
                ? this.contentMoldLogic.GetMany(m => m.MoldType == MoldType.Archive).Select(m => m.MoldId).ToList()
                : new List<int>() { moldId.Value }.ToList();

            // Link-type nodes are always left out of the tree, and nodes are restricted to the
            // requested site.
            Expression<Func<Node, bool>> predicate = n => n.SiteId == siteId && n.NodeType != NodeType.Link;
            if (nodeId.HasValue && nodeId.Value > 0)
            {
                var node = this.nodeLogic.GetEntity(nodeId.Value);
                // Nodes are stored as a nested set, so strictly larger Left and smaller Right
                // select descendants only. Example: a parent spanning 2..9 includes a child at
                // 3..4 but excludes itself. nodeId takes priority over nodeIdentifier.
                predicate = predicate.And(n => n.Left > node.Left && n.Right < node.Right);
            }
            else if (!string.IsNullOrEmpty(nodeIdentifier))
            {
                // Used only when no positive nodeId was given; the identifier is resolved within
                // the same site.
                var node = this.nodeLogic.GetEntity(n => n.Identifier == nodeIdentifier && n.SiteId == siteId);
                predicate = predicate.And(n => n.Left > node.Left && n.Right < node.Right);
            }

            var tree = this.nodeLogic.GetFilterTreeListItems(string.Empty, siteId, moldIdList, predicate).ToList();
            // A root entry for the site, with ids 0 that cannot be clicked or enabled, is put in
            // front, but only when at least one node matched.
            if (tree.Count > 0)
            {
                var tmpTree = new List<MenuNodeViewModel>();
                tmpTree.Add(new MenuNodeViewModel { TreeParentNodeId = 0, ParentId = 0, Name = this.siteProvider.GetSiteName(siteId), IconSkin = "site", NodeStatus = NodeStatus.Open, DisabledClick = true, Enable = false });
                tmpTree.AddRange(tree);
                tree = tmpTree;
            }
            // Projects only the display fields of each tree item.
            var data = tree.Select(c => new
            {
                TreeParentNodeId = c.TreeParentNodeId,
                ParentId = c.ParentId,
                DisabledClick = c.DisabledClick,
                Name = c.Name,
                Enable = c.Enable,
                Visible = c.Visible,
                Checked = c.Checked,
                IndexUrl = c.IndexUrl,
                IconSkin = c.IconSkin,
                MoldName = c.MoldName,
                ContentChangeless = c.ContentChangeless,
                PurviewType = c.PurviewType,
                NodeStatus = c.NodeStatus,
                Archived = c.Archived
            });

            return JsonSuccessResult(data);
        }

        /// <summary>
        /// 获取相关文章
        /// </summary>
        /// <param name="generalIds">内容Id：1,6,9</param>
        [HttpGet]
        [ApiDataCache]
        [DisableValidateAntiForgeryToken]
        public IActionResult GetRelatedContentByGeneralIds(string generalIds)
        {
            #region Check

            // generalIds is a comma-separated id list such as 1,6,9; a malformed list is answered
            // with a failure code instead of a query.
            var result = ContentApiValidationHelper.CheckGeneralIds(generalIds);
            if (!result.Result)
            {
                return JsonFailedResult(result.StatusCode, result.Message);
            }

            #endregion

            // The base helper resolves the ids into content entities; each must have its Node
            // loaded for the projection.
            var list = GetRelatedContentListByGeneralIds(generalIds);

            // Bodies are trimmed and have their upload paths rewritten like GetArchiveById. No
            // sensitive-information masking or icon-path prefixing is applied here, and Content
            // must not be null.
            var relatedContents = list.Select(r => new        
            {               
                ID = r.ContentId,
                NodeId = r.NodeId,
                NodeIdentifier = r.Node.Identifier,
                Title = r.Title,
                NodeName = r.Node.NodeName,
                AddTime = r.PublishTime,
                Content = PathHelper.ReplaceUploadPath(r.Content.TrimStart().TrimStarString("&nbsp;"), true),
                Img = r.FeaturedImage == null ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(r.FeaturedImage)),
                ModelID = r.Node.MoldId,
                Summary = r.Intro,
                DepartmentId = r.DepartmentId,//发文机关Id
                DepartmentName = r.GlobalDepartment?.DepartmentName ?? string.Empty,//发文机关
                Identifier = r.Identifier,//标识
                ConfidentialityLevelName =r.ConfidentialityLevel?.ConfidentialityLevelName ?? string.Empty,//密级
                FileCategoryName = r.FileCategory?.FileCategoryName ?? string.Empty,//档案类别
                ConfidentialityPeriodName = r.ConfidentialityPeriod?.ConfidentialityPeriodName ?? string.Empty,//保密期限
                EmergencyLevelName = r.EmergencyLevel?.EmergencyLevelName ?? string.Empty,//紧急程度
                ArchiveCategoryName = r.ArchiveCategory?.ArchiveCategoryName ?? string.Empty,//文书类型名称
                UndertakeOfficeName = r.UndertakeOffice?.UndertakeOfficeName ?? string.Empty,//承办单位
                FileNumber = r.FileNumber,//文件字号
                ReferenceNumber = r.ReferenceNumber,//参考编号  
                WritingDepartment = r.WritingDepartment,//拟制科室       
                WritingDate = r.WritingDate,//拟制日期  
                RegistrationDate = r.RegistrationDate,//归档日期
                TotalPage = r.TotalPage,//总页数
                TotalCopies = r.TotalCopies,//总份数
                ArchivesRoom = r.ArchivesRoom,//库房
                FileCabinet = r.FileCabinet,//卷柜
                FileBox = r.FileBox,//卷盒
                ArchiveDate = r.ArchiveDate//应归档日期
            }).ToList();

            return JsonSuccessResult(relatedContents);
        }

        /// <summary>
        /// 根据内容Id获取已发布的内容
        /// </summary>
        /// <param name="contentId">内容Id</param>
        [DisableValidateAntiForgeryToken]
        [ContentApiValidation]
        public IActionResult GetContentById(int contentId)
        {
            // Same approved-only rule as GetArchiveById, but this action has no ApiContentCache
            // attribute.
            var archive = Logic.GetEntity(x => x.Status == Status.Approve && x.ContentId == contentId);
            if (archive == null)
            {
                return JsonSuccessResult(new { });
            }

            archive.Content = archive.Content.TrimStart().TrimStarString("&nbsp;");
            var content = PathHelper.ReplaceUploadPath(archive.Content, true);
            //获取扩展字段
            archive.ExtendContentObject.InitExtendContent(archive.Node.Mold.ExtendFields, archive.ExtendContent);
            var siteUrl = this.siteHelperBusiness.GetSiteUrl(archive.Node.SiteId);
            // Only the mixed-case form of the icon path is rewritten, because String.Replace
            // compares ordinally.
            content =
                content.Replace("/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages",
                    $"{siteUrl}/Content/_Common/Assets/UEditor/dialogs/attachment/fileTypeImages");

            // Unlike GetArchiveById, this projection exposes status, submit and push flags and the
            // route URL, and applies no masking. Img is null for both null and empty paths, and
            // SourceDirectory comes from the base push-source helper.
            var data = new
            {
                ID = archive.ContentId,
                NodeId = archive.NodeId,
                Identifier = archive.Identifier,
                Title = archive.Title,
                TitleIntact = archive.TitleIntact,
                Subheading = archive.Subheading,
                TitleColor = archive.TitleColor,
                TitleFontStyle = archive.TitleFontStyle,
                NodeName = archive.Node.NodeName,
                Hits = archive.Hits,
                Status = archive.Status,
                AddTime = archive.PublishTime,
                ModelID = archive.Node.MoldId,
                Summary = archive.Intro,
                NewsUrl = archive.ContentRouteUrl,
                BelongSiteId = archive.BelongSiteId,
                IsSubmited = archive.IsSubmited,
                IsPushed = archive.IsPushed,
                Keyword = archive.Keyword,
                Content = content,
                NodeIdentifier = archive.Node.Identifier,
                Img = string.IsNullOrEmpty(archive.FeaturedImage) ? null : PathHelper.GetAbsoluteUrl(stringExtensionsHelper.ToUrl(archive.FeaturedImage)),
                ExtendContent = string.IsNullOrEmpty(archive.ExtendContent) ? new JObject() : this.ConverJson(archive.ExtendContent),
                SourceDirectory = this.GetPushSourceNodeDirectory(archive.NodeId.GetValueOrDefault())
            };

            return JsonSuccessResult(data);
        }

        #endregion

        /// <summary>
        /// 自动同步外站群的更改
        /// </summary>
        /// <param name="model">内容实体模型</param>
        /// <param name="siteInterfaceId">报送出去的外站群接口Id</param>
        /// <param name="contentIdNodeIdsStr">内容Id与栏目Id的Json字符串</param>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public override OkResult SendToExternalSiteContents([FromBody] Archive model, [FromQuery] int siteInterfaceId, [FromQuery] string contentIdNodeIdsStr)
        {
            // Same acknowledge-only convention: an invalid interface id is logged and answered
            // with OK without touching data.
            if (siteInterfaceId <= 0)
            {
                logger.AddFileLog("自动同步外站群的更改失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId);
                return this.Ok();
            }

            // The content-id and node-id pairs must parse as the expected JSON before any file
            // processing happens.
            var checkResult = ContentApiValidationHelper.CheckContentIdNodeIdsJson(contentIdNodeIdsStr);
            if (!checkResult.Result)
            {
                logger.AddFileLog("自动同步外站群的更改失败,内容Id无效！\r\n contentIdNodeIdsStr:" + contentIdNodeIdsStr);
                return this.Ok();
            }

            // model is not null-checked here before DownFiles; its files are processed before the
            // base sync applies the change to the listed contents.
            this.uEditorDownHelper.DownFiles(model, "SiteGroupData");
            return base.SendToExternalSiteContents(model, siteInterfaceId, contentIdNodeIdsStr);
        }


        #region private

        /// <summary>
        /// Returns the stored Intro when present. Otherwise it derives one from Content: the text
        /// of the first &lt;p&gt; element if any exists, or the first 100 characters of the
        /// HTML-stripped body. Masking is applied where enabled, and leading whitespace is trimmed
        /// and passed through TrimStarString("&amp;nbsp;").
        /// </summary>
        private string Intro(Archive archive)
        {
            if (string.IsNullOrEmpty(archive.Intro) && !string.IsNullOrEmpty(archive.Content))
            {
                var doc = new HtmlDocument();
                doc.LoadHtml(archive.Content);
                // The full inner text is used only to test for visible text; if it is empty, it is
                // returned as is after the masking and trim steps.
                string innerText = doc.DocumentNode.InnerText;
                if (!string.IsNullOrEmpty(innerText))
                {
                    // The XPath //p selects paragraphs at any depth, and the first in document
                    // order wins.
                    var ps = doc.DocumentNode.SelectNodes("//p");
                    if (ps != null && ps.Count > 0)
                    {
                        innerText = ps[0].InnerText;
                    }
                    else
                    {
                        innerText = archive.Content.RemoveHtml();
                        // CutText is called with 100 and false, and its result is converted back
                        // to a string.
                        innerText = innerText?.CutText(100, false).ToString();
                    }
                }
                //如果开了网站敏感信息维护则启用替换
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    // When filtering is on, each call costs one node lookup to read the node's
                    // opt-out flag; NodeId must have a value.
                    var node = nodeLogic.GetEntity(archive.NodeId.Value);
                    if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        innerText = innerText.MaskingSensitiveInformation();
                    }
                }
                return innerText.TrimStart().TrimStarString("&nbsp;");
            }
            else
            {
                //如果开了网站敏感信息维护则启用替换
                if (SecurityConfig.Instance.SensitiveInformationFiltering)
                {
                    var node = nodeLogic.GetEntity(archive.NodeId.Value);
                    if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                    {
                        // The stored Intro on the entity itself is overwritten with the masked
                        // text.
                        archive.Intro = archive.Intro.MaskingSensitiveInformation();
                    }
                }
                // An empty or missing intro is normalised to null rather than an empty string.
                if (string.IsNullOrEmpty(archive.Intro))
                {
                    return null;
                }
                return archive.Intro.TrimStart().TrimStarString("&nbsp;");
            }
        }

        private string ContentIntro(Archive archive, int length, string substitute = "")
        {
            // The computed intro is written back onto the entity, so later reads of archive.Intro
            // in the same request see the derived and possibly masked text.
            archive.Intro = this.Intro(archive);
            string val = archive.Intro;
            // Fallback for when Intro still yields nothing: the body is HTML-decoded before tags
            // are stripped, so encoded markup is removed too.
            if (string.IsNullOrEmpty(val) && !string.IsNullOrEmpty(archive.Content))
            {
                val = archive.Content;
                val = HttpUtility.HtmlDecode(val);
                val = val.RemoveHtml();
            }
            //如果开了网站敏感信息维护则启用替换
            if (SecurityConfig.Instance.SensitiveInformationFiltering)
            {
                // Masking runs here as well, on top of any masking already done inside Intro, with
                // the same global switch and opt-out rules.
                var node = nodeLogic.GetEntity(archive.NodeId.Value);
                if (!archive.IsCloseSensitiveInformationFiltering && !node.IsCloseSensitiveInformationFiltering)
                {
                    val = val.MaskingSensitiveInformation();
                }
            }
            // Returns null, not an empty string, when there is no text to summarise.
            if (string.IsNullOrEmpty(val))
            {
                return null;
            }
            // The text is trimmed, stripped of markup once more and then cut through CutText with
            // the given length and substitute, as GetDateGroupPageList and GetFirstArchive do with
            // 100 and "...".
            return val.TrimStart().TrimStarString("&nbsp;").RemoveHtml().CutText(length, substitute, false).ToString();
        }

        /// <summary>
        /// Supplies the base controller with the rule that an archive has a picture when its
        /// FeaturedImage path is non-empty; GetImageTextList uses the same condition.
        /// </summary>
        protected override Expression<Func<Archive, bool>> GetFeaturedImage()
        {
            return x => x.FeaturedImage.Length > 0;
        }

        #endregion
    }
}
