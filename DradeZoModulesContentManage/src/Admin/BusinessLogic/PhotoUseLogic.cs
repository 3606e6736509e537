/*
 * Shapes photo galleries for the platform side of a push and inserts them with a locked key
 * assignment. GetModifyUseModel copies the title fields from the incoming model onto the stored
 * one, resets the push and hit fields, and hands back the stored instance. Add assigns ContentId
 * and inserts under a lock private to this class. Everything else, including the push-model
 * methods that PhotoPushLogic overrides, comes unchanged from BaseContentPushLogic<Photo>, so
 * copies made here keep the base class's handling of authors, photo lists and tags.
 */
using AutoMapper;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Models;
using System.Linq.Expressions;
using DradeZo.Foundation.Search;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Utilities;
using Site = DradeZo.Modules.Common.Admin.BusinessLogic.SiteLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 推送到平台后图片数据逻辑类
    /// </summary>
    public class PhotoUseLogic : BaseContentPushLogic<Photo>
    {
        /// <summary>
        /// Every dependency goes straight to the base constructor; the class keeps no instance
        /// fields of its own, only the static Locker.
        /// </summary>
        public PhotoUseLogic(GenericRepository<Photo, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, Site siteLogic, ArticleLogic articleLogic, PhotoHistoryLogic photoHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Photo> baseContentLogicPhoto, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<PhotoPushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, IContentManageProvider contentManageProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, Modules.DepartmentManage.Admin.BusinessLogic.GlobalDepartmentCategoryLogic departmentCategoryLogic) : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicPhoto, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
        }

        /// <summary>
        /// Subheading and TitleIntact are overwritten even when the incoming values are null,
        /// unlike the push variant. Intro and photo fields stay as they are in articleModel.
        /// </summary>
        public override Photo GetModifyUseModel(Photo articleModel, Photo model)
        {
            // The filtered title is stored only on articleModel, so model.Title keeps its raw
            // value, unlike GetModifyPushModel, which writes the filtered title back to model too.
            articleModel.Title = FilterTitleSpecialCharacters(model.Title);
            articleModel.Subheading = model.Subheading;
            articleModel.TitleIntact = model.TitleIntact;
            articleModel.PushToWeibo = false;
            articleModel.Tags = null;
            // Tags and Weibo push are cleared and hit counters zeroed, so the platform copy starts
            // fresh.
            articleModel.PcHits = 0;
            articleModel.PadHits = 0;
            articleModel.PhoneHits = 0;
            articleModel.WeiXinHits = 0;

            // The same articleModel instance is changed in place and returned, so any other
            // reference the caller holds to it sees these edits too.
            return articleModel;
        }

        /// <summary>
        /// This is separate from PhotoPushLogic's Locker, so adds through the two classes do not
        /// wait on each other.
        /// </summary>
        private static readonly object Locker = new object();

        public override void Add(Photo entity)
        {
            // The key read and the insert share one lock, so concurrent Add calls here do not take
            // the same ContentId. No history entry is written, unlike in PhotoPushLogic.Add.
            lock (Locker)
            {
                // Any ContentId already set on the entity is overwritten here, so callers cannot
                // choose the key through this method.
                entity.ContentId = Repository.GetCurrentMaxPrimaryKey(null, o => o.ContentId);
                // If base.Add throws, the lock statement still releases Locker on the way out, and
                // the entity keeps the ContentId it was just given.
                base.Add(entity);
            }
        }
    }
}
