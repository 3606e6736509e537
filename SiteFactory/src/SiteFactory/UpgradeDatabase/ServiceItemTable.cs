/*
 * Copies customer service records from the old PE_ServiceItem table to the new one through
 * SimpleTable, which reads source rows ordered by ItemID and inserts one row for each record using
 * the relations listed here. Only the column mapping and the field types are declared here.
 * Clearing the target, building the INSERT and converting values are left to the base class and
 * its field strategy.
 */
using System;

namespace SiteFactory.UpgradeDatabase
{
    /// <summary>
    /// 客户服务记录表。
    /// </summary>
    public class ServiceItemTable : SimpleTable
    {
        /// <summary>
        /// 升级表（老表到新表）
        /// </summary>
        /// <returns></returns>
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级客户服务信息....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_ServiceItem"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ItemID"; }
        }

        public override string NewTableName
        {
            get { return "PE_ServiceItem"; }
        }

        protected override void InitRelation()
        {
            // Entries follow the order of the generated INSERT's columns. OrderID is paired with
            // the old OrderFormID column.
            Relation.Add(new Relation("ClientID", FieldType.Int32));
            Relation.Add(new Relation("ContacterID", FieldType.Int32));
            Relation.Add(new Relation("OrderID", "OrderFormID", FieldType.Int32));
            // ServiceTime and ConfirmTime are typed NullableDateTime, so the field strategy
            // converts them by that type rather than as a plain DateTime.
            Relation.Add(new Relation("ServiceTime", FieldType.NullableDateTime));
            Relation.Add(new Relation("ServiceType", FieldType.String));
            Relation.Add(new Relation("ServiceMode", FieldType.String));
            Relation.Add(new Relation("ServiceTitle", FieldType.String));
            Relation.Add(new Relation("ServiceContent", FieldType.String));
            Relation.Add(new Relation("ServiceResult", FieldType.Int32));
            Relation.Add(new Relation("TakeTime", FieldType.Int32));
            Relation.Add(new Relation("Processor", FieldType.String));
            Relation.Add(new Relation("Inputer", FieldType.String));
            // The free-text fields Feedback, ConfirmFeedback and Remark use UnHtmlDecodeString
            // instead of String, which gives them separate handling in the field strategy.
            Relation.Add(new Relation("Feedback", FieldType.UnHtmlDecodeString));
            Relation.Add(new Relation("ConfirmTime", FieldType.NullableDateTime));
            Relation.Add(new Relation("ConfirmCaller", FieldType.String));
            Relation.Add(new Relation("ConfirmScore", FieldType.Int32));
            Relation.Add(new Relation("ConfirmFeedback", FieldType.UnHtmlDecodeString));
            Relation.Add(new Relation("Remark", FieldType.UnHtmlDecodeString));
        }

    }

}
