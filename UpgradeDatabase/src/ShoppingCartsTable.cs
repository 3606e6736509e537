/*
 * Upgrades shopping cart rows from PE_ShoppingCarts into the same-named table. The old PresentID
 * column acts as a flag: 1 marks a promotion gift and any other value an ordinary product. That
 * flag drives IsPresent, TableName and the remapping of ProductID. ProductID is rewritten through
 * two lookup tables that InitRelation takes from AppDomain data, where an earlier step stored
 * them.
 */
using System;
using DradeZo.Framework.Common;
using System.Data;
namespace SiteFactory.UpgradeDatabase
{
	/// <summary>
	/// 购物车表
	/// </summary>
	public class ShoppingCartsTable : SimpleTable
	{
        private DataTable m_ProductRelationPresent;
        private DataTable m_ProductIdTable;

        public override bool Upgrade()
        {
            LogMessage.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " /***升级购物车记录....\r\n");
            return base.Upgrade();
        }

        protected override string OldTableName
        {
            get { return "PE_ShoppingCarts"; }
        }

        protected override string OldPrimaryKey
        {
            get { return "CartItemID"; }
        }

        protected override void InitRelation()
        {
            // ProductRelationPresent maps an old ProductID to a PresentID, and ProductIdTable maps
            // an old ProductID to NewProductID.
            m_ProductRelationPresent = AppDomain.CurrentDomain.GetData("ProductRelationPresent_Key") as DataTable;
            m_ProductIdTable = AppDomain.CurrentDomain.GetData("ProductIdTable_Key") as DataTable;
            Relation.Add(new Relation("UserName", FieldType.String));
            Relation.Add(new Relation("CartID", FieldType.String));
            Relation.Add(new Relation("UpdateTime", FieldType.DateTime));
            Relation.Add(new Relation("Quantity", FieldType.Int32));
            Relation.Add(new Relation("IsPresent", FieldType.Boolean,
                    new ConvertField(GetPresent)));
            Relation.Add(new Relation("TableName", FieldType.String,
                    new ConvertField(GetTableName)));
            Relation.Add(new Relation("ProductID", FieldType.Int32, new ConvertField(GetNewProductID)));
            Relation.Add(new Relation("Property", string.Empty));
        }

		public override string NewTableName
		{
			get{return "PE_ShoppingCarts";}
		}

        public string GetNewProductID(NullableDataReader rdrSource)
        {
            // Stays 0 when the lookup finds no row, so an unmatched item is written with ProductID
            // 0.
            int result = 0;
            //判断是促销赠品还是普通商品
            if (rdrSource.GetInt32("PresentID") == 1)
            {
                // Gift rows are resolved through the promotion table, and only the first matching
                // row counts.
                DataRow[] drs = m_ProductRelationPresent.Select("ProductID =" + rdrSource.GetInt32("ProductID"));
                if (drs.Length > 0)
                {
                    result = DataConverter.CLng(drs[0]["PresentID"].ToString());
                }
            }
            else
            {
                // For example, a row with PresentID 0 and ProductID 7, where ProductIdTable maps 7
                // to 31, is written with ProductID 31.
                DataRow[] drs = m_ProductIdTable.Select("ProductID =" + rdrSource.GetInt32("ProductID"));
                if (drs.Length > 0)
                {
                    result = DataConverter.CLng(drs[0]["NewProductID"].ToString());
                }
            }
            return result.ToString();
        }

        public string GetTableName(NullableDataReader rdrSource)
        {
            string result;
            // Gift rows get an empty table name; every other value, including unexpected ones,
            // points at PE_U_Product.
            switch (rdrSource.GetInt32("PresentID"))
            {
                case 0: result = "PE_U_Product"; break;//common
                case 1: result = string.Empty; break;//promotion
                default: result = "PE_U_Product"; break;//common
            }
            return result;
        }

        public string GetPresent(NullableDataReader rdrSource)
        {
            string result;
            // Returned as the text "true" or "false" for the Boolean IsPresent column, and true
            // only for PresentID 1.
            switch (rdrSource.GetInt32("PresentID"))
            {
                case 0: result = "false"; break;//common
                case 1: result = "true"; break;//promotion
                default: result = "false"; break;//common
            }
            return result;
        }
	}
}
