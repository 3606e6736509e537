/*
 * Business logic for reusing Content items, built on BaseContentPushLogic<Content>. Its
 * constructor takes the same dependencies as ContentPushLogic minus the history logic, and
 * forwards them all to the base. Add assigns the primary key under a class-wide static lock and
 * writes no history row. GetModifyUseModel copies the submitted titles onto the generated model
 * and resets its counters.
 */
using System.Linq.Expressions;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.WebGrid;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Models;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Principal;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.Extensions.DependencyInjection;
using DradeZo.Foundation.Power;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 信息使用业务逻辑
    /// </summary>
    public class ContentUseLogic :
        BaseContentPushLogic<Content>
    {
        /// <summary>
        /// Every argument is forwarded to the base unchanged, and this class stores none of them.
        /// </summary>
        public ContentUseLogic(GenericRepository<Content, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, ArticleLogic articleLogic, NodePermissionSetLogic nodePermissionSetLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Content> baseContentLogicContent, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<ContentPushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicContent, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
        }

        /// <summary>
        /// Static, so all ContentUseLogic instances share it. It is a different object from the
        /// lock in ContentPushLogic.
        /// </summary>
        private readonly static object Locker = new object();

        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="entity">待添加的实体</param>
        public override void Add(Content entity)
        {
            // The key lookup and the insert share one lock, so two adds through this class cannot
            // be given the same key.
            lock (Locker)
            {
                // The new ContentId is computed from the ContentId values already in the
                // repository.
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<Content>(Repository, null, o => o.ContentId);
                // Runs inside the lock, so the key cannot be taken by another add in this class
                // before the insert.
                base.Add(entity);
            }
        }

        #region 生成信息

        /// <summary>
        /// 获取生成信息的Model
        /// </summary>
        /// <param name="contentModel">某一模型数据</param>
        /// <param name="model">提交过来的参数</param>
        /// <returns></returns>
        public override Content GetModifyUseModel(Content contentModel, Content model)
        {
            // The title is filtered without an emptiness check, unlike the push model.
            model.Title = FilterTitleSpecialCharacters(model.Title);
            contentModel.Title = model.Title;
            // Subheading and TitleIntact are overwritten even with null, with no fallback to the
            // current value. For example, a submitted null Subheading replaces a current "A".
            contentModel.Subheading = model.Subheading;
            contentModel.TitleIntact = model.TitleIntact;
            // The generated copy starts with the Weibo flag cleared and all four hit counters set
            // to zero.
            contentModel.PushToWeibo = false;
            contentModel.PcHits = 0;
            contentModel.PadHits = 0;
            contentModel.PhoneHits = 0;
            contentModel.WeiXinHits = 0;
            return contentModel;
        }

        #endregion 生成信息
    }
}
