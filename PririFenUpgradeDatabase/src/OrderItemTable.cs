/*
 * Maps source PE_OrderFormItem rows to target PE_OrderItem rows keyed by ItemID, mostly by copying
 * or renaming columns. Product-dependent fields come from converter methods. GetTableName queries
 * the source PE_Product row for the item and caches its type, kind, unit, weight and name in
 * fields, which the other converters then read. Product ids are translated through two DataTables
 * taken from AppDomain data: one for products of type 4 and one for all other types.
 */
using System;
using System.Data;
using System.Data.Common;
using DradeZo.Framework.Common;

namespace SiteFactory.UpgradeDatabase
{
    public class OrderItemTable : SimpleTable
    {
        #region 重写方法
        /// <summary>
        /// Source ProductID to PresentID pairs, used when the product type is 4.
        /// </summary>
        DataTable m_ProductRelationPresent;
        /// <summary>
        /// Source ProductID to NewProductID pairs, used for every other product type.
        /// </summary>
        DataTable m_ProductIdTable;
        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级订单....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_OrderFormItem"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "ItemID"; }
        }

        /// <summary>
        /// 要转到的新表名
        /// </summary>
        public override string NewTableName
        {
            get { return "PE_OrderItem"; }
        }

        protected override void InitRelation()
        {
            // Both tables must already be in AppDomain data under these keys. A missing one is
            // null, and the Select calls in GetNewProductID then throw.
            m_ProductRelationPresent = AppDomain.CurrentDomain.GetData("ProductRelationPresent_Key") as DataTable;
            m_ProductIdTable = AppDomain.CurrentDomain.GetData("ProductIdTable_Key") as DataTable;

            Relation.Add(new Relation("ItemID", FieldType.Int32));
            Relation.Add(new Relation("OrderID", "OrderFormID", FieldType.Int32));
            // TableName comes before the product converters. Those converters return the current
            // item's product data only if GetTableName has already run for the same row.
            Relation.Add(new Relation("TableName", FieldType.String, new ConvertField(GetTableName)));

            Relation.Add(new Relation("Property", ""));
            Relation.Add(new Relation("SaleType", FieldType.Int32));
            Relation.Add(new Relation("Price_Market", "Price_Original", FieldType.Decimal));
            Relation.Add(new Relation("Price", FieldType.Decimal));
            Relation.Add(new Relation("TruePrice", FieldType.Decimal));

            Relation.Add(new Relation("Amount", FieldType.Int32));
            Relation.Add(new Relation("SubTotal", FieldType.Decimal));
            Relation.Add(new Relation("BeginDate", FieldType.DateTime));
            Relation.Add(new Relation("ServiceTerm", FieldType.Int32));
            Relation.Add(new Relation("ServiceTermUnit", 0));

            Relation.Add(new Relation("Remark", FieldType.UnHtmlDecodeString));
            Relation.Add(new Relation("PresentMoney", FieldType.Decimal));
            Relation.Add(new Relation("PresentPoint", FieldType.Int32));
            Relation.Add(new Relation("PresentExp", FieldType.Int32));

            Relation.Add(new Relation("ProductID", FieldType.Int32, new ConvertField(GetNewProductID)));
            Relation.Add(new Relation("ProductCharacter", FieldType.Int32, new ConvertField(GetProductCharacter)));
            Relation.Add(new Relation("Unit", FieldType.String, new ConvertField(GetUnit)));
            Relation.Add(new Relation("Weight", FieldType.String, new ConvertField(GetWeight)));
            Relation.Add(new Relation("ProductName", FieldType.String, new ConvertField(GetProductName)));

            // TrueAmount and TrueSubTotal repeat the source Amount and SubTotal.
            Relation.Add(new Relation("TrueAmount", "Amount", FieldType.Int32));
            Relation.Add(new Relation("TrueSubTotal", "SubTotal", FieldType.Decimal));
        }

        /// <summary>
        /// Per-row product cache filled by GetTableName. Values persist between rows until the next
        /// lookup overwrites them.
        /// </summary>
        int productType = 0;
        int productKind = 0;
        string unit = "";
        int weight = 0;
        string productName = "";
        public string GetUnit(NullableDataReader rdrSource)
        {
            return unit;
        }

        public string GetWeight(NullableDataReader rdrSource)
        {
            return weight.ToString();
        }

        public string GetProductName(NullableDataReader rdrSource)
        {
            return productName;
        }

        public string GetTableName(NullableDataReader rdrSource)
        {
            string sReturn;
            DbCommand commandSource = ConnSourceTemp.CreateCommand();
            commandSource.CommandText = "select ProductType,ProductKind,Unit,Weight,ProductName from PE_Product where ProductID=" + rdrSource.GetInt32("ProductID");
            using (NullableDataReader rdr = new NullableDataReader(commandSource.ExecuteReader()))
            {
                // When a product row is found, the cache is filled from its five columns in query
                // order, with weight converted to an int and returned as a string by GetWeight.
                if (rdr.Read())
                {
                    productType = CLng(rdr[0]);
                    productKind = CLng(rdr[1]);
                    unit = System.Convert.ToString(rdr[2]);
                    weight = CLng(rdr[3]);
                    productName = System.Convert.ToString(rdr[4]);
                }
                else
                {
                    // With no product, type and kind are 0, unit is 个, weight is 0 and the name is
                    // a placeholder, so the item falls into the non-type-4 branches.
                    productType = 0;
                    productKind = 0;
                    unit = "个";
                    weight = 0;
                    productName = "商品被删除";
                }
            }
            // Type 4 items get an empty table name; every other type, including a missing product,
            // maps to PE_U_Product.
            if (productType == 4)
            {
                sReturn = String.Empty;
            }
            else
            {
                sReturn = "PE_U_Product";
            }
            return sReturn;
        }

        public string GetProductCharacter(NullableDataReader rdrSource)
        {
            int productcharacter;
            // Kind 1 gives 1, kind 2 gives 5, kind 3 gives 9, and any other kind, including the 0
            // of a missing product, gives 1.
            switch (productKind)
            {
                case 1: productcharacter = 1;
                    break;
                case 2: productcharacter = 5; break;
                case 3: productcharacter = 9; break;
                default: productcharacter = 1; break;
            }

            return productcharacter.ToString();
        }

        public string GetNewProductID(NullableDataReader rdrSource)
        {
            int sReturn = 0;
            // Example: an item of type 4 with ProductID 12 returns the PresentID of the
            // ProductRelationPresent row for 12. With no matching row, either branch returns "0".
            if (productType == 4)
            {
                DataRow[] drrPresent = m_ProductRelationPresent.Select("ProductID =" + rdrSource.GetInt32("ProductID"));
                if (drrPresent.Length > 0)
                {
                    sReturn = DataConverter.CLng(drrPresent[0]["PresentID"].ToString());
                }
            }
            else
            {
                DataRow[] drrPresent = m_ProductIdTable.Select("ProductID =" + rdrSource.GetInt32("ProductID"));
                if (drrPresent.Length > 0)
                {
                    sReturn = DataConverter.CLng(drrPresent[0]["NewProductID"].ToString());
                }

            }
            return sReturn.ToString();
        }
        #endregion

    }
}
