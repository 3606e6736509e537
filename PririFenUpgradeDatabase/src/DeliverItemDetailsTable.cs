/*
 * Creates PE_DeliverItemDetails rows from the source by joining each order form's items with that
 * order's deliver records, so every item is paired with every deliver record of the same order.
 * For each joined row, InsertRecord writes a parameterized insert. It signs the quantity by
 * delivery direction and numbers rows with a per-instance counter. The count and select queries
 * use the same joins, so the reported total matches the rows read.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace SiteFactory.UpgradeDatabase
{
    class DeliverItemDetailsTable : AbstractTable
    {
        #region
        public override string NewTableName
        {
            get { return "PE_DeliverItemDetails"; }
        }

        protected override string CountCommandText
        {
            get
            {
                return "SELECT COUNT(*) FROM PE_OrderForm O,PE_OrderFormItem OI,PE_DeliverItem DI WHERE O.OrderFormID=OI.OrderFormID AND O.OrderFormID=DI.OrderFormID";
            }
        }

        protected override string SelectCommandText
        {
            get
            {
                // Example: an order with 2 items and 3 deliver records yields 6 rows, with each
                // item appearing once per deliver record.
                return "SELECT DI.DeliverID,OI.ProductID,O.OrderFormID,OI.Amount,DI.DeliverDirection FROM PE_OrderForm O,PE_OrderFormItem OI,PE_DeliverItem DI WHERE O.OrderFormID=OI.OrderFormID AND O.OrderFormID=DI.OrderFormID";
            }
        }

        //在数据库里面OderForm表与DeliverItem表里面是一对多对关系
        //就是说订立表里的每一条记录与发退货表里面是一对多的关系


        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级发货明细....\r\n");
            return base.Upgrade();
        }

        /// <summary>
        /// Next DeliverItemDetailsID. It starts at 1 and advances only after an insert succeeds, so
        /// a thrown insert leaves that number for the next row. Because the counter lives on the
        /// instance, a second Upgrade on the same object continues numbering where the first
        /// stopped.
        /// </summary>
        int id = 1;
        protected override void InsertRecord(DbCommand cmdTarget, NullableDataReader rdrSource)
        {
            
            int deliverDirection = rdrSource.GetInt32("DeliverDirection");
            int deliverID = rdrSource.GetInt32("DeliverID");
            int productID = rdrSource.GetInt32("ProductID");
            int orderFormID = rdrSource.GetInt32("OrderFormID");
            int amount = rdrSource.GetInt32("Amount");

            // Clearing first leaves exactly these six parameters on cmdTarget for this row.
            cmdTarget.Parameters.Clear();
            cmdTarget.Parameters.Add(new SqlParameter("@DeliverItemDetailsID", SqlDbType.Int));
            cmdTarget.Parameters.Add(new SqlParameter("@DeliverID", SqlDbType.Int));
            cmdTarget.Parameters.Add(new SqlParameter("@ProductID", SqlDbType.Int));
            cmdTarget.Parameters.Add(new SqlParameter("@OrderID", SqlDbType.Int));
            cmdTarget.Parameters.Add(new SqlParameter("@ProductNumID", SqlDbType.Int));
            cmdTarget.Parameters.Add(new SqlParameter("@Property", SqlDbType.NVarChar));

            cmdTarget.Parameters["@DeliverItemDetailsID"].Value = id;
            cmdTarget.Parameters["@DeliverID"].Value = deliverID;
            cmdTarget.Parameters["@ProductID"].Value = productID;
            cmdTarget.Parameters["@OrderID"].Value = orderFormID;
            cmdTarget.Parameters["@Property"].Value = string.Empty;
            // Direction 1 keeps Amount as is; any other direction stores it negated, so Amount 5
            // with direction 2 is written as -5.
            if (deliverDirection == 1)
            {
                cmdTarget.Parameters["@ProductNumID"].Value = amount;
            }
            else
            {
                cmdTarget.Parameters["@ProductNumID"].Value = -amount;
            }
            // @ProductNumID feeds the ProductNum column, and Property is always written as an
            // empty string.
            cmdTarget.CommandText = "INSERT INTO PE_DeliverItemDetails(DeliverItemDetailsID,DeliverID,ProductID,OrderID,ProductNum,[Property])" +
                "VALUES( @DeliverItemDetailsID,@DeliverID,@ProductID,@OrderID ,@ProductNumID, @Property)";
            cmdTarget.ExecuteNonQuery();
            id++;
        }

        #endregion
    }
}
