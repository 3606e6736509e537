/*
 * Moves orders from the old PE_OrderForm table, keyed by OrderFormID, into PE_Orders through
 * SimpleTable's list of field relations. InitRelation declares each target column with its type
 * and renames two columns from their old names. It gives Memo and OrderKind fixed values and
 * attaches converter methods to Status and DeliverStatus. Those converters remap the old numeric
 * codes to new ones and return the new code as a string of digits. Upgrade logs a timestamped line
 * before deferring to the base.
 */
using System;
using System.Data.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class OrdersTable : SimpleTable
    {
        protected override string OldTableName
        {
            get { return "PE_OrderForm"; }
        }

        protected override string OldPrimaryKey
        {
            get {  return "OrderFormID"; }
        }

        public override string NewTableName
        {
            get { return "PE_Orders"; }
        }

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级订单数据....\r\n");
            return base.Upgrade();
        }


        protected override void InitRelation()
        {
            // OrderID and OrderNum take their values from OrderFormID and OrderFormNum, the old
            // table's key and number column names.
            this.Relation.Add(new Relation("OrderID", "OrderFormID", FieldType.Int32));
            this.Relation.Add(new Relation("OrderNum", "OrderFormNum", FieldType.String));
            this.Relation.Add(new Relation("UserName", FieldType.String));
            this.Relation.Add(new Relation("AgentName", FieldType.String));
            this.Relation.Add(new Relation("ClientID", FieldType.Int32));
            this.Relation.Add(new Relation("MoneyTotal", FieldType.Decimal));
            this.Relation.Add(new Relation("MoneyGoods", FieldType.Decimal));
            this.Relation.Add(new Relation("NeedInvoice", FieldType.Boolean));
            this.Relation.Add(new Relation("InvoiceContent", FieldType.String));
            this.Relation.Add(new Relation("Invoiced", FieldType.Boolean));
            this.Relation.Add(new Relation("MoneyReceipt", FieldType.Decimal));
            this.Relation.Add(new Relation("BeginDate", FieldType.DateTime));
            this.Relation.Add(new Relation("InputTime", FieldType.DateTime));
            this.Relation.Add(new Relation("ContacterName", FieldType.String));
            this.Relation.Add(new Relation("Address", FieldType.String));
            this.Relation.Add(new Relation("ZipCode", FieldType.String));
            this.Relation.Add(new Relation("Mobile", FieldType.String));
            this.Relation.Add(new Relation("Phone", FieldType.String));
            this.Relation.Add(new Relation("Email", FieldType.String));
            this.Relation.Add(new Relation("PaymentType", FieldType.Int32));
            this.Relation.Add(new Relation("DeliverType", FieldType.Int32));
            // These two relations carry a ConvertField delegate, so the values for these columns
            // come from GetStatus and GetDeliverStatus below.
            this.Relation.Add(new Relation("Status", FieldType.Int32, new ConvertField(GetStatus)));
            this.Relation.Add(new Relation("DeliverStatus", FieldType.Int32, new ConvertField(GetDeliverStatus)));
            this.Relation.Add(new Relation("EnableDownload", FieldType.Boolean));
            this.Relation.Add(new Relation("PresentMoney", FieldType.Decimal));
            this.Relation.Add(new Relation("PresentPoint", FieldType.Int32));
            this.Relation.Add(new Relation("PresentExp", FieldType.Int32));
            this.Relation.Add(new Relation("Discount_Payment", FieldType.Double));
            this.Relation.Add(new Relation("Charge_Deliver", FieldType.Decimal));
            this.Relation.Add(new Relation("Memo", ""));
            // OrderKind is given 0 through the value overload, the same way Memo is given an empty
            // string.
            this.Relation.Add(new Relation("OrderKind", 0));
        }

        /// <summary>
        /// Folds the old status codes into three new ones. 0 and 1 give "0", 2 and 3 give "1", and
        /// 4 gives "2". Any other code, such as 7 or -1, falls to "0", so unknown statuses are
        /// treated like the lowest ones.
        /// </summary>
        private string GetStatus(NullableDataReader rdrSource)
        {
            string strStatus;
            switch (rdrSource.GetInt32("Status"))
            {
                case 0:
                case 1:
                    strStatus = "0";
                    break;
                case 2:
                case 3:
                    strStatus = "1";
                    break;
                case 4:
                    strStatus = "2";
                    break;
                default:
                    strStatus = "0";
                    break;
            }
            return strStatus;
        }
    

        /// <summary>
        /// Remaps delivery codes without keeping their order. 0 and 1 give "3", 2 gives "4", and 3
        /// gives "2". Any other code, such as 9, also gives "2", so old code 0 ends up above old
        /// code 3 in the new numbering.
        /// </summary>
        private string GetDeliverStatus(NullableDataReader rdrSource)
        {
            string strDeliverStatus;
            switch (rdrSource.GetInt32("DeliverStatus"))
            {
                case 0:
                case 1:
                    strDeliverStatus = "3";
                    break;
                case 2:
                    strDeliverStatus = "4";
                    break;
                case 3:
                    strDeliverStatus = "2";
                    break;
                default:
                    strDeliverStatus = "2";
                    break;
            }
            return strDeliverStatus;
        }
          
     }
}
