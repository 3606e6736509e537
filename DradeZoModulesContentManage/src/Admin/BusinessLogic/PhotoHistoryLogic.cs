/*
 * Builds history entries for photos by preparing the stored model and then diffing it against the
 * incoming data, property by property. GetDataModel neutralises extend-content changes that leave
 * every field value of the node's mold the same, so they produce no history. DiffModelToEntity
 * records each non-excluded property whose value changed and compares dates only to the second. It
 * then adds related audit fields so that status changes are recorded together.
 */
using System;
using System.Linq;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic;

    public class PhotoHistoryLogic : BaseHistoryLogic<PhotoHistory, Photo, ContentManageDbContext>
    {

        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;

        public PhotoHistoryLogic(GenericRepository<Photo, ContentManageDbContext> tModelRepository, BaseHistoryRepository<PhotoHistory, ContentManageDbContext> repository,NodeLogic nodeLogic,ContentExtendFieldLogic contentExtendFieldLogic,ILogger<PhotoHistoryLogic> logger) : base(tModelRepository, repository, logger)
        {
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
        }

        protected override Photo GetDataModel(Photo newData)
        {
            var dataModel = base.GetDataModel(newData);
            //只记录绑定了栏目的数据，因为没有栏目无法读取其扩展字段
            if (dataModel.NodeId != null)
            {
                //判断扩展字段是否变化，若没有变化就不记录了
                var newDataNode = nodeLogic.GetEntity(dataModel.NodeId.Value);
                // The field list of the node's mold drives both the freshly bound XML and the
                // per-field comparison below.
                var newDataFieldList = contentExtendFieldLogic.GetMany(x => x.MoldId == newDataNode.MoldId)
                    .ToList();

                var newDataContent = ExtendContentBinder.ExtendContentBind(newDataFieldList);
                var newDataXmlDocument = new System.Xml.XmlDocument();
                // The bound content is parsed as XML whose root element is ExtendContent, with
                // each field as a child element named by ExtendFieldName.
                newDataXmlDocument.LoadXml(newDataContent);

                // This stays true when the stored ExtendContent is null, so a photo with no stored
                // extend content also takes the new value below.
                var hasSameExtendContent = true;
                if (dataModel.ExtendContent != null)
                {
                    var oldModelDocument = new System.Xml.XmlDocument();
                    oldModelDocument.LoadXml(dataModel.ExtendContent);

                    foreach (var extendField in newDataFieldList)
                    {
                        // A field element absent from either document counts as an empty string,
                        // so missing versus empty text is not treated as a change.
                        var newContent =
                            newDataXmlDocument.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}") != null
                                ? newDataXmlDocument.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}")!.InnerText
                                : string.Empty;

                        var oldContent =
                            oldModelDocument.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}") != null
                                ? oldModelDocument.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}")!.InnerText
                                : string.Empty;

                        if (newContent != oldContent)
                        {
                            hasSameExtendContent = false;
                            // One differing field is enough to keep the stored value and let the
                            // diff record the change.
                            break;
                        }
                    }
                }

                //若字段没有改变，就把新的扩展字段赋值到旧值里，此时比较就会无差异
                if (hasSameExtendContent)
                {
                    dataModel.ExtendContent = newData.ExtendContent;
                }
            }
            return dataModel;
        }

        protected override HistoryDifference DiffModelToEntity(Photo oldData, Photo newData)
        {
            var diffHistoryData = new HistoryDifference();

            // Every public property of Photo is visited, and those marked with
            // ExcludeHistoryAttribute, including inherited marks, are skipped.
            var properties = typeof(Photo).GetProperties();

            foreach (var item in properties)
            {
                var excludeHistoryAttribute = (Foundation.Annotations.ExcludeHistoryAttribute)Attribute.GetCustomAttribute(item, typeof(Foundation.Annotations.ExcludeHistoryAttribute), true);
                //如果该属性没有修饰排除记录特性
                if (excludeHistoryAttribute == null)
                {
                    var oldValue = item.GetValue(oldData);
                    var newValue = item.GetValue(newData);

                    // A change needs one side to be non-null with non-empty text and unequal to
                    // the other. For example, null versus an empty string is skipped, while null
                    // versus "A" is recorded.
                    if (oldValue != null && oldValue.ToString() != string.Empty && !oldValue.Equals(newValue) || ((newValue != null && newValue.ToString() != string.Empty && !newValue.Equals(oldValue))))
                    {
                        //时间类型以秒为单位，只比较年月日时分秒
                        if (oldValue != null && oldValue.GetType() == typeof(DateTime) && newValue != null && newValue.GetType() == typeof(DateTime))
                        {
                            // Formatting and reparsing drops fractions of a second, so
                            // 10:00:00.400 and 10:00:00.900 both become 10:00:00 and nothing is
                            // recorded.
                            var oldValueTime = Convert.ToDateTime(((DateTime)oldValue).ToString("yyyy-MM-dd HH:mm:ss"));//去掉毫秒部分
                            var newValueTime = Convert.ToDateTime(((DateTime)newValue).ToString("yyyy-MM-dd HH:mm:ss"));
                            if (oldValueTime.Ticks != newValueTime.Ticks)
                            {
                                diffHistoryData.OldData[item.Name] = oldValue;
                                diffHistoryData.NewData[item.Name] = newValue;
                            }
                        }
                        else
                        {
                            //两个都等于null，不处理
                            if (oldValue == null && string.IsNullOrEmpty(newValue.ToString()))
                            {
                                continue;
                            }
                            if (newValue == null && string.IsNullOrEmpty(oldValue.ToString()))
                            {
                                continue;
                            }
                            diffHistoryData.OldData[item.Name] = oldValue;
                            diffHistoryData.NewData[item.Name] = newValue;
                        }
                    }
                }
            }
            //如果审核不通过
            if (diffHistoryData.NewData.ContainsKey("AuditProcessStepStatus") && !diffHistoryData.NewData.ContainsKey("IsNotApprove"))
            {
                // Status is added only when the loop has not already recorded it, so an entry set
                // by the loop stays as it is.
                if (!diffHistoryData.NewData.ContainsKey("Status"))
                {
                    diffHistoryData.OldData["Status"] = oldData.Status;
                    diffHistoryData.NewData["Status"] = newData.Status;
                }

                // IsNotApprove is added here even when unchanged, which also makes the next block
                // run and add AuditProcessStepStatus.
                diffHistoryData.OldData["IsNotApprove"] = oldData.IsNotApprove;
                diffHistoryData.NewData["IsNotApprove"] = newData.IsNotApprove;
            }

            //如果重新提交
            if (diffHistoryData.NewData.ContainsKey("IsNotApprove"))
            {
                if (!diffHistoryData.NewData.ContainsKey("Status"))
                {
                    diffHistoryData.OldData["Status"] = oldData.Status;
                    diffHistoryData.NewData["Status"] = newData.Status;
                }
                // The audit step status is written with its current old and new values, so any
                // recorded IsNotApprove entry, including one added above, brings the step status
                // with it.
                diffHistoryData.OldData["AuditProcessStepStatus"] = oldData.AuditProcessStepStatus;
                diffHistoryData.NewData["AuditProcessStepStatus"] = newData.AuditProcessStepStatus;
            }

            //如果是审批不通过
            if(diffHistoryData.NewData.ContainsKey("Status")&& diffHistoryData.NewData.ContainsValue("NotApprove"))
            {
                diffHistoryData.NewData["NotApproveOpinion"] = newData.AuditProcessStepStatus;
                diffHistoryData.OldData["NotApproveOpinion"] = string.Empty;
            }
            return diffHistoryData;
        }
    }
