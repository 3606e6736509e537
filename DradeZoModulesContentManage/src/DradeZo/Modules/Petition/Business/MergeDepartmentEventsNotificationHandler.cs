/*
 * Reacts to a department merge notification by moving records from the old department id to the
 * new one. Both departments are looked up through the global department provider, and records are
 * reassigned only when the two report the same site. Articles, photos, videos, contents and public
 * information entries are each bulk-updated in turn by their own BatchUpdate call, and nodes are
 * updated after them.
 */
using MediatR;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Business.Notifications;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Threading;
using System.Threading.Tasks;
using Models = DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.Petition.Business
{
	public class MergeDepartmentEventsNotificationHandler : INotificationHandler<MergeDepartmentNotification>
	{
		private readonly ArticleLogic articleLogic;
		private readonly PhotoLogic photoLogic;
		private readonly VideoLogic videoLogic;
		private readonly ContentLogic contentLogic;
		private readonly PublicInformationLogic publicInformationLogic;
		private readonly NodeLogic nodeLogic;
		private readonly IGlobalDepartmentProvider globalDepartmentProvider;

		public MergeDepartmentEventsNotificationHandler(
			ArticleLogic articleLogic,
			PhotoLogic photoLogic,
			VideoLogic videoLogic,
			ContentLogic contentLogic,
			PublicInformationLogic publicInformationLogic,
			NodeLogic nodeLogic,
			IGlobalDepartmentProvider globalDepartmentProvider)
		{
			this.articleLogic = articleLogic;
			this.photoLogic = photoLogic;
			this.videoLogic = videoLogic;
			this.contentLogic = contentLogic;
			this.publicInformationLogic = publicInformationLogic;
			this.nodeLogic = nodeLogic;
			this.globalDepartmentProvider = globalDepartmentProvider;
		}

		public Task Handle(MergeDepartmentNotification notification, System.Threading.CancellationToken cancellationToken)
		{
			int oldId = notification.DepartmentId;
			int newId = notification.NewId;

			var oldG = globalDepartmentProvider.GetGlobalDepartmentById(oldId);
			var newG = globalDepartmentProvider.GetGlobalDepartmentById(newId);
			// Example: merging department 5 into 9, where both are on site 2, rewrites every
			// DepartmentId 5 to 9. If department 9 were on site 3, the handler would return
			// without changing anything.
			if (oldG.SiteId == newG.SiteId)
			{
				//更新文档
				this.articleLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Article { DepartmentId = newId });
				this.photoLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Photo { DepartmentId = newId });
				this.videoLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Video { DepartmentId = newId });
				this.contentLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Content { DepartmentId = newId });
				this.publicInformationLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.PublicInformation
				{ DepartmentId = newId });

				// Nodes get the same old-to-new mapping after all the content tables.
				this.nodeLogic.BatchUpdate(o => o.DepartmentId == oldId, o => new Models.Node { DepartmentId = newId });
			}

			return Task.CompletedTask;
		}
	}
}
