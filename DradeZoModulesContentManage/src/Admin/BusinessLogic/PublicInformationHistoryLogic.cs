/*
 * Records change history for public information items by building the data model to save and
 * diffing it against the stored entity. The base history logic supplies the repositories and
 * logger and calls the two overrides below. GetDataModel decides whether the incoming
 * extended-field XML replaces the entity's copy, using the node's mold field list.
 * DiffModelToEntity compares public properties by reflection and then adds linked audit fields so
 * approval changes appear together.
 */
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using System;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 公共信息历史记录逻辑类
    /// </summary>
    public class PublicInformationHistoryLogic : BaseHistoryLogic<PublicInformationHistory, PublicInformation, ContentManageDbContext>
    {
        /// <summary>
        /// Used to look up the node, whose MoldId selects which extended field definitions apply.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private ContentExtendFieldLogic contentExtendFieldLogic;
        public PublicInformationHistoryLogic(GenericRepository<PublicInformation, ContentManageDbContext> tModelRepository,
            BaseHistoryRepository<PublicInformationHistory, ContentManageDbContext> repository,
            NodeLogic nodeLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            ILogger<PublicInformationHistoryLogic> logger)
            : base(tModelRepository, repository, logger)
        {
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
        }

        /// <summary>
        /// Starts from the base model and only touches ExtendContent, and only when the model has a
        /// NodeId; without one the base result is returned unchanged.
        /// </summary>
        protected override PublicInformation GetDataModel(PublicInformation newData)
        {
            var dataModel = base.GetDataModel(newData);
            if (dataModel.NodeId.HasValue)
            {
                var newDataNode = nodeLogic.GetEntity(dataModel.NodeId.Value);
                var extendFields = contentExtendFieldLogic.GetMany(x => x.MoldId == newDataNode.MoldId).ToList();
                // The reference XML comes from the field definitions through the binder, not from
                // newData; LoadXml throws if the string is not well-formed XML.
                var extendContent = ExtendContentBinder.ExtendContentBind(extendFields);
                XmlDocument documDoc = new XmlDocument();
                documDoc.LoadXml(extendContent);
                bool isNewDataUpdate = true;
                // With no stored ExtendContent the loop is skipped, isNewDataUpdate stays true and
                // the incoming content is copied.
                if (dataModel.ExtendContent != null)
                {
                    XmlDocument xmlDoc = new XmlDocument();
                    xmlDoc.LoadXml(dataModel.ExtendContent);

                    foreach (var extendField in extendFields)
                    {
                        // A field missing from either document counts as an empty string, so a
                        // missing node and an empty node compare equal.
                        string newDataValue = documDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName) != null ? documDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName).InnerText : string.Empty;
                        string entityValue = xmlDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName) != null ? xmlDoc.SelectSingleNode("ExtendContent/" + extendField.ExtendFieldName).InnerText : string.Empty;
                        if (newDataValue != entityValue)
                        {
                            isNewDataUpdate = false;
                            break;
                        }
                    }
                }
                // The incoming ExtendContent is copied only when every defined field matched; one
                // mismatch, for example "a" against "b", leaves the model's stored value in place.
                if (isNewDataUpdate)
                {
                    dataModel.ExtendContent = newData.ExtendContent;
                }
            }
            return dataModel;
        }

        /// <summary>
        /// Properties marked ExcludeHistory, including inherited markings, are skipped; a change is
        /// only recorded when at least one side is non-null and non-empty and the values differ, so
        /// null against "" is never recorded.
        /// </summary>
        protected override HistoryDifference DiffModelToEntity(PublicInformation oldData, PublicInformation newData)
        {
            var modelChanges = new HistoryDifference();
            var properties = typeof(PublicInformation).GetProperties();
            foreach (var prop in properties)
            {
                var exclude = (ExcludeHistoryAttribute)Attribute.GetCustomAttribute(prop, typeof(ExcludeHistoryAttribute), true);
                if (exclude != null)
                    continue;
                object oldValue = prop.GetValue(oldData);
                object newValue = prop.GetValue(newData);
                if ((oldValue != null && oldValue.ToString() != string.Empty && !oldValue.Equals(newValue)) || ((newValue != null && newValue.ToString() != string.Empty) && !newValue.Equals(oldValue)))
                {
                    // DateTimes are compared after formatting to whole seconds, so 10:00:00.100
                    // and 10:00:00.900 count as equal and are not recorded.
                    if (oldValue != null && oldValue.GetType() == typeof(DateTime) && newValue != null && newValue.GetType() == typeof(DateTime))
                    {
                        var oldDate = Convert.ToDateTime(((DateTime)oldValue).ToString("yyyy-MM-dd HH:mm:ss"));
                        var newDate = Convert.ToDateTime(((DateTime)newValue).ToString("yyyy-MM-dd HH:mm:ss"));

                        if (oldDate.Ticks != newDate.Ticks)
                        {
                            modelChanges.OldData[prop.Name] = oldValue;
                            modelChanges.NewData[prop.Name] = newValue;
                        }
                    }
                    else if ((oldValue != null || !string.IsNullOrEmpty(newValue.ToString())) && (newValue != null || !string.IsNullOrEmpty(oldValue.ToString())))
                    {
                        modelChanges.OldData[prop.Name] = oldValue;
                        modelChanges.NewData[prop.Name] = newValue;
                    }
                }
            }
            // When the audit step changed but IsNotApprove did not, Status (if not already
            // recorded) and IsNotApprove are added with their current old and new values.
            if (modelChanges.NewData.ContainsKey("AuditProcessStepStatus") && !modelChanges.NewData.ContainsKey("IsNotApprove"))
            {
                if (!modelChanges.NewData.ContainsKey("Status"))
                {
                    modelChanges.OldData["Status"] = oldData.Status;
                    modelChanges.NewData["Status"] = newData.Status;
                }
                modelChanges.OldData["IsNotApprove"] = oldData.IsNotApprove;
                modelChanges.NewData["IsNotApprove"] = newData.IsNotApprove;
            }

            // This also runs after the block above adds IsNotApprove, so the audit step status is
            // written again with the same old and new values.
            if (modelChanges.NewData.ContainsKey("IsNotApprove"))
            {
                if (!modelChanges.NewData.ContainsKey("Status"))
                {
                    modelChanges.OldData["Status"] = oldData.Status;
                    modelChanges.NewData["Status"] = newData.Status;
                }
                modelChanges.OldData["AuditProcessStepStatus"] = oldData.AuditProcessStepStatus;
                modelChanges.NewData["AuditProcessStepStatus"] = newData.AuditProcessStepStatus;
            }


            // ContainsValue checks every recorded new value, not just Status; on a match the
            // opinion entry takes the new audit step status with an empty old value.
            if (modelChanges.NewData.ContainsKey("Status") && modelChanges.NewData.ContainsValue("NotApprove"))
            {
                modelChanges.NewData["NotApproveOpinion"] = newData.AuditProcessStepStatus;
                modelChanges.OldData["NotApproveOpinion"] = string.Empty;
            }

            return modelChanges;
        }

    }
}
