/*
 * Prepares Article records for pushing between content nodes by overriding the hooks of
 * BaseContentPushLogic<Article>. For on-site, mapped and off-site pushes, the push hooks reset
 * per-copy state on the outgoing model before handing it to the base class. Other overrides fill
 * the model's word, image and media counts, make relative paths in the content absolute against
 * the default site, and decide whether a new copy duplicates its source. Add and Modify also write
 * ArticleHistory entries. Add assigns the key under a process-wide lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Foundation.Data;
using Newtonsoft;
using DradeZo.Foundation.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Upload;
using static DradeZo.Modules.ContentManage.Admin.ViewModels.PushTargetInfoModel;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Provider;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.Common.Business;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Compatible;
using AutoMapper;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System.Net.Http;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Power;
using NSoup;
using DradeZo.Modules.Common.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 推送管理业务逻辑类
    /// </summary>
    public class ArticlePushLogic : BaseContentPushLogic<Article>, IAutomaticMatchingFilterConstraint<Article>, IFilterConstraintProvider
    {
        /// <summary>
        /// Records article history; Add writes a creation entry through it and Modify calls its
        /// Create before saving.
        /// </summary>
        private readonly ArticleHistoryLogic articleHistoryLogic;
        private readonly IContentManageProvider contentManageProvider;
        #region 构造函数
        /// <summary>
        /// Every dependency except articleHistoryLogic and contentManageProvider is passed straight
        /// to the base class; this class stores only those two itself.
        /// </summary>
        public ArticlePushLogic(GenericRepository<Article, ContentManageDbContext> repository,
                                DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
                                ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
                                ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
                                PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
                                VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
                                DispatchDepartmentLogic dispatchDepartmentLogic,
                                PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
                                ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,
                                NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic,
                                SiteLogic siteLogic,
                                ArticleLogic articleLogic,
                                ArticleHistoryLogic articleHistoryLogic,
                                NodePermissionSetLogic nodePermissionSetLogic,
                                VideoLogic videoLogic,
                                PublicInformationLogic publicInformationLogic,
                                ArchiveLogic archiveLogic,
                                PhotoLogic photoLogic,
                            ContentExtendFieldLogic contentExtendFieldLogic,
                            ContentLogic contentLogic,
                            NodeReferenceRelationLogic nodeReferenceRelationLogic,
                            BaseContentLogic<Article> baseContentLogicArticle, RabbitMQHelper rabbitMQHelper,
                            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper,
                            DeletedInfoRecorder deletedInfoRecorder,
                            IManagerProvider managerProvider,
                            Foundation.Web.NotificationManager notificationManager,
                            IUrlCacheKeyProvider urlCacheKeyProvider,
                            IMessageManagerProvider messageManagerProvider,
                            Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProviderFactory indexInstructionProviderFactory,
                            IPowerCache powerCache, Microsoft.Extensions.Logging.ILogger<ArticlePushLogic> logger,
                            IDataBaseOutputCacheProvider dataBaseOutputCacheProvider,
                            IContentManageProvider contentManageProvider,
                            AdministratorLogic administratorLogic,
                            ISiteProvider siteProvider,
                            Foundation.Power.WebApiHelper webApiHelper,
                            IServiceScopeFactory serviceScopeFactory,
                            NodeInformationPermissionHelper nodeInformationPermissionHelper,
                            GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic,
              articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic,
              dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic,
              contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic,
              publicInformationLogic, archiveLogic,
              contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicArticle, rabbitMQHelper,
              contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder,
              managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
            this.articleHistoryLogic = articleHistoryLogic;
            this.contentManageProvider = contentManageProvider;
        }
        #endregion

        #region 自定义筛选条件
        /// <summary>
        /// 自定义筛选条件
        /// </summary>
        /// <param name="rule">筛选规则</param>
        /// <returns></returns>
        public Expression<Func<Article, bool>> CustomFilterExpression(ConstraintRule rule)
        {
            // Stays null for any rule field other than "Tags", so an unrecognised field returns
            // null rather than a predicate.
            Expression<Func<Article, bool>> expression = null;
            switch (rule.Field)
            {
                case "Tags":
                    // int.Parse throws on null or non-numeric data. For example, Data "12" yields
                    // a predicate matching articles that have a tag with TagId 12.
                    var tagId = int.Parse(rule.Data);
                    // The parsed id is captured as a local, so the lambda uses that value and not
                    // the rule object.
                    expression = s => s.Tags.Any(t => t.TagId == tagId);
                    break;
            }
            return expression;
        }
        #endregion

        #region IGenericController<Article>接口实现
        /// <summary>
        /// Static, so one lock is shared by every instance in the process; it does not coordinate
        /// across separate processes.
        /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// 创建新的实体信息
        /// </summary>
        /// <param name="entity">新要添加的实体</param>
        public override void Add(Article entity)
        {
            lock (Locker)
            {
                // The key is derived from existing ContentId values in the repository. Computing
                // it and inserting the row inside the same lock stops two threads in this process
                // from deriving the same key before either row is saved.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);
                base.Add(entity);
            }
            var articleHistory = new ArticleHistory { SourceId = entity.ContentId, Details = String.Format(@"{{""NewData"":{{""CreateTime"":""{0}""}},""OldData"":{{""CreateTime"":""null""}}}}", DateTime.Now.ToString("yyyy-MM-dd HH:mm")), UserName = entity.Inputter, IpAddress = HttpContextTemp.Current == null ? "127.0.0.1" : IPHelper.GetClientIP(), SubmitTime = DateTime.Now };
            articleHistoryLogic.Add(articleHistory);
        }
        /// <summary>
        /// 修改指定编号的实体信息
        /// </summary>
        public override void Modify(Article article)
        {
            // History is created from the incoming article before the base update runs.
            articleHistoryLogic.Create(article);
            base.Modify(article);
        }
        #endregion

        #region ConvertToSimpleModelList 获取简化的列表
        public override IEnumerable<Article> ConvertToSimpleModelList(IQueryable<Article> list)
        {
            // Simplified list shaping is delegated entirely to ArticleLogic.
            return ArticleLogic.ConvertToSimpleModelList(list);
        }
        #endregion

        #region 不同类型的文章信息获取
        #region 获取用户推送的文章信息
        /// <summary>
        /// 获取用户推送的文章信息
        /// </summary>
        /// <param name="articleModel"></param>
        /// <param name="articleDbModel"></param>
        /// <param name="model"></param>
        /// <returns></returns>
        public override Article GetModifyPushModel(Article articleModel, Article articleDbModel, Article model)
        {
            // The filtered title is written back to the incoming model as well, so both objects
            // carry the same cleaned title.
            model.Title = FilterTitleSpecialCharacters(model.Title);
            articleModel.Title = model.Title;
            // Subheading and TitleIntact keep the existing values when the incoming ones are null.
            // Content, by contrast, is overwritten even with null.
            articleModel.Subheading = model.Subheading ?? articleModel.Subheading;
            articleModel.TitleIntact = model.TitleIntact ?? articleModel.TitleIntact;
            articleModel.Content = model.Content;
            // The returned copy starts with Weibo push off, no tags and every hit counter at zero.
            articleModel.PushToWeibo = false;
            articleModel.Tags = null;
            articleModel.PcHits = 0;
            articleModel.PadHits = 0;
            articleModel.PhoneHits = 0;
            articleModel.WeiXinHits = 0;
            return articleModel;
        }
        #endregion

        #region 计算文章字数，图片数量等信息
        /// <summary>
        /// 计算文章字数，图片数量等冗余信息
        /// </summary>
        /// <param name="model">文章实体</param>
        public override void ComputeElementQuantity(Article model)
        {
            // For null or empty content the counts and EnabledComment are left as they were.
            if (!string.IsNullOrEmpty(model.Content))
            {
                // WordQuantity is the character length of the parsed plain text, whitespace
                // included. For example, "<p>Hi <b>you</b></p>" gives "Hi you", which is 6. The
                // content is parsed again for each count.
                model.WordQuantity = NSoupClient.Parse(model.Content).Text().Length;
                model.PhotoQuantity = NSoupClient.Parse(model.Content).Select("img").Count;
                // MultimediaQuantity is video tags plus embed tags. For example, two video
                // elements and one embed give 3.
                model.MultimediaQuantity = NSoupClient.Parse(model.Content).Select("video").Count;
                model.MultimediaQuantity += NSoupClient.Parse(model.Content).Select("embed").Count;
                // Comments are switched off only on this non-empty-content path.
                model.EnabledComment = false;
            }
        }
        #endregion

        #region 推送时，初始化默认值
        /// <summary>
        /// 推送时，初始化默认值
        /// </summary>
        /// <param name="model"></param>
        /// <param name="administratorName"></param>
        /// <param name="isRePush">重新推送时，默认为否。否：初始化时间属性（发布时间、发稿时间、创建时间、修改时间）</param>
        /// <returns></returns>
        public override Article InitModelValue(Article model, string administratorName, bool isRePush = false)
        {
            // Set before calling the base, so whatever the base assigns to EnabledComment takes
            // precedence.
            model.EnabledComment = false;
            model = base.InitModelValue(model, administratorName, isRePush);
            return model;
        }
        #endregion

        #region 获取站内推送时的信息实体
        /// <summary>
        /// 获取站内推送时的信息实体
        /// </summary>
        /// <param name="model"></param>
        /// <param name="dbModel">数据库信息</param>
        /// <param name="paramModel">参数信息</param>
        /// <returns></returns>
        public override Article GetOnSitePushModel(Article model, Article dbModel, Article paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool isAutoPush = false)
        {
            // For an on-site push, Content and Author come from the parameter model.
            model.Content = paramModel.Content;
            model.Author = paramModel.Author;
            // Resets state that belongs to the source article, not to the copy: comments off, all
            // hit counters zero, HistoryId 0, not exclusive, no sign-in deadline and NotSignin,
            // and no related photos or tags. The base then completes the model.
            model.EnabledComment = false;
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            model.HistoryId = 0;
            model.IsExclusive = false;
            model.SigninDeadlines = null;
            model.SigninSchedule = SigninSchedule.NotSignin;
            model.ArticleRelatedPhotos = null;
            model.Tags = null;
            return base.GetOnSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);

        }
        #endregion

        #region 获取站内推送(映射模型)时的信息实体
        /// <summary>
        /// 获取站内推送(映射模型)时的信息实体
        /// </summary>
        /// <param name="model"></param>
        /// <param name="dbModel">数据库信息</param>
        /// <param name="paramModel">参数信息</param>
        /// <returns></returns>
        public override Article GetOnSiteMapperPushModel(Article model, Article dbModel, Article paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool? isAutoPush = null)
        {
            // Same resets as the plain on-site push, except Author is set to an empty string
            // instead of being copied.
            model.Content = paramModel.Content;
            model.Author = String.Empty;
            // Comments off, hits zeroed, HistoryId 0, exclusivity, sign-in, related photos and
            // tags cleared before the base builds the mapped copy.
            model.EnabledComment = false;
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            model.HistoryId = 0;
            model.IsExclusive = false;
            model.SigninDeadlines = null;
            model.SigninSchedule = SigninSchedule.NotSignin;
            model.ArticleRelatedPhotos = null;
            model.Tags = null;
            return base.GetOnSiteMapperPushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }
        #endregion

        #region 获取站外推送时的信息实体
        /// <summary>
        /// 获取站外推送时的信息实体
        /// </summary>
        /// <param name="model"></param>
        /// <param name="dbModel">数据库信息</param>
        /// <param name="paramModel">参数信息</param>
        /// <returns></returns>
        public override Article GetOutSitePushModel(Article model, Article dbModel, Article paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, int targetDataExchangeInterfaceId = 0, bool? isAutoPush = null)
        {
            // For an off-site push, Content comes from the parameter model but Author is taken
            // from the database record.
            model.Content = paramModel.Content;
            model.Author = dbModel.Author;
            // The same per-copy resets as the on-site variants are applied before the base fills
            // in interface-specific values.
            model.EnabledComment = false;
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            model.HistoryId = 0;
            model.IsExclusive = false;
            model.SigninDeadlines = null;
            model.SigninSchedule = SigninSchedule.NotSignin;
            model.ArticleRelatedPhotos = null;
            model.Tags = null;
            return base.GetOutSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, targetDataExchangeInterfaceId, isAutoPush);
        }
        #endregion


        #endregion

        #region 替换文章内容中的地址
        /// <summary>
        /// 替换文章内容中的地址
        /// </summary>
        /// <param name="model"></param>
        public override void ReplaceFullPath(Article model)
        {
            // Every rewrite below prefixes this default site URL, which is looked up once per
            // call.
            var defaultSiteUrl = SiteHelper.GetDefaultSiteUrl(SiteLogic.GetSiteByDefaultSiteId);
            //加站点路径
            if (!string.IsNullOrEmpty(model.Content))
            {
                // Upload paths in the HTML are rewritten against the site URL first.
                model.Content = PathHelper.ReplaceUploadPath(defaultSiteUrl, model.Content);
                // Plain string replacement: every occurrence of the attribute opening
                // data-powerurl=" gets the site URL inserted after it, whatever value follows.
                model.Content = model.Content.Replace("data-powerurl=\"", "data-powerurl=\"" + defaultSiteUrl);
            }
            if (!string.IsNullOrEmpty(model.FeaturedImage))
            {
                // The featured image is only rewritten when it is non-empty, so a missing image
                // stays empty instead of becoming just the site URL.
                model.FeaturedImage = defaultSiteUrl + PathHelper.GetContentUrlAsync(model.FeaturedImage);
            }
            // ArticleRelatedPhotos holds a JSON array of PhotoParameters. The stored string is not
            // changed; the absolute URLs go to a new ArticleRelatedPhotosListFullUrl list, which
            // replaces any earlier list on each call.
            if (!string.IsNullOrEmpty(model.ArticleRelatedPhotos))
            {
                var articleRelatedPhotos = JsonConvert.DeserializeObject<List<PhotoParameters>>(model.ArticleRelatedPhotos);
                model.ArticleRelatedPhotosListFullUrl = new List<PhotoParameters>();
                foreach (var item in articleRelatedPhotos)
                {
                    item.PhotoUrl = defaultSiteUrl + PathHelper.GetContentUrlAsync(item.PhotoUrl);
                    model.ArticleRelatedPhotosListFullUrl.Add(item);
                }
            }
        }
        #endregion

        #region 判读内容重复

        public override bool IsSameContent(Article newModel, Article sourceModel)
        {
            // Null content on either model is replaced with an empty string on the model itself,
            // so the comparisons below never see null and callers see the change.
            newModel.Content = newModel.Content ?? string.Empty;
            sourceModel.Content = sourceModel.Content ?? string.Empty;
            // When the source has a positive UserId, contents are compared after RemoveHtml on
            // both sides. Otherwise the raw strings must match exactly and ordinally. In both
            // cases the base comparison must also return true.
            if (sourceModel.UserId > 0)
            {
                return base.IsSameContent(newModel, sourceModel) && string.Equals(newModel.Content.RemoveHtml(), sourceModel.Content.RemoveHtml());
            }
            return base.IsSameContent(newModel, sourceModel) && newModel.Content.Equals(sourceModel.Content);
        }
        #endregion
    }
}
