/*
 * Admin business logic for Article content, built on BaseContentLogic<Article>. It overrides add,
 * modify and delete: content IDs are assigned under a process-wide lock, each modification first
 * passes the article to the history logic, and deletions also remove matching sign-in log rows.
 * Other methods attach or detach tag relations through the DbContext and Save, build the tag
 * filter for the automatic matching constraint, rewrite upload paths to absolute URLs, and count
 * words, images, media and audio in HTML content. The BatchAdd...History methods write
 * ArticleHistory rows whose Details JSON records Archived and Status changes, stamped with the
 * current administrator, client IP and time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using NSoup;
using NSoup.Nodes;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Mail;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Foundation.RequestFiltering;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 文章  业务逻辑类
    /// </summary>
    public partial class ArticleLogic : BaseContentLogic<Article>, IAutomaticMatchingFilterConstraint<Article>
    {
        /// <summary>
        /// Dependencies this class keeps for its own use. Most are also handed to BaseContentLogic
        /// through the base constructor, but signinLogLogic, articleTagLogic,
        /// globalDepartmentLogic, phoneMessageEnabledProvider, siteContentManageConfigLogic,
        /// nodeInformationPermission, exclusiveArticleCacheHelper, nodeInformationPermissionHelper
        /// and articleCommentLogic reach only these fields.
        /// </summary>
        private readonly ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic;
        /// <summary>
        /// Receives the article in Modify and the ArticleHistory rows built by the
        /// BatchAdd...History methods.
        /// </summary>
        private readonly ArticleHistoryLogic articleHistoryLogic;
        private readonly ArticleTagLogic articleTagLogic;
        private readonly NodeLogic contentNodeLogic;
        private readonly Modules.Common.Admin.BusinessLogic.SiteLogic siteLogic;
        private readonly GlobalDepartmentLogic globalDepartmentLogic;
        /// <summary>
        /// Delete and BatchDelete use this to remove sign-in log rows whose ContentId points at the
        /// deleted articles.
        /// </summary>
        private readonly SigninLogLogic signinLogLogic;
        /// <summary>
        /// Editable opens a new scope from this factory on every call instead of holding a
        /// BaseContentLogicHelper directly.
        /// </summary>
        private readonly IServiceScopeFactory serviceScopeFactory;
        private readonly ILogger<ArticleLogic> logger;
        private readonly Mailer mailer;
        private readonly IUserProvider userProvider;
        private readonly IPhoneMessageHandleProvider phoneMessageHandleProvider;
        private readonly IPhoneMessageEnabledProvider phoneMessageEnabledProvider;
        private readonly SiteService siteService;
        private readonly SiteContentManageConfigLogic siteContentManageConfigLogic;
        private readonly NodeInformationPermission nodeInformationPermission;
        private readonly IManagerProvider managerProvider;
        private readonly RequestFilteringCacheHelper<ExclusiveArticleCache> exclusiveArticleCacheHelper;
        private readonly NodeInformationPermissionHelper nodeInformationPermissionHelper;
        private readonly ArticleCommentLogic articleCommentLogic;
        #region 构造函数
        /// <summary>
        /// Initializes a new instance of the <see cref="ArticleLogic"/> class.
        /// </summary>
        /// <param name="repository">存储库</param>
        /// <param name="dataExchangeInterfaceLogic">数据交换业务处理逻辑类</param>
        /// <param name="categoryRelationLogic">与分类关联业务处理逻辑类</param>
        /// <param name="categorySiteLogic">分类站点业务处理逻辑</param>
        /// <param name="sharedDataLogic">共享数据业务处理逻辑类</param>
        /// <param name="categoryLogic">分类业务处理逻辑</param>
        /// <param name="externalCategoryRelationLogic">外部分类相关业务处理逻辑类</param>
        /// <param name="administratorLogic">管理员业务处理逻辑类</param>
        /// <param name="articleAuditRecordLogic">文章审核记录业务处理逻辑类</param>
        /// <param name="contentAuditRecordLogic">内容审核记录业务处理逻辑类</param>
        /// <param name="photoAuditRecordLogic">图集审核记录业务处理逻辑类</param>
        /// <param name="videoAuditRecordLogic">视频审核记录业务处理逻辑类</param>
        /// <param name="publicInformationAuditRecordLogic">信息审核记录业务处理逻辑类</param>
        /// <param name="archiveAuditRecordLogic">存档审核记录业务处理逻辑类</param>
        /// <param name="articleNotApproveOpinionLogic">文章不通过意见业务处理逻辑类</param>
        /// <param name="photoNotApproveOpinionLogic">图集不通过意见业务处理逻辑类</param>
        /// <param name="contentNotApproveOpinionLogic">内容不通过意见业务处理逻辑类</param>
        /// <param name="videoNotApproveOpinionLogic">视频不通过意见业务处理逻辑类</param>
        /// <param name="publicInformationNotApproveOpinionLogic">信息不通过意见业务处理逻辑类</param>
        /// <param name="archiveNotApproveOpinionLogic">存档不通过意见业务处理逻辑类</param>
        /// <param name="articleAuditProcessNotApproveOpinionLogic">文章审核流程不通过意见业务处理逻辑类</param>
        /// <param name="contentAuditProcessNotApproveOpinionLogic">内容审核流程不通过意见业务处理逻辑类</param>
        /// <param name="photoAuditProcessNotApproveOpinionLogic">图集审核流程不通过意见业务处理逻辑类</param>
        /// <param name="videoAuditProcessNotApproveOpinionLogic">视频审核流程不通过意见业务处理逻辑类</param>
        /// <param name="publicInformationAuditProcessNotApproveOpinionLogic">信息审核流程不通过意见业务处理逻辑类</param>
        /// <param name="archiveAuditProcessNotApproveOpinionLogic">存档审核流程不通过意见业务处理逻辑类</param>
        /// <param name="contentNodeLogic">栏目业务处理逻辑类</param>
        /// <param name="dispatchDepartmentLogic">投稿部门业务处理逻辑类</param>
        /// <param name="fieldPermissionLogic">字段权限业务处理逻辑类</param>
        /// <param name="auditProcessLogic">审核流程业务处理逻辑类</param>
        /// <param name="auditProcessStepLogic">审核流程步骤业务处理逻辑类</param>
        /// <param name="siteLogic">站点业务处理逻辑类</param>
        /// <param name="articleHistoryLogic">文章历史记录业务处理逻辑类</param>
        /// <param name="contentHistoryLogic">内容历史记录业务处理逻辑类</param>
        /// <param name="videoHistoryLogic">视频历史记录业务处理逻辑类</param>
        /// <param name="photoHistoryLogic">图集历史记录业务处理逻辑类</param>
        /// <param name="publicInformationHistoryLogic">信息历史记录业务处理逻辑类</param>
        /// <param name="archiveHistoryLogic">存档历史记录业务处理逻辑类</param>
        /// <param name="articleTagLogic">文章标签业务处理逻辑类</param>
        /// <param name="relatedContentRelationLogic">相关内容关联业务处理逻辑类</param>
        /// <param name="nodeReferenceRelationLogic">分类站点关联业务处理逻辑类</param>
        /// <param name="nodePermissionSetLogic">分类权限集业务处理逻辑类</param>
        /// <param name="nodePermissionSetAllRelationLogic">权限集业务处理逻辑类</param>
        /// <param name="nodePermissionSetRelationLogic">分类权限集关联业务处理逻辑类</param>
        /// <param name="contentExtendFieldLogic">内容扩展字段业务处理逻辑类</param>
        /// <param name="contentMoldLogicHelper">内容模型助手类</param>
        /// <param name="rabbitMQHelper">消息队列助手类</param>
        /// <param name="contentRouteUrlHelperExtend">路由地址助手类</param>
        /// <param name="noticeRemindHelper">审核提示助手类</param>
        /// <param name="deletedInfoRecorder">删除文章记录</param>
        /// <param name="siteProvider">站点提供程序</param>
        /// <param name="managerProvider">管理器提供程序</param>
        /// <param name="notificationManager">消息通知管理器</param>
        /// /// <param name="urlCacheKeyProvider">URL缓存键特征码</param>
        /// <param name="pathHelper">路径助手</param>
        /// /// <param name="messageManagerProvider">文章提交流程提供程序</param>
        /// <param name="indexInstructionProviderFactory">索引指令提供程序工厂</param>
        /// <param name="powerCache">分类缓存助手类</param>
        /// <param name="logger">日志封装类</param>
        /// <param name="dataBaseOutputCacheProvider">数据库输出缓存提供程序</param>
        /// <param name="globalDepartmentLogic">The global department logic.</param>
        /// <param name="contentMoldLogic">内容模型业务逻辑类</param>
        /// <param name="mailer">Mail 助手类</param>
        /// <param name="purviewHelper">权限助手类</param>
        /// <param name="globalDepartmentRelationLogic">全局部门关系业务处理逻辑类</param>
        public ArticleLogic(GenericRepository<Article, ContentManageDbContext> repository, Modules.DataCenter.Admin.BusinessLogic.DataExchangeInterfaceLogic dataExchangeInterfaceLogic, Modules.DataCenter.Admin.BusinessLogic.CategoryRelationLogic categoryRelationLogic, Modules.DataCenter.Admin.BusinessLogic.CategorySiteLogic categorySiteLogic, Modules.DataCenter.Admin.BusinessLogic.SharedDataLogic sharedDataLogic, Modules.DataCenter.Admin.BusinessLogic.CategoryLogic categoryLogic, Modules.DataCenter.Admin.BusinessLogic.ExternalCategoryRelationLogic externalCategoryRelationLogic, Modules.Administration.Admin.BusinessLogic.AdministratorLogic administratorLogic, ArticleAuditRecordLogic articleAuditRecordLogic, ContentAuditRecordLogic contentAuditRecordLogic, PhotoAuditRecordLogic photoAuditRecordLogic, VideoAuditRecordLogic videoAuditRecordLogic, PublicInformationAuditRecordLogic publicInformationAuditRecordLogic, ArchiveAuditRecordLogic archiveAuditRecordLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, ArticleAuditProcessNotApproveOpinionLogic articleAuditProcessNotApproveOpinionLogic, ContentAuditProcessNotApproveOpinionLogic contentAuditProcessNotApproveOpinionLogic, PhotoAuditProcessNotApproveOpinionLogic photoAuditProcessNotApproveOpinionLogic, VideoAuditProcessNotApproveOpinionLogic videoAuditProcessNotApproveOpinionLogic, PublicInformationAuditProcessNotApproveOpinionLogic publicInformationAuditProcessNotApproveOpinionLogic, ArchiveAuditProcessNotApproveOpinionLogic archiveAuditProcessNotApproveOpinionLogic, NodeLogic contentNodeLogic, DispatchDepartmentLogic dispatchDepartmentLogic, FieldPermissionLogic fieldPermissionLogic, AuditProcessLogic auditProcessLogic, AuditProcessStepLogic auditProcessStepLogic, Modules.Common.Admin.BusinessLogic.SiteLogic siteLogic, ArticleHistoryLogic articleHistoryLogic, ContentHistoryLogic contentHistoryLogic, VideoHistoryLogic videoHistoryLogic, PhotoHistoryLogic photoHistoryLogic, PublicInformationHistoryLogic publicInformationHistoryLogic, ArchiveHistoryLogic archiveHistoryLogic, ArticleTagLogic articleTagLogic, RelatedContentRelationLogic relatedContentRelationLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, NodePermissionSetLogic nodePermissionSetLogic, NodePermissionSetAllRelationLogic nodePermissionSetAllRelationLogic, NodePermissionSetRelationLogic nodePermissionSetRelationLogic, ContentExtendFieldLogic contentExtendFieldLogic, ContentMoldLogicHelper contentMoldLogicHelper, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, Foundation.Logging.DeletedInfoRecorder deletedInfoRecorder, Foundation.Web.NotificationManager notificationManager, ISiteProvider siteProvider, IManagerProvider managerProvider, IUrlCacheKeyProvider urlCacheKeyProvider, PathHelper pathHelper, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, Foundation.Web.IPowerCache powerCache, ILogger<ArticleLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, GlobalDepartmentLogic globalDepartmentLogic, ContentMoldLogic contentMoldLogic, Mailer mailer, PurviewHelper purviewHelper, Common.Admin.BusinessLogic.GlobalDepartmentRelationLogic globalDepartmentRelationLogic, IServiceScopeFactory serviceScopeFactory, SigninLogLogic signinLogLogic, WebApiHelper webApiHelper, IUserProvider userProvider, IPhoneMessageHandleProvider phoneMessageHandleProvider, IPhoneMessageEnabledProvider phoneMessageEnabledProvider, SiteService siteService, SiteContentManageConfigLogic siteContentManageConfigLogic, NodeInformationPermission nodeInformationPermission, RequestFilteringCacheHelper<ExclusiveArticleCache> exclusiveArticleCacheHelper, NodeInformationPermissionHelper nodeInformationPermissionHelper, ArticleCommentLogic articleCommentLogic)
             : base(repository, dataExchangeInterfaceLogic, categoryRelationLogic, categorySiteLogic, sharedDataLogic, categoryLogic, dispatchDepartmentLogic, externalCategoryRelationLogic, administratorLogic, articleAuditRecordLogic, contentAuditRecordLogic, photoAuditRecordLogic, videoAuditRecordLogic, publicInformationAuditRecordLogic, archiveAuditRecordLogic, articleNotApproveOpinionLogic, photoNotApproveOpinionLogic, contentNotApproveOpinionLogic, videoNotApproveOpinionLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, articleAuditProcessNotApproveOpinionLogic, contentAuditProcessNotApproveOpinionLogic, photoAuditProcessNotApproveOpinionLogic, videoAuditProcessNotApproveOpinionLogic, publicInformationAuditProcessNotApproveOpinionLogic, archiveAuditProcessNotApproveOpinionLogic, contentNodeLogic, fieldPermissionLogic, auditProcessLogic, auditProcessStepLogic, siteLogic, articleHistoryLogic, contentHistoryLogic, videoHistoryLogic, photoHistoryLogic, publicInformationHistoryLogic, archiveHistoryLogic, relatedContentRelationLogic, nodeReferenceRelationLogic, nodePermissionSetLogic, nodePermissionSetAllRelationLogic, nodePermissionSetRelationLogic, contentExtendFieldLogic, contentMoldLogicHelper, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, siteProvider, managerProvider, notificationManager, urlCacheKeyProvider, pathHelper, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, contentMoldLogic, mailer, purviewHelper, globalDepartmentRelationLogic, serviceScopeFactory, webApiHelper, userProvider, phoneMessageHandleProvider, siteService)
        {
            // The base constructor has already received most of these same objects. These
            // assignments keep copies that this class's own methods can reach, including the ones
            // the base call never takes.
            this.articleNotApproveOpinionLogic = articleNotApproveOpinionLogic;
            this.articleHistoryLogic = articleHistoryLogic;
            this.contentNodeLogic = contentNodeLogic;
            this.siteLogic = siteLogic;
            this.articleTagLogic = articleTagLogic;
            this.globalDepartmentLogic = globalDepartmentLogic;
            this.signinLogLogic = signinLogLogic;
            this.serviceScopeFactory = serviceScopeFactory;
            this.logger = logger;
            this.mailer = mailer;
            this.userProvider = userProvider;
            this.phoneMessageHandleProvider = phoneMessageHandleProvider;
            this.phoneMessageEnabledProvider = phoneMessageEnabledProvider;
            this.siteService = siteService;
            this.siteContentManageConfigLogic = siteContentManageConfigLogic;
            this.nodeInformationPermission = nodeInformationPermission;
            this.managerProvider = managerProvider;
            this.exclusiveArticleCacheHelper = exclusiveArticleCacheHelper;
            this.nodeInformationPermissionHelper = nodeInformationPermissionHelper;
            this.articleCommentLogic = articleCommentLogic;
        }
        #endregion
        #region 文章历史
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="article">The article.</param>
        public override void Modify(Article article)
        {
            // The incoming article goes to articleHistoryLogic.Create before ModifyModel writes
            // it. Every call to Modify, including the loop in AsyncUpdateArticleWordQuantity,
            // therefore also calls the history logic.
            articleHistoryLogic.Create(article);
            ModifyModel(article);
        }

        /// <summary>
        /// Static, so one lock is shared by every ArticleLogic instance in the process. It
        /// serialises Add and AddByCollection, and no two of those calls can interleave between
        /// computing a ContentId and adding the entity.
        /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="entity">要添加的实体</param>
        public override void Add(Article entity)
        {
            lock (Locker)
            {
                // ContentId is set from the value AddHelpers.GetCurrentMaxPrimaryKey returns over
                // the ContentId column, and any value the caller set is overwritten. Both this
                // call and base.Add run inside the lock, so the key is read and the entity added
                // as one step.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<Article>(Repository, null, o => o.ContentId);
                base.Add(entity);
            }
        }
        /// <summary>
        /// 添加实体
        /// </summary>
        /// <param name="entity">要添加的实体</param>
        /// <param name="isUpdatePendingAudit">是否更新待签发状态 因为添加文章时的更新待审核统计都是统一的在外面调 所以此处可默认传参false</param>
        public override void AddByCollection(Article entity, bool isUpdatePendingAudit = true)
        {
            lock (Locker)
            {
                // Same key assignment as Add, under the same static lock. The isUpdatePendingAudit
                // flag goes to the base method unchanged, and its default here is true.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<Article>(Repository, null, o => o.ContentId);
                base.AddByCollection(entity, isUpdatePendingAudit);
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public override void Delete(int id)
        {
            // The base deletes the article first. Sign-in log rows whose ContentId equals id are
            // then batch-deleted, so no log row keeps referring to the removed article.
            base.Delete(id);
            signinLogLogic.BatchDelete(v => v.ContentId == id);
        }

        public override void BatchDelete(ICollection<int> ids)
        {
            // Mirrors Delete for several ids. The filter reads ContentId.Value, so it matches only
            // log rows whose nullable ContentId holds one of the given ids.
            base.BatchDelete(ids);
            signinLogLogic.BatchDelete(v => ids.Contains(v.ContentId.Value));
        }
        #endregion
        #region 自动执行

        /// <summary>
        /// 异步更新文章字数（避免执行批量删除）
        /// </summary>
        public void AsyncUpdateArticleWordQuantity()
        {
            // Loads every article, newest ContentId first, into memory at once. The whole table is
            // materialised before any update starts.
            var articles = (from m in Repository.DbSet orderby m.ContentId descending select m).ToList();

            foreach (Article article in articles)
            {
                // WordQuantity becomes the length of the plain text NSoup extracts from the HTML
                // content. Each article is then saved through Modify, which also calls the history
                // logic for it.
                article.WordQuantity = NSoupClient.Parse(article.Content).Text().Length;
                Modify(article);
            }
        }
        #endregion

        #region 文章标签

        /// <summary>
        /// 设置文章标签
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tagId"></param>
        public void SetTag(int id, int tagId)
        {
            // First returns the first ArticleTagRelation row with this TagId and throws
            // InvalidOperationException if there is none. That same relation object is then added
            // to the article's Tags collection.
            var tag = Repository.DbContext.ArticleTagRelations.First(t => t.TagId == tagId);
            // Find looks the article up by primary key and returns null when no article has this
            // id. In that case the next line throws NullReferenceException.
            var article = Repository.DbContext.Articles.Find(id);
            if (article.Tags == null)
            {
                article.Tags = new List<ArticleTagRelation>();
            }
            article.Tags.Add(tag);
            // Nothing is written until Save. The Tags collection is changed on a tracked entity,
            // so Save persists the new link through the DbContext.
            Save();
        }

        /// <summary>
        /// 给指定Id的的文章批量设置标签
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="tagId"></param>
        public void BatchSetTag(ICollection<int> ids, int tagId)
        {
            // One relation instance is looked up once and added to every matched article. As in
            // SetTag, First throws when no relation has this TagId.
            var tag = Repository.DbContext.ArticleTagRelations.First(t => t.TagId == tagId);
            // Ids with no matching article are skipped quietly; only the articles found are loaded
            // and tagged.
            var thisArticle = Repository.DbContext.Articles.Where(m => ids.Contains(m.ContentId)).ToList();
            thisArticle.ForEach(a =>
            {
                if (a.Tags == null)
                {
                    a.Tags = new List<ArticleTagRelation>();
                }
                a.Tags.Add(tag);
            });
            Save();
        }

        /// <summary>
        /// 删除文章标签
        /// </summary>
        /// <param name="id"></param>
        /// <param name="tagId"></param>
        public void RemoveTag(int id, int tagId)
        {
            var tag = Repository.DbContext.ArticleTagRelations.First(t => t.TagId == tagId);
            var article = Repository.DbContext.Articles.Find(id);
            // List Remove does nothing and returns false when the relation is not in the
            // collection. Save then has no tag change to persist for this article.
            article.Tags.Remove(tag);
            Save();
        }

        /// <summary>
        /// Builds the custom filter expression required by
        /// IAutomaticMatchingFilterConstraint&lt;Article&gt;. Only the field "Tags" produces a
        /// predicate; any other rule.Field returns null.
        /// </summary>
        public Expression<Func<Article, bool>> CustomFilterExpression(ConstraintRule rule)
        {
            Expression<Func<Article, bool>> lambda = null;

            switch (rule.Field)
            {
                case "Tags":
                    // rule.Data must hold an integer tag id. int.Parse throws FormatException for
                    // non-numeric text and ArgumentNullException for null.
                    int tagId = int.Parse(rule.Data);
                    // Matches articles that have at least one tag relation with this TagId. For
                    // example, Data "5" keeps articles linked to tag 5.
                    lambda = s => s.Tags.Any(t => t.TagId == tagId);
                    break;
                default:
                    break;
            }

            return lambda;
        }
        #endregion

        #region 替换文章附加项的完整绝对路径」public override void ReplaceFullPath(Article model)
        /// <summary>
        /// 替换文章附加项的完整绝对路径
        /// </summary>
        /// <param name="model"></param>
        public override void ReplaceFullPath(Article model)
        {
            // Every rewritten URL is prefixed with this one default-site base URL, whatever site
            // the article belongs to.
            var baseUrl = PathHelper.GetDefaultSiteAbsoluteUrl();
            //文章内容
            var newValue = PathHelper.ReplaceUploadPath(baseUrl, model.Content);
            model.Content = newValue;
            //封面
            if (!string.IsNullOrEmpty(model.FeaturedImage))
            {
                // The cover image becomes the base URL followed by the value
                // PathHelper.GetContentUrlAsync returns for the stored path. A null or empty
                // FeaturedImage is left unchanged.
                model.FeaturedImage = baseUrl + PathHelper.GetContentUrlAsync(model.FeaturedImage);
            }
            //文章相关图集
            if (!string.IsNullOrEmpty(model.ArticleRelatedPhotos))
            {
                // ArticleRelatedPhotos holds a JSON array of PhotoParameters. Only the new
                // ArticleRelatedPhotosListFullUrl list gets the absolute URLs, and the JSON string
                // itself is not rewritten.
                var photoList = JsonConvert.DeserializeObject<List<PhotoParameters>>(model.ArticleRelatedPhotos);

                model.ArticleRelatedPhotosListFullUrl = new List<PhotoParameters>();
                foreach (var photoParameters in photoList)
                {
                    // Each PhotoUrl gets the same prefix as the cover image, so a stored path P
                    // becomes base URL + GetContentUrlAsync(P).
                    photoParameters.PhotoUrl = baseUrl + PathHelper.GetContentUrlAsync(photoParameters.PhotoUrl);
                    model.ArticleRelatedPhotosListFullUrl.Add(photoParameters);
                }
            }
        }
        #endregion

        #region 批量文章归档变更历史记录 + public void BatchAddFilingHistory(IEnumerable<int> ids)
        /// <summary>
        /// 批量文章归档变更历史记录
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddFilingHistory(IEnumerable<int> ids)
        {
            // One history row is built per id, and all rows are written together by a single
            // BatchAdd call at the end. An empty ids sequence sends an empty list.
            var histories = new List<ArticleHistory>();
            foreach (var id in ids)
            {
                // This fixed Details JSON records only the Archived flag going from false to true;
                // Status is not part of it.
                const string details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}";
                var history = new ArticleHistory
                {
                    SourceId = id,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            // In this overload IP and time are read again for each row, unlike
            // BatchAddReApproveHistory, which reads them once per batch.
            articleHistoryLogic.BatchAdd(histories);
        }
        #endregion

        /// <summary>
        /// 批量文章发布流程
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitHistory(IEnumerable<int> ids)
        {
            // Each row records Status changing from Approve (OldData) to ApproveWait (NewData). IP and
            // time are read again for every row.
            var histories = new List<ArticleHistory>();
            foreach (var id in ids)
            {
                // Status values go into the JSON as the integer values of the Status enum, so
                // renumbering that enum changes what these history rows say.
                var details = "{\"NewData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Status\":" + ((int)Status.Approve).ToString() + "}}";
                var history = new ArticleHistory
                {
                    SourceId = id,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            // All rows go to articleHistoryLogic in one BatchAdd call.
            articleHistoryLogic.BatchAdd(histories);
        }

        /// <summary>
        /// 批量文章发布流程   仅指退回草稿
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddReApproveHistory(IEnumerable<int> ids)
        {
            // IP and time are read once, so every row in the batch shares the same address and
            // SubmitTime. Each row records Status going from ApproveWait (OldData) to Approve (NewData).
            var ip = IPHelper.GetClientIP();
            // The time is captured once before the loop and shared by every row in this batch.
            var submitTime = DateTime.Now;
            var histories = new List<ArticleHistory>();
            foreach (var id in ids)
            {
                var details = "{\"NewData\":{\"Status\":" + ((int)Status.Approve).ToString() + "},\"OldData\":{\"Status\":" + ((int)Status.ApproveWait).ToString() + "}}";
                var history = new ArticleHistory
                {
                    SourceId = id,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = ip,
                    SubmitTime = submitTime
                };
                histories.Add(history);
            }
            // Written with a single BatchAdd call, like the other batch variants.
            articleHistoryLogic.BatchAdd(histories);
        }

        /// <summary>
        /// 批量文章文章归档发布流程
        /// </summary>
        /// <param name="ids"></param>
        public void BatchAddApproveWaitFilingHistory(IEnumerable<int> ids)
        {
            // Combines the two changes above: Archived false to true and Status Approve to ApproveWait,
            // in one Details object per id.
            var histories = new List<ArticleHistory>();
            foreach (var id in ids)
            {
                // The Archived pair and the Status pair share one NewData and one OldData object,
                // so a single history row describes both changes.
                var details = "{\"NewData\":{\"Archived\":true,\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Archived\":false,\"Status\":" + ((int)Status.Approve).ToString() + "}}";
                var history = new ArticleHistory
                {
                    SourceId = id,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                histories.Add(history);
            }
            // Like the other batch methods, every row is written together in one BatchAdd call.
            articleHistoryLogic.BatchAdd(histories);
        }

        /// <summary>
        /// 批量添加 文章归档变更历史记录
        /// </summary>
        /// <param name="articles"></param>
        /// <param name="isRelease">是否为发布</param>
        public void BatchAddFilingHistory(IEnumerable<Article> articles, bool isRelease = false)
        {
            // Unlike the id-based overload, each history row here is added on its own inside the
            // loop rather than collected for one batch call.
            foreach (var article in articles)
            {
                var details = "{\"NewData\":{\"Archived\":true},\"OldData\":{\"Archived\":false}}";


                // The combined Archived-and-Status JSON is used only when isRelease is true and
                // article.IsApprove() holds. With isRelease false, every article gets the
                // Archived-only JSON.
                if (isRelease && article.IsApprove())
                {//为发布文章且需要审核 则mark需要文章发布状态
                    details = "{\"NewData\":{\"Archived\":true,\"Status\":" + ((int)Status.ApproveWait).ToString() + "},\"OldData\":{\"Archived\":false,\"Status\":" + ((int)Status.Approve).ToString() + "}}";
                }
                // SourceId comes from the article's ContentId, so the articles must already have
                // their ids assigned.
                var history = new ArticleHistory
                {
                    SourceId = article.ContentId,
                    Details = details,
                    UserName = SiteContext.Current.Admin.AdministratorName,
                    IpAddress = IPHelper.GetClientIP(),
                    SubmitTime = DateTime.Now
                };
                ((BaseLogic<ArticleHistory, BaseHistoryRepository<ArticleHistory, ContentManageDbContext>>)articleHistoryLogic).Add(history);
            }
        }

        #region 统计元素数量」public void ComputeElementQuantity(Article model)
        /// <summary>
        /// 统计元素数量
        /// </summary>
        /// <param name="model"></param>
        public void ComputeElementQuantity(Article model)
        {
            // Null or empty content leaves all four counts untouched rather than resetting them to
            // zero.
            if (!string.IsNullOrEmpty(model.Content))
            {
                model.WordQuantity = NSoupClient.Parse(model.Content).Text().Length;
                // Each count parses the content again and counts elements by tag name: img for
                // photos, video and then embed for multimedia, and audio for audio.
                model.PhotoQuantity = NSoupClient.Parse(model.Content).Select("img").Count;
                model.MultimediaQuantity = NSoupClient.Parse(model.Content).Select("video").Count;
                // Uses += because MultimediaQuantity was just set from the video count. For
                // example, 2 video and 1 embed elements give 3.
                model.MultimediaQuantity += NSoupClient.Parse(model.Content).Select("embed").Count;
                model.AudioQuantity = NSoupClient.Parse(model.Content).Select("audio").Count;
                //文本量中要减去音频文件中包含文本的数量
                model.WordQuantity = model.WordQuantity - model.AudioQuantity;
            }
        }
        #endregion

        /// <summary>
        /// Builds an ArticleNotApproveOpinion from the given content id, opinion text and time and
        /// adds it through articleNotApproveOpinionLogic. AdministratorId is set to 1 rather than
        /// taken from a parameter.
        /// </summary>
        public override void SaveNotApproveOpinion(int contentId, string notApproveOpinion, DateTime notApproveTime)
        {
            var opinion = new ArticleNotApproveOpinion
            {
                ContentId = contentId,
                AdministratorId = 1,
                NotApproveOpinion = notApproveOpinion,
                NotApproveTime = notApproveTime
            };
            articleNotApproveOpinionLogic.Add(opinion);
        }

        /// <summary>
        /// 判断文章是否可编辑
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Editable(int id)
        {
            // A new DI scope is created for each call and disposed after the result is returned.
            // The helper and its scoped dependencies therefore live only for this check.
            using (var scope = serviceScopeFactory.CreateScope())
            {
                var serviceProvider = scope.ServiceProvider;
                // GetService returns null when BaseContentLogicHelper is not registered, and the
                // following Editable call would then throw NullReferenceException.
                var logicHelper=serviceProvider.GetService<BaseContentLogicHelper>();
                // The decision comes entirely from BaseContentLogicHelper.Editable<Article>, which
                // receives only the article id.
                return logicHelper.Editable<Article>(id);
            }
        }
    }
}
