/*
 * Records and queries which member is credited with promoting an order, using the
 * PE_PM_PromotionOrder table on SQL Server. Single-row operations go through DBHelper, while the
 * two paged list methods build a SELECT string and hand it to the PR_CommonPage stored procedure
 * with a page number and page size. Each list call stores the procedure's @Total output in
 * m_TotalOfPromotionOrder, so GetTotalOfPromotionOrder gives a meaningful count only after a list
 * call on the same instance. GetOrderTypeSql turns order-type codes into WHERE fragments shared by
 * the admin list and its money total, while the member methods filter by the current context user.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.Framework.Components;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.IDal.Promotion;

namespace DradeZo.SiteFactory.SqlServerDal.Promotion
{
    ///<summary>
    /// Promotion连接器
    ///</summary>
    public class PromotionOrder : IPromotionOrder
    {
        private int m_TotalOfPromotionOrder;

        #region 增、删、改
        /// <summary>
        /// 添加推广订单信息
        /// </summary>
        /// <param name="promotionOrderInfo">PromotionOrderInfo实体</param>
        /// <returns>bool</returns>
        public bool Add(PromotionOrderInfo promotionOrderInfo)
        {
            string sqlStr = "INSERT INTO PE_PM_PromotionOrder(ID,OrderId, UserName) VALUES (@ID, @OrderId, @UserName)";
            // The new ID is the current table maximum plus one (max 41 gives 42) and is written
            // back into the caller's entity, so the caller can read the assigned ID after Add
            // returns.
            promotionOrderInfo.ID = GetMaxId() + 1;
            return DBHelper.ExecuteSql(sqlStr, GetParameters(promotionOrderInfo));
        }

        /// <summary>
        /// The parameter names must match the placeholders in the INSERT statement used by Add.
        /// </summary>
        private static Parameters GetParameters(PromotionOrderInfo promotionOrderInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, promotionOrderInfo.ID);
            parms.AddInParameter("@OrderId", DbType.Int32, promotionOrderInfo.OrderId);
            parms.AddInParameter("@UserName", DbType.String, promotionOrderInfo.UserName);
            return parms;
        }
        #endregion

        #region 查询
        /// <summary>
        /// 根据订单编号 获取推广订单信息
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <returns>PromotionOrderInfo</returns>
        public PromotionOrderInfo GetInfoByOrderId(int orderId)
        {
            // This first instance is replaced in both branches below; the method never returns
            // null.
            PromotionOrderInfo promotionOrderInfo = new PromotionOrderInfo();

            Parameters parms = new Parameters();
            parms.AddInParameter("@OrderId", DbType.Int32, orderId);
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT * FROM PE_PM_PromotionOrder WHERE OrderId=@OrderId", parms))
            {
                // Only the first matching row is mapped; any further rows with the same OrderId
                // are ignored.
                if (reader.Read())
                {
                    promotionOrderInfo = promotionOrderInfoFromrdr(reader);
                }
                else
                {
                    // When no row matches, the caller gets the instance built with the true
                    // constructor argument instead of a mapped row.
                    promotionOrderInfo = new PromotionOrderInfo(true);
                }
            }
            return promotionOrderInfo;
        }

        /// <summary>
        /// The column names read here must be present in the SELECT * result of
        /// PE_PM_PromotionOrder.
        /// </summary>
        private static PromotionOrderInfo promotionOrderInfoFromrdr(NullableDataReader rdr)
        {
            PromotionOrderInfo promotionOrderInfo = new PromotionOrderInfo();
            promotionOrderInfo.ID = rdr.GetInt32("ID");
            promotionOrderInfo.OrderId = rdr.GetInt32("OrderId");
            promotionOrderInfo.UserName = rdr.GetString("UserName");
            return promotionOrderInfo;
        }


        /// <summary>
        /// 判断是否 已存在此推广订单
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <returns>bool</returns>
        public bool Exists(int orderId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@OrderId", DbType.Int32, orderId);
            string sql = "SELECT COUNT(*) FROM PE_PM_PromotionOrder WHERE OrderId = @OrderId";
            // The SQL counts every promotion row for the order and passes that count query to
            // DBHelper.ExistsSql.
            return DBHelper.ExistsSql(sql, parms);
        }
        #endregion

        #region 删除、修改
        /// <summary>
        /// 删除推广订单
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <returns>bool</returns>
        public bool Delete(int orderId)
        {
            // The int is formatted straight into the SQL text, and every row with that OrderID is
            // removed, not just one.
            return DBHelper.ExecuteSql("DELETE PE_PM_PromotionOrder WHERE OrderID =" + orderId.ToString());
        }


        /// <summary>
        /// 批量删除推广订单
        /// </summary>
        /// <param name="orderId">订单编号</param>
        /// <returns>bool</returns>
        public bool Delete(string orderId)
        {
            // The string is passed through DBHelper.ToValidId and then placed inside the IN list,
            // so one call can remove the rows for several orders.
            return DBHelper.ExecuteSql("DELETE PE_PM_PromotionOrder WHERE OrderID in (" + DBHelper.ToValidId(orderId) + ")");
        }
        /// <summary>
        /// 删除推广会员
        /// </summary>
        /// <param name="userName">推广会员</param>
        /// <returns>bool</returns>
        public bool DeleteUser(string userName)
        {
            // Removes every promotion-order row credited to that member name.
            return DBHelper.ExecuteSql("DELETE PE_PM_PromotionOrder WHERE UserName = '" + DBHelper.FilterBadChar(userName) + "'");
        }
        #endregion

        #region 其他方法
        /// <summary>
        /// 获取PromotionOrder表中最大ID
        /// </summary>
        /// <returns>int</returns>
        private int GetMaxId()
        {
            // Supplies the base that Add increments to make the next ID.
            return DBHelper.GetMaxId("PE_PM_PromotionOrder", "ID");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        /// <returns>int</returns>
        public int GetTotalOfPromotionOrder()
        {
            // Runs no query; it returns the count captured by the most recent paged list call.
            return m_TotalOfPromotionOrder;
        }




        #endregion

        #region 推广订单
        /// <summary>
        /// 获取推广订单商品列表
        /// </summary>
        /// <param name="orderId">订单ID</param>
        /// <returns>DataTable</returns>
        public DataTable GetPromotionList(int orderId)
        {
            // Both joins are inner joins, so order items whose product has no PE_PM_Promotion row
            // are left out. If the order has no promotion-order row, the table is empty.
            return DBHelper.ExecuteDataSetSql("SELECT OI.*, PO.UserName As PromotionUser,PM.CommissionType, PM.Rate FROM PE_OrderItem OI INNER JOIN PE_PM_PromotionOrder PO ON OI.OrderID=PO.OrderID INNER JOIN PE_PM_Promotion PM ON OI.ProductID=PM.ProductID WHERE OI.OrderId =" + orderId.ToString()).Tables[0];
        }
        /// <summary>
        /// 获取推广订单表行数据列表
        /// </summary>
        /// <param name="startRowIndexId">起始记录ID</param>
        /// <param name="maxNumberRows">最大记录数</param>
        /// <param name="orderType">订单类型</param>
        /// <param name="listType">查询条件(1:推广会员；2：订单号；10：最近10天订单；11：最近一个月订单)</param>
        /// <param name="keyWord">查询内容</param>
        /// <returns>DataTable</returns>
        public DataTable GetPromotionOrderInfoList(int startRowIndexId, int maxNumberRows, int orderType, int listType, string keyWord)
        {
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("PR_CommonPage");
            StringBuilder sqlWhere = new StringBuilder();
            string strOrderBy = " Order by O.OrderID DESC";
            // The 1=1 lets every later filter start with AND, and orders with Status 6 are always
            // excluded.
            sqlWhere.Append("SELECT O.*, ISNULL(C.ShortedForm, '') AS ClientName,PO.UserName As PromotionUser  FROM PE_Orders O LEFT JOIN PE_Client C ON O.ClientID = C.ClientID INNER JOIN PE_PM_PromotionOrder PO ON O.OrderID=PO.OrderID  WHERE 1=1 AND O.Status!=6 ");
            // A listType other than 1, 2, 10 or 11 adds no filter. The date cases put DateTime.Now
            // into the SQL as text in the current culture's format.
            switch (listType)
            {
                case 1:
                    sqlWhere.Append(" AND PO.UserName like '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                    break;
                case 2:
                    sqlWhere.Append(" AND O.OrderNum LIKE '%" + DBHelper.FilterBadChar(keyWord) + "%' ");
                    break;
                case 10:
                    sqlWhere.Append(" AND O.InputTime >= '" + DateTime.Now.AddDays(-10).ToString() + "' AND O.InputTime <='" + DateTime.Now.ToString() + "'");
                    break;
                case 11:
                    sqlWhere.Append(" AND O.InputTime >= '" + DateTime.Now.AddMonths(-1).ToString() + "' AND O.InputTime <='" + DateTime.Now.ToString() + "'");
                    break;
            }
            // An order type that GetOrderTypeSql does not map yields an empty string, so no status
            // condition is added.
            string strTemp = GetOrderTypeSql(orderType);
            if (!string.IsNullOrEmpty(strTemp))
            {
                sqlWhere.Append(" AND " + strTemp);
            }
            sqlWhere.Append(strOrderBy);

            // Turns a row offset into a 1-based page: offset 40 with 20 rows per page gives
            // 40/20+1 = 3. A maxNumberRows of 0 throws DivideByZeroException.
            int currentPage = startRowIndexId / maxNumberRows + 1;

            db.AddInParameter(dbCommand, "@StrSql", DbType.String, sqlWhere.ToString());
            db.AddInParameter(dbCommand, "@CurrentPage", DbType.Int32, currentPage);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            DataSet myDataSet = db.ExecuteDataSet(dbCommand);
            // The output parameter can be read only after ExecuteDataSet has run the command. This
            // line overwrites the count left by any earlier list call.
            m_TotalOfPromotionOrder = (int)db.GetParameterValue(dbCommand, "@Total");

            // Returns the second result set produced by PR_CommonPage, not the first.
            return myDataSet.Tables[1];
        }
        /// <summary>
        /// Maps order-type codes 4 to 9, 11 to 14, 16 and 17 to condition fragments without a
        /// leading AND or WHERE, so each caller adds its own keyword. Any other code returns an
        /// empty string.
        /// </summary>
        private static string GetOrderTypeSql(int orderType)
        {
            string sqlWhere = string.Empty;
            switch (orderType)
            {
                case 4:     //未生成交易单
                    sqlWhere = " O.Status = 0";
                    break;
                case 5:     //未收款订单
                    sqlWhere = " O.MoneyTotal > 0 AND O.MoneyReceipt = 0 AND O.Status != 3";
                    break;
                case 6:     //部分收款订单
                    sqlWhere = " O.MoneyTotal > O.MoneyReceipt AND O.MoneyReceipt > 0 AND O.Status != 3";
                    break;
                case 7:     //等待发货订单
                    sqlWhere = " O.MoneyTotal <= O.MoneyReceipt AND O.DeliverStatus<3 AND O.DeliverStatus<>-1 AND O.Status != 3";
                    break;
                case 8:     //已发货或已收货未完成订单
                    sqlWhere = " O.MoneyTotal <= O.MoneyReceipt AND O.DeliverStatus IN ( 3,4) ";
                    break;
                case 9:     //未开发票订单
                    sqlWhere = " O.NeedInvoice = 1 AND O.Invoiced = 0 AND O.Status != 3";
                    break;
                case 11:    //待评价订单
                    sqlWhere = " O.MoneyTotal <= O.MoneyReceipt AND O.DeliverStatus = 5 AND O.Status > 0 AND O.Status<2";
                    break;
                case 12:
                    sqlWhere = " O.Status = 2";
                    break;
                case 13:
                    sqlWhere = " O.DeliverStatus = 4";
                    break;
                case 14:
                    sqlWhere = " O.DeliverStatus = 5";
                    break;
                case 16:
                    sqlWhere = " O.Status = 3";
                    break;
                case 17:
                    sqlWhere = " O.Status = 4";
                    break;
            }
            return sqlWhere;
        }


        /// <summary>
        /// 获取推广订单的总金额
        /// </summary>
        /// <param name="orderType">订单类型</param>
        /// <returns>Decimal</returns>
        public decimal GetTotalofMoney(int orderType)
        {
            StringBuilder sqlName = new StringBuilder();
            // Sums Price times Amount over items whose product has a PE_PM_Promotion row; an item
            // matching several promotion rows is counted once per match.
            sqlName.Append("SELECT SUM(OI.Price*OI.Amount) FROM PE_OrderItem OI INNER JOIN PE_PM_Promotion PM ON OI.ProductID=PM.ProductID");
            sqlName.Append(" WHERE OrderId IN (SELECT  O.OrderID FROM PE_Orders O INNER JOIN PE_PM_PromotionOrder PO ON O.OrderID=PO.OrderID ");
            string strTemp = GetOrderTypeSql(orderType);
            if (!string.IsNullOrEmpty(strTemp))
            {
                // WHERE is used rather than AND because the subquery has no condition yet. An
                // unmapped type leaves every promoted order in the sum.
                sqlName.Append(" WHERE " + strTemp);
            }
            sqlName.Append(")");
            object obj = DBHelper.ExecuteScalarSql(sqlName.ToString());
            // A sum over no rows comes back from SQL Server as NULL; the raw object is passed to
            // DataConverter.CDecimal to produce the result.
            return DataConverter.CDecimal(obj);

        }

        #endregion

        #region  会员推广
        /// <summary>
        /// 获取推广会员的推广订单
        /// </summary>
        /// <param name="startRowIndexId">起始记录ID</param>
        /// <param name="maxNumberRows">最大记录数</param>
        /// <param name="orderType">订单状态(99:全部)</param>
        /// <param name="listType">查询条件(大于0时按时间查询)</param>
        /// <param name="startDate">查询条件开始时间</param>
        /// <param name="endDate">查询条件结束时间</param>
        /// <returns>DataTable</returns>
        public DataTable GetUserPromotionOrderInfoList(int startRowIndexId, int maxNumberRows, int orderType, int listType, DateTime startDate, DateTime endDate)
        {
            Database db = DatabaseFactory.CreateDatabase();

            DbCommand dbCommand = db.GetStoredProcCommand("PR_CommonPage");
            StringBuilder sqlWhere = new StringBuilder();
            string strOrderBy = " Order by O.OrderID DESC";
            // Only orders credited to the currently logged-in member are listed, whatever the
            // caller passes.
            sqlWhere.Append("SELECT O.* FROM PE_Orders O INNER JOIN PE_PM_PromotionOrder PO ON O.OrderID=PO.OrderID WHERE PO.UserName = '" + DataSecurity.FilterBadChar(PEContext.Current.User.UserName) + "'");

            if (listType > 0)
            {
                // The end date is moved forward one day and compared with <, so orders from
                // anywhere on endDate are included; an endDate of the 5th gives InputTime < the
                // 6th.
                sqlWhere.Append(" AND O.InputTime >= '" + startDate.ToShortDateString() + "' AND O.InputTime < '" + endDate.AddDays(1).ToShortDateString() + "'");
            }
            // 99 means all statuses. Any other value is compared directly with O.Status, not
            // mapped through GetOrderTypeSql.
            if (orderType != 99)
            {
                sqlWhere.Append(" AND O.Status = " + orderType);
            }
            sqlWhere.Append(strOrderBy);

            // Same offset-to-page conversion as the admin list: offset 0 with page size 10 gives
            // page 1.
            int currentPage = startRowIndexId / maxNumberRows + 1;

            db.AddInParameter(dbCommand, "@StrSql", DbType.String, sqlWhere.ToString());
            db.AddInParameter(dbCommand, "@CurrentPage", DbType.Int32, currentPage);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            DataSet myDataSet = db.ExecuteDataSet(dbCommand);
            // Overwrites the total that GetTotalOfPromotionOrder will report next.
            m_TotalOfPromotionOrder = (int)db.GetParameterValue(dbCommand, "@Total");

            return myDataSet.Tables[1];
        }

        /// <summary>
        /// 获取推广会员的推广订单的总金额
        /// </summary>
        /// <param name="orderType">订单状态(99:全部)</param>
        /// <returns>Decimal</returns>
        public decimal GetUserTotalofMoney(int orderType)
        {
            decimal totalPrice = new decimal(0);
            StringBuilder sqlName = new StringBuilder();
            sqlName.Append("SELECT OI.* FROM PE_OrderItem OI INNER JOIN PE_PM_Promotion PM ON OI.ProductID=PM.ProductID");
            sqlName.Append(" WHERE OrderId IN (SELECT  O.OrderID FROM PE_Orders O INNER JOIN PE_PM_PromotionOrder PO ON O.OrderID=PO.OrderID ");
            // The member name is sent as a bound parameter here, unlike the inlined name in the
            // paged list query.
            sqlName.Append(" WHERE PO.UserName = @UserName");
            if (orderType != 99)
            {
                sqlName.Append(" AND O.Status = " + orderType);
            }
            sqlName.Append(")");
            Parameters parms = new Parameters();
            parms.AddInParameter("@UserName", DbType.String, PEContext.Current.User.UserName);
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(sqlName.ToString(), parms))
            {
                while (reader.Read())
                {
                    // Adds Price once for each unit of Amount, which equals Price*Amount for
                    // whole, non-negative amounts: Amount 3 at Price 10 adds 30. An Amount of 0 or
                    // less adds nothing.
                    for (int i = 0; i < reader.GetInt32("Amount"); i++)
                    {
                        totalPrice += reader.GetDecimal("Price");
                    }
                }
            }

            return totalPrice;
        }
        #endregion
    }
}
