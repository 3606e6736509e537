/*
 * Accepts content pushed from another site group through a data-exchange interface, then either
 * updates the matching local copy or creates a new one. The interface is resolved first, and an
 * existing record is then looked up by external site and source id. If one is found, the update
 * path runs and may regenerate static HTML. Otherwise a node permission check gates creation,
 * which is followed by history, indexing, identifier formatting, notifications and static pages.
 * Last, the sender is called back with the new local content id.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using DradeZo.Foundation.IPLimit;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Foundation.Utilities;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {


        /// <summary>
        /// 站群系统推/报送内容保存及回填 目标内容编号
        /// 推/报送 / 的内容的内容编号为回填字段DataExchangeInterfaceTargetContentId
        /// </summary>
        /// <param name="targetDataExchangeInterfaceId">目标站群的数据交换接口的接口编号</param>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        public virtual bool SavePush([FromBody]TModel model, [FromQuery]int targetDataExchangeInterfaceId, [FromQuery]string submittingPerson, [FromQuery]bool? isSendNoticeRemind = true)
        {
            var dataExchangeInterface = DataExchangeInterfaceLogic.GetEntity(targetDataExchangeInterfaceId);
            // An unknown interface id is logged to file and rejected before any data is touched.
            if (dataExchangeInterface == null)
            {
                logger.AddFileLog("报送保存内容失败,站群Id无效！\r\n targetDataExchangeInterfaceId:" + targetDataExchangeInterfaceId, null);
                return false;
            }
            // A SourceId of 0 marks the incoming item as the sender's original, so it is matched
            // by stored SourceId equal to its ContentId. For example, ContentId 57 with SourceId 0
            // finds the stored row whose SourceId is 57. Otherwise the two SourceIds are compared
            // directly.
            var oldModel = Logic.Repository.Get(c => model.ExternalSiteId == c.ExternalSiteId && (model.SourceId == 0 ? model.ContentId == c.SourceId : model.SourceId == c.SourceId));
            if (oldModel != null)
            {
                // The mapped copy serves only change detection. It takes the stored ContentId and
                // NodeId, and the stored status unless the interface disallows push, in which case
                // it gets PendingAudit.
                var format = model.AutoMapTo<TModel, TModel>();
                format.Status = dataExchangeInterface.AllowPush ? oldModel.Status : Status.PendingAudit;
                format.ContentId = oldModel.ContentId;
                format.NodeId = oldModel.NodeId;
                Logic.ResetExtendData(format);
                // Evaluated before UpdatePush runs, so later checks use this earlier result.
                bool dataChanged = tHistory.IsChangeData(format);
                model.Inputter = dataExchangeInterface.DataExchangeInterfaceName;
                UpdatePush(model, targetDataExchangeInterfaceId, submittingPerson);
                // The runtime type name decides whether pending article comments are updated as
                // well.
                var tableName = oldModel.GetType()?.Name;
                if (tableName == "Article")
                {
                    articleLogic.UpdateArticleAnyPendingAuditComment(oldModel.ContentId);
                }
                #region 推报送更新后同时修改数据并静态化
                // Static HTML is queued when the status moves into or out of approval, or when it
                // stays approved and the data changed. The stored model is the one passed in.
                if (Logic.IsApproveOrUnApprove(model, oldModel.Status) || (Logic.IsKeepApprove(model, oldModel.Status) && dataChanged))
                {
                    if (Logic.IsContentAddStaticHtml(model))
                    {
                        staticHtmlContentHelper.Add(oldModel, "推/报送{MoldName}", model.BelongSiteId, model.Inputter);
                    }
                }
                #endregion
                return true;
            }
            // Interfaces without push permission force new content into audit and drop its
            // top-priority date and priority.
            if (!dataExchangeInterface.AllowPush)
            {
                model.Status = Status.PendingAudit;
                model.TopPriorityDate = null;
                model.Priority = 0;
            }
            var node = nodeLogic.GetEntity(x => x.NodeId == model.NodeId);
            // Only relations with SiteOrInterface equal to 2 are checked, and their
            // DesignatedSiteId is compared with the interface id.
            var isNodeAllowDesignatedSiteSend = nodeAllowDesignatedSiteRelationLogic.Exists(x =>
                x.NodeId == model.NodeId && (int)x.SiteOrInterface == 2 &&
                x.DesignatedSiteId == targetDataExchangeInterfaceId);
            // The node must be unarchived and not closed, must accept sends from all sites or from
            // this designated interface, and must not have IsParentAndContentChangeless set.
            if (node.Archived == false && node.NodeStatus != NodeStatus.Close && (node.SendPermissionType == SendPermissionType.AllowAllSiteSend || node.SendPermissionType == SendPermissionType.AllowDesignatedSiteSend && isNodeAllowDesignatedSiteSend) && !node.IsParentAndContentChangeless)
            {
                {
                    model.DepartmentId = node.DepartmentId;
                    model.AutoSync = true;
                    model.ContentRouteUrl = null;


                    var inputter = dataExchangeInterface.DataExchangeInterfaceName;
                    model.Inputter = inputter;

                    // Every step after Add reads model.ContentId.
                    Logic.Add(model);


                    // The history entry records only a creation time. When no HttpContext exists,
                    // the IP falls back to the loopback address.
                    var history = new THistory()
                    {
                        SourceId = model.ContentId,
                        Details = "{\"NewData\":{\"CreateTime\":\"" + DateTime.Now.ToString("yyyy-MM-dd HH:mm") + "\"},\"OldData\":{\"CreateTime\":\"null\"}}",
                        UserName = model.Inputter,
                        IpAddress = HttpContext == null ? "127.0.0.1" : IPHelper.GetClientIP(),
                        SubmitTime = DateTime.Now
                    };
                    tHistory.Add(history);
                    if (model.IsApprove())
                    {
                        indexInstructionProvider.AddUpdateInstruction(Logic.GetIndexContentProviderName(), model.ContentId);
                    }

                    #region 批量替换变量   自增批量替换变量   更新对应字段

                    // Runs after Add. BatchUpdate then writes only the Identifier column of this
                    // content row.
                    if (DynamicSettingModelProperty.IdentifierRuleValue() && !string.IsNullOrEmpty(BaseConfig<ContentManageConfig>.Instance.IdentifierRule) && model.NodeId.HasValue && model.BelongSiteId.HasValue)//添加完成后，更新变量值
                    {
                        Logic.FormatIdentifier(model, nodeLogic.GetEntity(x => x.NodeId == model.NodeId), siteLogic.GetEntity(x => x.SiteId == model.BelongSiteId), true);
                        Logic.BatchUpdate(m => m.ContentId == model.ContentId, m => new TModel() { Identifier = model.Identifier });
                    }
                    #endregion

                    Logic.UpdateContentRouteUrl(model);
                    fulltextSearchProvider.AddFullTextByKeyword(model.Keyword);

                    // The actual model feeds the notifications and the callback values below.
                    var example = Logic.GetActualModel(model);

                    // A null flag counts as true, so notices are sent unless false is passed
                    // explicitly.
                    if (isSendNoticeRemind ?? true)
                    {
                        Logic.ContentManageNotify(example, true, Url, true);
                        Logic.SendNoticeRemindActualAndVirtual(example, 1);
                    }

                    if (model.IsApprove())
                    {
                        baseContentLogicHelper.DeleteContentCache(model);
                        //自动生成静态页面
                        if (Logic.IsContentAddStaticHtml(model))
                        {
                            staticHtmlContentHelper.Add(model, "推/报送{MoldName}", model.BelongSiteId, model.Inputter);
                        }
                    }

                    //未推送的内容推送后回填目标内容编号
                    var pushUrl = string.Format("/ContentManage/{0}/UpdateDataExchangeInterfaceTargetContentId?sourceId={1}&contentId={2}&status={3}&priority={4}&identifier={5}",
                        typeof(TModel).Name, model.SourceId, example.ContentId, (int)example.Status, example.Priority, example.Identifier);

                    // Wait blocks the request until the callback push returns and its result has
                    // been written to the file log.
                    Task.Run(async () =>
                    {
                        logger.AddFileLog(DataExchangeInterfaceLogic.Push(pushUrl, default, true, 10));

                        return true;
                    }).Wait();



                    return true;
                }
            }

            // Reached only when the node check fails.
            return false;

        }
    }
}
