/*
 * Customizes how archive content is stored and copied when it is pushed between nodes and sites,
 * layering archive-specific steps over BaseContentPushLogic<Archive>. Adding or modifying an
 * archive also involves archiveHistoryLogic, and GetHistoriesById reads the entries back by
 * SourceId. The three push-model builders take the body text from the source, reset the hit
 * counters and the history id, and blank the archive classification fields before handing the
 * model to the matching base method. ReplaceFullPath turns relative upload paths into absolute
 * ones under the default site URL. IsSameContent decides whether a synced copy differs from its
 * stored version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using static DradeZo.Modules.ContentManage.Admin.ViewModels.PushTargetInfoModel;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ArchivePushLogic : BaseContentPushLogic<Archive>, IAutomaticMatchingFilterConstraint<Archive>, IFilterConstraintProvider
    {
        /// <summary>
        /// Used by Add and Modify, and supplies the entries returned by GetHistoriesById.
        /// </summary>
        private readonly ArchiveHistoryLogic archiveHistoryLogic;

        /// <summary>
        /// Used for the simple-model projection; the same instance is also passed to the base
        /// constructor.
        /// </summary>
        private readonly ArchiveLogic archiveLogic;

        private readonly IContentManageProvider contentManageProvider;
        /// <summary>
        /// Forwards its dependencies to the base class, except archiveHistoryLogic and
        /// contentManageProvider, which only this class keeps.
        /// </summary>
        public ArchivePushLogic(GenericRepository<Archive, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic,
            ArticleLogic articleLogic, ArchiveHistoryLogic archiveHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic,
            VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Archive> baseContentLogicArchive, RabbitMQHelper rabbitMQHelper,
            ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder
            , IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider
            , DradeZo.Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache
            , ILogger<ArchivePushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IContentManageProvider contentManageProvider
            , AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory
            , NodeInformationPermissionHelper nodeInformationPermissionHelper, DradeZo.Modules.DepartmentManage.Admin.BusinessLogic.GlobalDepartmentCategoryLogic departmentCategoryLogic
            )
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic,
                videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic,
                contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic,
                archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicArchive, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder,
                managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger
                , dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
            this.archiveHistoryLogic = archiveHistoryLogic;
            this.archiveLogic = archiveLogic;
            this.contentManageProvider = contentManageProvider;
        }

        /// <summary>
        /// Static, so every instance in the process shares one lock; it keeps the key lookup and
        /// base.Add together so concurrent adds in this process run one at a time. It does not
        /// coordinate separate processes.
        /// </summary>
        private static readonly object Locker = new object();

        public override void Add(Archive entity)
        {
            lock (Locker)
            {
                //基类不知道ContentId字段，必须自行赋值
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);
                // ContentId must already be set when base.Add runs, which is why the key lookup
                // sits inside the same lock.
                base.Add(entity);
            }
            // The history entry is built after the lock is released and relies on the ContentId
            // assigned inside it. Details is a hand-built JSON string in which NewData.CreateTime
            // holds the current local time as yyyy-MM-dd HH:mm and OldData.CreateTime is the text
            // "null", not a JSON null. With no current HTTP context the IP address is recorded as
            // 127.0.0.1.
            var history = new ArchiveHistory()
            {
                SourceId = entity.ContentId,
                Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                UserName = entity.Inputter,
                IpAddress = HttpContextTemp.Current == null ? "127.0.0.1" : Foundation.Web.IPHelper.GetClientIP(),
                SubmitTime = DateTime.Now,
            };

            archiveHistoryLogic.Add(history);
        }


        public override void Modify(Archive content)
        {
            // archiveHistoryLogic.Create receives the incoming content before base.Modify applies
            // it, so an exception from Create stops the update.
            archiveHistoryLogic.Create(content);
            base.Modify(content);
        }

        public override IEnumerable<Archive> ConvertToSimpleModelList(IQueryable<Archive> list)
        {
            // Delegates the projection to ArchiveLogic, so push lists use the same simple model as
            // the archive logic.
            return archiveLogic.ConvertToSimpleModelList(list.AsQueryable());
        }


        /// <summary>
        /// 自定义的过滤表达式
        /// </summary>
        /// <param name="rule">过滤规则限制对象.</param>
        /// <returns>系统生成的表达式类型.</returns>
        public System.Linq.Expressions.Expression<Func<Archive, bool>> CustomFilterExpression(Foundation.Search.ConstraintRule rule)
        {
            // Every rule gets null here, so this class supplies no custom expression of its own.
            return null;
        }

        public override Archive GetModifyPushModel(Archive contentModel, Archive contentDbModel, Archive model)
        {
            // The filtered title is also written back onto model, so the caller's object changes
            // as well as contentModel.
            model.Title = FilterTitleSpecialCharacters(model.Title);
            contentModel.Title = model.Title;
            // A null subheading or full title in the incoming model keeps the existing value: with
            // model.Subheading null and contentModel.Subheading "A", the result keeps "A". Content
            // has no such fallback and is overwritten even with null.
            contentModel.Subheading = model.Subheading ?? contentModel.Subheading;
            contentModel.TitleIntact = model.TitleIntact ?? contentModel.TitleIntact;
            contentModel.Content = model.Content;
            //同步的过来的不需要推送到微博
            contentModel.PushToWeibo = false;
            //重置点击量
            contentModel.PcHits = 0;
            contentModel.PadHits = 0;
            contentModel.PhoneHits = 0;
            contentModel.WeiXinHits = 0;
            return contentModel;
        }

        /// <summary>
        /// 得到站内推送用的内容Model
        /// </summary>
        /// <param name="model">要添加的Model</param>
        /// <param name="dbModel">老对象</param>
        /// <param name="paramModel">来源Model</param>
        /// <param name="targetInfo">目标站点等推送信息</param>
        /// <param name="targetNode">目标栏目</param>
        /// <param name="sourceNode">来源栏目</param>
        /// <param name="administratorName">发布人的昵称</param>
        /// <param name="sentToTargetNodeDirectory">发布到哪个站点，栏目目录</param>
        /// <param name="sourceNodeDirectory">来源站点,栏目目录</param>
        /// <param name="isRePush">是否重复推送</param>
        /// <returns>添加用的Model</returns>
        public override Archive GetOnSitePushModel(Archive model, Archive dbModel, Archive paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool isAutoPush = false)
        {
            // Body text always comes from the source model. Here the author comes from paramModel,
            // whereas the mapper variant clears it and the cross-site variant takes it from
            // dbModel.
            model.Content = paramModel.Content;
            //作者需要重置一下
            model.Author = paramModel.Author;       
            //重置点击量
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            //重置历史表ID
            model.HistoryId = 0;
            // The classification fields are cleared before the base call, which receives this
            // model, so they never travel with a copy. This variant clears UndertakeOffice and
            // UndertakeOfficeId. The other two push variants clear UndertakeOfficeId.
            model.ConfidentialityLevel = null;
            model.FileCategory = null;
            model.ConfidentialityPeriod = null;
            model.EmergencyLevel = null;
            model.ArchiveCategory = null;
            model.UndertakeOffice = null;
            model.UndertakeOfficeId = null;
            return base.GetOnSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }

        /// <summary>
        /// 得到站内推送用的内容Model
        /// </summary>
        /// <param name="model">要添加的Model</param>
        /// <param name="dbModel">老对象</param>
        /// <param name="paramModel">来源Model</param>
        /// <param name="targetInfo">目标站点等推送信息</param>
        /// <param name="targetNode">目标栏目</param>
        /// <param name="sourceNode">来源栏目</param>
        /// <param name="administratorName">发布人的昵称</param>
        /// <param name="sentToTargetNodeDirectory">发布到哪个站点，栏目目录</param>
        /// <param name="sourceNodeDirectory">来源站点,栏目目录</param>
        /// <param name="isRePush">是否重复推送</param>
        /// <returns>添加用的Model</returns>
        public override Archive GetOnSiteMapperPushModel(Archive model, Archive dbModel, Archive paramModel, PushTargetInfoItemModel targetInfo, Node targetNode, Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false, bool? isAutoPush = default)
        {
            // Same resets as the on-site push, except that the author is always an empty string
            // and UndertakeOffice keeps its value.
            model.Content = paramModel.Content;
            //作者需要重置一下
            model.Author = string.Empty;
            //重置点击量
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            //重置历史表ID
            model.HistoryId = 0;
            model.ConfidentialityLevel = null;
            model.FileCategory = null;
            model.ConfidentialityPeriod = null;
            model.EmergencyLevel = null;
            model.ArchiveCategory = null;
            model.UndertakeOfficeId = null;

            return base.GetOnSiteMapperPushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, isAutoPush);
        }

        /// <summary>
        /// 得到跨站推送用的内容Model
        /// </summary>
        /// <param name="model">要添加的Model</param>
        /// <param name="dbModel">老对象</param>
        /// <param name="paramModel">来源Model</param>
        /// <param name="targetInfo">目标站点等推送信息</param>
        /// <param name="targetNode">目标栏目</param>
        /// <param name="sourceNode">来源栏目</param>
        /// <param name="administratorName">发布人的昵称</param>
        /// <param name="sentToTargetNodeDirectory">发布到哪个站点，栏目目录</param>
        /// <param name="sourceNodeDirectory">来源站点,栏目目录</param>
        /// <param name="isRePush">是否重复推送</param>
        /// <param name="isAutoPush">是否自动推送（如果是自动审核，是自动的）</param>
        /// <returns>添加用的Model</returns>
        public override Archive GetOutSitePushModel(Archive model, Archive dbModel, Archive paramModel, PushTargetInfoItemModel targetInfo, Node targetNode,
            Node sourceNode, string administratorName, string sentToTargetNodeDirectory, string sourceNodeDirectory, bool isRePush = false,
            int targetDataExchangeInterfaceId = default, bool? isAutoPush = default)
        {
            // The author comes from dbModel, the stored record, rather than from the source, so
            // dbModel must not be null here.
            model.Content = paramModel.Content;
            //作者需要重置一下
            model.Author = dbModel.Author;
            //重置点击量
            model.PcHits = 0;
            model.PadHits = 0;
            model.PhoneHits = 0;
            model.WeiXinHits = 0;
            //重置历史表ID
            model.HistoryId = 0;
            model.ConfidentialityLevel = null;
            model.FileCategory = null;
            model.ConfidentialityPeriod = null;
            model.EmergencyLevel = null;
            model.ArchiveCategory = null;
            model.UndertakeOfficeId = null;
            return base.GetOutSitePushModel(model, dbModel, paramModel, targetInfo, targetNode, sourceNode, administratorName, sentToTargetNodeDirectory, sourceNodeDirectory, isRePush, targetDataExchangeInterfaceId, isAutoPush);
        }

        /// <summary>
        /// 把路径替换以后的替换成完整路径（为了拿到数据时直接可以用）
        /// </summary>
        /// <param name="model"></param>
        public override void ReplaceFullPath(Archive model)
        {
            // With null or empty content the method returns at once, so FeaturedImage is left
            // unchanged as well.
            if (string.IsNullOrEmpty(model.Content))
            {
                return;
            }
            // The default site's URL is the prefix for every rewritten path;
            // GetSiteByDefaultSiteId is passed as a delegate rather than called here.
            var defaultSiteUrl = DradeZo.Modules.Common.Business.SiteHelper.GetDefaultSiteUrl(() => SiteLogic.GetSiteByDefaultSiteId());

            model.Content = Foundation.Utilities.PathHelper.ReplaceUploadPath(defaultSiteUrl, model.Content);

            // The featured image path is resolved through PathHelper.GetContentUrlAsync and then
            // appended to the site URL.
            if (!string.IsNullOrEmpty(model.FeaturedImage))
                model.FeaturedImage = defaultSiteUrl.AppendUrl(Foundation.Utilities.PathHelper.GetContentUrlAsync(model.FeaturedImage));

            model.Content = model.Content.Replace("data-powerurl=\"", "data-powerurl=\"" + defaultSiteUrl);
        }
        /// <summary>
        /// 内容是否相同(用于同步到自己的站点时是不是要重发)
        /// </summary>
        /// <param name="newModel"></param>
        /// <param name="sourceModel">数据库中的对象</param>
        /// <returns></returns>
        public override bool IsSameContent(Archive newModel, Archive sourceModel)
        {
            // Both models are changed in place: a null Content becomes an empty string, so the
            // comparisons below never see null.
            newModel.Content = newModel.Content ?? string.Empty;
            sourceModel.Content = sourceModel.Content ?? string.Empty;
            // When the stored record has a positive UserId, the bodies are compared after
            // RemoveHtml is applied to each side; otherwise the raw strings must match exactly.
            // Both branches also require the base comparison to pass.
            if (sourceModel.UserId > 0)
            {
                return base.IsSameContent(newModel, sourceModel) &&
                        string.Equals(newModel.Content.RemoveHtml(), sourceModel.Content.RemoveHtml());
            }
            else
            {
                return base.IsSameContent(newModel, sourceModel) &&
                   string.Equals(newModel.Content, sourceModel.Content);
            }
        }

        protected override IEnumerable<Foundation.History.BaseHistory> GetHistoriesById(int contentId)
        {
            // Matches on SourceId, the field that Add fills with the archive's ContentId.
            return archiveHistoryLogic.GetMany(h => h.SourceId == contentId);
        }
        protected override DeletedRecordType GetDeletedRecordType()
        {
            // Deletions from this class are recorded under Archive.
            return DeletedRecordType.Archive;
        }
    }
}
