using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Compatible;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Microsoft.AspNetCore.Http;
using AutoMapper;

#if NETCOREAPP3_0   || NETCOREAPP3_1
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Security;
using DradeZo.Modules.ContentManage.Admin.Models;
#else
#endif

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
	public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>, ICustomSourceSiteIdConstraint<TModel>
		where TModel : class, IContent, new()
		where TLogic : BaseContentPushLogic<TModel>
		where TBaseContentLogic : BaseContentLogic<TModel>
	{
		/// <summary>
		/// 重新推送
		/// </summary>
		/// <returns></returns>
		[ModifyAction]
		[ValidateAntiForgeryToken]
		[HttpPost]
		public virtual ActionResult RePush(TModel model, PushViewModel pushViewModel)
		{
			ViewBag.PushStatus = Request.Get("pushstatus") ?? AllPushed;

			model.Title = model.Title.Replace("&lt;", "＜")
				.Replace("&gt;", "＞")
				.Replace("&amp;", "&");
			model.CreateTime = DateTime.Now;
			if(model.Subheading!=null)
			{
				model.Subheading = model.Subheading.Replace("&lt;", "＜")
				.Replace("&gt;", "＞")
				.Replace("&amp;", "&");
			}
			if(model.TitleIntact != null)
			{
				model.TitleIntact = model.TitleIntact.Replace("&lt;", "＜")
				.Replace("&gt;", "＞")
				.Replace("&amp;", "&");
			}
			var dbModel = Logic.GetEntityAsNoTracking(model.ContentId);

            Logic.ComputeElementQuantity(model);//推送的时候需要计算下时间属性
			var config = new MapperConfiguration(cfg => cfg.CreateMap<TModel, TModel>());
			var mapper = config.CreateMapper();
			var mapperModel=mapper.Map<TModel, TModel>(dbModel);
			if(mapperModel.ContentCollectionTrackList==null||mapperModel.ContentCollectionTrackList.Count==0)
			{
				mapperModel.ContentCollectionTrackList = null;
			}
			if(mapperModel.ContentNotApproveOpinionList == null || mapperModel.ContentNotApproveOpinionList.Count == 0)
			{
				mapperModel.ContentNotApproveOpinionList = null;
			}
			if(mapperModel.ContentAuditProcessNotApproveOpinionList == null || mapperModel.ContentAuditProcessNotApproveOpinionList.Count == 0)
			{
				mapperModel.ContentAuditProcessNotApproveOpinionList = null;
			}
			var sourceNode = GetSourceNode(dbModel);//获取源节点
			var pushType = RePushType.RePush;
			var targetInfo = Logic.GetPushTargetInfo(pushViewModel);//获取目标信息
			var loginAdminName = SiteContext.Current.Admin.AdministratorName;

#region 判断报送类型
			if(targetInfo != null && targetInfo.TargetIntos != null && targetInfo.TargetIntos.Any())
			{
				if(targetInfo.TargetIntos != null && targetInfo.TargetIntos.Any())
				{
					if(targetInfo.TargetIntos.Count == 1)
					{
						if(targetInfo.TargetIntos.First().NodeId == dbModel.SiteInterfaceTargetNodeId)
						{
							pushType = RePushType.RePush;
						}
						else if(targetInfo.TargetIntos.First().NodeId != dbModel.SiteInterfaceTargetNodeId)
						{
							pushType = RePushType.DeleteAndAdd;
						}
					}
					else if(targetInfo.TargetIntos.Count > 1)
					{
						if(targetInfo.TargetIntos.Exists(x => x.NodeId == dbModel.SiteInterfaceTargetNodeId))
						{
							pushType = RePushType.RePushAndAdd;
						}
						else
						{
							pushType = RePushType.DeleteAndAdd;
						}
					}
				}
			}
			#endregion
			if(pushType == RePushType.RePush || pushType == RePushType.RePushAndAdd)
			{
				bool pushSucceeded = true;
				if(dbModel.NodeId > 0 && dbModel.BelongSiteId > 0)
				{
					mapperModel = Logic.GetOnSitePushModel(
						mapperModel,
						dbModel,
						model,
						null,
						null,
						sourceNode,
						loginAdminName,
						string.Empty,
						string.Empty,
						true,
						false);
					mapperModel.AutoSync = Logic.IsSameContent(mapperModel, dbModel);
					mapperModel.PushState = PushState.Doing;
					try
					{
						Logic.Modify(mapperModel);
						var nodeModel = contentNodeLogic.GetEntity(x => x.NodeId == mapperModel.NodeId);//获取节点
						var moldName = model.GetType().Name;
						switch(moldName)
						{
							case "Article":
								articleLogic.UpdateArticleAnyPendingAuditComment(mapperModel.ContentId);
								break;
							default:
								break;
						}
                        Logic.SetNodeExistsPendingAudit(mapperModel, nodeModel, dbModel);
                        Logic.SendNoticeRemindActualAndVirtual(mapperModel,SiteContext.Current.Admin.AdministratorInfo.AdministratorId,SiteContext.Current.SiteId);
						if(mapperModel.IsApprove())//如果已经审核
						{
							baseContentLogicHelper.DeleteContentCache(mapperModel);//修改后清除缓存 
																				   //清除缓存后如果文章配了静态页面生成策略则重新添加一次子任务（目的仍为生成静态页面）
							if(baseContentLogicTModel.IsContentAddStaticHtml(mapperModel))//判断该栏目生成策略
							{
								staticHtmlContentHelper.Add(mapperModel, "推/报送{MoldName}", SiteContext.Current.SiteId);
							}
						}
						pushSucceeded = true;
					}
					catch(Exception ee)
					{
						var sourceTypeName = typeof(SourceType).GetDisplayName(mapperModel.SourceType.ToString());
						logger.AddFileLogByAsync(ee, $"修改重新{sourceTypeName}到本站群失败:{ee.Message}，DateTime:{DateTime.Now},Title:{mapperModel.Title}");
						pushSucceeded = false;
					}
				}
				else if(dbModel.SiteInterfaceId > 0)
				{
					var dataExchangeInterfaceSite = dataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == dbModel.SiteInterfaceId);
					if(dataExchangeInterfaceSite != null)
					{
						mapperModel = Logic.GetOnSiteMapperPushModel(
							mapperModel,
							dbModel,
							model,
							null,
							null,
							null,
							loginAdminName,
							String.Empty,
							String.Empty,
							true
							);
						mapperModel.AutoSync = Logic.IsSameContent(mapperModel, dbModel);
						mapperModel.PushState = PushState.Doing;
						BaseModify(mapperModel, dbModel);
                        Logic.SendNoticeRemindActualAndVirtual(mapperModel, SiteContext.Current.Admin.AdministratorInfo.AdministratorId, SiteContext.Current.SiteId);
						var externalArticleModel = mapper.Map<TModel,TModel>(mapperModel);
						var directory = Logic.GetPushSourceNodeDirectory(sourceNode.NodeId);
						directory = $"{dataExchangeInterfaceSite.DataExchangeInterfaceName} >> {directory}";
						externalArticleModel = Logic.GetOutSitePushModel(
								externalArticleModel,
								dbModel,
								model,
								null,
								null,
								sourceNode,
								dataExchangeInterfaceSite.DataExchangeInterfaceName,
								string.Empty,
								directory,
								true,
								dataExchangeInterfaceSite.TargetDataExchangeInterfaceId
								);
						externalArticleModel.AutoSync = mapperModel.AutoSync;
						var newMoldType = dbModel.TargetMoldType;
						if(newMoldType == null && !Request.Get("MoldType").IsNullOrEmpty())
						{
							newMoldType = (MoldType)Enum.Parse(typeof(MoldType), Request.Get("MoldType").ToString());
						}

						try
						{
							Task.Run(async () =>
							{
								pushSucceeded = await baseContentPushLogicHelper.ExternalCreate<TModel>(externalArticleModel, dbModel, dataExchangeInterfaceSite, null, newMoldType, sourceNode);
							}).Wait();
						}
						catch(Exception ee)
						{
							var sourceTypeName = typeof(SourceType).GetDisplayName(mapperModel.SourceType.ToString());
							logger.AddFileLogByAsync(ee, $"修改重新{sourceTypeName}到外站群失败:{ee.Message}，DateTime:{DateTime.Now},Title:{mapperModel.Title}");
							pushSucceeded = false;
						}
					}
				}
                Logic.UpdatePushState(mapperModel, pushSucceeded);
			}

			//删除并重推
			if(pushType == RePushType.DeleteAndAdd || pushType == RePushType.RePushAndAdd)
			{

				var sourceModel = Logic.GetSourceModel(dbModel);//获取源
				var pushInModel = mapper.Map<TModel, TModel>(sourceModel);
				pushInModel.SourceType = model.SourceType;
				pushInModel.Status = Status.PendingAudit;
				PushCommonMethod(pushInModel, pushViewModel);
			}

			if(pushType == RePushType.DeleteAndAdd)
			{
				Delete(model.ContentId);
			}

			var isTabpage = false;
			bool.TryParse(Request.Get("istabpage"), out isTabpage);
			var url = (MessageResult)ModifySuccess(dbModel);
			if(isTabpage)
			{
				url.Url = string.Empty;
			}
			return url;
		}

		/// <summary>
		/// 获取所有允许接收的站群
		/// </summary>
		/// <param name="moldType"></param>
		/// <param name="dataExchangeInterfaceId"></param>
		/// <param name="contentId"></param>
		/// <param name="sourceType"></param>
		/// <returns></returns>
		[HttpGet]
		[AllowAnyRole]
		[NotSiteConstraintDataPurview]
		[DisableValidateAntiForgeryToken]
		public JsonResult GetAllowReceiveSiteList(string moldType, int dataExchangeInterfaceId, int contentId, int sourceType)
		{
			List<ExternalTreeParentNode> noTipNode = new List<ExternalTreeParentNode>() { new ExternalTreeParentNode() { Enable = false, Name = "没有可选的节点", ParentId = null, TreeParentNodeId = -1, DisabledClick = true, nocheck = true, IconSkin = "pushsite" } };
			if(SiteContext.Current.SiteId == 1 && sourceType == (int)SourceType.HomeStation && dataExchangeInterfaceId <= 0)//如果最高站点时 送稿类型仅在本站群的时候不判断权限 其余的为判断权限。  处理本站群tab的报送接收站群列表的权限逻辑
			{
				return Json(noTipNode);
			}
			var moldId = 0;
			ContentMold contentMoldExtLogic = null;
			int nodeId = 0;
			nodeId = base.Logic.GetEntity(contentId).NodeId.GetValueOrDefault();
			var currentMoldId = contentNodeLogic.GetEntity(x => x.NodeId == nodeId).MoldId.GetValueOrDefault();
			contentMoldExtLogic = contentMoldLogic.GetEntity(x => x.MoldId == currentMoldId);
			List<int> ids = new List<int>();
			ids.Add(contentId);
			List<int> siteIds = GetAllowReceiveSiteList(ids, moldType, sourceType, contentMoldExtLogic);// 获取允许接受的站群id  。 在权限内的

			var treeSite = GeSiteNodeTree(moldType, siteIds, dataExchangeInterfaceId, contentMoldExtLogic);//获取权限站群的站群和栏目的树
			if(!treeSite.IsNullOrEmpty() && treeSite.Any())
			{
				return Json(treeSite);
			}
			else
			{
				return Json(noTipNode);
			}
		}
		/// <summary>
		/// 获取站群节点树
		/// </summary>
		[AllowAnyRole]
		[NotSiteConstraintDataPurview]
		[DisableValidateAntiForgeryToken]
		public JsonResult GetSiteNodeTreeById(string moldType, int dataExchangeInterfaceId, int contentId, int sourceType, bool isRePush = false)
		{
			return GeSiteNodeTreeAsyncForBatch(moldType, dataExchangeInterfaceId, new List<int>() { contentId }, sourceType, isRePush);
		}
	}
}
