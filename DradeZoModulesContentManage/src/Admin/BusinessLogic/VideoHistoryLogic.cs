/*
 * Builds history entries for videos on top of a generic history base. GetDataModel adjusts the
 * stored snapshot's extend-field XML before it is kept, and DiffModelToEntity compares old and new
 * videos property by property into a HistoryDifference. It then widens the audit-related entries
 * so that status, approval flag and step status are recorded together. The node and extend-field
 * logic are used only to find which extend fields a video's node mold defines.
 */
using System;
using System.Linq;
using System.Xml;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;
using Microsoft.Extensions.Logging;
using System.Text.Json;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class VideoHistoryLogic : BaseHistoryLogic<VideoHistory, Video, ContentManageDbContext>
    {
        private readonly NodeLogic nodeLogic;
        private ContentExtendFieldLogic contentExtendFieldLogic;

        public VideoHistoryLogic(GenericRepository<Video, ContentManageDbContext> tModelRepository, BaseHistoryRepository<VideoHistory, ContentManageDbContext> repository, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic, ILogger<VideoHistoryLogic> logger) : base(tModelRepository, repository, logger)
        {
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
        }
        /// <summary>
        /// When the video has a node, this builds a blank template from the node mold's extend
        /// fields and compares it with the snapshot's ExtendContent. If no field differs, or the
        /// snapshot has no ExtendContent, the snapshot takes newData's ExtendContent; otherwise the
        /// snapshot keeps its own.
        /// </summary>
        protected override Video GetDataModel(Video newData)
        {
            var result = base.GetDataModel(newData);
            if (result.NodeId != null)
            {
                var newDataNode = nodeLogic.GetEntity(result.NodeId.Value);
                var extendFields = contentExtendFieldLogic.GetMany(x => x.MoldId == newDataNode.MoldId).ToList();
                var extendStr = ExtendContentBinder.ExtendContentBind(extendFields);
                var newDataParme = new XmlDocument();
                newDataParme.LoadXml(extendStr);
                var extendFlag = true;
                if (result.ExtendContent != null)
                {
                    var otherMyParent = new XmlDocument();
                    otherMyParent.LoadXml(result.ExtendContent);
                    foreach (var item in extendFields)
                    {
                        // A missing element counts as an empty string on either side. For example,
                        // a field absent from the template and empty in the snapshot compares as
                        // equal, while snapshot text "X" ends the loop with the flag false.
                        var newDataNodeExtendFieldContent = newDataParme.SelectSingleNode("ExtendContent/" + item.ExtendFieldName) != null ? newDataParme.SelectSingleNode("ExtendContent/" + item.ExtendFieldName).InnerText : string.Empty;
                        var otherExtendFieldContent = otherMyParent.SelectSingleNode("ExtendContent/" + item.ExtendFieldName) != null ? otherMyParent.SelectSingleNode("ExtendContent/" + item.ExtendFieldName).InnerText : string.Empty;
                        if (newDataNodeExtendFieldContent != otherExtendFieldContent)
                        {
                            extendFlag = false;
                            break;
                        }
                    }
                }
                if (extendFlag)
                {
                    result.ExtendContent = newData.ExtendContent;
                }
            }
            return result;
        }
        /// <summary>
        /// Only public properties of Video without ExcludeHistoryAttribute (inherited attributes
        /// included) are compared.
        /// </summary>
        protected override HistoryDifference DiffModelToEntity(Video oldData, Video newData)
        {
            var difference = new HistoryDifference();
            var modelProperties = typeof(Video).GetProperties();
            foreach (var property in modelProperties)
            {
                var history = (ExcludeHistoryAttribute)Attribute.GetCustomAttribute(property, typeof(ExcludeHistoryAttribute), true);
                if (history == null)
                {
                    var oldDataValue = property.GetValue(oldData);
                    var newDataValue = property.GetValue(newData);
                    // A property counts as changed only when one side is non-null, has non-empty
                    // text and is unequal to the other. An old null against a new "" is therefore
                    // skipped, while "" against "A" is kept.
                    if ((oldDataValue != null && oldDataValue?.ToString() != string.Empty && !oldDataValue.Equals(newDataValue)) || ((newDataValue != null && newDataValue?.ToString() != string.Empty) && !newDataValue.Equals(oldDataValue)))
                    {
                        // Dates are re-parsed from second-precision text, so 10:00:00.200 against
                        // 10:00:00.900 gives equal ticks and is not recorded.
                        if (oldDataValue != null && oldDataValue.GetType() == typeof(DateTime) && newDataValue != null && newDataValue.GetType() == typeof(DateTime))
                        {
                            var oDate = Convert.ToDateTime(((DateTime)oldDataValue).ToString("yyyy-MM-dd HH:mm:ss"));
                            var nDate = Convert.ToDateTime(((DateTime)newDataValue).ToString("yyyy-MM-dd HH:mm:ss"));
                            if (oDate.Ticks != nDate.Ticks)
                            {
                                difference.OldData[property.Name] = oldDataValue;
                                difference.NewData[property.Name] = newDataValue;
                            }
                        }
                        else if ((oldDataValue != null || !string.IsNullOrEmpty(newDataValue.ToString())) && (newDataValue != null || !string.IsNullOrEmpty(oldDataValue.ToString())))
                        {
                            difference.OldData[property.Name] = oldDataValue;
                            difference.NewData[property.Name] = newDataValue;
                        }
                    }
                }
            }

            //审核
            if (difference.NewData.ContainsKey("AuditProcessStepStatus") && !difference.NewData.ContainsKey("IsNotApprove"))
            {
                if (!difference.NewData.ContainsKey("Status"))
                {
                    difference.OldData["Status"] = oldData.Status;
                    difference.NewData["Status"] = newData.Status;
                }
                difference.OldData["IsNotApprove"] = oldData.IsNotApprove;
                difference.NewData["IsNotApprove"] = newData.IsNotApprove;

            }
            // A change of the not-approved flag pulls in Status and step status, so an audit
            // history entry always shows the three side by side.
            if (difference.NewData.ContainsKey("IsNotApprove"))
            {
                if (!difference.NewData.ContainsKey("Status"))
                {
                    difference.OldData["Status"] = oldData.Status;
                    difference.NewData["Status"] = newData.Status;
                }
                difference.OldData["AuditProcessStepStatus"] = oldData.AuditProcessStepStatus;
                difference.NewData["AuditProcessStepStatus"] = newData.AuditProcessStepStatus;
            }
            // When some recorded new value equals the string "NotApprove", a NotApproveOpinion
            // entry is added that holds the new step status, with an empty old value.
            if (difference.NewData.ContainsKey("Status") && difference.NewData.ContainsValue("NotApprove"))
            {
                difference.NewData["NotApproveOpinion"] = newData.AuditProcessStepStatus;
                difference.OldData["NotApproveOpinion"] = string.Empty;
            }

            return difference;
        }
    }
}
