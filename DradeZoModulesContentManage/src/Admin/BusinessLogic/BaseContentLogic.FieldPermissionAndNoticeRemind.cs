/*
 * Adjusts content models by field permissions, queues full-text index work and sends pending-audit
 * notices for content items. Both FilterModelByFieldPermission overloads load the stored copy of
 * the item through GetSourceModel. They copy back into the incoming model each column and extend
 * field that a field-permission entry names, then rebuild ExtendContent from a per-field string
 * dictionary. SendNoticeRemindActualAndVirtual works out which nodes and site a notice is about,
 * and has a scoped BaseContentLogicHelper build one shared notice. It then sends a trimmed copy to
 * each recipient who may audit at least one of those nodes, or to every recipient for push
 * notices.
 */
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;
using DradeZo.Foundation;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DradeZo.Infrastructure.FulltextSearch.IndexManage;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class BaseContentLogic<T> : BaseLogic<T, GenericRepository<T, ContentManageDbContext>>, IContentLogic where T : class, IContent, new()
    {
        /// <summary>
        /// Puts the stored values back into model for every field named by a permission entry of
        /// the administrator's permission sets on the model's node in siteId, so incoming edits to
        /// those fields are dropped while other fields keep the incoming values. model.NodeId and
        /// the node's MoldId must be set, as both are read with .Value.
        /// </summary>
        public T FilterModelByFieldPermission(T model, int siteId,int administratorId)
        {
            var node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var permissionSetIds = nodePermissionSetLogic.GetNodePermissionSetIds(model.NodeId.Value, siteId, administratorId);
            var fieldPermissions = fieldPermissionLogic.GetFieldPermissions(node.MoldId.Value, permissionSetIds);
            // An entry names either a column (FieldName) or an extend field (ExtendFieldId); the
            // two kinds are split here and applied in two separate passes below.
            var columnNames = fieldPermissions.Where(pi => pi.FieldName != null).Select(pi => pi.FieldName);
            var extendFieldIds = fieldPermissions.Where(pi => pi.ExtendFieldId.HasValue).Select(pi => pi.ExtendFieldId);
            var extendFields = extendFieldLogic.GetMany(x => x.MoldId == node.MoldId).ToList();

            var properties = model.GetType().GetProperties();

            Dictionary<string, string> extendContentDictionary =
               ExtendContentBinder.GetExtendContentDictionary(extendFields);

            // The stored item, loaded with this mold's extend fields; its values are what the
            // permitted fields are reset to.
            T source = GetSourceModel(model.ContentId, extendFields);

            var sourceProperties = source.GetType().GetProperties();

            foreach (PropertyInfo property in properties)
            {
                if (columnNames.Contains(property.Name))
                {
                    // Properties are matched by name across the two objects; when the stored
                    // object has no such property, null is written to the model.
                    object value = sourceProperties.FirstOrDefault(pi => pi.Name == property.Name)?.GetValue(source);
                    property.SetValue(model, value);
                }
            }

            foreach (ContentExtendField extendField in extendFields.Where(pi => extendFieldIds.Contains(pi.ExtendFieldId)))
            {
                // GridView values are kept as JSON text, while every other type is kept in its
                // ToString form, and a null stored value becomes a null entry.
                if (extendField.ExtendFieldType == ExtendFieldType.GridView)
                {
                    extendContentDictionary[extendField.ExtendFieldName] =
                        JsonConvert.SerializeObject(source.ExtendContentObject[extendField.ExtendFieldName]);
                }
                else
                {
                    extendContentDictionary[extendField.ExtendFieldName] =
                        source.ExtendContentObject[extendField.ExtendFieldName]?.ToString();
                }
            }

            // Rebuilt from the whole dictionary, so extend fields not named by any permission
            // entry keep whatever GetExtendContentDictionary gave for them.
            model.ExtendContent =
                ExtendContentBinder.FixedExtendContentBind(extendContentDictionary);

            return model;
        }
        /// <summary>
        /// Variant with no explicit site or administrator. It first fills extend fields whose
        /// dictionary entry is null from the stored item. Only for a non-super administrator, and
        /// when SiteManager.SiteAuthorize() is non-zero, does it then apply the field permissions
        /// of the node's permission sets.
        /// </summary>
        public IContent FilterModelByFieldPermission(IContent model) {
            Node node = contentNodeLogic.GetEntity(model.NodeId.Value);
            var extendFields = extendFieldLogic.GetMany(x => x.MoldId == node.MoldId).ToList();
            Dictionary<string, string> extendContentDictionary=
               ExtendContentBinder.GetExtendContentDictionary(extendFields);

            T source = GetSourceModel(model.ContentId, extendFields);
            foreach (ContentExtendField extendField in extendFields)
            {
                if (extendContentDictionary.ContainsKey(extendField.ExtendFieldName))
                {
                    // Only null entries are filled; a non-null entry, and any field missing from
                    // the dictionary, is left unchanged.
                    if (extendContentDictionary[extendField.ExtendFieldName] == null)
                    {
                        if (extendField.ExtendFieldType == ExtendFieldType.GridView)
                        {
                            extendContentDictionary[extendField.ExtendFieldName] =
                                JsonConvert.SerializeObject(source.ExtendContentObject[extendField.ExtendFieldName]);
                        }
                        else
                        {
                            extendContentDictionary[extendField.ExtendFieldName] =
                                source.ExtendContentObject[extendField.ExtendFieldName]?.ToString();
                        }
                    }
                }
            }

            if (SiteContext.Current.Admin.IsSuperAdmin == false && SiteManager.SiteAuthorize() != 0) {
                List<int> nodePermissionSetIds = nodePermissionSetLogic.GetNodePermissionSetIds(model.NodeId.Value);
                var fieldPermissions = fieldPermissionLogic.GetFieldPermissions(node.MoldId.Value, nodePermissionSetIds);

                // A column is reset only when its name occurs as many times as there are
                // permission sets. For example, with 3 sets a FieldName found in all 3 is reset,
                // while one found in only 2 keeps the incoming value. Entries with a null
                // FieldName form their own group, which never matches a property name.
                var columnNames = fieldPermissions.GroupBy(a => new { a.FieldName }).Select(g => new {
                    FieldName = g.Select(o => o.FieldName).FirstOrDefault(),
                    Count = g.Count()
                }).Where(c => c.Count == nodePermissionSetIds.Count).Select(c => c.FieldName).ToList();
                // Unlike columns, an extend field is reset when any single entry names it.
                var extendFieldIds = fieldPermissions.Where(pi => pi.ExtendFieldId.HasValue).Select(pi => pi.ExtendFieldId);
                var properties = model.GetType().GetProperties();
                var sourceProperties = source.GetType().GetProperties();
                foreach (PropertyInfo property in properties) {
                    if (columnNames.Contains(property.Name)) {
                        object value = sourceProperties.FirstOrDefault(pi => pi.Name == property.Name)?.GetValue(source);
                        property.SetValue(model, value);
                    }
                }

                foreach (ContentExtendField extendField in extendFields.Where(pi => extendFieldIds.Contains(pi.ExtendFieldId))) {
                    if (extendField.ExtendFieldType == ExtendFieldType.GridView) {
                        extendContentDictionary[extendField.ExtendFieldName] =
                            JsonConvert.SerializeObject(source.ExtendContentObject[extendField.ExtendFieldName]);
                    }
                    else {
                        extendContentDictionary[extendField.ExtendFieldName] =
                            source.ExtendContentObject[extendField.ExtendFieldName]?.ToString();
                    }
                }
            }

            model.ExtendContent =
                ExtendContentBinder.FixedExtendContentBind(extendContentDictionary);

            return model;
        }

        /// <summary>
        /// Queues an index update for approved content and an index removal otherwise, under this
        /// content type's provider name.
        /// </summary>
        public void BeforeSaveIndexInstruction(bool isApprove,int contentId) {
            if (isApprove) {
                indexInstructionProvider.AddUpdateInstruction(GetIndexContentProviderName(),contentId);
            }
            else {
                indexInstructionProvider.AddDeleteInstruction(GetIndexContentProviderName(), contentId);
            }
        }

        /// <summary>
        /// Sends the pending-audit notice for model. url and dataMenuUrl get defaults when empty,
        /// and currentSiteId, when set, selects the other overload of
        /// GetPermissionAdministratorIds.
        /// </summary>
        public void SendNoticeRemindActualAndVirtual(T model,int currentAdministratorId,bool isPushNotice =false,string url = "", string dataMenuUrl = "",int? currentSiteId=null)
        {
            List<int> nodeIds = new List<int>();
            int siteId = 1;

            //判断是否是审核的弹出推送信息，记录操作的无双节点
            if (model.Status == Status.NotApprove && model.SourceId > 0 && 
                ((model.SourceSiteId != null && model.SourceSiteId > 0) || (model.ExternalSiteId != null && model.ExternalSiteId > 0 && model.ExternalSourceSiteId != null && model.ExternalSourceSiteId > 0)))
            {
                // A not-approved copy that came from another site is always a push notice with no
                // nodes. Here that means SourceSiteId is positive, or ExternalSiteId and
                // ExternalSourceSiteId both are. The node loop below is then skipped and the
                // notice goes out under the source site.
                isPushNotice = true;
                nodeIds.Clear();
                if (model.SourceSiteId != null && model.SourceSiteId > 0)
                {
                    siteId = model.SourceSiteId.Value;
                }
                else if (model.ExternalSiteId != null && model.ExternalSiteId > 0 && model.ExternalSourceSiteId != null && model.ExternalSourceSiteId > 0)
                {
                    siteId = model.ExternalSourceSiteId.Value;
                }
            }
            else if (model.Status == Status.NotApprove && model.SourceId > 0 && model.SiteInterfaceId != null && model.SiteInterfaceId > 0 && model.ExternalSourceSiteId != null && model.ExternalSourceSiteId > 0 && model.NodeId == null && model.ExternalSiteId == null && model.BelongSiteId == null && model.SourceSiteId == null)
            {
                // Second push case: an item received through a site interface that has no node,
                // belong site, external site or source site of its own, sent under
                // ExternalSourceSiteId.
                isPushNotice = true;
                nodeIds.Clear();
                siteId = model.ExternalSourceSiteId.Value;
            }
            else
            {
                // Normal case: the real node followed by any virtual nodes; NodeId must be set
                // here, as .Value throws when it is null.
                nodeIds.Add(model.NodeId.Value);
                if (model.VirtualNodeIds != null)
                    foreach (int nodeId in model.VirtualNodeIds)
                        nodeIds.Add(nodeId);
            }

            // Only an empty string triggers the default, which links to this content type's
            // Details page for the item, using typeof(T).Name as the path segment.
            if (url == string.Empty) {
                url = "/" + SecurityConfig.Instance.ManagePath + "/ContentManage/" + typeof(T).Name + "/Details?id=" +
                      model.ContentId+"&PageSourceType=ContentManage";
            }
            
            if (dataMenuUrl == string.Empty) {
                dataMenuUrl = "/" + SecurityConfig.Instance.ManagePath + "/ContentManage/contenthome/navigation";
            }
            
            // Lifted comparisons are false when a value is null, so both links are changed only
            // when all three ids are set and positive.
            if (model.SourceId > 0 && model.ExternalSiteId > 0 && model.ExternalSourceSiteId > 0) 
            {
                url = SetNoticeUrl(model, url);
                dataMenuUrl = SetNoticeUrl(model, dataMenuUrl);
            }
            
            NoticeRemindModel noticeRemindModel = null;
            // 消息标题链接
            string noticeTitleLink = NotificationManager
                .NotifyContentLink(model.Title, url, dataMenuUrl)
                .ToHtmlString();
           
            // The scope, and the helper resolved from it, live until the method returns because of
            // using var.
            using var scope = serviceScopeFactory.CreateScope();
            var provider = scope.ServiceProvider;
            // 动态获取service实例
            var contentLogicHelpter = provider.GetService<BaseContentLogicHelper>();
            noticeRemindModel =
            contentLogicHelpter.GetPendingAuditNoticeRemind(model, currentAdministratorId, noticeTitleLink, isPushNotice);
            // The helper may return null, in which case nothing is sent.
            if (noticeRemindModel != null)
            {
                foreach (int administratorId in noticeRemindModel.AdministratorIds)
                {
                    // The JSON round-trip gives each recipient an independent copy, so node names
                    // removed for one administrator stay in the text sent to the next.
                    NoticeRemindModel noticeRemindModelCopy = JsonConvert.DeserializeObject<NoticeRemindModel>(JsonConvert.SerializeObject(noticeRemindModel));
                    // The notice goes out under the site of the last existing node with a positive
                    // id, or else under the site chosen above (site 1 when none was).
                    var nodeIdsCount = nodeIds.Count;
                    foreach (var nodeId in nodeIds)
                    {
                        var node = contentNodeLogic.GetEntity(nodeId);
                        if (nodeId > 0 && node!=null)
                        {
                            siteId = node.SiteId;
                            // Audit rights are looked up on the node being looped over, within its
                            // site. The currentSiteId overload is used only when a site id is
                            // passed.
                            var nodePermissionAdminIds = currentSiteId== null ? nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", siteId, new List<int?> { nodeId }, currentAdministratorId): nodePermissionSetLogic.GetPermissionAdministratorIds("Audit", siteId, new List<int?> { nodeId }, currentAdministratorId, false, currentSiteId.Value);
                            // For a node this administrator cannot audit, the node's name followed
                            // by a full-width comma is cut from each text and one is taken off the
                            // node count. The push text is blanked when this is not a push notice.
                            if (!nodePermissionAdminIds.Contains(administratorId))
                            {
                                nodeIdsCount--;
                                string nodeName = node.NodeName;
                                noticeRemindModelCopy.MailNoticeContent = noticeRemindModelCopy.MailNoticeContent.Replace(nodeName + "，", string.Empty);
                                noticeRemindModelCopy.MessageNoticeContent = noticeRemindModelCopy.MessageNoticeContent.Replace(nodeName + "，", string.Empty);
                                noticeRemindModelCopy.PhoneMessageNoticeContent = noticeRemindModelCopy.PhoneMessageNoticeContent.Replace(nodeName + "，", string.Empty);
                                noticeRemindModelCopy.PushMessageNoticeContent = isPushNotice == true ? noticeRemindModelCopy.PushMessageNoticeContent.Replace(nodeName + "，", string.Empty) : string.Empty;
                            }
                        }
                    }
                    //保证没有该栏目权限的管理员不推送消息
                    if (nodeIdsCount == 0 && !isPushNotice)
                    {
                        // In the push cases nodeIds is empty, so nodeIdsCount is 0, yet the notice
                        // is still sent because isPushNotice is true.
                        continue;
                    }
                    // The section count is changed where the template's {Count} put it. For
                    // example, 3 sections with one not audited turns that "3" into "2" in each
                    // text.
                    var noticeConfig = ContentNoticeConfig.Instance;
                    noticeRemindModelCopy.MailNoticeContent =  BaseContentLogicHelper.ReplaceNoticeCount(noticeRemindModelCopy.MailNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.MailNoticeTemplate, nodeIds.Count, nodeIdsCount);
                    noticeRemindModelCopy.MessageNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(noticeRemindModelCopy.MessageNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.MessageNoticeTemplate, nodeIds.Count, nodeIdsCount);
                    noticeRemindModelCopy.PhoneMessageNoticeContent = BaseContentLogicHelper.ReplaceNoticeCount(noticeRemindModelCopy.PhoneMessageNoticeContent, noticeConfig.PendingAuditNoticeRemindConfig.PhoneMessageNoticeTemplate, nodeIds.Count, nodeIdsCount);
                    noticeRemindModelCopy.PushMessageNoticeContent = isPushNotice==true? BaseContentLogicHelper.ReplaceNoticeCount(noticeRemindModelCopy.PushMessageNoticeContent, noticeConfig.PushNoticeRemindConfig.PushMessageNoticeTemplate, nodeIds.Count, nodeIdsCount):string.Empty;
                    // Each copy is addressed to one administrator only, so each recipient gets its
                    // own trimmed text and count.
                    noticeRemindModelCopy.AdministratorIds = new List<int> { administratorId };
                    noticeRemindHelper.SendNoticeRemind(noticeRemindModelCopy, siteId);
                }
            }
        }
    }
}
