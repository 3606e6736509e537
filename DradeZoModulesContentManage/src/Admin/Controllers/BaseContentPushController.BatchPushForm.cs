/*
 * Prepares the batch push or report form. It takes the selected content ids from model binding, or
 * from a JSON array stored in session under the cacheKey query value, and drops items that are
 * archived or not approved. It then looks up the node of the matching content and that node's mold
 * type to build the page title. The form is shown with a new model preset to that node.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	/// <summary>
	/// 批量推送、报送信息控制器
	/// </summary>
	public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
		where TModel : class, IContent, new()
		where TLogic : BusinessLogic.BaseContentPushLogic<TModel>
		where TBaseContentLogic : BaseContentLogic<TModel>
	{
		/// <summary>
		/// 批量推送、报送信息
		/// </summary>
		/// <param name="ids">不可信的信息标识集合</param>
		/// <param name="moldId">模型ID</param>
		[HttpGet]
		public virtual ActionResult BatchPush(ICollection<int> ids, int moldId)
		{
			// An anonymous object is used so the reassignment below keeps the same shape.
			var cond = new
			{
				ids
			};

			var cacheKey = Request.Get("cacheKey");
			if (!string.IsNullOrEmpty(cacheKey))
			{
				// When the session entry exists, its ids replace the bound ids completely.
				var sessionString = HttpContext.Session.GetString(cacheKey);
				if (sessionString != null)
				{
					cond = new
					{
						ids = JsonConvert.DeserializeObject<ICollection<int>>(sessionString),//不可信的集合
					};
					if (cond.ids != null && cond.ids.Any())
					{
						ViewBag.Ids = JsonConvert.SerializeObject(cond.ids);
					}
				}
			}
			// An empty selection ends here with an error.
			if (cond.ids.Count <= 0)
			{
				return Error("请选择需要操作的信息。");
			}

			ViewBag.EditState = EditState.Create;
			ViewBag.ControllerName = "BaseContentPush";

			//选中信息所属栏目
			var nodeId = Logic.GetMany(t => cond.ids.Contains(t.ContentId)).Select(t => t.NodeId).Distinct().ToList()[0];

			//已审核可以报送;未归档可以推送
			var PushData = Logic.GetMany(c => (c.Archived || (int)c.Status != (int)Status.Approve) && cond.ids.Contains(c.ContentId)).Select(t => t.ContentId).ToList();
			// Example: with 5 selected ids of which 2 are archived, those 2 are removed and 3
			// remain; if all 5 are excluded, the error below is returned instead.
			if (PushData.Count > 0)
			{
				if (PushData.Count >= cond.ids.Count)
				{
					return Error("选择的信息都是已归档或未" + TypeExtensions.GetDisplayName(typeof(Status), Status.Approve.ToString()) + "的信息！");
				}
				else
				{
					// This removes items from cond.ids in place, so later steps see only eligible
					// ids.
					PushData.ForEach(u => cond.ids.Remove(u));
				}
			}

			//选中栏目所属模型
			var modelId = contentNodeLogic.GetEntity(t => t.NodeId == nodeId)?.MoldId;
			var moldType = modelId == null ? null : contentMoldLogic.GetEntity(x => x.MoldId == modelId.Value)?.MoldType;

			ViewBag.MoldType = moldType;
			// A missing sourcetype defaults to "2", which titles the page as push; any other
			// number titles it as report.
			ViewBag.SourceType = HttpRequestBaseExtension.Get(Request, "sourcetype") == null ? 2.ToString() : HttpRequestBaseExtension.Get(Request, "sourcetype");
			if (ViewBag.PageTitle == null)
			{
				var sourceType = Convert.ToInt32(ViewBag.SourceType) == 2 ? "推送" : "报送";
				var menuName = moldType == null ? string.Empty : TypeExtensions.GetDisplayName(typeof(MoldType), moldType.ToString());
				ViewBag.PageTitle = $"批量{sourceType}{menuName}";
				ViewBag.ModelDisplayName = $"批量{sourceType}{menuName}";
			}
			ViewBag.DefaultSiteId = siteLogic.GetDefaultSite().SiteId;
			ViewBag.EditState = EditState.Create;
			// This replaces the JSON string set earlier with the filtered collection.
			ViewBag.Ids = cond.ids;
			return GetViewResult(null, "BatchPush", new TModel
			{
				NodeId = nodeId
			}, SuperordinateId);
		}
	}
}
