/*
 * Serves two admin actions. One lists content that this site pushed into other sites' nodes or
 * that arrived through another site's model interface. The other sends pending-audit reminders.
 * GetMoldContentList adds request filters one by one to a LINQ predicate and has Logic page the
 * results. It then fills in inputter and nickname through baseContentLogicTModel and wraps the
 * list with per-row operation permissions. SendNoticeRemindActualAndVirtual gets a reminder from
 * Logic and keeps it in NoticeRemindModel. It then sends each administrator a copy with the nodes
 * they cannot audit removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using System.Web;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Foundation.WebGrid;
using DradeZo.Foundation.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Linq.Expressions;
using DradeZo.Foundation.Search;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Foundation.Compatible;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	/// <typeparam name="TModel">实现了IContent接口的模型对应的Entity</typeparam>
	/// <typeparam name="TLogic">TModel对应的BusinessLogic</typeparam>
	/// <typeparam name="TBaseContentLogic">继承BaseContentLogic的TModel对应的逻辑类</typeparam>
	public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
		where TModel : class, IContent, new()
		where TLogic : BaseContentPushLogic<TModel>
		where TBaseContentLogic :BaseContentLogic<TModel>
	{
		/// <summary>
		/// 待审核提醒（最近一次发送的）
		/// </summary>
		private DradeZo.Foundation.Mvc.NoticeRemindModel NoticeRemindModel { get; set; }

		#region Admin

		/// <summary>
		/// 获取指定栏目下的待推送内容
		/// </summary>
		[NotSiteConstraintDataPurview]
		[HttpPost, ValidateAntiForgeryToken]
		public virtual ActionResult GetMoldContentList(PageSearchParameters searchParameters, int? nodeId, int? pushstatus, int? sourceid, string pushsource, string isstatisticspage, ICollection<string> gridActionPurviews,int? categoryId)
		{
			#region
			// A zero or negative sourceid counts as absent, so the source filter below is skipped.
			if (sourceid.HasValue && sourceid.Value<=0)
			{
				sourceid = null;
			}
			#endregion

			// Base filter with two cases: content whose source is this site but which belongs to
			// another site's node with no interface, or content whose external source is this
			// site, sent through an interface and not placed in a node.
			Expression<Func<TModel, bool>> predicate = x =>
										((x.SourceSiteId == SiteContext.Current.SiteId
										&& x.SiteInterfaceTargetSiteId > 0 && x.BelongSiteId > 0
										&& x.BelongSiteId != SiteContext.Current.SiteId
										&& x.SiteInterfaceId == null
										)   //非本站栏目推送

										||
										(x.ExternalSourceSiteId == SiteContext.Current.SiteId && x.SiteInterfaceId > 0 && x.NodeId == null)); //非本站模型接口推送

			// The cases mix Status and SourceNodeStatus values; a pushstatus matching none of them
			// adds no status filter.
			if (pushstatus.HasValue)
			{
				switch (pushstatus)
				{
					case (int)Status.NotApprove:
						predicate = predicate.And(x => x.Status == Status.NotApprove);
						break;
					case (int)Status.ApproveWait:
						predicate = predicate.And(x => x.Status == Status.ApproveWait);
						break;
					case (int)Status.Approve:
						predicate = predicate.And(x => x.Status == Status.Approve || x.Status == Status.Approve);
						break;
					// The source-side waiting state matches both PendingAudit and Audit.
					case (int)SourceNodeStatus.SourceWait:
						predicate = predicate.And(x => x.Status == Status.PendingAudit || x.Status == Status.Audit);
						break;
					case (int)SourceNodeStatus.SourceRefused:
						predicate = predicate.And(x => x.Status == Status.NotApprove || x.Status == Status.NotApprove);
						break;
				}
			}

			if (sourceid.HasValue && sourceid.Value > 0)
			{
				// Keeps items copied from the given source content and leaves out that source
				// content itself.
				predicate = predicate.And(x => x.SourceId == sourceid && x.ContentId != sourceid);
			}

			bool statisticspage = false;//统计信息页面
			if (!string.IsNullOrEmpty(Request.Get("isstatisticspage")) || !string.IsNullOrEmpty(isstatisticspage))
			{
				statisticspage = bool.Parse(Request.Get("isstatisticspage")) || bool.Parse(isstatisticspage);
			}

			// A category filter takes precedence over pushsource; if the category has no sites, no
			// site filter is added.
			if (categoryId.HasValue && categoryId.Value > 0)
			{
				var siteIds = siteLogic.GetMany(x => x.CategoryId == categoryId).Select(x => x.SiteId).ToList();
				if (siteIds != null && siteIds.Any())
				{
					predicate = predicate.And(x => siteIds.Contains(x.BelongSiteId.Value));
				}
			}
			else if (pushsource.IsNotNullOrEmpty() && pushsource.Contains("|"))
			{
				// pushsource has the form "<id>|0" for a belonging site or "<id>|1" for a site
				// interface, so "12|0" becomes BelongSiteId == 12; int.Parse throws if the rest is
				// not a number.
				if (pushsource.Contains("|0"))
				{
					var belongSiteId = int.Parse(pushsource.Replace("|0", string.Empty));
					predicate = predicate.And(x => x.BelongSiteId == belongSiteId);
				}
				else if (pushsource.Contains("|1"))
				{
					var siteInterfaceId = int.Parse(pushsource.Replace("|1", string.Empty));
					predicate = predicate.And(x => x.SiteInterfaceId == siteInterfaceId);
				}
			}

			// The first call takes only the parameters; the second folds them into the predicate
			// and returns the expression that replaces it.
			FormatsearchParameters(searchParameters);

			predicate = FormatsearchParameters(searchParameters, predicate);

			// Adds the status-bar rule only when Logic returns one.
			var rule = Logic.SetStatusBarTypeRule(searchParameters);

			if (rule != null)
			{
				predicate = predicate.And(rule);
			}

			// Set before the query below so the timeout applies to it.
			Logic.SetTimeoutForSearchContent(searchParameters);

			var pagedList = Logic.GetPagedListByComplexFilter(searchParameters, predicate);

			// Fills in inputter and then user nickname on the paged items before permissions are
			// worked out from them.
			pagedList = baseContentLogicTModel.ModifyInputterOfList(pagedList);

			pagedList = baseContentLogicTModel.SetUserNickNameOfList(pagedList);

			var purviews = GetOperateColumnPurviews(pagedList, gridActionPurviews);

			var gridResult = GridResult.Create(pagedList, purviews);

			// For an unpaged request the grid reports no pages and page 1.
			if (searchParameters.NotPage)
			{
				gridResult.PageCount = 0;
				gridResult.PageIndex = 1;
			}

			return gridResult;
		}

		#endregion


		#region Ajax

		/// <summary>
		///   通知待审核内容的审核者的现有待审核记录数量信息
		/// </summary>
		[HttpPost, ValidateAntiForgeryToken]
		public void SendNoticeRemindActualAndVirtual(TModel model, int currentAdministratorId)
		{
			// Content without a main node sends no reminder.
			if (model.NodeId.HasValue)
			{
				// Push-message text is kept only for NotApprove content; otherwise it is cleared
				// for every recipient.
				var includePushMessage = model.Status == Status.NotApprove;

				// The reminder covers the main node plus every virtual node.
				var nodeIds = new List<int> { model.NodeId.Value };

				//虚拟栏目ID集合
				if (model.VirtualNodeIds != null)
				{
					foreach (var virtualNodeId in model.VirtualNodeIds)
					{
						nodeIds.Add(virtualNodeId);
					}
				}

				var contentNoticeMessage = NotificationManager.NotifyContentLink(model.Title, Url.AdminAction("Details", new { id = model.ContentId, moduleName = ModuleName }), Url.AdminAction("navigation", "contenthome", "contentmanage")).ToHtmlString();

				// A null result means there is nothing to send.
				NoticeRemindModel = Logic.GetPendingAuditNoticeRemind(model, currentAdministratorId, SiteContext.Current.SiteId, contentNoticeMessage);

				if (NoticeRemindModel == null)
				{
					return;
				}

				foreach (var administratorId in NoticeRemindModel.AdministratorIds)
				{
					// A JSON round trip gives each administrator a separate copy, so text removed
					// for one recipient stays in the shared model for the next.
					var localNoticeRemindModel = Newtonsoft.Json.JsonConvert.DeserializeObject<NoticeRemindModel>(Newtonsoft.Json.JsonConvert.SerializeObject(NoticeRemindModel));

					// After the loop this holds the site of the last node in the list, and the
					// reminder is sent under that site.
					var belongSiteId = 1;

					var nodeCount = nodeIds.Count;

					foreach (var nodeId in nodeIds)
					{
						var belongNode = contentNodeLogic.GetEntity(x => x.NodeId == nodeId);

						belongSiteId = belongNode.SiteId;

						var administratorIdsHavePermission = nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", belongSiteId, new List<int?> { nodeId }, currentAdministratorId);
	
						// For each node this administrator cannot audit, the count drops and
						// "name，" is removed from every text. For example, with nodes A and B
						// where only A is allowed, nodeCount becomes 1 and "B，" is removed.
						if (!administratorIdsHavePermission.Contains(administratorId))
						{
							nodeCount--;

							var nodeName = belongNode.NodeName;

							localNoticeRemindModel.MailNoticeContent = localNoticeRemindModel.MailNoticeContent.Replace(nodeName + "，", string.Empty);

							localNoticeRemindModel.MessageNoticeContent = localNoticeRemindModel.MessageNoticeContent.Replace(nodeName + "，", string.Empty);

                            localNoticeRemindModel.PhoneMessageNoticeContent = localNoticeRemindModel.PhoneMessageNoticeContent.Replace(nodeName + "，", string.Empty);

                            localNoticeRemindModel.PushMessageNoticeContent = includePushMessage ? localNoticeRemindModel.PushMessageNoticeContent.Replace(nodeName + "，", string.Empty) : string.Empty;
						}
					}

					// An administrator who can audit none of the nodes gets nothing.
					if (nodeCount == 0)
					{
						continue;
					}

					var noticeConfig = ContentNoticeConfig.Instance;

					// Passes the total node count and the count this administrator can audit, for
					// example 2 and 1, so the template's count wording fits the trimmed text.
					localNoticeRemindModel.MailNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(localNoticeRemindModel.MailNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.MailNoticeTemplate, nodeIds.Count, nodeCount);

					localNoticeRemindModel.MessageNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(localNoticeRemindModel.MessageNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.MessageNoticeTemplate, nodeIds.Count, nodeCount);

                    localNoticeRemindModel.PhoneMessageNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(localNoticeRemindModel.PhoneMessageNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate, nodeIds.Count, nodeCount);

                    localNoticeRemindModel.PushMessageNoticeContent = includePushMessage ? BaseContentLogicHelper.ReplaceNoticeCount(localNoticeRemindModel.PushMessageNoticeContent, noticeConfig.PushNoticeRemindConfig.PushMessageNoticeTemplate, nodeIds.Count, nodeCount) : string.Empty;

					// Limits this copy to the one administrator it was trimmed for.
					localNoticeRemindModel.AdministratorIds = new List<int> { administratorId };

					//发送消息盒子、邮件、手机短信提醒
					noticeRemindHelper.SendNoticeRemind(localNoticeRemindModel, belongSiteId);

				}
			}
		}
		#endregion
	}
}
