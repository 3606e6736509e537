/*
 * Copies PE_PaymentType rows into the new table of the same name through the base table copy,
 * after logging a timestamped progress line. The listed columns carry over by name, while the new
 * Category column is filled with 0 for every row.
 */
using System;
using System.Drawing.Imaging;
using DradeZo.Common;

namespace UpgradeDatabase
{
    /// <summary>
    /// 付款方式
    /// </summary>
    public class PaymentTypeTable : SimpleTable
    {
        protected override string OldTableName
        {
            get { return "PE_PaymentType"; }
        }
        protected override string OldPrimaryKey
        {
            get { return "TypeID"; }
        }

        public override string NewTableName
        {
            get { return "PE_PaymentType"; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级付款方式....\r\n");
            // Returns whatever the base copy reports.
            return base.Upgrade();
        }

        protected override void InitRelation()
        {
            Relation.Add(new Relation("TypeID", FieldType.Int32));
            Relation.Add(new Relation("TypeName", FieldType.String));
            Relation.Add(new Relation("Intro", FieldType.String));
            Relation.Add(new Relation("Discount", FieldType.Double));
            Relation.Add(new Relation("OrderID", FieldType.Int32));
            Relation.Add(new Relation("IsDefault", FieldType.Boolean));
            Relation.Add(new Relation("IsDisabled", FieldType.Boolean));
            Relation.Add(new Relation("Category", 0));
        }
    }
}
