/*
 * Describes the client table migration to SimpleTable: the source table with its ClientID key, the
 * target table of the same name, and the list of columns with their types. Upgrade only adds a
 * timestamped progress line to LogMessage before delegating.
 */
using System;

namespace UpgradeDatabase
{
    public class ClientTable : SimpleTable
    {
        /// <summary>
        /// Returns base.Upgrade's result unchanged after logging.
        /// </summary>
        public override Boolean Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级客户信息....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_Client"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ClientID"; }
        }

        public override string NewTableName
        {
            get { return "PE_Client"; }
        }

        /// <summary>
        /// Lists each PE_Client column to migrate along with its FieldType. ClientID, the key named
        /// in OldPrimaryKey, also appears as an ordinary column here. The three Last*Time columns
        /// are declared NullableDateTime, while CreateTime and UpdateTime use plain DateTime.
        /// </summary>
        protected override void InitRelation()
        {
            this.Relation.Add(new Relation("ClientID", FieldType.Int32));
            this.Relation.Add(new Relation("ParentID", FieldType.Int32));

            this.Relation.Add(new Relation("ClientNum", FieldType.String));
            this.Relation.Add(new Relation("ClientType", FieldType.Int32));
            this.Relation.Add(new Relation("ClientName", FieldType.String));
            this.Relation.Add(new Relation("ShortedForm", FieldType.String));
            this.Relation.Add(new Relation("Area", FieldType.Int32));
            this.Relation.Add(new Relation("ClientField", FieldType.Int32));
            this.Relation.Add(new Relation("ValueLevel", FieldType.Int32));
            this.Relation.Add(new Relation("CreditLevel", FieldType.Int32));
            this.Relation.Add(new Relation("Importance", FieldType.Int32));
            this.Relation.Add(new Relation("ConnectionLevel", FieldType.Int32));
            this.Relation.Add(new Relation("GroupID", FieldType.Int32));
            this.Relation.Add(new Relation("SourceType", FieldType.Int32));
            this.Relation.Add(new Relation("PhaseType", FieldType.Int32));
            this.Relation.Add(new Relation("Remark", FieldType.String));
            this.Relation.Add(new Relation("VisitTimes", FieldType.Int32));
            this.Relation.Add(new Relation("ServiceTimes", FieldType.Int32));
            this.Relation.Add(new Relation("ComplainTimes", FieldType.Int32));
            this.Relation.Add(new Relation("LastVisitTime", FieldType.NullableDateTime));
            this.Relation.Add(new Relation("LastServiceTime", FieldType.NullableDateTime));
            this.Relation.Add(new Relation("LastComplainTime", FieldType.NullableDateTime));
            this.Relation.Add(new Relation("CreateTime", FieldType.DateTime));
            this.Relation.Add(new Relation("UpdateTime", FieldType.DateTime));
            this.Relation.Add(new Relation("Owner", FieldType.String));
            this.Relation.Add(new Relation("Balance", FieldType.Decimal));
        }
    }
}
