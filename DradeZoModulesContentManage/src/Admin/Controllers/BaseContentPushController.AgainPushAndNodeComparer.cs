/*
 * Re-pushes a stored content item to where it was sent before, and records whether that worked.
 * The target is either a node on a site in the same site group or an external data-exchange
 * interface. AsynAgainPush reloads the entity by ContentId, copies it with AutoMapper and builds a
 * push model. It then saves and notifies, retrying up to ten times, before UpdatePushState stores
 * the outcome. A private comparer makes Node instances equal when their NodeId matches.
 */
using AutoMapper;
using HtmlAgilityPack;
using MediatR;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Compatible;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Utilities;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.DepartmentManage.Admin.BusinessLogic;
using DradeZo.Modules.Weibo.Admin.BusinessLogic;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using DradeZo.Foundation.Security;
using System;

namespace DradeZo.Modules.ContentManage.Admin.Controllers
{
    /// <summary>
    /// 内容推报
    /// </summary>
    public abstract partial class BaseContentPushController<TModel, TLogic, TBaseContentLogic> : AdminSubordinateController<TModel, TLogic>, ICustomSiteConstraint<TModel>,
        ICustomSourceSiteIdConstraint<TModel> where TModel : class, IContent, new()
        where TLogic : BaseContentPushLogic<TModel>
        where TBaseContentLogic : BaseContentLogic<TModel>
    {
        #region 公共变量
        /// <summary>
        /// A static field in a generic class, so each closed type of this controller holds its own
        /// copy of this text.
        /// </summary>
        protected static readonly string UnEditableMessage = "请取消审核后再进行修改操作！";
        #endregion

        #region 内容重新推报

        /// <summary>
        /// Uses model for its ContentId and passes it on to the push-model builders. siteId and
        /// administratorId go to the notices and the static HTML step. When serviceProvider is
        /// given, several logic objects are looked up by the runtime type of the matching
        /// controller field; otherwise the fields are used as they are.
        /// </summary>
        private void AsynAgainPush(TModel model, string administratorName, int siteId, int administratorId, IServiceProvider serviceProvider = null)
        {
            // GetService asks for the concrete type. The as-cast yields null for a missing or
            // mismatched service, so ?? falls back to the controller's own instance. The lookups
            // below follow the same pattern.
            var logic = serviceProvider?.GetService(Logic.GetType()) as BaseContentPushLogic<TModel> ?? Logic;
            var tempLogic = serviceProvider?.GetService(contentNodeLogic.GetType()) as NodeLogic 
                            ?? contentNodeLogic;

            var contentLogicHelper = serviceProvider?.GetService(baseContentLogicHelper.GetType()) as BaseContentLogicHelper
                                    ?? baseContentLogicHelper;
            var pushLogicHelper = serviceProvider?.GetService(baseContentPushLogicHelper.GetType()) as BaseContentPushLogicHelper
                                ?? baseContentPushLogicHelper;
            // dbModel is the stored state. It is later compared with the push model in
            // IsSameContent and is passed to every builder.
            var dbModel = logic.GetEntity(model.ContentId);

            // The mapper from TModel to itself is configured anew on each call. Map returns a new
            // TModel, so changes to pushModel are made on an instance separate from dbModel.
            var mapper = new MapperConfiguration(cfg => cfg.CreateMap<TModel, TModel>()).CreateMapper();
            var pushModel = mapper.Map<TModel, TModel>(dbModel);

            // An empty track list is set to null, so a missing list and an empty one end up alike.
            // The next two checks do the same for the opinion lists.
            if (pushModel.ContentCollectionTrackList == null || pushModel.ContentCollectionTrackList.Count == 0)
            {
                pushModel.ContentCollectionTrackList = null;
            }
            if (pushModel.ContentNotApproveOpinionList == null || pushModel.ContentNotApproveOpinionList.Count == 0)
            {
                pushModel.ContentNotApproveOpinionList = null;
            }
            if (pushModel.ContentAuditProcessNotApproveOpinionList == null || pushModel.ContentAuditProcessNotApproveOpinionList.Count == 0)
            {
                pushModel.ContentAuditProcessNotApproveOpinionList = null;
            }
            // sourceNode feeds the on-site builder. On the interface branch it also feeds the
            // directory path and ExternalCreate.
            var sourceNode = GetSourceNode(dbModel, tempLogic, logic);
            // The flag starts true. If neither branch below runs, because there is no node and
            // site and no interface id, UpdatePushState records success.
            bool pushSucceeded = true;//发布是否执行正确
            DataExchangeInterfaceLogic dataExchangeInterfaceLogic1 = serviceProvider?.GetService(dataExchangeInterfaceLogic.GetType()) as DataExchangeInterfaceLogic
                                                                    ?? dataExchangeInterfaceLogic;
            // The branch depends on the ids. NodeId and BelongSiteId both positive means an
            // on-site push. Otherwise a positive SiteInterfaceId means an interface push. For
            // example, NodeId=5, BelongSiteId=0 and SiteInterfaceId=3 takes the interface branch.
            if (dbModel.NodeId > 0 && dbModel.BelongSiteId > 0)//推报带节点信息的内容模型
            {
                // Up to 10 attempts. A thrown exception is logged, marks failure and retries at
                // once. The first attempt that completes sets pushSucceeded back to true and leaves
                // the loop. Each retry starts from pushModel as the previous attempt left it.
                for (var p = 0; p < 10; p++)
                {
                    try
                    {
                        // The builder's return replaces pushModel, so a retry builds on whatever
                        // an earlier attempt produced.
                        pushModel = logic.GetOnSitePushModel(pushModel, dbModel, model, null, null, sourceNode, administratorName, string.Empty, string.Empty, true);
                        pushModel.AutoSync = logic.IsSameContent(pushModel, dbModel);
                        pushModel.PushState = PushState.Doing;
                        // The model is saved before notices and caching. If a later step throws,
                        // the next attempt saves it again.
                        logic.Modify(pushModel);
                        logic.SendNoticeRemindActualAndVirtual(pushModel, administratorId, siteId);
                        // Cache removal and static HTML generation run only for approved content.
                        // Both use the controller's fields rather than the instances resolved
                        // above.
                        if (pushModel.IsApprove())
                        {
                            baseContentLogicHelper.DeleteContentCache(pushModel);
                            if (baseContentLogicTModel.IsContentAddStaticHtml(pushModel))
                            {
                                staticHtmlContentHelper.Add(pushModel, @"推/报送{MoldName}", siteId);
                            }
                        }
                        pushSucceeded = true;
                        // Runs only after a full attempt succeeds, just before the break below.
                        Thread.Sleep(100);
                    }
                    catch (Exception ex)
                    {
                        // The source type's display name goes into the log text, and
                        // pushModel.Title is that of the last model assigned.
                        var sourceTypeName = typeof(SourceType).GetDisplayName(pushModel.SourceType.ToString());
                        logger.AddFileLogByAsync(ex, $"重新{sourceTypeName}到本站群失败:{ex.Message}，DateTime:{DateTime.Now},Title:{pushModel.Title}");
                        pushSucceeded = false;
                        continue;
                    }
                    break;
                }
            }
            else if (dbModel.SiteInterfaceId > 0)//推送到接口站
            {
                // The interface record is looked up by the stored SiteInterfaceId. A null result
                // skips the external send and marks the push as failed.
                var dataExchangeInterfaceSite = dataExchangeInterfaceLogic1.GetEntity(x =>
                    x.DataExchangeInterfaceId == dbModel.SiteInterfaceId);
                if (dataExchangeInterfaceSite != null)
                {
                    pushModel = logic.GetOnSiteMapperPushModel(pushModel, dbModel, model, null, null, null,
                        administratorName, string.Empty, string.Empty, true);
                    pushModel.AutoSync = logic.IsSameContent(pushModel, dbModel);
                    pushModel.PushState = PushState.Doing;
                    BaseModify(pushModel, dbModel);
                    logic.SendNoticeRemindActualAndVirtual(pushModel, administratorId, siteId);

                    // A second copy is mapped from pushModel, so the external builder's edits
                    // leave pushModel, which UpdatePushState receives, unchanged.
                    var externalArticleModel = mapper.Map<TModel, TModel>(pushModel);
                    var sourceNodePath = logic.GetPushSourceNodeDirectory(sourceNode.NodeId);
                    // The interface name is prefixed to the path. For example, "InterfaceA" and
                    // "News > Local" give "InterfaceA >> News > Local".
                    sourceNodePath = $"{dataExchangeInterfaceSite.DataExchangeInterfaceName} >> {sourceNodePath}";
                    externalArticleModel = logic.GetOutSitePushModel(externalArticleModel, dbModel, model, null, null,
                        sourceNode,
                        dataExchangeInterfaceSite.DataExchangeInterfaceName, string.Empty, sourceNodePath, true, dataExchangeInterfaceSite.TargetDataExchangeInterfaceId);

                    externalArticleModel.AutoSync = pushModel.AutoSync;

                    // Uses the stored target mold type. If that is null, it uses the MoldType
                    // request value. Enum.Parse throws on a name not in MoldType, and since this
                    // runs outside the retry loop the exception leaves the method.
                    var newMoldType = dbModel.TargetMoldType;
                    if (newMoldType == null && !string.IsNullOrEmpty(Request.Get("MoldType")))
                    {
                        newMoldType = (MoldType)Enum.Parse(typeof(MoldType), Request.Get("MoldType"));
                    }
                    // Up to 10 sends, 100 ms apart. A failed send is logged and sets pushSucceeded
                    // to false.
                    for (var p = 0; p < 10; p++)
                    {
                        try
                        {
                            // Wait blocks this thread until the send finishes. A failure arrives
                            // as AggregateException, so the ex.Message logged below is the
                            // wrapper's message. An answer other than true leaves pushSucceeded
                            // false.
                            Task.Run(async () =>
                            {
                                pushSucceeded = await pushLogicHelper.ExternalCreate<TModel>(externalArticleModel, dbModel, dataExchangeInterfaceSite, null, newMoldType, sourceNode);
                            }).Wait();
                            // A true answer ends the loop at once. A false answer goes on to the
                            // pause and the next attempt. After ten answers other than true,
                            // pushSucceeded stays false.
                            if (pushSucceeded)
                            {
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            var sourceTypeName = typeof(SourceType).GetDisplayName(pushModel.SourceType.ToString());
                            logger.AddFileLogByAsync(ex, $"重新{sourceTypeName}到外部站群失败:{ex.Message}，DateTime:{DateTime.Now},Title:{pushModel.Title},DataExchangeInterfaceName:{dataExchangeInterfaceSite.DataExchangeInterfaceName}");
                            pushSucceeded = false;
                        }
                        // Reached after every failed or false attempt, giving a 100 ms gap between
                        // sends.
                        Thread.Sleep(100);
                    }
                }
                else
                {
                    pushSucceeded = false;
                }
            }
            // Records the outcome on pushModel from pushSucceeded, which holds the result of the
            // last attempt made.
            logic.UpdatePushState(pushModel, pushSucceeded);
        }
        #endregion

        /// <summary>
        /// Makes two Nodes equal when their NodeId values match. Two null nodes compare equal,
        /// because both sides of == are then null.
        /// </summary>
        private class Compare : IEqualityComparer<Node>
        {
            public bool Equals(Node x, Node y)
            {
                return x?.NodeId == y?.NodeId;
            }

            public int GetHashCode(Node obj)
            {
                // The hash uses NodeId alone, matching Equals, so hash-based sets and Distinct
                // group nodes by id.
                return obj.NodeId.GetHashCode();
            }
        }
    }
}
