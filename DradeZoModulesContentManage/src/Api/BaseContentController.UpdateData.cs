/*
 * Applies status changes for content that was reported to external site groups, and cleans up
 * local copies that were received from them. The first UpdateData overload finds the local record
 * that was pushed out through an exchange interface. It then either clears the record's auto-sync
 * flag or sets its status and status time, and for rejections it also stores the opinion and sends
 * a notice. When no record matches, it only writes a file log. The second overload finds a
 * received copy and deletes it, detaches it, or reverts it to draft, depending on the method text.
 * Two comparers match nodes and tree parent nodes by id.
 */
using AutoMapper;
using HtmlAgilityPack;
using MediatR;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Mvc;
using DradeZo.Modules.Administration.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using DradeZo.Modules.ContentManage.Admin.ViewModels;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using DradeZo.Modules.ContentManage.ViewModel;
using DradeZo.Modules.DataCenter.Admin.BusinessLogic;
using DradeZo.Modules.Common.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.ConstrainedExecution;
using DradeZo.Foundation;
using DradeZo.Foundation.Web;

namespace DradeZo.Modules.ContentManage.Api
{
    /// <summary>
    /// 后台跨站群信息内容模型管理类
    /// </summary>
    public partial class BaseContentController<TModel, TLogic, THistory, THistoryLogic> : BaseApiController
        where TModel : class, IContent, new()
        where TLogic : BaseContentLogic<TModel>
        where THistory : BaseHistory, new()
        where THistoryLogic : BaseHistoryLogic<THistory, TModel, ContentManageDbContext>
    {
        /// <summary>
        /// 返回请求更新信息状态指定外站群内容的状态
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="externalSiteId"></param>
        /// <param name="status"></param>
        /// <param name="auditTime"></param>
        /// <param name="strNotApproveOpinion"></param>
        /// <param name="isUpdateAutoSync"></param>
        private void UpdateData(int contentId, int externalSiteId, Status? status, DateTime? auditTime, string strNotApproveOpinion = null, bool isUpdateAutoSync = false)
        {
            TModel item = null;
            // Either id being zero or negative skips every lookup, so item stays null and the call
            // falls through to the logging branch.
            if (contentId > 0 && externalSiteId > 0)
            {
                var siteInterface = DataExchangeInterfaceLogic.GetEntity(x => x.DataExchangeInterfaceId == externalSiteId);
                if (siteInterface != null)
                {
                    // An outgoing record is one with no node, site or source site, linked only
                    // through the exchange interface id and the original content id.
                    item = Logic.GetEntity(x => x.NodeId == null && x.SiteInterfaceId == siteInterface.DataExchangeInterfaceId && x.ExternalSiteId == null && x.ContentId == contentId && x.BelongSiteId == null && x.SourceSiteId == null);
                }
            }
            if (item != null)
            {
                // With the auto-sync flag set, status and time are left unchanged and only
                // AutoSync is cleared.
                if (isUpdateAutoSync)
                {
                    item.AutoSync = false;
                }
                else
                {
                    // Status must have a value on this path, because reading Value from an empty
                    // nullable throws InvalidOperationException.
                    item.Status = status.Value;
                    item.StatusUpdateTime = auditTime ?? DateTime.Now;
                }
                Logic.Modify(item);
                //推送数据更新为拒稿,并且拒稿原因存在时,保存拒稿原因
                if (status == Status.NotApprove)
                {
                    if (!string.IsNullOrEmpty(strNotApproveOpinion))
                    {
                        Logic.SaveNotApproveOpinion(item.ContentId, strNotApproveOpinion, auditTime ?? DateTime.Now);
                    }
                    // Looks up the inputter by administrator name. If no name matches, the notice
                    // goes to administrator id 1.
                    var inputAdmin = administratorLogic.GetEntity(a => a.AdministratorName == item.Inputter)?.AdministratorId ?? 1;
                    Logic.SendNoticeRemindActualAndVirtual(item, inputAdmin, false, "", "");
                }
            }
            else
            {
                // Nothing matched, so only a log entry is written. A status other than these three
                // is logged only for an auto-sync update; otherwise the call does nothing.
                if (status == Status.Approve)
                {
                    logger.AddFileLog($"更新报送外站群数据审核通过失败,未找到数据！\r\n ContentId:{contentId}");
                }
                else if (status == Status.PendingAudit)
                {
                    logger.AddFileLog($"更新报送外站群数据待审核失败,未找到数据！\r\n ContentId:{contentId}");
                }
                else if (status == Status.NotApprove)
                {
                    logger.AddFileLog($"更新报送外站群数据退稿失败,未找到数据！\r\n ContentId:{contentId}");
                }
                else
                {
                    if (isUpdateAutoSync)
                    {
                        logger.AddFileLog($"更新报送外站群数据自动同步字段失败,未找到数据！\r\n ContentId:{contentId}");
                    }
                }
            }
        }

        /// <summary>
        /// 删除存在的对应站点的信息
        /// </summary>
        /// <param name="contentId"></param>
        /// <param name="siteInterfaceId"></param>
        /// <param name="method"></param>
        private void UpdateData(int contentId, int siteInterfaceId, string method)
        {
            if (contentId <= 0)
            {
                logger.AddFileLog($"跨站群报送时{method}操作失败,内容Id无效！\r\n ContentId:{contentId}");
                return;
            }
            if (siteInterfaceId <= 0)
            {
                logger.AddFileLog($"跨站群报送时{method}操作失败,外站群Id无效！\r\n siteInterfaceId:{siteInterfaceId}");
                return;
            }
            // A received copy is the mirror of the outgoing shape: it has a node and a belonging
            // site, and its external site and source content ids are set.
            var item = Logic.GetEntity(x => x.NodeId != null && x.ExternalSiteId == siteInterfaceId && x.SiteInterfaceId == null && x.SourceId == contentId && x.BelongSiteId != null && x.SourceSiteId == null);
            if (item != null)
            {
                // Strips "Proxy" from the runtime type name so a proxy subclass of the entity
                // still compares equal to "Article".
                var mod = item.GetType()?.Name.Replace("Proxy", string.Empty);
                if (mod == "Article")
                {
                    // Runs for every method value, before the method-specific branches below.
                    articleLogic.UpdateNodeAnyPendingAuditCommentByDelete(item.ContentId);
                }
                // The method branches are separate exact string checks, so any other value changes
                // nothing beyond the Article step above.
                if (method == "Delete")
                {
                    if (item.NodeId != null)
                    {
                        // Clears pending-audit push data tied to this content and node before the
                        // record itself is deleted.
                        baseContentLogicHelper.DeletePushDataUpdateExistsPendingAudit<TModel>(item.ContentId, item.NodeId.Value);
                    }
                    Logic.Delete(item.ContentId);
                }

                if (method == "Clean")
                {
                    // Detaches the copy from its external origin so it reads as home-station
                    // content, while keeping the record itself.
                    item.SourceId = 0;
                    item.SourceType = SourceType.HomeStation;
                    item.SourceNodeDirectory = string.Empty;
                    item.ExternalSiteId = null;
                    item.ExternalSourceSiteId = null;
                    item.ExternalSourceNodeId = null;
                    item.ExternalSourceContentId = null;
                    Logic.Update(item);
                }
                if (method == "Cancel")
                {
                    //Cancel的时候,将状态设置为草稿
                    item.Status = Status.Draft;
                    Logic.Modify(item);
                }
            }
        }

        /// <summary>
        /// 比较器
        /// </summary>
        class Compare : IEqualityComparer<Node>
        {
            /// <summary>
            /// Compares by NodeId only. Two null nodes count as equal.
            /// </summary>
            public bool Equals(Node x, Node y)
            {
                return x?.NodeId == y?.NodeId;
            }

            public int GetHashCode(Node obj)
            {
                return obj.NodeId.GetHashCode();
            }
        }

        /// <summary>
        /// 树型节点比较器
        /// </summary>
        private class CompareTreeNode : IEqualityComparer<ExternalTreeParentNode>
        {
            /// <summary>
            /// Compares by TreeParentNodeId only, so two parent nodes with the same id count as
            /// duplicates.
            /// </summary>
            public bool Equals(ExternalTreeParentNode x, ExternalTreeParentNode y)
            {
                return x?.TreeParentNodeId == y?.TreeParentNodeId;
            }

            public int GetHashCode(ExternalTreeParentNode obj)
            {
                return obj.TreeParentNodeId.GetHashCode();
            }
        }
    }
}
