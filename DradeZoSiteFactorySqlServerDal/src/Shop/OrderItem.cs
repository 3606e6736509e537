using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Contents;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 订单中的商品（PE_OrderItem）的数据访问
    /// </summary>
    public class OrderItem : IOrderItem
    {
        #region IOrderItem 成员

        /// <summary>
        /// 模型表 tableName 中的商品 productId 是否已在订单中
        /// </summary>
        public bool ExistsProduct(string tableName, int productId)
        {
            Parameters parameters = new Parameters("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@TableName", DbType.String, tableName);
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_OrderItem WHERE ProductID = @ProductID AND TableName = @TableName", parameters);
        }

        /// <summary>
        /// 促销商品（没有模型表）presentId 是否已在订单中
        /// </summary>
        public bool ExistsPresent(int presentId)
        {
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_OrderItem WHERE ProductID = @ProductID AND ISNULL(TableName, '') = ''", new Parameters("@ProductID", DbType.Int32, presentId));
        }

        private const string Columns = "ItemID, OrderID, ProductID, TableName, ProductName, Unit, Weight, Property, SaleType, ProductCharacter, Price_Market, Price, TruePrice, "
            + "Amount, SubTotal, BeginDate, ServiceTerm, ServiceTermUnit, Remark, PresentMoney, PresentPoint, PresentExp";

        /// <summary>
        /// 添加订单中的商品（ItemId 为最大值加一）
        /// </summary>
        public bool Add(OrderItemInfo orderItemInfo)
        {
            orderItemInfo.ItemId = DBHelper.GetMaxId("PE_OrderItem", "ItemID") + 1;
            return DBHelper.ExecuteSql("INSERT INTO PE_OrderItem (" + Columns + ") VALUES (@" + Columns.Replace(", ", ", @") + ")", GetParameters(orderItemInfo));
        }

        /// <summary>
        /// 修改订单中的商品
        /// </summary>
        public bool Update(OrderItemInfo orderItemInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_OrderItem SET " + Query.GetUpdateFieldList(Columns, "ItemID") + " WHERE ItemID = @ItemID", GetParameters(orderItemInfo));
        }

        /// <summary>
        /// 删除订单的所有商品
        /// </summary>
        public bool Delete(int orderId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_OrderItem WHERE OrderID = @OrderID", new Parameters("@OrderID", DbType.Int32, orderId));
        }

        /// <summary>
        /// 删除订单中的一项商品
        /// </summary>
        public bool DeleteByItemId(int itemId)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_OrderItem WHERE ItemID = @ItemID", new Parameters("@ItemID", DbType.Int32, itemId));
        }

        /// <summary>
        /// 按ID取得订单中的商品，没有时 IsNull 为 true
        /// </summary>
        public OrderItemInfo GetInfoByItemId(int itemId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_OrderItem WHERE ItemID = @ItemID", new Parameters("@ItemID", DbType.Int32, itemId)))
            {
                if (rdr.Read())
                {
                    return OrderItemFromrdr(rdr);
                }
            }
            return new OrderItemInfo(true);
        }

        /// <summary>
        /// 订单的商品
        /// </summary>
        public IList<OrderItemInfo> GetInfoListByOrderId(int orderId)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_OrderItem WHERE OrderID = @OrderID ORDER BY ItemID", new Parameters("@OrderID", DbType.Int32, orderId), 0, 0, OrderItemFromrdr, out total);
        }

        #endregion

        /// <summary>
        /// 订单中的商品的各列作为参数
        /// </summary>
        private static Parameters GetParameters(OrderItemInfo orderItemInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ItemID", DbType.Int32, orderItemInfo.ItemId);
            parameters.AddInParameter("@OrderID", DbType.Int32, orderItemInfo.OrderId);
            parameters.AddInParameter("@ProductID", DbType.Int32, orderItemInfo.ProductId);
            parameters.AddInParameter("@TableName", DbType.String, orderItemInfo.TableName);
            parameters.AddInParameter("@ProductName", DbType.String, orderItemInfo.ProductName);
            parameters.AddInParameter("@Unit", DbType.String, orderItemInfo.Unit);
            parameters.AddInParameter("@Weight", DbType.Double, orderItemInfo.Weight);
            parameters.AddInParameter("@Property", DbType.String, orderItemInfo.Property);
            parameters.AddInParameter("@SaleType", DbType.Int32, orderItemInfo.SaleType);
            parameters.AddInParameter("@ProductCharacter", DbType.Int32, (int)orderItemInfo.ProductCharacter);
            parameters.AddInParameter("@Price_Market", DbType.Currency, orderItemInfo.PriceMarket);
            parameters.AddInParameter("@Price", DbType.Currency, orderItemInfo.Price);
            parameters.AddInParameter("@TruePrice", DbType.Currency, orderItemInfo.TruePrice);
            parameters.AddInParameter("@Amount", DbType.Int32, orderItemInfo.Amount);
            parameters.AddInParameter("@SubTotal", DbType.Currency, orderItemInfo.SubTotal);
            parameters.AddInParameter("@BeginDate", DbType.DateTime, orderItemInfo.BeginDate == DateTime.MinValue ? (object)DBNull.Value : orderItemInfo.BeginDate);
            parameters.AddInParameter("@ServiceTerm", DbType.Int32, orderItemInfo.ServiceTerm);
            parameters.AddInParameter("@ServiceTermUnit", DbType.Int32, (int)orderItemInfo.ServiceTermUnit);
            parameters.AddInParameter("@Remark", DbType.String, orderItemInfo.Remark);
            parameters.AddInParameter("@PresentMoney", DbType.Currency, orderItemInfo.PresentMoney);
            parameters.AddInParameter("@PresentPoint", DbType.Int32, orderItemInfo.PresentPoint);
            parameters.AddInParameter("@PresentExp", DbType.Int32, orderItemInfo.PresentExp);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成订单中的商品
        /// </summary>
        private static OrderItemInfo OrderItemFromrdr(NullableDataReader rdr)
        {
            OrderItemInfo orderItemInfo = new OrderItemInfo();
            orderItemInfo.ItemId = rdr.GetInt32("ItemID");
            orderItemInfo.OrderId = rdr.GetInt32("OrderID");
            orderItemInfo.ProductId = rdr.GetInt32("ProductID");
            orderItemInfo.TableName = rdr.GetString("TableName");
            orderItemInfo.ProductName = rdr.GetString("ProductName");
            orderItemInfo.Unit = rdr.GetString("Unit");
            orderItemInfo.Weight = DataConverter.CDouble(rdr.GetValue("Weight"));
            orderItemInfo.Property = rdr.GetString("Property");
            orderItemInfo.SaleType = rdr.GetInt32("SaleType");
            orderItemInfo.ProductCharacter = (ProductCharacter)rdr.GetInt32("ProductCharacter");
            orderItemInfo.PriceMarket = rdr.GetDecimal("Price_Market");
            orderItemInfo.Price = rdr.GetDecimal("Price");
            orderItemInfo.TruePrice = rdr.GetDecimal("TruePrice");
            orderItemInfo.Amount = rdr.GetInt32("Amount");
            orderItemInfo.SubTotal = rdr.GetDecimal("SubTotal");
            orderItemInfo.BeginDate = rdr.GetNullableDateTime("BeginDate") ?? DateTime.MinValue;
            orderItemInfo.ServiceTerm = rdr.GetInt32("ServiceTerm");
            orderItemInfo.ServiceTermUnit = (ServiceTermUnit)rdr.GetInt32("ServiceTermUnit");
            orderItemInfo.Remark = rdr.GetString("Remark");
            orderItemInfo.PresentMoney = rdr.GetDecimal("PresentMoney");
            orderItemInfo.PresentPoint = rdr.GetInt32("PresentPoint");
            orderItemInfo.PresentExp = rdr.GetInt32("PresentExp");
            return orderItemInfo;
        }
    }
}
