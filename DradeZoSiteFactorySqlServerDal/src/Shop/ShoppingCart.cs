using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 购物车记录（PE_ShoppingCarts）的数据访问
    /// </summary>
    public class ShoppingCart : IShoppingCart
    {
        #region IShoppingCart 成员

        /// <summary>
        /// 购物车列表：searchType 为 4 时取 keyword 所指购物车的商品记录，否则每个购物车一行（最近更新的在前）
        /// </summary>
        public IList<ShoppingCartInfo> GetList(int startRowIndex, int maximumRows, int searchType, string keyword)
        {
            int total;
            if (searchType == 4)
            {
                return PagedQuery.GetList("SELECT * FROM PE_ShoppingCarts WHERE CartID = @CartID ORDER BY CartItemID", new Parameters("@CartID", DbType.String, keyword), startRowIndex, maximumRows, ShoppingCartFromrdr, out total);
            }
            return PagedQuery.GetList("SELECT CartID, MAX(UserName) AS UserName, MAX(UpdateTime) AS UpdateTime FROM PE_ShoppingCarts GROUP BY CartID ORDER BY MAX(UpdateTime) DESC", new Parameters(), startRowIndex, maximumRows, CartFromrdr, out total);
        }

        /// <summary>
        /// 删除更新时间早于 time 的购物车记录，返回删除的条数
        /// </summary>
        public int Delete(DateTime time)
        {
            return DBHelper.ExecuteNonQuerySql("DELETE FROM PE_ShoppingCarts WHERE UpdateTime < @Time", new Parameters("@Time", DbType.DateTime, time));
        }

        #endregion

        /// <summary>
        /// 由读取器的当前行生成购物车（每个购物车一行）
        /// </summary>
        private static ShoppingCartInfo CartFromrdr(NullableDataReader rdr)
        {
            ShoppingCartInfo info = new ShoppingCartInfo();
            info.CartId = rdr.GetString("CartID");
            info.UserName = rdr.GetString("UserName");
            info.UpdateTime = rdr.GetNullableDateTime("UpdateTime") ?? DateTime.MinValue;
            return info;
        }

        /// <summary>
        /// 由读取器的当前行生成购物车记录
        /// </summary>
        private static ShoppingCartInfo ShoppingCartFromrdr(NullableDataReader rdr)
        {
            ShoppingCartInfo info = CartFromrdr(rdr);
            info.CartItemId = rdr.GetInt32("CartItemID");
            info.Quantity = rdr.GetInt32("Quantity");
            info.IsPresent = rdr.GetBoolean("IsPresent");
            info.TableName = rdr.GetString("TableName");
            info.ProductId = rdr.GetInt32("ProductID");
            info.Property = rdr.GetString("Property");
            return info;
        }
    }
}
