/*
 * Builds the pending-audit notice for a content item and offers a static helper that changes the
 * count in an already generated notice. The first method finds the item's node, collects the names
 * of that node and of its virtual nodes, and picks the recipients. Recipients come from site audit
 * permissions or from the node's audit process. Items copied from a source site or site interface
 * notify only the current administrator. The texts are filled from the templates and switches in
 * ContentNoticeConfig.Instance.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogicHelper : IInjectedService
    {
        /// <summary>
        /// 获取待审核通知数据
        /// </summary>
        /// <param name="model">实体模型</param>
        /// <param name="currentAdministratorId">当前管理员编号</param>
        /// <param name="notifyContent">通知内容</param>
        /// <param name="isPushNotice">是否启用推送通知</param>
        /// <returns></returns>
        public Foundation.Mvc.NoticeRemindModel GetPendingAuditNoticeRemind<T>(T model, int currentAdministratorId, string notifyContent, bool isPushNotice = false) where T : class, IContent, new()
        {
            var logic = GetBaseContentLogic<T>();
            Node node = new Node();
            // With no node of its own, an item carrying source, site interface and external source
            // site ids takes the node of its source entity.
            if (!model.NodeId.HasValue && model.SourceId > 0 && model.SiteInterfaceId > 0 && model.ExternalSourceSiteId > 0)
            {//修改了外部来源站点 
                var sourceModel = logic.GetEntity(model.SourceId);
                node = contentNodeLogic.GetEntity(sourceModel.NodeId.GetValueOrDefault());
            }
            else
            {
                node = contentNodeLogic.GetEntity(model.NodeId.GetValueOrDefault());
            }

            // A null VirtualNodeIds becomes an empty list, so the Contains checks below never see
            // null and the name query matches only the main node.
            var allNodeIds = (model.VirtualNodeIds == null ? new List<int>() : model.VirtualNodeIds);
            var nodeNames = contentNodeLogic.GetMany(c => c.NodeId == node.NodeId || allNodeIds.Contains(c.NodeId)).Select(c => c.NodeName).ToList();
            List<int> administratorIds;
            if (node.AuditProcessId == null)
            {//执行站点权限审核
                administratorIds = nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", node.SiteId, node.NodeId, currentAdministratorId).ToList();
            }
            else
            {//执行审核流程权限审核
                // The process lookup uses the item's current step status; the current
                // administrator id is passed only to the site permission lookup above.
                administratorIds = nodePermissionSetLogic.GetAuditAdministratorIds(node.AuditProcessId.Value, model.AuditProcessStepStatus, node.NodeId, node.SiteId).ToList();
            }

            // && binds tighter than ||, so this holds when SourceId > 0 and either SourceSiteId >
            // 0 or SiteInterfaceId > 0.
            if (model.SourceId > 0 && model.SourceSiteId > 0 || model.SourceId > 0 && model.SiteInterfaceId > 0)
            {//只需要通知指定管理员
                administratorIds.Clear();
                administratorIds.Add(currentAdministratorId);

                // For a source site copy the names are rebuilt: one virtual node's name first,
                // then the source item's node name, skipping empty names.
                if (model.SourceSiteId > 0)
                {
                    nodeNames.Clear();
                    var nodeName = contentNodeLogic.GetEntity(c => allNodeIds.Contains(c.NodeId))?.NodeName;
                    if (!string.IsNullOrEmpty(nodeName))
                    {
                        nodeNames.Add(nodeName);
                    }
                    var sourceModel = logic.GetSourceModel(model);
                    if (sourceModel != null)
                    {
                        nodeName = contentNodeLogic.GetEntity(c => c.NodeId == sourceModel.NodeId)?.NodeName;
                        if (!string.IsNullOrEmpty(nodeName))
                        {
                            nodeNames.Add(nodeName);
                        }
                    }
                }
            }

            // After the branch above the list always holds the current administrator; otherwise an
            // empty permission result makes the method return null.
            if (administratorIds.Any())
            {
                var noticeRemind = new Foundation.Mvc.NoticeRemindModel
                {
                    AdministratorIds = administratorIds,
                    EnabledMailNotice = ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.EnabledMailNotice,
                    EnabledMessageNotice = ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.EnabledMessageNotice,
                    EnabledPhoneMessageNotice = ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.EnabledPhoneMessageNotice,
                    EnabledPushMessageNotice = ContentNoticeConfig.Instance.PushNoticeRemindConfig.EnabledPushMessageNotice
                };
                // Mail and phone texts use the title, the message text uses notifyContent, and
                // push text is built only when isPushNotice is true, although the push switch is
                // read from config either way.
                noticeRemind.MailNoticeContent = logic.ReplacePendingAuditNoticeRemindContent(ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.MailNoticeTemplate, nodeNames, model.Title);
                noticeRemind.MessageNoticeContent = logic.ReplacePendingAuditNoticeRemindContent(ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.MessageNoticeTemplate, nodeNames, notifyContent);
                noticeRemind.PhoneMessageNoticeContent = logic.ReplacePendingAuditNoticeRemindContent(ContentNoticeConfig.Instance.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate, nodeNames, model.Title);
                noticeRemind.PushMessageNoticeContent = isPushNotice ? logic.ReplacePendingAuditNoticeRemindContent(ContentNoticeConfig.Instance.PushNoticeRemindConfig.PushMessageNoticeTemplate, nodeNames, model.Title) : string.Empty;
                noticeRemind.Sender = "ContentManage";
                return noticeRemind;
            }

            return null;
        }

        /// <summary>
        /// 修改通知中的栏目数量：只换模板“{Count}”处的数量，按模板中紧挨着它的文字找到，标题、日期与链接中的数字不变
        /// </summary>
        /// <param name="notice">由模板生成的通知内容</param>
        /// <param name="template">通知模板</param>
        /// <param name="count">通知中的数量</param>
        /// <param name="newCount">新的数量</param>
        public static string ReplaceNoticeCount(string notice, string template, int count, int newCount)
        {
            // A null template or one without {Count} leaves the notice unchanged.
            var index = template?.IndexOf("{Count}") ?? -1;
            if (string.IsNullOrEmpty(notice) || index < 0)
            {
                return notice;
            }
            // The fixed text around {Count} runs back to the previous placeholder's '}' and
            // forward to the next '{'. For "{Names} has {Count} items, {Url}", start is 7, before
            // is " has " and after is " items, ".
            var start = index == 0 ? 0 : template.LastIndexOf('}', index - 1) + 1;
            var afterStart = index + "{Count}".Length;
            var end = template.IndexOf('{', afterStart);
            var before = template.Substring(start, index - start);
            var after = template.Substring(afterStart, (end < 0 ? template.Length : end) - afterStart);
            // With count 3 and newCount 5, " has 3 items, " becomes " has 5 items, ";
            // string.Replace changes every occurrence of that text.
            return notice.Replace(before + count + after, before + newCount + after);
        }
    }
}
