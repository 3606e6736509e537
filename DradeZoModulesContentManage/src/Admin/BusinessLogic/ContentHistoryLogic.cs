/*
 * Records history for Content rows. GetDataModel takes the base model and, for content placed in a
 * node, binds the extend fields of that node's mold into XML. It then compares that XML field by
 * field with the stored ExtendContent to decide whether to copy the incoming ExtendContent.
 * DiffModelToEntity compares every public Content property not marked ExcludeHistory and records
 * differing old and new values. It then adds the audit entries Status, IsNotApprove and
 * AuditProcessStepStatus together, plus a NotApproveOpinion entry.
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
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 内容信息历史数据(ContentHistory)  
    /// 适用于 public,单表，有史记录且
    /// </summary>
    public class ContentHistoryLogic : BaseHistoryLogic<ContentHistory, Content, ContentManageDbContext>
    {
        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="tModelRepository">tModelRepository</param>
        /// <param name="repository">repository</param>
        /// <param name="nodeLogic">nodeLogic</param>
        /// <param name="contentExtendFieldLogic">contentExtendFieldLogic</param>
        /// <param name="logger">logger</param>
        public ContentHistoryLogic(
            GenericRepository<Content, ContentManageDbContext> tModelRepository,
            BaseHistoryRepository<ContentHistory, ContentManageDbContext> repository,
            NodeLogic nodeLogic,
            ContentExtendFieldLogic contentExtendFieldLogic,
            ILogger<ContentHistoryLogic> logger)
            : base(tModelRepository, repository, logger)
        {
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
        }

        /// <summary>
        /// 获取数据模型
        /// </summary>
        /// <param name="newData"></param>
        /// <returns></returns>
        protected override Content GetDataModel(Content newData)
        {
            Content newData1 = base.GetDataModel(newData);
            // Content with no NodeId is returned exactly as the base produced it.
            if (newData1.NodeId.HasValue)
            {
                Node newDataNode = nodeLogic.GetEntity(newData1.NodeId.Value);
                List<ContentExtendField> contentExtendFields = contentExtendFieldLogic.GetMany(x => x.MoldId == newDataNode.MoldId).ToList();
                // The lookups below expect a root element named ExtendContent; LoadXml throws if
                // the bound string is not well-formed XML.
                string content = ExtendContentBinder.ExtendContentBind(contentExtendFields);
                XmlDocument newContentExtendField = new XmlDocument();
                newContentExtendField.LoadXml(content);
                // The flag starts true, so when the base model has no ExtendContent the incoming
                // value is always copied.
                bool isChangeContent = true;
                if (newData1.ExtendContent != null)
                {
                    XmlDocument oldContentExtendField = new XmlDocument();
                    oldContentExtendField.LoadXml(newData1.ExtendContent);
                    //判断是否真正扩展字段有变化
                    foreach (var extendField in contentExtendFields)
                    {
                        // A missing element reads as an empty string, so a field absent on one
                        // side and empty on the other counts as equal.
                        string newFieldValue = newContentExtendField.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}") != null ? newContentExtendField.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}").InnerText : string.Empty;
                        string oldFieldValue = oldContentExtendField.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}") != null ? oldContentExtendField.SelectSingleNode($"ExtendContent/{extendField.ExtendFieldName}").InnerText : string.Empty;
                        // The first field whose bound value differs from the stored one clears the
                        // flag and stops the loop, and the base model then keeps its own
                        // ExtendContent.
                        if (newFieldValue != oldFieldValue)
                        {
                            isChangeContent = false;
                            break;
                        }
                    }
                }
                if (isChangeContent)
                {
                    newData1.ExtendContent = newData.ExtendContent;
                } 
            }
            return newData1;
        }

        /// <summary>
        /// 获取需要比较的字段
        /// </summary>
        /// <param name="oldData"></param>
        /// <param name="newData"></param>
        /// <returns></returns>
        protected override HistoryDifference DiffModelToEntity(Content oldData, Content newData)
        {
            HistoryDifference result = new HistoryDifference();
            // GetProperties with no flags returns every public property of Content, each read by
            // reflection from both versions.
            var properties = typeof(Content).GetProperties();
            foreach (var property in properties)
            {
                var isExcludeHistory = (ExcludeHistoryAttribute)Attribute.GetCustomAttribute(property, typeof(ExcludeHistoryAttribute), true);
                //不是排除历史记录的实体属性
                if (isExcludeHistory == null)
                {
                    var oldValue = property.GetValue(oldData);
                    // The inequality test that follows treats null and a value whose ToString is
                    // empty as the same. Old null and new "" are not recorded, while old "" and
                    // new "a" are.
                    var newValue = property.GetValue(newData);
                    //不相等的情况
                    if (((oldValue != null && (oldValue != null ? oldValue.ToString() : null) != string.Empty) &&
                         !oldValue.Equals(newValue)) ||
                        ((newValue != null && (newValue != null ? newValue.ToString() : null) != string.Empty) && !newValue.Equals(oldValue)))
                    {
                        // When both sides are DateTime, each is cut to whole seconds through a
                        // "yyyy-MM-dd HH:mm:ss" round trip and recorded only if they still differ.
                        // So 10:00:00.100 against 10:00:00.900 is dropped, while 10:00:00 against
                        // 10:00:01 is kept.
                        if (oldValue != null && oldValue.GetType() == typeof(System.DateTime) && newValue != null && newValue.GetType() == typeof(System.DateTime))
                        {
                            //当时间字段相等情况
                            DateTime oldDateTime = Convert.ToDateTime(((DateTime)oldValue).ToString("yyyy-MM-dd HH:mm:ss"));
                            DateTime newDateTime = Convert.ToDateTime(((DateTime)newValue).ToString("yyyy-MM-dd HH:mm:ss"));
                            if (oldDateTime.Ticks != newDateTime.Ticks)
                            {
                                result.OldData[property.Name] = oldValue;
                                result.NewData[property.Name] = newValue;
                            }
                        }
                        else if ((oldValue != null || !string.IsNullOrEmpty(newValue.ToString())) && (newValue != null || !string.IsNullOrEmpty(oldValue.ToString())))
                        {
                            // Every other difference, including a DateTime against null or another
                            // type, is recorded with its raw values.
                            result.OldData[property.Name] = oldValue;
                            result.NewData[property.Name] = newValue;
                        }
                    }
                }
            }
            //通过审核 ''==>0
            if (result.NewData.ContainsKey("AuditProcessStepStatus") && !result.NewData.ContainsKey("IsNotApprove"))
            {
                // If AuditProcessStepStatus changed but IsNotApprove did not, Status and
                // IsNotApprove are added from the entities even when unchanged. The added
                // IsNotApprove also triggers the next block, so all three audit entries are
                // present whenever either audit field changed.
                if (!result.NewData.ContainsKey("Status"))
                {
                    result.OldData["Status"] = oldData.Status;
                    result.NewData["Status"] = newData.Status;
                }
                result.OldData["IsNotApprove"] = oldData.IsNotApprove;
                result.NewData["IsNotApprove"] = newData.IsNotApprove;
            }
            //审核不通过 0==>''
            if (result.NewData.ContainsKey("IsNotApprove"))
            {
                if (!result.NewData.ContainsKey("Status"))
                {
                    result.OldData["Status"] = oldData.Status;
                    result.NewData["Status"] = newData.Status;
                }

                // Written from the entities whether or not it changed.
                result.OldData["AuditProcessStepStatus"] = oldData.AuditProcessStepStatus;
                result.NewData["AuditProcessStepStatus"] = newData.AuditProcessStepStatus;
            }

            //审核不通过单独记录（不通过意见必须有值）
            if (result.NewData.ContainsKey("Status") && result.NewData.ContainsValue("NotApprove"))
            {
                // ContainsValue checks every recorded new value, not only Status; on a match the
                // new NotApproveOpinion entry takes newData's AuditProcessStepStatus and the old
                // entry an empty string.
                result.NewData["NotApproveOpinion"] = newData.AuditProcessStepStatus;
                result.OldData["NotApproveOpinion"] = string.Empty;
            }

            return result;
        }
    }
}
