/*
 * Migrates payment types from the old PE_PaymentType table into the new PE_PaymentType table by
 * listing each column with its type. Category is not copied but derived from each row's TypeName.
 * Upgrade writes a timestamped log line first and then hands off to the base Upgrade.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Data;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    public class PaymentTypeTable:SimpleTable
    {
       
        protected override string OldTableName
        {
            get
            {
                return "PE_PaymentType";
            }
        }

        protected override string OldPrimaryKey
        {
            get { return "TypeID"; }
        }

        public override string NewTableName
        {
            get
            {
                return "PE_PaymentType";
            }
        }

        public override bool Upgrade()
        {
            // The timestamp prefix and trailing CRLF put each log entry on its own dated line.
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + "/***升级付款方式....\r\n");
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
            // Category is paired with the GetCategory converter, so its value comes from the
            // source row rather than being read directly.
            Relation.Add(new Relation("Category", FieldType.Int32, new ConvertField(GetCategory)));
        }

        protected string GetCategory(NullableDataReader rdrSource)
        {
           

            // Any TypeName other than the two matched names keeps "0". The first matched name
            // gives "1" and the second gives "2", returned as a string even though the field is
            // Int32.
            string str = "0";

            switch (rdrSource.GetString("TypeName"))
            {
                case "在线支付":
                    str = "1";
                    break;
                case "余额支付":
                    str = "2";
                    break;
            }
          
            return str;
        }

        
    }
}
