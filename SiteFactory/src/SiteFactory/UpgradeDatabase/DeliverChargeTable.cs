/*
 * Copies delivery charge rules from the old PE_DeliverCharge table to the new table of the same
 * name through SimpleTable, after logging a timestamped start line.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace SiteFactory.UpgradeDatabase
{
    public class DeliverChargeTable : SimpleTable
    {
        public override bool Upgrade()
        {
            this.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级运送费用信息....\r\n");
            return base.Upgrade();
        }
        protected override string OldTableName
        {
            get
            {
                return "PE_DeliverCharge";
            }
        }
        protected override string OldPrimaryKey
        {
            get
            {
                return "ID";
            }
        }
        public override string NewTableName
        {
            get
            {
                return "PE_DeliverCharge";
            }
        }
        protected override void InitRelation()
        {
            // The old key ID is not in this list. Money columns use Decimal and weight columns use
            // Double.
            Relation.Add(new Relation("DeliverTypeID", FieldType.Int32));
            Relation.Add(new Relation("AreaType", FieldType.Int32));
            // arrArea uses UnHtmlDecodeString rather than String, and it is the only column here
            // with that FieldType.
            Relation.Add(new Relation("arrArea", FieldType.UnHtmlDecodeString));
            Relation.Add(new Relation("Charge_Min", FieldType.Decimal));
            Relation.Add(new Relation("Weight_Min", FieldType.Double));
            Relation.Add(new Relation("ChargePerUnit", FieldType.Decimal));

            Relation.Add(new Relation("WeightPerUnit", FieldType.Double));
            Relation.Add(new Relation("Charge_Max", FieldType.Decimal));
        }
    }
}
