/*
 * Handles article create, adoption, push and push-update requests by preparing the incoming
 * article and then handing it to the generic content controller base class. Before saving, the
 * featured image URL and every related photo URL are passed through DownloadFile, and the returned
 * values replace them. The editor content is handled by uEditorDownHelper.DownFiles, and the
 * rebuilt photo list is serialized to JSON in ArticleRelatedPhotos. The adoption and push
 * endpoints first check their ids and the model; on bad input they write a file log and stop
 * without calling the base method. UpdatePush looks for an existing pushed copy of the article and
 * updates it. If no copy is found, it falls back to SavePush.
 */
using HtmlAgilityPack;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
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
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net.Http;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 文章
    /// </summary>
    [Microsoft.AspNetCore.Mvc.Area("ContentManage")]
    public partial class ArticleController : BaseContentController<Article, ArticleLogic, ArticleHistory, ArticleHistoryLogic>
    {
        /// <summary>
        /// 采集
        /// </summary>
        public const string ImportSetting = "Setting";
        /// <summary>
        /// 采集内容
        /// </summary>
        public const string ImportContent = "Content";

        /// <summary>
        /// Article-specific business logic kept by this class; the same instance is also handed to
        /// the base constructor.
        /// </summary>
        private readonly ArticleLogic articleLogic;

        private readonly ArticleImportHistoryLogic articleImportHistoryLogic;

        /// <summary>
        /// Name of the administrator id key.
        /// </summary>
        public const string AdministratorId = "AdministratorId";

        /// <summary>
        /// Pattern anchored at the start of the string, so it matches only values that begin with
        /// "data:".
        /// </summary>
        public const string Base64ImgReg = "^data:";

        /// <summary>
        /// Finds attribute values after src= or href=. Group 1 captures an optional opening quote,
        /// the named group src takes the following non-quote characters, and \1 requires the same
        /// quote to close them. For example, in &lt;img src="a/b.png"&gt; the src group is a/b.png.
        /// </summary>
        public const string RegexUrl = "(?<=src=|href=)([\"'])?(?<src>[^'\"]+)\\1";

        /// <summary>
        /// Dependencies this class keeps for itself; many of the same objects are also forwarded to
        /// the base controller.
        /// </summary>
        private readonly SiteContentManageConfigService siteContentManageConfigService;
        private readonly AdministratorLogic administratorLogic;
        private readonly SiteLogic siteLogic;

        private readonly NodeLogic nodeLogic;
        private readonly NodeService nodeService;
        private readonly ArticleService articleService;
        private readonly ArticleCommentService articleCommentService;
        private readonly ContentMoldService contentMoldService;
        private readonly ContentBaseService<Article> articleContentBaseService;
        private readonly NodeInformationPermission nodeInformationPermission;
        private readonly ContentExtendFieldLogic extendFieldLogic;
        private readonly BaseContentLogic<Article> baseContentLogicArticle;

        private readonly ISiteProvider siteProvider;
        private readonly SiteHelperBusiness siteHelperBusiness;

        private readonly IUrlCacheKeyProvider urlCacheKeyProvider;


        /// <summary>
        /// Used by Save, SavePush and UpdatePush to process the files in an article's editor
        /// content before it is stored.
        /// </summary>
        private readonly UEditorDownHelper uEditorDownHelper;
        private readonly StringExtensionsHelper stringExtensionsHelper;
        private readonly IDownloadProvider downloadProvider;
        private readonly IBeforeUploadProvider beforeUploadProvider;
        private readonly IAfterUploadProvider afterUploadProvider;
        private readonly IWatermarkProvider watermarkProvider;
        private readonly WatermarkLogic watermarkLogic;


        /// <summary>
        /// 日志
        /// </summary>
        private readonly ILogger<ArticleController> logger;
        /// <summary>
        ///  上传服务日志器(ILogger)
        /// </summary>
        private readonly ILogger<UploadFileLogic> uploadFileLogicLogger;

        /// <summary>
        /// Factory for upload providers, kept with the upload hooks and watermark services above.
        /// </summary>
        private readonly IUploadProviderFactory uploadProviderFactory;

        /// <summary>
        /// 创建或更改索引任务
        /// <para>使用<see cref="IIndexInstructionProviderFactory.CreateProvider"/>构造，确保解耦</para>
        /// </summary>
        private readonly IIndexInstructionProvider indexInstructionProvider;

        /// <summary>
        /// 实体不同模型类的业务逻辑，如：(<see cref="ArticleLogic"/>)
        /// </summary>
        private readonly BaseContentLogicHelper baseContentLogicHelper;



        /// <summary>
        /// 栏目相关业务缓存处理类
        /// </summary>
        private readonly ContentManageViewCacheManager contentManageViewCacheManager;

        /// <summary>
        /// 内容模型（字段）记录
        /// </summary>
        private readonly ContentMoldLogic contentMoldLogic;


        /// <summary>
        /// 文章自定义表单
        /// </summary>
        private readonly SpecialSectionContentLogic specialSectionContentLogic;



        /// <summary>
        /// 相关新闻
        /// </summary>
        private readonly RelatedContentRelationLogic relatedContentRelationLogic;

        /// <summary>
        /// 文章生成静态页逻辑
        /// </summary>
        private readonly StaticHtmlContentHelper staticHtmlContentHelper;

        /// <summary>
        /// 栏目生成静态页逻辑
        /// </summary>
        private readonly StaticHtmlNodeHelper staticHtmlNodeHelper;

        /// <summary>
        /// Services kept for collection history, full-text search, manager lookup and outbound
        /// HTTP.
        /// </summary>
        private readonly ICollectionHistoryProvider collectionHistoryProvider;

        private readonly IFulltextSearchProvider fulltextSearchProvider;

        private readonly IManagerProvider managerProvider;

        private readonly IHttpClientFactory httpClientFactory;
        /// <summary>
        /// Receives every dependency through injection and forwards most of them to the base
        /// controller. Some parameters, such as tHistory, contentLogic, webApiHelper and
        /// powerCache, go only to the base. articleLogic is passed to the base in two positions.
        /// </summary>
        public ArticleController(ArticleLogic articleLogic,
            CategorySiteLogic categorySiteLogic,
            SharedDataLogic sharedDataLogic,
            CategoryRelationLogic categoryRelationLogic,
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            SiteAllowDesignatedSiteRelationLogic siteAllowDesignatedSiteRelationLogic,

            ArticleImportHistoryLogic articleImportHistoryLogic,
            SiteContentManageConfigService siteContentManageConfigService,
            AdministratorLogic administratorLogic,
            SiteLogic siteLogic,
            ArticleTagLogic articleTagLogic,
            PhotoTagLogic photoTagLogic,

            NodeLogic nodeLogic,
            NodeService nodeService,
            UserNodeSubscribeService userNodeSubscribeService,
            ArticleService articleService,
            ArticleCommentService articleCommentService,
            UserLikesRecordService userLikesRecordService,
            UserBrowseRecordService userBrowseRecordService,
            UserFavoritesRecordService userFavoritesRecordService,
            ContentExtendFieldService contentExtendFieldService,

            NodeTrafficService nodeTrafficService,
            NodeReferenceRelationService nodeReferenceRelationService,
            ContentMoldService contentMoldService,
            ContentBaseService<Article> articleContentBaseService,
            NodeAllowDesignatedSiteRelationLogic nodeAllowDesignatedSiteRelationLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            NodeInformationPermission nodeInformationPermission,
            BaseContentLogic<Article> baseContentLogicArticle,
            BaseContentLogicHelper baseContentLogicHelper,
            IManagerProvider managerProvider,
            ISiteProvider siteProvider,
            SiteHelperBusiness siteHelperBusiness,
            IUrlCacheKeyProvider urlCacheKeyProvider,
            IFulltextSearchProvider fulltextSearchProvider,



            UEditorDownHelper uEditorDownHelper,
            StringExtensionsHelper stringExtensionsHelper,
            IDownloadProvider downloadProvider,
            IUserProvider userProvider,
            IIndexInstructionProviderFactory indexInstructionProviderFactory,
            IBeforeUploadProvider beforeUploadProvider,
            IAfterUploadProvider afterUploadProvider,
            IPowerCache powerCache,
            IWatermarkProvider watermarkProvider,
            WatermarkLogic watermarkLogic,

            ILogger<ArticleController> logger,

            ILogger<UploadFileLogic> uploadFileLogicLogger,
            StaticHtmlContentHelper staticHtmlContentHelper,
            IUploadProviderFactory uploadProviderFactory,
            ArticleHistoryLogic tHistory,
            ContentMoldLogic contentMoldLogic,

            ContentLogic contentLogic,
            WebApiHelper webApiHelper,
            ContentManageViewCacheManager contentManageViewCacheManager,
            SpecialSectionContentLogic specialSectionContentLogic,
            RelatedContentRelationLogic relatedContentRelationLogic,
            StaticHtmlNodeHelper staticHtmlNodeHelper,
            ICollectionHistoryProvider collectionHistoryProvider,
            IHttpClientFactory httpClientFactory
            )
            :
            base(articleLogic,
                categorySiteLogic, sharedDataLogic, categoryRelationLogic, dataExchangeInterfaceLogic,
                siteAllowDesignatedSiteRelationLogic, siteLogic,
                articleTagLogic, photoTagLogic,
                nodeLogic, nodeService, userNodeSubscribeService,
                userLikesRecordService, userBrowseRecordService, userFavoritesRecordService,
                contentExtendFieldService,
                nodeTrafficService, nodeReferenceRelationService, contentMoldService,
                nodeAllowDesignatedSiteRelationLogic,
                articleContentBaseService,
                baseContentLogicHelper,
                managerProvider, fulltextSearchProvider, stringExtensionsHelper, downloadProvider,
                userProvider,
                indexInstructionProviderFactory, powerCache, logger,
                staticHtmlContentHelper, tHistory, contentMoldLogic, administratorLogic,
                contentLogic, articleLogic, webApiHelper,
                siteHelperBusiness
                )
        {

            // These assignments keep this class's own references, separate from whatever the base
            // constructor stores.
            this.articleLogic = articleLogic;
            this.articleImportHistoryLogic = articleImportHistoryLogic;
            this.siteContentManageConfigService = siteContentManageConfigService;
            this.administratorLogic = administratorLogic;


            this.nodeLogic = nodeLogic;
            this.nodeService = nodeService;
            this.articleService = articleService;

            this.articleCommentService = articleCommentService;

            this.contentMoldService = contentMoldService;
            this.articleContentBaseService = articleContentBaseService;
            this.siteLogic = siteLogic;
            this.nodeInformationPermission = nodeInformationPermission;
            // The field name differs from the parameter name: extendFieldLogic holds the
            // contentExtendFieldLogic argument.
            extendFieldLogic = contentExtendFieldLogic;

            this.baseContentLogicArticle = baseContentLogicArticle;


            this.siteProvider = siteProvider;
            this.siteHelperBusiness = siteHelperBusiness;

            this.urlCacheKeyProvider = urlCacheKeyProvider;

            this.uEditorDownHelper = uEditorDownHelper;
            this.stringExtensionsHelper = stringExtensionsHelper;
            this.downloadProvider = downloadProvider;
            this.beforeUploadProvider = beforeUploadProvider;
            this.afterUploadProvider = afterUploadProvider;
            this.watermarkProvider = watermarkProvider;
            this.watermarkLogic = watermarkLogic;

            this.logger = logger;
            this.uploadFileLogicLogger = uploadFileLogicLogger;
            this.uploadProviderFactory = uploadProviderFactory;
            // The index provider is not injected directly; the factory builds it once per
            // controller instance, choosing the Database implementation type.
            indexInstructionProvider = indexInstructionProviderFactory.CreateProvider(IndexInstructionProviderImplementationType.Database);
            this.baseContentLogicHelper = baseContentLogicHelper;
            this.contentManageViewCacheManager = contentManageViewCacheManager;
            this.contentMoldLogic = contentMoldLogic;
            this.specialSectionContentLogic = specialSectionContentLogic;
            this.relatedContentRelationLogic = relatedContentRelationLogic;
            this.staticHtmlContentHelper = staticHtmlContentHelper;
            this.staticHtmlNodeHelper = staticHtmlNodeHelper;
            this.collectionHistoryProvider = collectionHistoryProvider;
            this.fulltextSearchProvider = fulltextSearchProvider;
            this.managerProvider = managerProvider;


            // Kept so this controller can create HttpClient instances through the factory instead
            // of constructing them itself.
            this.httpClientFactory = httpClientFactory;
        }


        /// <summary>
        ///     保存内容
        /// </summary>
        /// <param name="model">内容实体类</param>
        /// <param name="categoryId">栏目ID</param>
        /// <param name="externalSiteId">外部网站ID</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult Save([FromBody] Article model, [FromQuery] int categoryId, [FromQuery] int externalSiteId, [FromQuery] string submittingPerson)
        {
            // The featured image value is replaced with whatever DownloadFile returns, so
            // base.Save persists the processed value rather than the submitted one.
            model.FeaturedImage = DownloadFile(model.FeaturedImage);

            // Runs before base.Save, so any change DownFiles makes to the model is what gets
            // saved.
            this.uEditorDownHelper.DownFiles(model);

            // The submitted list is kept aside and the property is reset to a new list. Only
            // entries that pass through the loop below end up on the model, in their original
            // order. If no list was submitted, the property stays empty.
            var photos = model.ArticleRelatedPhotosListFullUrl;


            model.ArticleRelatedPhotosListFullUrl = new List<PhotoParameters>();


            if (photos != null)
                foreach (var t in photos)
                {
                    // Each photo's URL is rewritten in place through DownloadFile before the photo
                    // is added back to the fresh list.
                    t.PhotoUrl = DownloadFile(t.PhotoUrl);
                    model.ArticleRelatedPhotosListFullUrl.Add(t);
                }



            // The stored JSON is rebuilt from the processed list. With no photos submitted it
            // becomes "[]"; unlike SavePush, Save keeps that value instead of clearing it to null.
            model.ArticleRelatedPhotos = JsonConvert.SerializeObject(model.ArticleRelatedPhotosListFullUrl);


            // Validation, persistence and the remaining save steps are left to the base
            // implementation with the prepared model.
            return base.Save(model, categoryId, externalSiteId, submittingPerson);
        }


        /// <summary>
        /// 更新内容是否被采用状态
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdateByUse([FromBody] Article model, [FromQuery()] int dataExchangeInterfaceId, [FromQuery()] int contentId)
        {
            // The checks run in order: interface id, content id, then model. The first one that
            // fails writes a file log and ends the request. All three still answer with 200 OK, so
            // a caller cannot see the rejection in the HTTP status.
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

            // Reached only when both ids are positive and the model is present.
            return base.UpdateByUse(model, dataExchangeInterfaceId, contentId);
        }



        /// <summary>
        /// 指定一个已存在的报送（推送）栏目记录，保存内容到指定的站群（可通过接口外部网站）；指定的站群（可通过接口外部网站）必须允许报送到指定的栏目记录（允许指定的网站）
        /// 主站系统 -> 报送记录
        /// 分站群 -> 源内容Id(主站)
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override bool SavePush([FromBody] Article model, [FromQuery()] int targetDataExchangeInterfaceId, [FromQuery()] string submittingPerson, [FromQuery()] bool? isSendNoticeRemind = true)
        {
            // Unlike UpdateByUse, this endpoint reports rejected input by returning false. A
            // non-positive target id or a null model is logged and nothing is saved.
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
            // Same featured-image handling as Save, done before the node lookup below.
            model.FeaturedImage = DownloadFile(model.FeaturedImage);


            // model.NodeId must have a value, because reading .Value on a null int? throws. The
            // node's SiteId then selects the local site.
            var node = nodeLogic.GetEntity(s => s.NodeId == model.NodeId.Value);
            var siteLocal = siteLogic.GetEntity(s => s.SiteId == node.SiteId);
            // Gives DownFiles the id and identifier of the site that owns the article's node. Save
            // and UpdatePush call DownFiles without these values.
            var nameValueCollection = new NameValueCollection
            {
                ["SiteId"] = siteLocal.SiteId.ToString(),
                ["SiteIdentifier"] = siteLocal.Identifier
            };

            this.uEditorDownHelper.DownFiles(model, nameValueCollection: nameValueCollection);

            // Same rebuild as in Save: the submitted photos are set aside, the list is reset, and
            // each URL goes through DownloadFile.
            var photos = model.ArticleRelatedPhotosListFullUrl;
            model.ArticleRelatedPhotosListFullUrl = new List<PhotoParameters>();

            if (photos != null)
                foreach (var x in photos)
                {
                    x.PhotoUrl = DownloadFile(x.PhotoUrl);
                    model.ArticleRelatedPhotosListFullUrl.Add(x);
                }
            model.ArticleRelatedPhotos = JsonConvert.SerializeObject(model.ArticleRelatedPhotosListFullUrl);
            // An empty list is stored as null rather than "[]". For example, if no photos are
            // submitted, the list stays empty, serializes to "[]", and ends up null.
            if (model.ArticleRelatedPhotos == "[]")
            {
                model.ArticleRelatedPhotos = null;
            }
            // The notice flag defaults to true when the query omits it and is passed on unchanged.
            return base.SavePush(model, targetDataExchangeInterfaceId, submittingPerson, isSendNoticeRemind);
        }


        /// <summary>
        /// 更新报送（推送）内容
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public override OkResult UpdatePush([FromBody] Article model, int targetDataExchangeInterfaceId, string submittingPerson)
        {
            // Invalid input is logged and answered with 200 OK, the same pattern as UpdateByUse.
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
            // Finds the existing copy on the same external site. If the incoming SourceId is 0,
            // the incoming ContentId is matched against stored SourceId values; otherwise SourceId
            // is matched. Example: ContentId 15 with SourceId 0 finds the record whose SourceId is
            // 15.
            var currentModel = Logic.Repository.Get(c => c.ExternalSiteId == model.ExternalSiteId && (model.SourceId == 0 ? c.SourceId == model.ContentId : c.SourceId == model.SourceId));
            if (currentModel != null)
            {
                // Only the fields assigned below are copied onto the stored record; every other
                // column keeps its stored value.
                currentModel.Title = model.Title;
                currentModel.Content = model.Content;
                currentModel.Subheading = model.Subheading;
                currentModel.TitleIntact = model.TitleIntact;
                currentModel.AutoSync = model.AutoSync;
                currentModel.Intro = model.Intro;
                currentModel.ExtendContent = model.ExtendContent;
                currentModel.FeaturedImage = model.FeaturedImage;
                // The submitted image is assigned first and then replaced by the DownloadFile
                // result, so the stored record ends up with the processed value.
                currentModel.FeaturedImage = DownloadFile(currentModel.FeaturedImage);
                // The old status is captured before it is overwritten; the transition check after
                // the base update depends on it.
                var previousStatus = currentModel.Status;
                currentModel.Status = model.Status;
                // The editor files are processed on the stored record, which by now holds the
                // submitted Content, rather than on the incoming model.
                this.uEditorDownHelper.DownFiles(currentModel);


                // The base update runs before the notifications below, and its result is what this
                // method returns.
                var updateResultOnSuccessToShortWeb = base.UpdatePush(currentModel, targetDataExchangeInterfaceId, submittingPerson);
                // Notifications fire only when the status moves from negative to zero or above.
                // For example, a change from -1 to 0 notifies both the administrator and the user;
                // a change from 0 to 1 notifies neither.
                if (previousStatus < 0 && model.Status >= 0)
                {
                    //内容审核后推送（取消）-通知管理员
                    Logic.ContentManageNotify(currentModel, true, Url, false);
                    //主站推送（取消）通知用户
                    Logic.SendNoticeRemindActualAndVirtual(currentModel, 1);
                }
                // Reached only when a matching copy exists.
                return updateResultOnSuccessToShortWeb;
            }
            // When no copy matches, the article is pushed as new content with notices enabled. The
            // bool that SavePush returns is discarded, so the caller gets 200 OK whether or not
            // the push succeeded.
            SavePush(model, targetDataExchangeInterfaceId, submittingPerson, true);
            return Ok();
        }
    }
}
