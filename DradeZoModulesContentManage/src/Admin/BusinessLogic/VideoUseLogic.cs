/*
 * Builds on the generic content push logic for videos and changes only two things: how an edited
 * model is built, and how a new video gets its key. Edits copy every incoming field straight onto
 * the target model and reset the hit counters. Adds assign ContentId under this class's own lock.
 * Unlike VideoPushLogic, adding here writes no history record.
 */
using DradeZo.Modules.ContentManage.Utilities;
using DradeZo.Modules.ContentManage.Business;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Provider;
using DradeZo.Foundation.Utilities;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Business;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Power;
using DradeZo.Foundation.Principal;
using static DradeZo.Modules.ContentManage.Admin.ViewModels.PushTargetInfoModel;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.Extensions.DependencyInjection;
using System.Linq.Expressions;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.RabbitMQ;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Foundation.Mvc;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class VideoUseLogic : BaseContentPushLogic<Video>
    {
        /// <summary>
        /// Static, so it is shared by every instance of this class, but it is a separate object
        /// from the lock in VideoPushLogic. It serializes only the adds that go through this class.
        /// </summary>
        private static readonly object Locker = new object();

        #region Init

        /// <summary>
        /// Every dependency is forwarded to the base class, and this class keeps no fields of its
        /// own.
        /// </summary>
        public VideoUseLogic(GenericRepository<Video, ContentManageDbContext> repository, DataExchangeInterfaceLogic dataExchangeInterfaceLogic, ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic, ContentNotApproveOpinionLogic contentNotApproveOpinionLogic, PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic, VideoNotApproveOpinionLogic videoNotApproveOpinionLogic, DispatchDepartmentLogic dispatchDepartmentLogic, PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic, ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic, NodeLogic contentNodeLogic, ContentMoldLogic contentMoldLogic, SiteLogic siteLogic, ArticleLogic articleLogic, NodePermissionSetLogic nodePermissionSetLogic, VideoLogic videoLogic, PublicInformationLogic publicInformationLogic, ArchiveLogic archiveLogic, ContentExtendFieldLogic contentExtendFieldLogic, PhotoLogic photoLogic, ContentLogic contentLogic, NodeReferenceRelationLogic nodeReferenceRelationLogic, BaseContentLogic<Video> baseContentLogicPhoto, RabbitMQHelper rabbitMQHelper, ContentRouteUrlHelperExtend contentRouteUrlHelperExtend, NoticeRemindHelper noticeRemindHelper, DeletedInfoRecorder deletedInfoRecorder, IManagerProvider managerProvider, NotificationManager notificationManager, IUrlCacheKeyProvider urlCacheKeyProvider, IMessageManagerProvider messageManagerProvider, IIndexInstructionProviderFactory indexInstructionProviderFactory, IPowerCache powerCache, ILogger<VideoPushLogic> logger, IDataBaseOutputCacheProvider dataBaseOutputCacheProvider, AdministratorLogic administratorLogic, ISiteProvider siteProvider, WebApiHelper webApiHelper, IServiceScopeFactory serviceScopeFactory, NodeInformationPermissionHelper nodeInformationPermissionHelper, GlobalDepartmentCategoryLogic departmentCategoryLogic)
            : base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic, photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic, publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic, siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic, contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicPhoto, rabbitMQHelper, contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager, urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger, dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper, serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
        {
        }

        /// <summary>
        /// Unlike VideoPushLogic, every field is assigned directly, so a null Subheading,
        /// TitleIntact or Intro in the request clears the stored value. model.Title is also
        /// replaced in place by its filtered form. The target is returned with PushToWeibo cleared
        /// and all hit counters at zero.
        /// </summary>
        public override Video GetModifyUseModel(Video articleModel, Video model)
        {
            // 去除特殊字符
            model.Title = FilterTitleSpecialCharacters(model.Title);
            articleModel.Title = model.Title;
            articleModel.Subheading = model.Subheading;
            articleModel.TitleIntact = model.TitleIntact;
            articleModel.Intro = model.Intro;
            articleModel.VideoUrl = model.VideoUrl;
            articleModel.PushToWeibo = false; //重新推送
            articleModel.PcHits = 0;
            articleModel.PadHits = 0;
            articleModel.PhoneHits = 0;
            articleModel.WeiXinHits = 0;
            return articleModel;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="entity"></param>
        public override void Add(Video entity)
        {
            // The key lookup and insert happen under one lock, so two concurrent adds through this
            // class cannot read the same current key value.
            lock (Locker)
            {
                entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey(Repository, null, o => o.ContentId);

                base.Add(entity);
            }
        }
        #endregion
    }
}
