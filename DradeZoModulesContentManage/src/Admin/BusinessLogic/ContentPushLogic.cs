/*
 * Review and push business logic for the Content model, built on BaseContentPushLogic<Content>.
 * Add assigns the next primary key under a static lock and then writes a creation history row.
 * Modify records a history entry through ContentHistoryLogic before it hands the update to the
 * base class. GetModifyPushModel copies the submitted title fields onto the pushed model and
 * zeroes its counters. GetHistoriesById serves the base class's history lookups, and
 * GetDeletedRecordType labels deletions as Content.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Search;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using Microsoft.Extensions.Logging;
using System;
using DradeZo.Foundation.Principal;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Power;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 信息管理审核业务逻辑
    /// </summary>
    public class ContentPushLogic
        : BaseContentPushLogic<Content>, IAutomaticMatchingFilterConstraint<Content>
    {
        #region 构造函数---初始化数据

        /// <summary>
        /// The constructor forwards every dependency to the base except contentHistoryLogic. That
        /// one is kept in this class for Add, Modify and GetHistoriesById.
        /// </summary>
        public ContentPushLogic(GenericRepository<Content, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, ArticleLogic articleLogic, ContentHistoryLogic contentHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Content> baseContentLogicContent, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<ContentPushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicContent, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
            this.contentHistoryLogic = contentHistoryLogic;
        }

        #endregion 构造函数---初始化数据

        #region 添加信息

        /// <summary>
        /// Static, so all instances of this class share one lock object in the process.
        /// </summary>
        readonly static object Locker = new object();

        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="entity">待添加的实体</param>
        public override void Add(Content entity)
        {
            // The key lookup and the insert share one lock, so two adds through this class cannot
            // read the same current key before either one is saved.
            lock (Locker)
            {
                // The new ContentId is computed from the ContentId values already in the
                // repository.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<Content>(Repository, null, o => o.ContentId);
                // base.Add runs inside the lock with the key just assigned.
                base.Add(entity);
            }
            //增加历史信息
            ContentHistory history = new ContentHistory { SourceId = entity.ContentId, Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}", UserName = entity.Inputter, IpAddress = HttpContextTemp.Current == null ? "127.0.0.1" : IPHelper.GetClientIP(), SubmitTime = DateTime.Now };
            contentHistoryLogic.Add(history);

        }

        #endregion 添加信息

        #region 修改信息

        /// <summary>
        /// 信息管理历史表时间类接口，实现历史纪录的时间单一类
        /// </summary>
        private readonly ContentHistoryLogic contentHistoryLogic;

        /// <summary>
        /// 编辑信息
        /// </summary>
        /// <param name="content">待修改的实体</param>
        /// <remarks></remarks>
        public override void Modify(Content content)
        {
            // History is created from the incoming content before base.Modify runs, so it is
            // recorded ahead of the saved update.
            contentHistoryLogic.Create(content);
            base.Modify(content);
        }

        #endregion 修改信息

        #region 条件约束器，自定义过滤条件

        /// <summary>
        /// 条件约束器，自定义过滤条件
        /// </summary>
        /// <param name="rule">过滤条件</param>
        /// <returns>表达式</returns>
        public Expression<Func<Content, bool>> CustomFilterExpression(ConstraintRule rule)
        {
            // No Content-specific constraint is built: this method returns null for every rule.
            Expression<Func<Content, bool>> exp = null;

            return exp;
        }

        #endregion 条件约束器，自定义过滤条件

        #region 获取推送的model

        /// <summary>
        /// 获取修改推送信息的Model
        /// </summary>
        /// <param name="contentModel">某一模型数据</param>
        /// <param name="contentDbModel">数据库中的实体</param>
        /// <param name="model">提交过来的参数</param>
        /// <returns></returns>
        public override Content GetModifyPushModel(Content contentModel, Content contentDbModel, Content model)
        {
            // Only a non-empty title goes through the special-character filter. A null or empty
            // title is copied as it is.
            if (!string.IsNullOrEmpty(model.Title))
            {
                model.Title = FilterTitleSpecialCharacters(model.Title);
            }
            // Title and LinkUrl are always overwritten, even with null. Subheading and TitleIntact
            // keep their current value when the submitted one is null. For example, a submitted
            // null Subheading with a current "A" leaves "A".
            contentModel.Title = model.Title;
            contentModel.Subheading = model.Subheading ?? contentModel.Subheading;
            contentModel.TitleIntact = model.TitleIntact ?? contentModel.TitleIntact;
            contentModel.LinkUrl = model.LinkUrl;

            //推送信息
            contentModel.PushToWeibo = false;
            // The pushed copy starts with the Weibo flag cleared and all four hit counters set to
            // zero.
            contentModel.PcHits = 0;
            contentModel.PadHits = 0;
            contentModel.PhoneHits = 0;
            contentModel.WeiXinHits = 0;
            return contentModel;
        }

        /// <summary>
        /// 根据模型Id获取模型历史记录
        /// </summary>
        /// <param name="contentId"></param>
        /// <returns></returns>
        protected override IEnumerable<BaseHistory> GetHistoriesById(int contentId)
        {
            // Histories are matched on SourceId, the same key that Add writes.
            return contentHistoryLogic.GetMany(h => h.SourceId == contentId);
        }

        /// <summary>
        /// 获取删除信息的类型
        /// </summary>
        /// <returns></returns>
        protected override DeletedRecordType GetDeletedRecordType()
        {
            // Deletions from this logic are recorded under Content.
            return DeletedRecordType.Content;
        }

        #endregion 获取推送的model


    }

}
