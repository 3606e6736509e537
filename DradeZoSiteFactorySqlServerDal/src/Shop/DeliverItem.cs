using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Shop;
using DradeZo.SiteFactory.Model.Shop;
using DradeZo.SiteFactory.SqlServerDal.Crm;

namespace DradeZo.SiteFactory.SqlServerDal.Shop
{
    /// <summary>
    /// 发货与退货记录（PE_DeliverItem）及其商品数量（PE_DeliverItemDetails）的数据访问
    /// </summary>
    public class DeliverItem : IDeliverItem
    {
        private const string SelectSql = "SELECT d.*, o.UserName, o.ContacterName, o.Email, o.MoneyTotal, o.MoneyReceipt, c.ClientName, t.TypeName AS DeliverTypeName "
            + "FROM PE_DeliverItem d LEFT JOIN PE_Orders o ON d.OrderID = o.OrderID LEFT JOIN PE_Client c ON o.ClientID = c.ClientID "
            + "LEFT JOIN PE_DeliverType t ON o.DeliverType = t.TypeID";

        private static readonly string[] SearchFields = { "OrderNum", "HandlerName", "ExpressNumber", "Inputer" };

        #region IDeliverItem 成员

        /// <summary>
        /// 记录ID的最大值
        /// </summary>
        public int GetMaxID()
        {
            return DBHelper.GetMaxId("PE_DeliverItem", "DeliverID");
        }

        /// <summary>
        /// 添加发货（退货）记录（DeliverId 已由调用者给出）
        /// </summary>
        public bool Add(DeliverItemInfo deliverItemInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@DeliverID", DbType.Int32, deliverItemInfo.DeliverId);
            parameters.AddInParameter("@OrderID", DbType.Int32, deliverItemInfo.OrderId);
            parameters.AddInParameter("@OrderNum", DbType.String, deliverItemInfo.OrderNum);
            parameters.AddInParameter("@DeliverDate", DbType.DateTime, deliverItemInfo.DeliverDate);
            parameters.AddInParameter("@DeliverDirection", DbType.Int32, deliverItemInfo.DeliverDirection);
            parameters.AddInParameter("@HandlerName", DbType.String, deliverItemInfo.HandlerName);
            parameters.AddInParameter("@ExpressCompany", DbType.String, deliverItemInfo.ExpressCompany);
            parameters.AddInParameter("@ExpressNumber", DbType.String, deliverItemInfo.ExpressNumber);
            parameters.AddInParameter("@CourierID", DbType.Int32, deliverItemInfo.CourierId);
            parameters.AddInParameter("@Inputer", DbType.String, deliverItemInfo.Inputer);
            parameters.AddInParameter("@Remark", DbType.String, deliverItemInfo.Remark);
            parameters.AddInParameter("@Memo", DbType.String, deliverItemInfo.Memo);
            parameters.AddInParameter("@Received", DbType.Boolean, deliverItemInfo.Received);
            return DBHelper.ExecuteSql("INSERT INTO PE_DeliverItem (DeliverID, OrderID, OrderNum, DeliverDate, DeliverDirection, HandlerName, ExpressCompany, ExpressNumber, CourierID, Inputer, Remark, Memo, Received) "
                + "VALUES (@DeliverID, @OrderID, @OrderNum, @DeliverDate, @DeliverDirection, @HandlerName, @ExpressCompany, @ExpressNumber, @CourierID, @Inputer, @Remark, @Memo, @Received)", parameters);
        }

        /// <summary>
        /// 添加发货（退货）记录中的商品数量（明细ID为最大值加一）
        /// </summary>
        public bool AddDeliverItemDetails(DeliverItemDetailsInfo deliverItemDetailsInfo)
        {
            deliverItemDetailsInfo.DeliverItemDetailsID = DBHelper.GetMaxId("PE_DeliverItemDetails", "DeliverItemDetailsID") + 1;
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@DeliverItemDetailsID", DbType.Int32, deliverItemDetailsInfo.DeliverItemDetailsID);
            parameters.AddInParameter("@DeliverID", DbType.Int32, deliverItemDetailsInfo.DeliverID);
            parameters.AddInParameter("@ProductID", DbType.Int32, deliverItemDetailsInfo.ProductID);
            parameters.AddInParameter("@OrderID", DbType.Int32, deliverItemDetailsInfo.OrderID);
            parameters.AddInParameter("@ProductNum", DbType.Int32, deliverItemDetailsInfo.ProductNum);
            parameters.AddInParameter("@Property", DbType.String, deliverItemDetailsInfo.Property);
            return DBHelper.ExecuteSql("INSERT INTO PE_DeliverItemDetails (DeliverItemDetailsID, DeliverID, ProductID, OrderID, ProductNum, Property) "
                + "VALUES (@DeliverItemDetailsID, @DeliverID, @ProductID, @OrderID, @ProductNum, @Property)", parameters);
        }

        /// <summary>
        /// 按ID取得记录（带订单的客户、金额与送货方式），没有时 IsNull 为 true
        /// </summary>
        public DeliverItemInfo GetDeliverItemById(int deliverId)
        {
            int total;
            IList<DeliverItemInfo> list = PagedQuery.GetList(SelectSql + " WHERE d.DeliverID = @DeliverID", new Parameters("@DeliverID", DbType.Int32, deliverId), 0, 1, DeliverItemFromrdr, out total);
            return list.Count > 0 ? list[0] : new DeliverItemInfo(true);
        }

        /// <summary>
        /// 订单最新的一条记录；direction 为 0 时不分发货退货，没有时 IsNull 为 true
        /// </summary>
        public DeliverItemInfo GetDeliverItemByOrderId(int orderId, int direction)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@DeliverDirection", DbType.Int32, direction);
            int total;
            IList<DeliverItemInfo> list = PagedQuery.GetList(SelectSql + " WHERE d.OrderID = @OrderID AND (@DeliverDirection = 0 OR d.DeliverDirection = @DeliverDirection) ORDER BY d.DeliverID DESC",
                parameters, 0, 1, DeliverItemFromrdr, out total);
            return list.Count > 0 ? list[0] : new DeliverItemInfo(true);
        }

        /// <summary>
        /// 要发货（退货）的订单的客户、收货人、金额与送货方式，没有此订单时 IsNull 为 true
        /// </summary>
        public DeliverItemInfo GetOrderOfDeliver(int orderId)
        {
            int total;
            IList<DeliverItemInfo> list = PagedQuery.GetList("SELECT o.OrderID, o.OrderNum, o.UserName, o.ContacterName, o.Email, o.MoneyTotal, o.MoneyReceipt, c.ClientName, t.TypeName AS DeliverTypeName "
                + "FROM PE_Orders o LEFT JOIN PE_Client c ON o.ClientID = c.ClientID LEFT JOIN PE_DeliverType t ON o.DeliverType = t.TypeID WHERE o.OrderID = @OrderID",
                new Parameters("@OrderID", DbType.Int32, orderId), 0, 1, rdr => new DeliverItemInfo
                {
                    OrderId = rdr.GetInt32("OrderID"),
                    OrderNum = rdr.GetString("OrderNum"),
                    UserName = rdr.GetString("UserName"),
                    ContacterName = rdr.GetString("ContacterName"),
                    Email = rdr.GetString("Email"),
                    MoneyTotal = rdr.GetDecimal("MoneyTotal"),
                    MoneyReceipt = rdr.GetDecimal("MoneyReceipt"),
                    ClientName = rdr.GetString("ClientName"),
                    DeliverTypeName = rdr.GetString("DeliverTypeName")
                }, out total);
            return list.Count > 0 ? list[0] : new DeliverItemInfo(true);
        }

        /// <summary>
        /// 订单的各次发货退货的商品数量
        /// </summary>
        public IList<DeliverItemDetailsInfo> GetDeliverItemDetails(int orderId)
        {
            int total;
            return PagedQuery.GetList("SELECT * FROM PE_DeliverItemDetails WHERE OrderID = @OrderID ORDER BY DeliverItemDetailsID", new Parameters("@OrderID", DbType.Int32, orderId), 0, 0,
                rdr => new DeliverItemDetailsInfo
                {
                    DeliverItemDetailsID = rdr.GetInt32("DeliverItemDetailsID"),
                    DeliverID = rdr.GetInt32("DeliverID"),
                    ProductID = rdr.GetInt32("ProductID"),
                    OrderID = rdr.GetInt32("OrderID"),
                    ProductNum = rdr.GetInt32("ProductNum"),
                    Property = rdr.GetString("Property")
                }, out total);
        }

        /// <summary>
        /// 订单中一种商品（属性）已发出的数量（发货减退货）
        /// </summary>
        public int GetAlreadySendNum(int orderId, int productId, string property)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@ProductID", DbType.Int32, productId);
            parameters.AddInParameter("@Property", DbType.String, property ?? string.Empty);
            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT SUM(ProductNum) FROM PE_DeliverItemDetails WHERE OrderID = @OrderID AND ProductID = @ProductID AND ISNULL(Property, '') = @Property", parameters));
        }

        /// <summary>
        /// 发货退货记录列表（新的在前）：direction 为 0 时全部，1 发货，2 退货；field 与 keyword 为按字段查找
        /// </summary>
        public IList<DeliverItemInfo> GetList(int startRowIndexId, int maxNumberRows, int direction, string field, string keyword, out int total)
        {
            Parameters parameters = new Parameters("@DeliverDirection", DbType.Int32, direction);
            string where = " WHERE (@DeliverDirection = 0 OR d.DeliverDirection = @DeliverDirection)";
            if (!string.IsNullOrEmpty(keyword) && Array.IndexOf(SearchFields, field) >= 0)
            {
                where += " AND d." + field + " LIKE @Keyword";
                parameters.AddInParameter("@Keyword", DbType.String, "%" + keyword + "%");
            }
            return PagedQuery.GetList(SelectSql + where + " ORDER BY d.DeliverID DESC", parameters, startRowIndexId, maxNumberRows, DeliverItemFromrdr, out total);
        }

        #endregion

        /// <summary>
        /// 由读取器的当前行生成发货（退货）记录
        /// </summary>
        private static DeliverItemInfo DeliverItemFromrdr(NullableDataReader rdr)
        {
            DeliverItemInfo info = new DeliverItemInfo();
            info.DeliverId = rdr.GetInt32("DeliverID");
            info.OrderId = rdr.GetInt32("OrderID");
            info.OrderNum = rdr.GetString("OrderNum");
            info.DeliverDate = rdr.GetNullableDateTime("DeliverDate") ?? DateTime.MinValue;
            info.DeliverDirection = rdr.GetInt32("DeliverDirection");
            info.HandlerName = rdr.GetString("HandlerName");
            info.ExpressCompany = rdr.GetString("ExpressCompany");
            info.ExpressNumber = rdr.GetString("ExpressNumber");
            info.CourierId = rdr.GetInt32("CourierID");
            info.Inputer = rdr.GetString("Inputer");
            info.Remark = rdr.GetString("Remark");
            info.Memo = rdr.GetString("Memo");
            info.Received = rdr.GetBoolean("Received");
            info.UserName = rdr.GetString("UserName");
            info.ClientName = rdr.GetString("ClientName");
            info.ContacterName = rdr.GetString("ContacterName");
            info.Email = rdr.GetString("Email");
            info.MoneyTotal = rdr.GetDecimal("MoneyTotal");
            info.MoneyReceipt = rdr.GetDecimal("MoneyReceipt");
            info.DeliverTypeName = rdr.GetString("DeliverTypeName");
            return info;
        }
    }
}
