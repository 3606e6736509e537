/*
 * These are HTTP endpoints, all requiring WebApiAuthorize and skipping the anti-forgery check,
 * through which content sent from the main site to an external site group is kept in sync. Most
 * actions pass a status, an action word such as "Cancel" or "Delete", or an auto-sync flag to the
 * UpdateData overloads on this controller. Three actions work on the content logic directly
 * instead: UpdateAuditTime, SyncExternalSiteNodeData and SendToExternalSiteContents. Every action
 * returns 200 OK, even when nothing matched. Such failures only show up in the file log, so a
 * caller cannot use the response to tell whether the sync succeeded.
 */
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.Common.Admin.BusinessLogic;
using DradeZo.Foundation.History;
using DradeZo.Foundation;

namespace DradeZo.Modules.ContentManage.Api
{
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {

        #region 内容管理API

        /// <summary>
        /// 同步外站群的更改  
        /// 报送的稿件审核通过
        /// 适用操作： 终审通过
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="externalSiteId"></param>
        /// <param name="auditTime">审核时间（采用时间 - 如果没有采用时间，就以当前时间为准）</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [HttpPost]
        [DisableValidateAntiForgeryToken]
        public OkResult SyncExternalSiteApproveStatus([FromQuery] int contentId, [FromQuery] int externalSiteId, [FromQuery] DateTime? auditTime = null)
        {

            // The audit time is passed as a named argument, so UpdateData can fill in the
            // acceptance time. The doc comment says the current time is used when it is absent.
            UpdateData(contentId, externalSiteId, Status.Approve, auditTime: auditTime);

            return Ok();
        }

        /// <summary>
        /// 同步外站群的更改 
        /// 报送的稿件进入终审
        /// 适用操作： 二审
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="externalSiteId"></param>
        /// <param name="auditTime">审核时间（采用时间 - 如果没有采用时间，就以当前时间为准）</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [HttpPost]
        [DisableValidateAntiForgeryToken]
        public OkResult SyncExternalSitePendingAuditStatus([FromQuery] int contentId, [FromQuery] int externalSiteId, [FromQuery] DateTime? auditTime = null)
        {
            // This is the same call as the approve sync, except that the record moves to
            // PendingAudit, which matches the second-review step.
            UpdateData(contentId, externalSiteId, Status.PendingAudit, auditTime: auditTime);

            return Ok();
        }


        /// <summary>
        /// 审核成功同步报送外站群的采用时间 
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="auditTime">审核时间（采用时间）</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [HttpPost]
        [DisableValidateAntiForgeryToken]
        public OkResult UpdateAuditTime([FromQuery] int contentId, [FromQuery] DateTime auditTime)
        {
            // A contentId of zero or less is never looked up. It falls through to the log line
            // below, just as a missing entity does.
            if (contentId > 0)
            {
                var entity = this.Logic.GetEntity(contentId);
                if (entity != null)
                {
                    // The acceptance time is stored in UpdateTime. No separate audit-time field is
                    // set here.
                    entity.UpdateTime = auditTime;
                    Logic.Modify(entity);
                    return Ok();
                }
            }
            // This is reached only when no entity was modified. It logs with the current
            // HttpContext and still answers OK.
            this.logger.AddFileLog("审核成功同步报送外站群数据的采用时间失败,未找到数据！\r\n ContentId:" + contentId, HttpContext);
            return Ok();
        }


        /// <summary>
        /// 同步外站群的更改 
        /// 报送的稿件审核不通过
        /// 该API不会附带拒绝理由。当有比较成熟的外站群接口对接变更后会在新版本升级中增加
        /// 适用操作： 审核不通过
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="externalSiteId"></param>
        /// <param name="updateTime"></param>
        /// <param name="strNotApproveOpinion"></param>
        /// <param name="strNotApproveOpinionAdmin"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [HttpPost]
        [DisableValidateAntiForgeryToken]
        public OkResult SyncExternalSiteNotApproveStatus(
            [FromQuery] int contentId,
            [FromQuery] int externalSiteId,
            [FromQuery] string strNotApproveOpinion = null,
            [FromQuery] DateTime? updateTime = null,
            [FromQuery] string strNotApproveOpinionAdmin = null)
        {
            // updateTime is passed positionally after the status, and the two opinion strings are
            // not part of the call.
            UpdateData(contentId, externalSiteId, Status.NotApprove, updateTime);
            return Ok();
        }

        /// <summary>
        /// 主站修改报送的外站群内容，如果被报送内容已是审核通过内容， 则执行该方法
        /// 把原来报送的内容取消审核， 但是保留被报送的群外内容，
        /// 然后再重新报送；如果被报送内容已是未审核通过内容， 
        /// 则直接执区-Revoke，把原来的内容直接删除 main/origin
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="siteInterfaceId"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpGet]
        public OkResult SyncExternalSiteRevoke([FromQuery] int contentId, [FromQuery] int siteInterfaceId, [FromQuery] Status status)
        {
            // Only Draft maps to "Cancel". Any other value, including Approve, maps to "Delete".
            if (status == Status.Draft)
            {
                this.UpdateData(contentId, siteInterfaceId, "Cancel");
            }
            else
            {
                this.UpdateData(contentId, siteInterfaceId, "Delete");
            }

            return Ok();
        }

        /// <summary>
        /// 自动同步主站对外报送稿件到外站群
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="siteInterfaceId"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public OkResult SendToExternalSiteAutoSync([FromQuery] int contentId, [FromQuery] int siteInterfaceId)
        {
            // Every optional argument is null except the last one, which is set to true to mark
            // the call as an automatic sync.
            this.UpdateData(contentId, siteInterfaceId, null, null, null, true);
            return Ok();
        }


        /// <summary>
        /// 同步外站群报送稿件的栏目 
        /// </summary>
        /// <param name="model"></param>
        /// <param name="contentId">报送主站稿件Id</param>
        /// <param name="externalSiteId">被报送的栏目接口Id</param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public OkResult SyncExternalSiteNodeData([FromBody] TModel model, [FromQuery] int contentId, [FromQuery] int externalSiteId)
        {
            // The guards run in order: contentId, externalSiteId, the posted model, and then
            // whether the interface exists. The first one that fails logs a message and returns OK
            // without writing anything.
            if (!(contentId > 0))
            {
                this.logger.AddFileLog(
                    "更新报送外站群数据节点相关字段失败,未找到数据！\r\n ContentId:" + contentId, null);
                return Ok();
            }

            if (externalSiteId <= 0)
            {
                this.logger.AddFileLog(
                    "更新报送外站群数据节点相关字段失败,未找到数据！\r\n externalSiteId:" + externalSiteId, null);
                return Ok();
            }


            if (model == null)
            {
                this.logger.AddFileLog(
                    "更新报送外站群数据节点相关字段失败,未找到数据！\r\n externalSiteId:" + externalSiteId, null);
                return Ok();
            }

            // The id is matched against DataExchangeInterfaceId, so it must be a local interface
            // record id.
            var siteInterface = this.DataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == externalSiteId);

            if (siteInterface == null)
            {
                this.logger.AddFileLog(
                    "更新报送外站群数据节点相关字段失败,未找到数据！\r\n externalSiteId:" + externalSiteId, null);
                return Ok();
            }

            // This finds the main-site record of the submission. It is the row for this content
            // and interface whose NodeId, ExternalSiteId, BelongSiteId and SourceSiteId are all
            // null, which tells it apart from the copies created in target nodes.
            var upmodel =
                Logic.GetEntity(
                    x =>
                        x.NodeId == null && x.SiteInterfaceId == siteInterface.DataExchangeInterfaceId &&
                        x.ExternalSiteId == null && x.ContentId == contentId && x.BelongSiteId == null &&
                        x.SourceSiteId == null);


            if (upmodel != null)
            {
                // The posted model's NodeId is the node in the target site, so it goes into
                // SiteInterfaceTargetNodeId rather than NodeId.
                upmodel.SiteInterfaceTargetNodeId = model.NodeId;
                upmodel.SiteInterfaceTargetNodeName = model.SiteInterfaceTargetNodeName;
                upmodel.SentToTargetNodeDirectory = model.SentToTargetNodeDirectory;
                // Only the three target-node fields are changed on the loaded entity before it is
                // saved.
                this.Logic.Update(upmodel);
            }
            else
            {
                // This is logged when the interface exists but the content has no main-site
                // submission row for it.
                this.logger.AddFileLog(
                    "更新报送外站群数据节点相关字段失败,未找到数据！\r\n ContentId:" + contentId, null);
            }

            return Ok();
        }

        /// <summary>
        /// 主站修改报送的外站群内容，如果被报送内容已是审核通过内容， 则执行该方法
        /// 把原来报送的内容取消审核，保留被报送的群外内容，然后再重新报送；
        /// 如果被报送内容已是未审核通过内容， 则直接执区-Revoke，把原来的内容直接删除 main/origin
        /// </summary>
        /// <param name="model"></param>
        /// <param name="siteInterfaceId">报送的外站群接口Id 这里是和被报送的外站系统定义对应的 并不是BlogicalSiteManage.DataExchangeInterfaceId</param>
        /// <param name="contentIdNodeIdsStr"></param>
        /// <returns></returns>
        [WebApiAuthorize]
        [DisableValidateAntiForgeryToken]
        [HttpPost]
        public virtual OkResult SendToExternalSiteContents([FromBody] TModel model, [FromQuery] int siteInterfaceId, [FromQuery] string contentIdNodeIdsStr)
        {
            // siteInterfaceId is resolved against DataExchangeInterfaceId. An unknown id logs a
            // message and returns OK before the JSON is read.
            var siteInterface = this.DataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == siteInterfaceId);

            if (siteInterface == null)
            {
                this.logger.AddFileLog("自动同步外站群的更改失败,报送出去的外站群接口Id无效！\r\n siteInterfaceId:" + siteInterfaceId, null);
                return this.Ok();
            }
            // When this flag is false, copies that are already approved, or waiting for approval,
            // are protected from being overwritten further down.
            var isPushToOutSiteApproveAllowModify = siteInterface.PushToOutSiteApproveAllowModify;

            // contentIdNodeIdsStr is a JSON object that maps a source content id to a node id. For
            // example, {"12":5,"13":7} gives the source ids [12,13] and the node ids [5,7].
            var dict = JsonConvert.DeserializeObject<Dictionary<int, int>>(contentIdNodeIdsStr);

            // A JSON value of "null" produces a null dict. Both lists are then null, and the guard
            // below skips all work.
            var sourceIds = dict?.Select(x => x.Key).ToList();
            var nodeIds = dict?.Select(x => x.Value).ToList();

            // Work is done only when the model, the dictionary and both id lists are all present
            // and non-empty.
            if (model != null && !string.IsNullOrEmpty(contentIdNodeIdsStr) && dict != null && dict.Any() && siteInterface != null && sourceIds != null && sourceIds.Any() && nodeIds != null && nodeIds.Any())
            {
                // Enum.Parse throws if the type name is not a MoldType member. The batch runs only
                // when the posted object's runtime type name equals TModel's name.
                var modelType = (MoldType)Enum.Parse(typeof(MoldType), typeof(TModel).Name);
                var submitFormType = (MoldType)Enum.Parse(typeof(MoldType), model.GetType().Name);
                if (modelType == submitFormType)
                {
                    // Source ids and node ids are matched independently, so the pairing in the
                    // JSON is not enforced. With {"12":5,"13":7}, content 12 in node 7 would also
                    // match. Only rows with SourceType 1 or 2 are included. They must belong to
                    // this interface, have no SourceSiteId, and have AutoSync turned on.
                    var allQuery = Logic.GetMany(x => sourceIds.Contains(x.SourceId) &&
                                                    nodeIds.Contains(x.NodeId.Value) &&
                                                    ((int)x.SourceType == 2 || (int)x.SourceType == 1) &&
                                                    x.ExternalSiteId == siteInterface.DataExchangeInterfaceId &&
                                                    x.SourceSiteId == null && x.AutoSync);

                    // The result is materialized once. When no filtering is needed, that same list
                    // is what gets modified.
                    var allStaticModelsList = allQuery?.ToList();
                    var query = allStaticModelsList;
                    // For example, if the list holds copies in the Draft, Approve and ApproveWait
                    // states and modification is not allowed, only the Draft copy is kept.
                    if (!isPushToOutSiteApproveAllowModify)
                    {
                        query = allStaticModelsList.Where(x => x.Status != Status.Approve && x.Status != Status.ApproveWait)
                            .ToList();
                    }

                    // The posted model's content is applied to every selected copy in a single
                    // batch call.
                    this.Logic.BatchModifyContent(query, model);
                }
            }

            return Ok();
        }
        #endregion


    }
}
