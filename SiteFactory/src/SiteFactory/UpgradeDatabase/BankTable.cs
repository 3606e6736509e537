/*
 * Describes how bank accounts move from the old PE_Bank table to the new table of the same name.
 * It gives SimpleTable the table names, the key column and the column list, and its Upgrade logs a
 * timestamped start line before deferring to SimpleTable's Upgrade.
 */
using System;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace SiteFactory.UpgradeDatabase
{
    public class BankTable : SimpleTable
    {
        public override bool Upgrade()
        {
            this.LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级银行账户....\r\n");
            return base.Upgrade();
        }
        protected override string OldTableName
        {
            get
            {
                return "PE_Bank";
            }
        }
        protected override string OldPrimaryKey
        {
            get
            {
                return "BankID";
            }
        }
        public override string NewTableName
        {
            get
            {
                return "PE_Bank";
            }
        }
        protected override void InitRelation()
        {
            // Each entry pairs a column name with the FieldType it is handled as. The old key
            // BankID is listed like any other column, and OrderID is an Int32 while IsDefault and
            // IsDisabled are Booleans.
            Relation.Add(new Relation("BankID", FieldType.Int32));
            Relation.Add(new Relation("BankShortName", FieldType.String));
            Relation.Add(new Relation("BankName", FieldType.String));
            Relation.Add(new Relation("Accounts", FieldType.String));
            Relation.Add(new Relation("CardNum", FieldType.String));
            Relation.Add(new Relation("HolderName", FieldType.String));
            Relation.Add(new Relation("BankIntro", FieldType.String));
            Relation.Add(new Relation("BankPic", FieldType.String));
            Relation.Add(new Relation("OrderID", FieldType.Int32));
            Relation.Add(new Relation("IsDefault", FieldType.Boolean));
            Relation.Add(new Relation("IsDisabled", FieldType.Boolean));
        }
    }
}
