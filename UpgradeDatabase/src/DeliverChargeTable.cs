/*
 * Copies delivery charge rows from the old PE_DeliverCharge table, keyed by ID, into the new table
 * of the same name after logging a timestamped progress line; the column list comes from
 * InitRelation.
 */
using System;

namespace UpgradeDatabase
{
	public class DeliverChargeTable:SimpleTable
	{
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***" + "升级运送费用信息....\r\n");
            return base.Upgrade();
        }
        protected override string OldTableName
        {
            get { return "PE_DeliverCharge"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ID"; }
        }

        public override string NewTableName
        {
            get { return "PE_DeliverCharge"; }
        }

        /// <summary>
        /// Eight columns are listed with their types: the charge amounts are Decimal and the
        /// weights Double, while DeliverTypeID and AreaType are Int32 and arrArea is a String.
        /// </summary>
        protected override void InitRelation()
        {
            Relation.Add(new Relation("DeliverTypeID", FieldType.Int32));
            Relation.Add(new Relation("AreaType", FieldType.Int32));
            Relation.Add(new Relation("arrArea", FieldType.String));
            Relation.Add(new Relation("Charge_Min", FieldType.Decimal));
            Relation.Add(new Relation("Weight_Min", FieldType.Double));
            Relation.Add(new Relation("ChargePerUnit", FieldType.Decimal));
            Relation.Add(new Relation("WeightPerUnit", FieldType.Double));
            Relation.Add(new Relation("Charge_Max", FieldType.Decimal));
        }
	}
}
