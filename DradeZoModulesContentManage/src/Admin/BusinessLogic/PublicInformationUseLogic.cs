/*
 * Business logic for creating and editing public-information content. It reuses the shared content
 * push base class and adds two things: assigning ContentId on insert and preparing an entity for
 * reuse. Add computes the primary key under a process-wide lock and then delegates to the base
 * insert. GetModifyUseModel copies the editable text fields from a submitted model onto an
 * existing entity and clears its counters.
 */
#pragma warning disable 1591

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
	using Microsoft.Extensions.DependencyInjection;
	using Microsoft.Extensions.Logging;
	using DradeZo.Foundation.Data;
	using DradeZo.Foundation.Logging;
	using DradeZo.Foundation.Mvc;
	using DradeZo.Foundation.Power;
	using DradeZo.Foundation.Principal;
	using DradeZo.Foundation.Provider;
	using DradeZo.Foundation.RabbitMQ;
	using DradeZo.Infrastructure.FulltextSearch.IndexManage;
	using DradeZo.Modules.Administration.Admin.BusinessLogic;
	using DradeZo.Modules.Common.Admin.BusinessLogic;
	using DradeZo.Modules.ContentManage.Business;
	using DradeZo.Modules.ContentManage.Data;
	using DradeZo.Modules.ContentManage.Models;
	using DradeZo.Modules.ContentManage.Utilities;
	using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
	using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
	using DradeZo.Foundation.Web;

	public class PublicInformationUseLogic : BaseContentPushLogic<PublicInformation>
	{
		public PublicInformationUseLogic(
			GenericRepository<PublicInformation, ContentManageDbContext> repository,
			DataExchangeInterfaceLogic dataExchangeInterfaceLogic,
			ArticleNotApproveOpinionLogic articleNotApproveOpinionLogic,
			ContentNotApproveOpinionLogic contentNotApproveOpinionLogic,
			PhotoNotApproveOpinionLogic photoNotApproveOpinionLogic,
			VideoNotApproveOpinionLogic videoNotApproveOpinionLogic,
			DispatchDepartmentLogic dispatchDepartmentLogic,
			PublicInformationNotApproveOpinionLogic publicInformationNotApproveOpinionLogic,
			ArchiveNotApproveOpinionLogic archiveNotApproveOpinionLogic,
			NodeLogic contentNodeLogic,
			ContentMoldLogic contentMoldLogic,
			SiteLogic siteLogic,
			ArticleLogic articleLogic,
			PhotoHistoryLogic photoHistoryLogic,
			NodePermissionSetLogic nodePermissionSetLogic,
			VideoLogic videoLogic,
			PublicInformationLogic publicInformationLogic,
			ArchiveLogic archiveLogic,
			ContentExtendFieldLogic contentExtendFieldLogic,
			PhotoLogic photoLogic,
			ContentLogic contentLogic,
			NodeReferenceRelationLogic nodeReferenceRelationLogic,
			BaseContentLogic<PublicInformation> baseContentLogicPhoto,
			RabbitMQHelper rabbitMQHelper,
			ContentRouteUrlHelperExtend contentRouteUrlHelperExtend,
			NoticeRemindHelper noticeRemindHelper,
			DeletedInfoRecorder deletedInfoRecorder,
			IManagerProvider managerProvider,
			NotificationManager notificationManager,
			IUrlCacheKeyProvider urlCacheKeyProvider,
			IMessageManagerProvider messageManagerProvider,
			IIndexInstructionProviderFactory indexInstructionProviderFactory,
			IPowerCache powerCache,
			ILogger<PublicInformationUseLogic> logger,
			IDataBaseOutputCacheProvider dataBaseOutputCacheProvider,
			IContentManageProvider contentManageProvider,
			AdministratorLogic administratorLogic,
			ISiteProvider siteProvider,
			WebApiHelper webApiHelper,
			IServiceScopeFactory serviceScopeFactory,
			NodeInformationPermissionHelper nodeInformationPermissionHelper,
			GlobalDepartmentCategoryLogic departmentCategoryLogic) :
			base(repository, dataExchangeInterfaceLogic, articleNotApproveOpinionLogic, contentNotApproveOpinionLogic,
				photoNotApproveOpinionLogic, videoNotApproveOpinionLogic, dispatchDepartmentLogic,
				publicInformationNotApproveOpinionLogic, archiveNotApproveOpinionLogic, contentNodeLogic, contentMoldLogic,
				siteLogic, articleLogic, nodePermissionSetLogic, videoLogic, publicInformationLogic, archiveLogic,
				contentExtendFieldLogic, photoLogic, contentLogic, nodeReferenceRelationLogic, baseContentLogicPhoto, rabbitMQHelper,
				contentRouteUrlHelperExtend, noticeRemindHelper, deletedInfoRecorder, managerProvider, notificationManager,
				urlCacheKeyProvider, messageManagerProvider, indexInstructionProviderFactory, powerCache, logger,
				dataBaseOutputCacheProvider, administratorLogic, siteProvider, webApiHelper,
				serviceScopeFactory, nodeInformationPermissionHelper, departmentCategoryLogic)
		{
		}

		/// <summary>
		/// Static, so one lock is shared by every instance in the process. Instances created per
		/// request therefore still serialize key computation with each other.
		/// </summary>
		private static readonly object Locker = new object();

		public override void Add(PublicInformation entity)
		{
			lock (Locker)
			{
				// The ContentId is read from the repository and assigned while the lock is held,
				// and the insert also runs inside it. Without this, two concurrent adds could
				// compute the same key before either is saved.
				entity.ContentId = AddHelpers.GetCurrentMaxPrimaryKey<PublicInformation>(Repository, null, o => o.ContentId);
				base.Add(entity);
			}
		}

		/// <summary>
		/// 获取修改后的实体对象
		/// </summary>
		public override PublicInformation GetModifyUseModel(PublicInformation contentModel, PublicInformation model)
		{
			// Writes the filtered title back onto the incoming model as well, so the caller's
			// model is also changed.
			model.Title = FilterTitleSpecialCharacters(model.Title);

			// Mutates and returns contentModel itself. Only the title, subheading, full title and
			// content come from model; other fields keep their existing values.
			contentModel.Title = model.Title;
			contentModel.Subheading = model.Subheading;
			contentModel.TitleIntact = model.TitleIntact;

			contentModel.Content = model.Content;
			// Weibo pushing is turned off for the reused entity regardless of what it was before.
			contentModel.PushToWeibo = false;

			// All four hit counters start again from zero.
			contentModel.PcHits = 0;
			contentModel.PadHits = 0;
			contentModel.PhoneHits = 0;
			contentModel.WeiXinHits = 0;
			return contentModel;
		}
	}
}
#pragma warning restore 1591
