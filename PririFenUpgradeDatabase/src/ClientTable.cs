/*
 * Copies client records from the source PE_Client table into a target table of the same name, as a
 * SimpleTable subclass that only supplies names and a column list. Upgrade writes a timestamped
 * log line and then returns whatever SimpleTable.Upgrade returns. OldTableName and OldPrimaryKey
 * name the source table and its key. InitRelation fills Relation with one entry per column, each
 * giving a column name and the FieldType used for it.
 */
using System;
using System.Linq;
using System.Data.Common;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    public class ClientTable : SimpleTable
    {
        /// <summary>
        /// The timestamp is written in yyyy-MM-dd HH:mm:ss form before the base work starts, so the
        /// log shows when the client step began.
        /// </summary>
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级客户信息....\r\n");
            return base.Upgrade();
        }

        /// <summary>
        /// The source and target tables share the name PE_Client, so only the database differs
        /// between read and write.
        /// </summary>
        protected override string OldTableName
        {
            get
            {
                return "PE_Client";
            }
        }

        /// <summary>
        /// ClientID is the source key and is also the first column mapped in InitRelation, typed
        /// Int32.
        /// </summary>
        protected override string OldPrimaryKey
        {
            get
            {
                return "ClientID";
            }
        }

        public override string NewTableName
        {
            get
            {
                return "PE_Client";
            }
        }

        /// <summary>
        /// Only one name is passed per entry. Remark uses UnHtmlDecodeString. The three Last*Time
        /// columns use NullableDateTime, while CreateTime and UpdateTime use plain DateTime.
        /// Balance is the one Decimal column.
        /// </summary>
        protected override void InitRelation()
        {
            Relation.Add(new Relation("ClientID", FieldType.Int32));
            Relation.Add(new Relation("ParentID", FieldType.Int32));
            Relation.Add(new Relation("ClientNum", FieldType.String));
            Relation.Add(new Relation("ClientType", FieldType.Int32));
            Relation.Add(new Relation("ClientName", FieldType.String));
            Relation.Add(new Relation("ShortedForm", FieldType.String));
            Relation.Add(new Relation("Area", FieldType.Int32));
            Relation.Add(new Relation("ClientField", FieldType.Int32));
            Relation.Add(new Relation("ValueLevel", FieldType.Int32));
            Relation.Add(new Relation("CreditLevel", FieldType.Int32));
            Relation.Add(new Relation("Importance", FieldType.Int32));
            Relation.Add(new Relation("ConnectionLevel", FieldType.Int32));
            Relation.Add(new Relation("GroupID", FieldType.Int32));
            Relation.Add(new Relation("SourceType", FieldType.Int32));
            Relation.Add(new Relation("PhaseType", FieldType.Int32));
            Relation.Add(new Relation("Remark", FieldType.UnHtmlDecodeString));
            Relation.Add(new Relation("VisitTimes", FieldType.Int32));
            Relation.Add(new Relation("ServiceTimes", FieldType.Int32));
            Relation.Add(new Relation("ComplainTimes", FieldType.Int32));
            Relation.Add(new Relation("LastVisitTime", FieldType.NullableDateTime));
            Relation.Add(new Relation("LastServiceTime", FieldType.NullableDateTime));
            Relation.Add(new Relation("LastComplainTime", FieldType.NullableDateTime));
            Relation.Add(new Relation("CreateTime", FieldType.DateTime));
            Relation.Add(new Relation("UpdateTime", FieldType.DateTime));
            Relation.Add(new Relation("Owner", FieldType.String));
            Relation.Add(new Relation("Balance", FieldType.Decimal));
        }
    }
}
