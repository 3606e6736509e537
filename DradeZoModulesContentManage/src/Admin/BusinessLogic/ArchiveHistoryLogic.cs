/*
 * Builds history records for Archive entities. GetDataModel prepares the model to be saved and
 * decides whether it takes the incoming extended-field XML. DiffModelToEntity compares an old and
 * a new Archive property by property into a HistoryDifference. The base history logic supplies the
 * repositories and the starting data model, and this class adds node and extended-field lookups.
 * The difference also links the audit fields, so a change to AuditProcessStepStatus or
 * IsNotApprove records both of them together with Status.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Extensions.Logging;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ArchiveHistoryLogic : BaseHistoryLogic<ArchiveHistory, Archive, ContentManageDbContext>
    {
        /// <summary>
        /// Finds an archive's node so its MoldId can select the extended fields that apply.
        /// </summary>
        private readonly NodeLogic nodeLogic;

        /// <summary>
        /// Lists the extended fields defined for a mold, used to compare field values by name.
        /// </summary>
        private ContentExtendFieldLogic contentExtendFieldLogic;

        public ArchiveHistoryLogic(GenericRepository<Archive, ContentManageDbContext> tModelRepository, BaseHistoryRepository<ArchiveHistory, ContentManageDbContext> repository, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic, ILogger<ArchiveHistoryLogic> logger)
            : base(tModelRepository, repository, logger)
        {
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
        }

        protected override Archive GetDataModel(Archive newData)
        {
            var dataModel = base.GetDataModel(newData);

            // Only archives attached to a node get extended-field handling; otherwise the base
            // model is returned unchanged.
            if (dataModel.NodeId != null)
            {
                var newDataNode = nodeLogic.GetEntity(dataModel.NodeId.Value);
                var contentExtendFields = contentExtendFieldLogic.GetMany(x => x.MoldId == newDataNode.MoldId).ToList();

                // The binder builds a reference document from the mold's field list, and each
                // field is then read as a child element of the ExtendContent root.
                var extendContent = ExtendContentBinder.ExtendContentBind(contentExtendFields);
                var extendContentDoc = new XmlDocument();
                extendContentDoc.LoadXml(extendContent);
                // Starts true, so a model with no stored ExtendContent always takes the incoming
                // XML.
                var needNewExtendContent = true;
                if (dataModel.ExtendContent != null)
                {
                    var oldExtendContentDoc = new XmlDocument();
                    oldExtendContentDoc.LoadXml(dataModel.ExtendContent);

                    //排除扩展字段
                    foreach (var extendField in contentExtendFields)
                    {
                        // A field missing from a document reads as an empty string, so a field
                        // absent in one document and empty in the other counts as equal.
                        var newDataField = extendContentDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName) != null ? extendContentDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName).InnerText : string.Empty;
                        var oldDataField = oldExtendContentDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName) != null ?
                            oldExtendContentDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName).InnerText : string.Empty;
                        // The first field whose text differs ends the scan and keeps the model's
                        // existing ExtendContent.
                        if (newDataField != oldDataField)
                        {
                            needNewExtendContent = false;
                            break;
                        }
                    }
                }

                if (needNewExtendContent)
                {
                    // Reached only when every field matched or no content was stored.
                    dataModel.ExtendContent = newData.ExtendContent;
                }
            }
            return dataModel;
        }

        protected override HistoryDifference DiffModelToEntity(Archive oldData, Archive newData)
        {
            var modelDifference = new HistoryDifference();

            // Every public property of Archive is compared, except those marked ExcludeHistory,
            // including marks inherited from overridden members.
            var properties = typeof(Archive).GetProperties();

            foreach (var property in properties)
            {
                var excludeField = (ExcludeHistoryAttribute)Attribute.GetCustomAttribute(property, typeof(ExcludeHistoryAttribute), true);
                if (excludeField != null)
                {
                    continue;
                }
                var oldValue = property.GetValue(oldData);
                var newValue = property.GetValue(newData);
                // A property counts as changed only when one side has a non-empty string form that
                // is not equal to the other side, so null against an empty string is not recorded.
                if ((oldValue != null && oldValue.ToString() != string.Empty && !oldValue.Equals(newValue)) || 
                    (newValue != null && newValue.ToString() != string.Empty && !newValue.Equals(oldValue)))
                {
                    //根据需要对输出格式进行统一转化
                    if (oldValue != null && oldValue.GetType() == typeof(DateTime) && newValue != null && newValue.GetType() == typeof(DateTime))
                    {
                        // Both times are cut to whole seconds before comparing, so 10:00:00.400
                        // and 10:00:00.900 both become 10:00:00 and are skipped, while 10:00:00
                        // against 10:00:01 is recorded.
                        var oldTime = Convert.ToDateTime(((DateTime)oldValue).ToString("yyyy-MM-dd HH:mm:ss"));
                        var newTime = Convert.ToDateTime(((DateTime)newValue).ToString("yyyy-MM-dd HH:mm:ss"));
                        if (oldTime.Ticks == newTime.Ticks)
                        {
                            continue;
                        }
                    }

                    if (oldValue != null || !string.IsNullOrEmpty(newValue.ToString()))
                    {
                        if (newValue != null || !string.IsNullOrEmpty(oldValue.ToString()))
                        {
                            modelDifference.OldData[property.Name] = oldValue;
                            modelDifference.NewData[property.Name] = newValue;
                        }
                    }
                }
            }

            // A change to the audit step alone still records IsNotApprove, and Status when Status
            // did not change, so the history shows the full audit state.
            if (modelDifference.NewData.ContainsKey("AuditProcessStepStatus") && !modelDifference.NewData.ContainsKey("IsNotApprove"))
            {
                if (!modelDifference.NewData.ContainsKey("Status"))
                {
                    modelDifference.OldData["Status"] = oldData.Status;
                    modelDifference.NewData["Status"] = newData.Status;
                }
                modelDifference.OldData["IsNotApprove"] = oldData.IsNotApprove;
                modelDifference.NewData["IsNotApprove"] = newData.IsNotApprove;
            }
            // Also runs after the block above has added IsNotApprove, which rewrites
            // AuditProcessStepStatus with the same values. When IsNotApprove changed on its own,
            // this adds AuditProcessStepStatus and Status.
            if (modelDifference.NewData.ContainsKey("IsNotApprove"))
            {
                if (!modelDifference.NewData.ContainsKey("Status"))
                {
                    modelDifference.OldData["Status"] = oldData.Status;
                    modelDifference.NewData["Status"] = newData.Status;
                }
                modelDifference.OldData["AuditProcessStepStatus"] = oldData.AuditProcessStepStatus;
                modelDifference.NewData["AuditProcessStepStatus"] = newData.AuditProcessStepStatus;
            }
            //不通过存入历史记录处理
            if (modelDifference.NewData.ContainsKey("Status") && modelDifference.NewData.ContainsValue("NotApprove"))
            {
                // ContainsValue checks every recorded new value, not only Status, for one equal to
                // the string "NotApprove". When one is found, the new audit step status is stored
                // as the opinion against an empty old value.
                modelDifference.NewData["NotApproveOpinion"] = newData.AuditProcessStepStatus;
                modelDifference.OldData["NotApproveOpinion"] = string.Empty;
            }
            return modelDifference;
        }

    }
}
