/*
 * Records article edits as history entries by supplying two article-specific hooks to a generic
 * history base. GetDataModel builds the model from incoming data and decides whether to carry over
 * the new extended content, using the node's mold to find which extend fields to compare.
 * DiffModelToEntity walks Article's properties by reflection to collect old and new values of
 * changed fields. It then adds linked audit fields so that a status change is stored with its
 * context.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Xml;
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.History;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ArticleHistoryLogic : BaseHistoryLogic<ArticleHistory, Article, ContentManageDbContext>
    {
        /// <summary>
        /// Used only in GetDataModel, to find the article's node and the extend field definitions
        /// of that node's mold.
        /// </summary>
        private readonly NodeLogic nodeLogic;
        private readonly ContentExtendFieldLogic contentExtendFieldLogic;
        public ArticleHistoryLogic(GenericRepository<Article, ContentManageDbContext> tModelRepository, BaseHistoryRepository<ArticleHistory, ContentManageDbContext> repository, NodeLogic nodeLogic, ContentExtendFieldLogic contentExtendFieldLogic, ILogger<ArticleHistoryLogic> logger) : base(tModelRepository, repository, logger)
        {
            this.nodeLogic = nodeLogic;
            this.contentExtendFieldLogic = contentExtendFieldLogic;
        }

        protected override Article GetDataModel(Article newData)
        {
            var model = base.GetDataModel(newData);

            // 转换扩展内容
            if (model.NodeId.HasValue)
            {
                // Extend fields are defined per mold, so the node is fetched first to get its
                // MoldId.
                var newDataNode = nodeLogic.GetEntity((int)model.NodeId);
                var noteextendfile = contentExtendFieldLogic.GetMany(x => x.MoldId == newDataNode.MoldId).ToList();
                // The binder turns the field definitions into an XML string, which the lookups
                // below query under ExtendContent/ plus the field name.
                var extendFieldsXml = ExtendContentBinder.ExtendContentBind(noteextendfile);
                var xmlExtend = new XmlDocument();
                xmlExtend.LoadXml(extendFieldsXml);

                var newExtendXml = new XmlDocument();


                // 判断扩展内容是否改变
                var isChange = true;


                // With no stored extend content the comparison is skipped and isChange stays true,
                // so the new content is copied.
                if (model.ExtendContent != null)
                {
                    newExtendXml.LoadXml(model.ExtendContent);



                    // A missing node counts as an empty string on either side, so a field absent
                    // from both compares "" to "" and the loop moves on. The first differing field
                    // sets isChange to false and stops the loop.
                    foreach (var item in noteextendfile)
                    {
                        var extendFieldsText =
                        xmlExtend.SelectSingleNode("ExtendContent/" + item.ExtendFieldName) != null
                            ? xmlExtend.SelectSingleNode("ExtendContent/" + item.ExtendFieldName).InnerText
                            : "";
                        var extendContentText =
                            newExtendXml.SelectSingleNode("ExtendContent/" + item.ExtendFieldName) != null ?
                            newExtendXml.SelectSingleNode("ExtendContent/" + item.ExtendFieldName).InnerText :
                                "";
                        if (extendFieldsText != extendContentText)
                        {
                            isChange = false;
                            break;
                        }
                    }
                }

                // ExtendContent is taken from newData only when every field matched or there was
                // nothing to compare. Otherwise the model keeps what base.GetDataModel gave it.
                if (isChange)
                {
                    model.ExtendContent = newData.ExtendContent;
                }

            }



            return model;
        }

        protected override HistoryDifference DiffModelToEntity(Article oldData, Article newData)
        {
            var data = new HistoryDifference();
            // Properties marked with ExcludeHistoryAttribute, including through inheritance, are
            // skipped; every other public Article property is compared.
            PropertyInfo[] properties = typeof(Article).GetProperties();
            for (var i = 0; i < properties.Length; i++)
            {
                var isExcludeHistoryAttribute = (ExcludeHistoryAttribute)Attribute.GetCustomAttribute(properties[i], typeof(ExcludeHistoryAttribute), true);
                if (isExcludeHistoryAttribute == null)
                {
                    var oldProvalue = properties[i].GetValue(oldData);
                    var newProvalue = properties[i].GetValue(newData);

                    //数据有变化时记录下来
                    if ((oldProvalue != null && oldProvalue.ToString() != string.Empty && !oldProvalue.Equals(newProvalue)) ||
                        (newProvalue != null && newProvalue.ToString() != string.Empty && !newProvalue.Equals(oldProvalue)))
                    {
                        // A value counts as changed when one side is non-null, has non-empty text
                        // and does not Equals the other, so null versus "" is never recorded.
                        if (oldProvalue != null && oldProvalue.GetType() == typeof(DateTime) && newProvalue != null && newProvalue.GetType() == typeof(DateTime))
                        {
                            //日期格式化比较
                            DateTime oldDate = Convert.ToDateTime(((DateTime)oldProvalue).ToString("yyyy-MM-dd HH:mm:ss"));
                            // Formatting to seconds and parsing back drops fractions: 10:00:00.123
                            // and 10:00:00.456 both become 10:00:00, so no change is stored.
                            DateTime newDate = Convert.ToDateTime(((DateTime)newProvalue).ToString("yyyy-MM-dd HH:mm:ss"));
                            if (oldDate.Ticks != newDate.Ticks) //数据有变化时
                            {
                                data.OldData[properties[i].Name] = oldProvalue;
                                data.NewData[properties[i].Name] = newProvalue;
                            }
                        }
                        else
                        {
                            // A title going from null to "Draft" stores null as the old value and
                            // "Draft" as the new one.
                            if (oldProvalue != null || !string.IsNullOrEmpty(newProvalue.ToString()))
                                if (newProvalue != null || !string.IsNullOrEmpty(oldProvalue.ToString()))
                                {
                                    data.OldData[properties[i].Name] = oldProvalue;
                                    data.NewData[properties[i].Name] = newProvalue;
                                }
                        }
                    }
                }
            }


            //有修改步骤状态 或者 修改危险状态时，要加状态字段到历史记录里(当状态发生变化时，加到历史记录里，不然不会记录该项)
            if (data.NewData.ContainsKey("AuditProcessStepStatus"))
            {
                // A change in AuditProcessStepStatus pulls Status and IsNotApprove into the record
                // even when they are unchanged. Adding IsNotApprove here means the next block also
                // runs.
                if (!data.NewData.ContainsKey("Status"))
                {
                    data.OldData["Status"] = oldData.Status;
                    data.NewData["Status"] = newData.Status;
                }

                if (!data.NewData.ContainsKey("IsNotApprove"))
                {
                    data.OldData["IsNotApprove"] = oldData.IsNotApprove;
                    data.NewData["IsNotApprove"] = newData.IsNotApprove;
                }
            }
            if (data.NewData.ContainsKey("IsNotApprove"))
            {
                if (!data.NewData.ContainsKey("Status"))
                {
                    data.OldData["Status"] = oldData.Status;
                    data.NewData["Status"] = newData.Status;
                }

                // This overwrites any AuditProcessStepStatus pair the loop stored with the values
                // from the two articles.
                data.OldData["AuditProcessStepStatus"] = oldData.AuditProcessStepStatus;
                data.NewData["AuditProcessStepStatus"] = newData.AuditProcessStepStatus;
            }
            // ContainsValue tests every stored new value, not only Status, against the string
            // "NotApprove".
            if (data.NewData.ContainsKey("Status") && data.NewData.ContainsValue("NotApprove"))
            {
                data.NewData["NotApproveOpinion"] = newData.AuditProcessStepStatus;
                data.OldData["NotApproveOpinion"] = "";
            }


            return data;
        }
    }
}
