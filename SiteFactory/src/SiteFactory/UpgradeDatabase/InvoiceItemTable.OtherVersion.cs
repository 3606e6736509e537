/*
 * Maps invoice rows from the old PE_InvoiceItem table, keyed by InvoiceID, into the new table of
 * the same name through SimpleTable. InitRelation lists each target column with its field type,
 * and the base class is given these relations together with the old and new names. Upgrade logs a
 * timestamped line and then defers to the base.
 */
using System;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class InvoiceItemTable : SimpleTable
    {
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级发票记录....\r\n");
            return base.Upgrade();
        }
        protected override string OldTableName
        {
            get
            {
                return "PE_InvoiceItem";
            }
        }
        protected override string OldPrimaryKey
        {
            get
            {
                return "InvoiceID";
            }
        }
        public override string NewTableName
        {
            get
            {
                return "PE_InvoiceItem";
            }
        }

        protected override void InitRelation()
        {
            this.Relation.Add(new Relation("ClientID", FieldType.Int32));
            this.Relation.Add(new Relation("UserName", FieldType.String));
            // The new OrderID takes the old OrderFormID, which is the name OrdersTable uses as the
            // old order table's primary key.
            this.Relation.Add(new Relation("OrderID" , "OrderFormID", FieldType.Int32));
            this.Relation.Add(new Relation("InvoiceType", FieldType.Int32));
            this.Relation.Add(new Relation("InvoiceNum", FieldType.String));
            this.Relation.Add(new Relation("InvoiceTitle", FieldType.String));
            // InvoiceContent is declared as UnHtmlDecodeString, unlike the other text columns
            // here, which use String.
            this.Relation.Add(new Relation("InvoiceContent", FieldType.UnHtmlDecodeString));
            this.Relation.Add(new Relation("InvoiceDate", FieldType.DateTime));
            this.Relation.Add(new Relation("TotalMoney", FieldType.Decimal));
            this.Relation.Add(new Relation("Drawer", FieldType.String));
            this.Relation.Add(new Relation("Inputer", FieldType.String));
            this.Relation.Add(new Relation("InputTime", FieldType.DateTime));
            // Memo is built with the name-and-value overload using an empty string, not with a
            // column type like the entries above.
            this.Relation.Add(new Relation("Memo", ""));
        }
    }
}
