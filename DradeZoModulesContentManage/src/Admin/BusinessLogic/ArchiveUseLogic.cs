/*
 * Provides the archive "information use" path on top of BaseContentPushLogic<Archive>, adding only
 * two overrides to what the base does. Add assigns the next ContentId and inserts the row while
 * holding a lock shared by all instances of this class, so new archives added here get distinct
 * keys. GetModifyUseModel refreshes an existing copy from a source model, copying its text fields
 * as they stand and resetting the Weibo flag and the hit counters. The class keeps no fields of
 * its own; the repository, site logic and title filter it uses come from the base.
 */
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Foundation.Web;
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

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 信息使用  
    /// </summary>
    public class ArchiveUseLogic : BaseContentPushLogic<Archive>
    {
        /// <summary>
        /// The constructor body is empty; dependencies are passed to the base constructor, which
        /// holds them for the inherited members used below.
        /// </summary>
        public ArchiveUseLogic(GenericRepository<Archive, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
            ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
            PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
            DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
            ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic,
            ArticleLogic articleLogic, PhotoHistoryLogic photoHistoryLogic, NodePermissionSetLogic nodePermissionSetLogic,
            VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic,
            PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Archive> baseContentLogicPhoto, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
            NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder
        , IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, DradeZo.Infrastructure.FulltextSearch.IndexManage.IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache
        , ILogger<ArchiveUseLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider
        , IContentManageProvider contentManageProvider, AdministratorLogic administratorLogic
        , ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper
        , DradeZo.Modules.DepartmentManage.Admin.BusinessLogic.GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic,
                videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic,
                contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic,
                archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicPhoto, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder,
                managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic
                , siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
        }
        #region 重写基类方法

        /// <summary>
        /// Static, so one lock is shared by every instance of this class. It is separate from
        /// ArchivePushLogic's lock.
        /// </summary>
        private static readonly object Locker = new object();

        /// <summary>
        /// The same entity object carries the assigned ContentId after the call, so callers can
        /// read the new key from it once Add returns.
        /// </summary>
        public override void Add(Archive entity)
        {
            // The key read and the insert share one lock so concurrent adds from this class cannot
            // take the same ContentId. Unlike ArchivePushLogic.Add, no history entry is written.
            lock (Locker)
            {
                //基类不知道ContentId字段，必须自行赋值
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);
                // base.Add has to stay inside the lock: if it ran after the lock was released, a
                // second add from this class could read the same maximum key before this row
                // exists.
                base.Add(entity);
            }
        }

        /// <summary>
        /// 得到信息使用时的Model
        /// </summary>
        /// <param name="contentModel">要添加的Model</param>
        /// <param name="model">来源Model</param>
        /// <returns>添加用的Model</returns>
        public override Archive GetModifyUseModel(Archive contentModel, Archive model)
        {

            // The filtered title is written back to model as well. Subheading and TitleIntact are
            // copied even when null, unlike GetModifyPushModel, which keeps the existing values.
            model.Title = FilterTitleSpecialCharacters(model.Title);
            contentModel.Title = model.Title;
            // Example: with model.Subheading null and contentModel.Subheading "A", the copy ends
            // up with null here, while GetModifyPushModel would keep "A".
            contentModel.Subheading = model.Subheading;
            contentModel.TitleIntact = model.TitleIntact;
            // Content is taken over as it is; no upload path rewriting or HTML comparison happens
            // in this method.
            contentModel.Content = model.Content;
            //同步的过来的不需要推送到微博
            contentModel.PushToWeibo = false;
            //重置点击量
            contentModel.PcHits = 0;
            // All four channel counters are zeroed so the reused copy starts without the source's
            // hits.
            contentModel.PadHits = 0;
            contentModel.PhoneHits = 0;
            contentModel.WeiXinHits = 0;
            // The method changes and returns the same contentModel instance, so a caller holding
            // that reference already sees the update; model is altered too, through its Title.
            return contentModel;
        }
        #endregion
    }
}
