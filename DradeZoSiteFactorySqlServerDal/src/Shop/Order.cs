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
    /// 订单（PE_Orders）的数据访问；读出时带上客户（PE_Client）的名称
    /// </summary>
    public class Order : IOrder
    {
        private const string SelectSql = "SELECT o.*, c.ClientName FROM PE_Orders o LEFT JOIN PE_Client c ON o.ClientID = c.ClientID";

        private const string Columns = "OrderID, OrderNum, UserName, AgentName, ClientID, MoneyTotal, MoneyGoods, NeedInvoice, InvoiceContent, Invoiced, MoneyReceipt, BeginDate, "
            + "InputTime, ContacterName, Address, ZipCode, Mobile, Phone, Email, PaymentType, DeliverType, Status, DeliverStatus, EnableDownload, PresentMoney, PresentPoint, "
            + "PresentExp, Discount_Payment, Charge_Deliver, Memo, OrderKind, AdminName, Functionary, CouponID, PrintState, PrintTime, OrderType";

        #region IOrder 成员

        /// <summary>
        /// 订单ID的最大值
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_Orders", "OrderID");
        }

        /// <summary>
        /// 添加订单（OrderId 已由调用者给出）
        /// </summary>
        public bool Add(OrderInfo orderInfo)
        {
            return DBHelper.ExecuteSql("INSERT INTO PE_Orders (" + Columns + ", IsDeleted) VALUES (@" + Columns.Replace(", ", ", @") + ", 0)", GetParameters(orderInfo));
        }

        /// <summary>
        /// 修改订单
        /// </summary>
        public bool Update(OrderInfo orderInfo)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET " + Query.GetUpdateFieldList(Columns, "OrderID") + " WHERE OrderID = @OrderID", GetParameters(orderInfo));
        }

        /// <summary>
        /// 按ID取得订单（带客户名称），没有时 IsNull 为 true
        /// </summary>
        public OrderInfo GetOrderById(int orderId)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(SelectSql + " WHERE o.OrderID = @OrderID", new Parameters("@OrderID", DbType.Int32, orderId)))
            {
                if (rdr.Read())
                {
                    return OrderFromrdr(rdr);
                }
            }
            return new OrderInfo(true);
        }

        /// <summary>
        /// 订单列表：where 为以 o. 为订单表别名的条件，新订单在前
        /// </summary>
        public IList<OrderInfo> GetList(int startRowIndexId, int maxNumberRows, string where, Parameters parameters, out int total)
        {
            return PagedQuery.GetList(SelectSql + " WHERE " + where + " ORDER BY o.OrderID DESC", parameters, startRowIndexId, maxNumberRows, OrderFromrdr, out total);
        }

        /// <summary>
        /// 符合条件的订单的金额合计与已收款合计
        /// </summary>
        public decimal[] GetTotalOfMoneyAndReceipt(string where, Parameters parameters)
        {
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT SUM(o.MoneyTotal) AS MoneyTotal, SUM(o.MoneyReceipt) AS MoneyReceipt FROM PE_Orders o LEFT JOIN PE_Client c ON o.ClientID = c.ClientID WHERE " + where, parameters))
            {
                if (rdr.Read())
                {
                    return new[] { rdr.GetDecimal("MoneyTotal"), rdr.GetDecimal("MoneyReceipt") };
                }
            }
            return new decimal[2];
        }

        /// <summary>
        /// 订单商品的总重量与商品金额合计（一行两列）
        /// </summary>
        public DataTable GetWeightPriceByOrderId(int orderId)
        {
            return DBHelper.ExecuteDataSetSql("SELECT ISNULL(SUM(Weight * Amount), 0) AS TotalWeight, ISNULL(SUM(SubTotal), 0) AS GoodsMoney FROM PE_OrderItem WHERE OrderID = @OrderID",
                new Parameters("@OrderID", DbType.Int32, orderId)).Tables[0];
        }

        /// <summary>
        /// 会员 userName 的订单中商品特性含 character 的订单项；onlyDownloadable 为 true 时只要已允许下载的订单的
        /// </summary>
        public IList<UserOrderCommonInfo> GetUserOrderItems(string userName, ProductCharacter character, bool onlyDownloadable)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@Character", DbType.Int32, (int)character);
            IList<UserOrderCommonInfo> list = new List<UserOrderCommonInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT i.ItemID, i.OrderID, o.OrderNum, i.ProductID, i.TableName, i.ProductName, i.BeginDate, i.ServiceTerm, i.ServiceTermUnit, p.Remark, p.DownloadUrl "
                + "FROM PE_OrderItem i INNER JOIN PE_Orders o ON i.OrderID = o.OrderID LEFT JOIN PE_CommonProduct p ON i.ProductID = p.ProductID AND i.TableName = p.TableName "
                + "WHERE o.UserName = @UserName AND (i.ProductCharacter & @Character) = @Character" + (onlyDownloadable ? " AND o.EnableDownload = 1" : "") + " ORDER BY i.ItemID DESC", parameters))
            {
                while (rdr.Read())
                {
                    UserOrderCommonInfo info = new UserOrderCommonInfo();
                    info.OrderItemId = rdr.GetInt32("ItemID");
                    info.OrderId = rdr.GetInt32("OrderID");
                    info.OrderNum = rdr.GetString("OrderNum");
                    info.ProductId = rdr.GetInt32("ProductID");
                    info.TableName = rdr.GetString("TableName");
                    info.ProductName = rdr.GetString("ProductName");
                    info.BeginDate = rdr.GetNullableDateTime("BeginDate") ?? DateTime.MinValue;
                    info.ServiceTerm = rdr.GetInt32("ServiceTerm");
                    info.ServiceTermUnit = (ServiceTermUnit)rdr.GetInt32("ServiceTermUnit");
                    info.Remark = rdr.GetString("Remark");
                    info.DownloadUrl = rdr.GetString("DownloadUrl");
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// 修改订单状态
        /// </summary>
        public bool UpdateStatus(int orderId, OrderStatus status)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@Status", DbType.Int32, (int)status);
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET Status = @Status WHERE OrderID = @OrderID", parameters);
        }

        /// <summary>
        /// 修改物流状态
        /// </summary>
        public bool UpdateDeliverStatus(int orderId, DeliverStatus deliverStatus)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@DeliverStatus", DbType.Int32, (int)deliverStatus);
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET DeliverStatus = @DeliverStatus WHERE OrderID = @OrderID", parameters);
        }

        /// <summary>
        /// 开通或取消下载
        /// </summary>
        public bool UpdateEnableDownload(int orderId, bool enableDownload)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@EnableDownload", DbType.Boolean, enableDownload);
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET EnableDownload = @EnableDownload WHERE OrderID = @OrderID", parameters);
        }

        /// <summary>
        /// 修改已收款与订单状态
        /// </summary>
        public bool UpdateMoneyReceipt(int orderId, decimal moneyReceipt, OrderStatus status)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@MoneyReceipt", DbType.Currency, moneyReceipt);
            parameters.AddInParameter("@Status", DbType.Int32, (int)status);
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET MoneyReceipt = @MoneyReceipt, Status = @Status WHERE OrderID = @OrderID", parameters);
        }

        /// <summary>
        /// 修改打印状态与打印时间
        /// </summary>
        public bool UpdatePrintState(int printState, DateTime printTime, int orderId)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@PrintState", DbType.Boolean, printState == 1);
            parameters.AddInParameter("@PrintTime", DbType.DateTime, printTime);
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET PrintState = @PrintState, PrintTime = @PrintTime WHERE OrderID = @OrderID", parameters);
        }

        /// <summary>
        /// 将订单 orderIds（以逗号分隔）设为已删除或恢复
        /// </summary>
        public bool SetDeleted(string orderIds, bool deleted)
        {
            return DBHelper.ExecuteSql("UPDATE PE_Orders SET IsDeleted = @IsDeleted WHERE OrderID IN (" + DBHelper.ToValidId(orderIds) + ")", new Parameters("@IsDeleted", DbType.Boolean, deleted));
        }

        /// <summary>
        /// 彻底删除订单 orderIds（以逗号分隔）及其商品
        /// </summary>
        public bool DeleteTrue(string orderIds)
        {
            string ids = DBHelper.ToValidId(orderIds);
            DBHelper.ExecuteSql("DELETE FROM PE_OrderItem WHERE OrderID IN (" + ids + ")");
            return DBHelper.ExecuteSql("DELETE FROM PE_Orders WHERE OrderID IN (" + ids + ")");
        }

        /// <summary>
        /// 订单 orderIds（以逗号分隔）中已收款的订单的编号
        /// </summary>
        public IList<string> GetPaidOrderNums(string orderIds)
        {
            IList<string> list = new List<string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT OrderNum FROM PE_Orders WHERE MoneyReceipt > 0 AND OrderID IN (" + DBHelper.ToValidId(orderIds) + ")"))
            {
                while (rdr.Read())
                {
                    list.Add(rdr.GetString("OrderNum"));
                }
            }
            return list;
        }

        /// <summary>
        /// 订单 orderIds（以逗号分隔）的ID与编号
        /// </summary>
        public IDictionary<int, string> GetOrderNumByID(string orderIds)
        {
            IDictionary<int, string> dictionary = new Dictionary<int, string>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT OrderID, OrderNum FROM PE_Orders WHERE OrderID IN (" + DBHelper.ToValidId(orderIds) + ")"))
            {
                while (rdr.Read())
                {
                    dictionary[rdr.GetInt32("OrderID")] = rdr.GetString("OrderNum");
                }
            }
            return dictionary;
        }

        /// <summary>
        /// 同类订单中 orderId 之后（next 为 true）或之前的一个订单的ID，没有时为 0
        /// </summary>
        public int GetBorderOrder(int orderId, bool next, OrderKind orderKind)
        {
            Parameters parameters = new Parameters("@OrderID", DbType.Int32, orderId);
            parameters.AddInParameter("@OrderKind", DbType.Int32, (int)orderKind);
            string sql = next
                ? "SELECT MIN(OrderID) FROM PE_Orders WHERE OrderID > @OrderID AND ISNULL(OrderKind, 0) = @OrderKind AND ISNULL(IsDeleted, 0) = 0"
                : "SELECT MAX(OrderID) FROM PE_Orders WHERE OrderID < @OrderID AND ISNULL(OrderKind, 0) = @OrderKind AND ISNULL(IsDeleted, 0) = 0";
            return DataConverter.CLng(DBHelper.ExecuteScalarSql(sql, parameters));
        }

        /// <summary>
        /// 会员尚未付清的订单（作废的除外）
        /// </summary>
        public IList<OrderInfo> GetNoPaymentOrderByUserName(string userName)
        {
            Parameters parameters = new Parameters("@UserName", DbType.String, userName);
            parameters.AddInParameter("@Invalid", DbType.Int32, (int)OrderStatus.Invalid);
            int total;
            return PagedQuery.GetList(SelectSql + " WHERE o.UserName = @UserName AND o.MoneyReceipt < o.MoneyTotal AND o.Status <> @Invalid AND ISNULL(o.IsDeleted, 0) = 0 ORDER BY o.OrderID DESC",
                parameters, 0, 0, OrderFromrdr, out total);
        }

        /// <summary>
        /// 跟单员 functionary 的订单
        /// </summary>
        public IList<OrderInfo> GetListByFunctionary(string functionary)
        {
            int total;
            return PagedQuery.GetList(SelectSql + " WHERE o.Functionary = @Functionary ORDER BY o.OrderID", new Parameters("@Functionary", DbType.String, functionary), 0, 0, OrderFromrdr, out total);
        }

        /// <summary>
        /// 客户 clientId 的没有跟单员的订单
        /// </summary>
        public IList<OrderInfo> GetListByClientIdAndNoFunctionary(int clientId)
        {
            int total;
            return PagedQuery.GetList(SelectSql + " WHERE o.ClientID = @ClientID AND ISNULL(o.Functionary, '') = '' ORDER BY o.OrderID", new Parameters("@ClientID", DbType.Int32, clientId), 0, 0, OrderFromrdr, out total);
        }

        /// <summary>
        /// 把订单的自定义字段（FieldLevel 1）写入模型表 tableName（ID 为订单ID）；update 为 true 时修改已有的行
        /// </summary>
        public bool SaveOrderOption(string tableName, OrderFlowInfo orderFlowInfo, bool update)
        {
            if (orderFlowInfo.Fields == null || !orderFlowInfo.Fields.Columns.Contains("FieldLevel") || string.IsNullOrEmpty(tableName))
            {
                return false;
            }
            DataRow[] fields = Query.GetDataRows(orderFlowInfo.Fields, "FieldLevel = 1");
            Parameters parameters = Query.GetParameters(orderFlowInfo.Fields, "FieldLevel = 1");
            parameters.AddInParameter("@ID", DbType.Int32, orderFlowInfo.OrderId);
            if (update && DBHelper.ExistsSql("SELECT COUNT(*) FROM [" + tableName + "] WHERE ID = @ID", new Parameters("@ID", DbType.Int32, orderFlowInfo.OrderId)))
            {
                return fields.Length == 0 || DBHelper.ExecuteSql("UPDATE [" + tableName + "] SET " + Query.GetUpdateFieldList(fields) + " WHERE ID = @ID", parameters);
            }
            string fieldList = Query.GetFieldSting(fields);
            string parameterList = Query.GetParametersString(fields);
            return DBHelper.ExecuteSql(Query.GetInsertTableSql(tableName, fieldList.Length == 0 ? "[ID]" : "[ID], " + fieldList, parameterList.Length == 0 ? "@ID" : "@ID, " + parameterList), parameters);
        }

        #endregion

        /// <summary>
        /// 订单的各列作为参数
        /// </summary>
        private static Parameters GetParameters(OrderInfo orderInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@OrderID", DbType.Int32, orderInfo.OrderId);
            parameters.AddInParameter("@OrderNum", DbType.String, orderInfo.OrderNum);
            parameters.AddInParameter("@UserName", DbType.String, orderInfo.UserName);
            parameters.AddInParameter("@AgentName", DbType.String, orderInfo.AgentName);
            parameters.AddInParameter("@ClientID", DbType.Int32, orderInfo.ClientId);
            parameters.AddInParameter("@MoneyTotal", DbType.Currency, orderInfo.MoneyTotal);
            parameters.AddInParameter("@MoneyGoods", DbType.Currency, orderInfo.MoneyGoods);
            parameters.AddInParameter("@NeedInvoice", DbType.Boolean, orderInfo.NeedInvoice);
            parameters.AddInParameter("@InvoiceContent", DbType.String, orderInfo.InvoiceContent);
            parameters.AddInParameter("@Invoiced", DbType.Boolean, orderInfo.Invoiced);
            parameters.AddInParameter("@MoneyReceipt", DbType.Currency, orderInfo.MoneyReceipt);
            parameters.AddInParameter("@BeginDate", DbType.DateTime, orderInfo.BeginDate);
            parameters.AddInParameter("@InputTime", DbType.DateTime, orderInfo.InputTime);
            parameters.AddInParameter("@ContacterName", DbType.String, orderInfo.ContacterName);
            parameters.AddInParameter("@Address", DbType.String, orderInfo.Address);
            parameters.AddInParameter("@ZipCode", DbType.String, orderInfo.ZipCode);
            parameters.AddInParameter("@Mobile", DbType.String, orderInfo.Mobile);
            parameters.AddInParameter("@Phone", DbType.String, orderInfo.Phone);
            parameters.AddInParameter("@Email", DbType.String, orderInfo.Email);
            parameters.AddInParameter("@PaymentType", DbType.Int32, orderInfo.PaymentType);
            parameters.AddInParameter("@DeliverType", DbType.Int32, orderInfo.DeliverType);
            parameters.AddInParameter("@Status", DbType.Int32, (int)orderInfo.Status);
            parameters.AddInParameter("@DeliverStatus", DbType.Int32, (int)orderInfo.DeliverStatus);
            parameters.AddInParameter("@EnableDownload", DbType.Boolean, orderInfo.EnableDownload);
            parameters.AddInParameter("@PresentMoney", DbType.Currency, orderInfo.PresentMoney);
            parameters.AddInParameter("@PresentPoint", DbType.Int32, orderInfo.PresentPoint);
            parameters.AddInParameter("@PresentExp", DbType.Int32, orderInfo.PresentExp);
            parameters.AddInParameter("@Discount_Payment", DbType.Double, orderInfo.DiscountPayment);
            parameters.AddInParameter("@Charge_Deliver", DbType.Currency, orderInfo.ChargeDeliver);
            parameters.AddInParameter("@Memo", DbType.String, orderInfo.Memo);
            parameters.AddInParameter("@OrderKind", DbType.Int32, (int)orderInfo.OrderKind);
            parameters.AddInParameter("@AdminName", DbType.String, orderInfo.AdminName);
            parameters.AddInParameter("@Functionary", DbType.String, orderInfo.Functionary);
            parameters.AddInParameter("@CouponID", DbType.Int32, orderInfo.CouponId);
            parameters.AddInParameter("@PrintState", DbType.Boolean, orderInfo.PrintState);
            parameters.AddInParameter("@OrderType", DbType.Int32, orderInfo.OrderType);
            parameters.AddInParameter("@PrintTime", DbType.DateTime, orderInfo.PrintTime == DateTime.MinValue ? (object)DBNull.Value : orderInfo.PrintTime);
            return parameters;
        }

        /// <summary>
        /// 由读取器的当前行生成订单
        /// </summary>
        private static OrderInfo OrderFromrdr(NullableDataReader rdr)
        {
            OrderInfo orderInfo = new OrderInfo();
            orderInfo.OrderId = rdr.GetInt32("OrderID");
            orderInfo.OrderNum = rdr.GetString("OrderNum");
            orderInfo.UserName = rdr.GetString("UserName");
            orderInfo.AgentName = rdr.GetString("AgentName");
            orderInfo.ClientId = rdr.GetInt32("ClientID");
            orderInfo.ClientName = rdr.GetString("ClientName");
            orderInfo.MoneyTotal = rdr.GetDecimal("MoneyTotal");
            orderInfo.MoneyGoods = rdr.GetDecimal("MoneyGoods");
            orderInfo.NeedInvoice = rdr.GetBoolean("NeedInvoice");
            orderInfo.InvoiceContent = rdr.GetString("InvoiceContent");
            orderInfo.Invoiced = rdr.GetBoolean("Invoiced");
            orderInfo.MoneyReceipt = rdr.GetDecimal("MoneyReceipt");
            orderInfo.BeginDate = rdr.GetNullableDateTime("BeginDate") ?? DateTime.MinValue;
            orderInfo.InputTime = rdr.GetNullableDateTime("InputTime") ?? DateTime.MinValue;
            orderInfo.ContacterName = rdr.GetString("ContacterName");
            orderInfo.Address = rdr.GetString("Address");
            orderInfo.ZipCode = rdr.GetString("ZipCode");
            orderInfo.Mobile = rdr.GetString("Mobile");
            orderInfo.Phone = rdr.GetString("Phone");
            orderInfo.Email = rdr.GetString("Email");
            orderInfo.PaymentType = rdr.GetInt32("PaymentType");
            orderInfo.DeliverType = rdr.GetInt32("DeliverType");
            orderInfo.Status = (OrderStatus)rdr.GetInt32("Status");
            orderInfo.DeliverStatus = (DeliverStatus)rdr.GetInt32("DeliverStatus");
            orderInfo.EnableDownload = rdr.GetBoolean("EnableDownload");
            orderInfo.PresentMoney = rdr.GetDecimal("PresentMoney");
            orderInfo.PresentPoint = rdr.GetInt32("PresentPoint");
            orderInfo.PresentExp = rdr.GetInt32("PresentExp");
            orderInfo.DiscountPayment = DataConverter.CDouble(rdr.GetValue("Discount_Payment"));
            orderInfo.ChargeDeliver = rdr.GetDecimal("Charge_Deliver");
            orderInfo.Memo = rdr.GetString("Memo");
            orderInfo.OrderKind = (OrderKind)rdr.GetInt32("OrderKind");
            orderInfo.AdminName = rdr.GetString("AdminName");
            orderInfo.Functionary = rdr.GetString("Functionary");
            orderInfo.CouponId = rdr.GetInt32("CouponID");
            orderInfo.PrintState = rdr.GetBoolean("PrintState");
            orderInfo.PrintTime = rdr.GetNullableDateTime("PrintTime") ?? DateTime.MinValue;
            orderInfo.OrderType = rdr.GetInt32("OrderType");
            return orderInfo;
        }
    }
}
