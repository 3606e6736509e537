/*
 * Reads and writes commission detail rows in PE_PM_CommissionDetail through DBHelper and the
 * Enterprise Library Database, and totals money as SUM(Commission*Amount) filtered by order state,
 * member name or GatheringID. Add gives each new row the current maximum ID plus one and binds
 * every column through GetParameters. GatheringID serves as the settlement marker throughout: 0
 * selects unsettled rows, a value above 0 selects settled ones, and UpdateGatheringID sets it for
 * a list of IDs. The paged list methods call stored procedures and keep their @Total output in
 * instance fields, so GetTotalOfCommission() and TotalOfCommissionDetailInfo() report the last
 * paged call made on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.IDal.Promotion;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.SqlServerDal.Promotion
{
    public class CommissionDetailManage : ICommissionDetail
    {
        public bool Add(CommissionDetailInfo commissionDetailInfo)
        {
            const string sqlStr = "INSERT INTO PE_PM_CommissionDetail(ID,OrderID, ProductID, UserName,Commission,CreateTime,GatheringID,Amount,CommissionType,Rate,Property) VALUES (@ID,@OrderID, @ProductID, @UserName,@Commission,@CreateTime,@GatheringID,@Amount,@CommissionType,@Rate,@Property)";
            // The new ID is written back into the caller's object, so after Add the caller holds
            // the ID that was inserted; for example, a current maximum of 41 gives 42.
            commissionDetailInfo.ID = GetMaxId() + 1;
            return DBHelper.ExecuteSql(sqlStr, GetParameters(commissionDetailInfo));
        }

        /// <summary>
        /// Binds all eleven insert columns by name. Amount goes in as Int32 and Commission and Rate
        /// as Decimal, matching the SUM(Commission*Amount) arithmetic used by the totals.
        /// </summary>
        private static Parameters GetParameters(CommissionDetailInfo commissionDetailInfo)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, commissionDetailInfo.ID);
            parameters.AddInParameter("@OrderID", DbType.Int32, commissionDetailInfo.OrderID);
            parameters.AddInParameter("@ProductID", DbType.Int32, commissionDetailInfo.ProductID);
            parameters.AddInParameter("@UserName", DbType.String, commissionDetailInfo.UserName);
            parameters.AddInParameter("@Commission", DbType.Decimal, commissionDetailInfo.Commission);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, commissionDetailInfo.CreateTime);
            parameters.AddInParameter("@GatheringID", DbType.Int32, commissionDetailInfo.GatheringID);
            parameters.AddInParameter("@Amount", DbType.Int32, commissionDetailInfo.Amount);
            parameters.AddInParameter("@CommissionType", DbType.Int32, commissionDetailInfo.CommissionType);
            parameters.AddInParameter("@Rate", DbType.Decimal, commissionDetailInfo.Rate);
            parameters.AddInParameter("@Property", DbType.String, commissionDetailInfo.Property);
            return parameters;
        }

        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_PM_CommissionDetail", "ID");
        }

        /// <summary>
        /// Sums commission for the orders selected by GetOrderTypeSql. When that returns empty, no
        /// WHERE is appended at all, so the O.Status!=6 exclusion also disappears and every joined
        /// row counts. For example, orderType 4 yields "... WHERE O.Status!=6 AND  O.Status = 0".
        /// </summary>
        public decimal GetCommission(int orderType)
        {
            var parameters = new Parameters();
            var strSql = new StringBuilder();
            strSql.Append("SELECT SUM(CD.Commission*CD.Amount) FROM PE_PM_CommissionDetail CD INNER JOIN PE_Orders O ON CD.OrderID=O.OrderID");
            var criteria = GetOrderTypeSql(orderType);
            if (!string.IsNullOrEmpty(criteria))
            {
                strSql.Append(" WHERE O.Status!=6 AND " + criteria);
            }
            var result = DBHelper.ExecuteScalarSql(strSql.ToString());
            return DataConverter.CDecimal(result);
        }

        /// <summary>
        /// 获得佣金统计的订单类型条件
        /// </summary>
        /// <param name="orderType">订单类型</param>
        /// <returns>订单类型条件</returns>
        private static string GetOrderTypeSql(int orderType)
        {
            // Only the listed codes produce a condition. Any other value, such as 1 or 10, returns
            // this empty string, which GetOrderTypeSql's caller reads as "no filter". Each
            // fragment starts with a space so it can follow "AND" directly.
            var sql = string.Empty;
            switch (orderType)
            {
                case 4: // 未确认订单
                    sql = " O.Status = 0";
                    break;
                case 5: // 未付款订单
                    sql = " O.MoneyTotal > 0 AND O.MoneyReceipt = 0 AND O.Status != 3";
                    break;
                case 6: // 已付部分款订单
                    sql = " O.MoneyTotal > O.MoneyReceipt AND O.MoneyReceipt > 0 AND O.Status != 3";
                    break;
                case 7: // 未发货订单
                    sql = " O.MoneyTotal <= O.MoneyReceipt AND O.DeliverStatus<3 AND O.DeliverStatus<>-1 AND O.Status != 3";
                    break;
                case 8: // 已发货订单
                    sql = " O.MoneyTotal <= O.MoneyReceipt AND O.DeliverStatus IN (3,4) ";
                    break;
                case 9: // 未开发票订单
                    sql = " O.NeedInvoice = 1 AND O.Invoiced = 0 AND O.Status != 3";
                    break;
                case 11: // 已完成订单
                    sql = " O.MoneyTotal <= O.MoneyReceipt AND O.DeliverStatus = 5 AND O.Status > 0 AND O.Status<2";
                    break;
                case 12: // 已完成订单
                    sql = " O.Status = 2";
                    break;
                case 13: //退货订单
                    sql = " O.DeliverStatus = 4";
                    break;
                case 14: // 换货订单
                    sql = " O.DeliverStatus = 5";
                    break;
                case 16: // 退货订单
                    sql = " O.Status = 3";
                    break;
                case 17: // 换货订单
                    sql = " O.Status = 4";
                    break;
            }
            return sql;
        }

        /// <summary>
        /// The GatheringID is bound as a parameter, while the ID list is passed through
        /// DBHelper.ToValidId and placed inside the IN clause. Setting a GatheringID above 0 moves
        /// those rows from the unsettled to the settled filters used elsewhere in this class.
        /// </summary>
        public bool UpdateGatheringID(int gatheringID, string commissionDetailId)
        {
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@GatheringID", DbType.Int32, gatheringID);
            return DBHelper.ExecuteSql("UPDATE PE_PM_CommissionDetail SET GatheringID=@GatheringID WHERE ID in(" + DBHelper.ToValidId(commissionDetailId) + ")", cmdParms);
        }

        public decimal GetSumCommissionById(string id)
        {
            // ISNULL turns an empty match into 0 inside SQL, so this sum never comes back as NULL,
            // unlike the other total queries here.
            var result = DBHelper.ExecuteScalarSql("SELECT ISNULL(SUM(Commission*Amount),0) FROM PE_PM_CommissionDetail WHERE id in (" + DBHelper.ToValidId(id) + ")");
            return DataConverter.CDecimal(result);
        }

        private int m_TotalOfCommission;
        public int GetTotalOfCommission()
        {
            return m_TotalOfCommission;
        }

        /// <summary>
        /// 根据状态获取佣金记录总金额
        /// </summary>
        public decimal GetTotalOfCommission(int commissionStatus)
        {
            var cmdParms = new Parameters();
            var strSql = new StringBuilder();
            strSql.Append("SELECT SUM(Commission*Amount) FROM PE_PM_CommissionDetail");

            // Status 1 keeps unsettled rows and 2 keeps settled rows; any other value appends no
            // WHERE, so the sum covers the whole table.
            switch (commissionStatus)
            {
                case 1: //未结算
                    strSql.Append(" WHERE GatheringID = 0");
                    break;
                case 2: //已结算
                    strSql.Append(" WHERE GatheringID > 0");
                    break;
            }

            var result = DBHelper.ExecuteScalarSql(strSql.ToString(), cmdParms);
            return DataConverter.CDecimal(result);
        }

        /// <summary>
        /// Builds a filter string and hands it to PR_Common_GetList together with the join
        /// expression, the column list and a CD.ID DESC sort. startRowIndexId goes in as the
        /// starting row and maxNumberRows as the page size.
        /// </summary>
        public DataTable GetCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, string keyWord)
        {
            var myDB = DatabaseFactory.CreateDatabase();
            var mycommand = myDB.GetStoredProcCommand("PR_Common_GetList");

            var strSql = new StringBuilder();
            // The always-true " 1=1 " lets every later condition begin with " AND " whichever of
            // them are actually added.
            strSql.Append(" 1=1 ");

            switch (commissionStatus)
            {
                case 1: //未结算
                    strSql.Append(" AND CD.GatheringID = 0");
                    break;
                case 2: //已结算
                    strSql.Append(" AND CD.GatheringID > 0");
                    break;
            }

            // Case 3 treats keyWord as a date and keeps rows created on that same day via DATEDIFF
            // in days. Cases 10 and 11 embed the current time and the time ten days or one month
            // earlier as quoted literals. Any other listType adds no keyword condition.
            switch (listType)
            {
                case 1: // 按姓名过滤
                    strSql.Append(" AND CD.UserName like '%" + DBHelper.FilterBadChar(keyWord) + "%'");
                    break;
                case 2: //按产品名称查询
                    strSql.Append(" AND OI.ProductName LIKE '%" + DBHelper.FilterBadChar(keyWord) + "%' ");
                    break;
                case 3: //按交易时间查询
                    strSql.Append(" AND DATEDIFF(dd, CD.CreateTime, '" + DBHelper.FilterBadChar(keyWord) + "') = 0 ");
                    break;
                case 10: // （最近）十天
                    strSql.Append(" AND CD.CreateTime >= '" + DateTime.Now.AddDays(-10) + "' AND CD.CreateTime <='" + DateTime.Now + "'");
                    break;
                case 11: //（最近）一个月
                    strSql.Append(" AND CD.CreateTime >= '" + DateTime.Now.AddMonths(-1) + "' AND CD.CreateTime <='" + DateTime.Now + "'");
                    break;
            }

            myDB.AddInParameter(mycommand, "@StartRows", DbType.Int32, startRowIndexId);
            myDB.AddInParameter(mycommand, "@PageSize", DbType.Int32, maxNumberRows);
            myDB.AddInParameter(mycommand, "@SortColumn", DbType.String, "CD.ID");
            myDB.AddInParameter(mycommand, "@StrColumn", DbType.String, "CD.*,OI.ProductID,OI.ProductName,OI.Price");
            myDB.AddInParameter(mycommand, "@Sorts", DbType.String, "DESC");
            myDB.AddInParameter(mycommand, "@Filter", DbType.String, strSql.ToString());
            // The join matches on ProductID, OrderID and Property together, so a commission row
            // appears only when an order item with all three equal values exists.
            myDB.AddInParameter(mycommand, "@TableName", DbType.String, "PE_PM_CommissionDetail CD INNER JOIN PE_OrderItem OI ON CD.ProductID=OI.ProductID AND CD.OrderID=OI.OrderID AND CD.Property = OI.Property");
            myDB.AddOutParameter(mycommand, "@Total", DbType.Int32, 0);

            DataSet ds = myDB.ExecuteDataSet(mycommand);
            // The output value is read after the data set has been filled and is stored for
            // GetTotalOfCommission().
            m_TotalOfCommission = (int)myDB.GetParameterValue(mycommand, "@Total");
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据会员名获取会员所得到的佣金总额（已确认的）
        /// </summary>
        public decimal GetCommission(string userName)
        {
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@UserName", DbType.String, userName);
            var result = DBHelper.ExecuteScalarSql("SELECT SUM(Commission*Amount) FROM PE_PM_CommissionDetail WHERE UserName=@UserName", cmdParms);
            return DataConverter.CDecimal(result);
        }

        /// <summary>
        /// 根据会员名获取会员所得到的佣金总额（已确认的）
        /// </summary>
        public decimal GetCommission(string userName, int orderType)
        {
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@UserName", DbType.String, userName);
            // orderType 99 means no order-status filter. Any other value is compared directly with
            // O.Status, not mapped through GetOrderTypeSql; for example, 2 appends " AND O.Status
            // =2".
            string sql = "SELECT SUM(CD.Commission*CD.Amount) FROM PE_PM_CommissionDetail CD INNER JOIN PE_Orders O ON CD.OrderID=O.OrderID WHERE CD.UserName=@UserName";
            if (orderType != 99)
            {
                sql += " AND O.Status =" + orderType;
            }

            var result = DBHelper.ExecuteScalarSql(sql, cmdParms);
            return DataConverter.CDecimal(result);
        }

        /// <summary>
        /// 根据会员名,订单ID获取会员的该订单所得佣金（还没确认的）
        /// </summary>
        public decimal GetOrderCommission(string userName, int orderId)
        {
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@UserName", DbType.String, userName);
            cmdParms.AddInParameter("@OrderID", DbType.Int32, orderId);
            // Restricts the sum to one member and one order, so it totals all product lines of
            // that order credited to that member.
            var result = DBHelper.ExecuteScalarSql("SELECT SUM(Commission*Amount) FROM PE_PM_CommissionDetail WHERE UserName=@UserName AND OrderID=@OrderID", cmdParms);
            return DataConverter.CDecimal(result);
        }

        /// <summary>
        /// 根据会员名,起始时间获取会员所得到的佣金（还没确认的）
        /// </summary>
        public DataTable GetCommissionByUserName(string userName, DateTime starTime, DateTime overTime)
        {
            // Covers whole days: from 00:00:00 on the start date to 23:59:59 on the end date, with
            // both dates formatted by ToShortDateString and quoted into the SQL text.
            string strWhere = " CreateTime >= '" + starTime.ToShortDateString() + " 00:00:00' AND  CreateTime <='" + overTime.ToShortDateString() + " 23:59:59'";
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@userName", DbType.String, userName);
            cmdParms.AddInParameter("@starTime", DbType.String, starTime);
            cmdParms.AddInParameter("@overTime", DbType.String, overTime);
            // Builds one display column, longfiled, per unsettled row from OrderID, date, unit
            // commission, Amount and their product, joined by literal separators, and returns it
            // alongside id. Style 20 cut to varchar(10) keeps only the yyyy-mm-dd part.
            var strSql = @"SELECT convert(varchar(10), OrderID)+'　　　'+convert(varchar(10), CreateTime,20) +'　　　'+
            convert(varchar(50), Commission)+'元'+'　　　'+
            convert(varchar(10),Amount)+'　　　'+convert(varchar(10),(Commission*Amount))+'元' as longfiled,id FROM PE_PM_CommissionDetail WHERE UserName=@userName AND GatheringID=0 AND " + strWhere;
            return DBHelper.ExecuteDataSetSql(strSql, cmdParms).Tables[0];
        }

        /// <summary>
        /// 根据会员名,获取会员还没结算佣金
        /// </summary>
        public DataTable GetCommissionByUserName(string userName)
        {
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@userName", DbType.String, userName);
            // Uses the same display format as the dated overload but applies no time range, so
            // every unsettled row of the member is returned.
            var strSql = @"SELECT convert(varchar(10), OrderID)+'　　　'+convert(varchar(10), CreateTime,20) +'　　　'+
            convert(varchar(50), Commission)+'元'+'　　　'+
            convert(varchar(10),Amount)+'　　　'+convert(varchar(10),(Commission*Amount))+'元' as longfiled,id FROM PE_PM_CommissionDetail WHERE UserName=@userName AND GatheringID=0";
            return DBHelper.ExecuteDataSetSql(strSql, cmdParms).Tables[0];
        }

        /// <summary>
        /// 根据会员名,获取会员还没结算佣金
        /// </summary>
        public DataTable GetUserCommissionInfoList(string userName)
        {
            var parms = new Parameters("@userName", DbType.String, userName);
            // This shorter display string has only OrderID, the date in style 111 (yyyy/mm/dd) and
            // the unit commission, without Amount or the line total.
            var strSql = @"SELECT convert(varchar(10), OrderID)+'　　　'+convert(varchar(10), CreateTime,111) +'　　　'+convert(varchar(50), Commission)+'元' as longfiled,id FROM PE_PM_CommissionDetail WHERE UserName=@userName AND GatheringID=0";
            return DBHelper.ExecuteDataSetSql(strSql, parms).Tables[0];
        }


        /// <summary>
        /// Filters on the member from PEContext.Current.User rather than on a parameter. It builds
        /// a complete SELECT with ORDER BY and passes it to PR_CommonPage together with a page
        /// number.
        /// </summary>
        public DataTable GetUserCommissionInfoList(int startRowIndexId, int maxNumberRows, int commissionStatus, int listType, DateTime startDate, DateTime endDate)
        {
            var myDB = DatabaseFactory.CreateDatabase();
            var mycommand = myDB.GetStoredProcCommand("PR_CommonPage");
            var strSql = new StringBuilder();
            const string tempOrder = " Order by CD.ID DESC";
            strSql.Append(@"SELECT CD.*,OI.ProductName, OI.Price FROM PE_PM_CommissionDetail CD INNER JOIN PE_OrderItem OI ON CD.ProductID=OI.ProductID AND CD.OrderID=OI.OrderID AND CD.Property = OI.Property WHERE CD.UserName = '" + DataSecurity.FilterBadChar(PEContext.Current.User.UserName) + "'");

            switch (commissionStatus)
            {
                case 1: //未结算
                    strSql.Append(" AND CD.GatheringID = 0");
                    break;
                case 2: //已结算
                    strSql.Append(" AND CD.GatheringID > 0");
                    break;
            }

            // Any positive listType turns on the date range. The upper bound is the day after
            // endDate, exclusive, so the whole end day is included; an endDate of the 5th gives "<
            // the 6th".
            if (listType > 0)
            {
                strSql.Append(" AND CD.CreateTime >='" + startDate.ToShortDateString() + "' AND CD.CreateTime < '" + endDate.AddDays(1).ToShortDateString() + "'");
            }

            strSql.Append(tempOrder);

            // Turns a row offset into a 1-based page: startRowIndexId 40 with maxNumberRows 20
            // gives page 3. A maxNumberRows of 0 throws DivideByZeroException here.
            int currentPage = startRowIndexId / maxNumberRows + 1;
            myDB.AddInParameter(mycommand, "@StrSql", DbType.String, strSql.ToString());
            myDB.AddInParameter(mycommand, "@CurrentPage", DbType.Int32, currentPage);
            myDB.AddInParameter(mycommand, "@PageSize", DbType.Int32, maxNumberRows);
            myDB.AddOutParameter(mycommand, "@Total", DbType.Int32, 0);

            DataSet ds = myDB.ExecuteDataSet(mycommand);
            m_TotalOfCommission = (int)myDB.GetParameterValue(mycommand, "@Total");

            // Returns the procedure's second result set, whereas GetCommissionInfoList, which
            // calls PR_Common_GetList, returns the first.
            return ds.Tables[1];
        }

        /// <summary>
        /// 根据会员名和状态获取佣金总金额
        /// </summary>
        public decimal GetTotalOfCommission(string userName, int commissionStatus)
        {
            var cmdParms = new Parameters();
            cmdParms.AddInParameter("@UserName", DbType.String, userName);
            var strSql = new StringBuilder();
            strSql.Append("SELECT SUM(Commission*Amount) FROM PE_PM_CommissionDetail WHERE UserName=@UserName");

            // Applies the same settlement rule as the unscoped total, limited to one member; other
            // status values total all of that member's rows.
            switch (commissionStatus)
            {
                case 1: //未结算
                    strSql.Append(" AND GatheringID = 0");
                    break;
                case 2: //已结算
                    strSql.Append(" AND GatheringID > 0");
                    break;
            }

            var result = DBHelper.ExecuteScalarSql(strSql.ToString(), cmdParms);
            return DataConverter.CDecimal(result);
        }

        /// <summary>
        /// 根据会员名,状态，返回佣金集合
        /// </summary>
        public IList<CommissionDetailInfo> GetCommissionInfoListByUserName(string userName, int stateType, int startRowIndexId, int maxNumberRows)
        {
            string strState = "";

            // stateType 0 uses GatheringID > -1 to include both unsettled and settled rows. Any
            // value other than 0, 1 or 2 falls back to unsettled only.
            switch (stateType)
            {
                case 0:
                    strState = " AND GatheringID > -1";
                    break;
                case 1:
                    strState = " AND GatheringID = 0";
                    break;
                case 2:
                    strState = " AND GatheringID > 0";
                    break;
                default:
                    strState = " AND GatheringID = 0";
                    break;
            }

            var myDB = DatabaseFactory.CreateDatabase();
            var strWhere = "UserName='" + DataSecurity.FilterBadChar(userName) + "' " + strState;
            var list = new List<CommissionDetailInfo>();
            var mycommand = myDB.GetStoredProcCommand("PR_Common_GetList");
            myDB.AddInParameter(mycommand, "@StartRows", DbType.Int32, startRowIndexId);
            myDB.AddInParameter(mycommand, "@PageSize", DbType.Int32, maxNumberRows);
            myDB.AddInParameter(mycommand, "@SortColumn", DbType.String, "Id");
            myDB.AddInParameter(mycommand, "@StrColumn", DbType.String, "*");
            myDB.AddInParameter(mycommand, "@Sorts", DbType.String, "DESC");
            myDB.AddInParameter(mycommand, "@TableName", DbType.String, "PE_PM_CommissionDetail");
            // Declared with maxNumberRows as its initial value; the procedure's output replaces it
            // and is read after execution.
            myDB.AddOutParameter(mycommand, "@Total", DbType.Int32, maxNumberRows);
            myDB.AddInParameter(mycommand, "@Filter", DbType.String, strWhere);
            // Every row is copied into the list inside the using block, so the reader is closed
            // before the output parameter is read below.
            using (NullableDataReader rdr = new NullableDataReader(myDB.ExecuteReader(mycommand)))
            {
                while (rdr.Read())
                {
                    list.Add(CommissionDetailInfoFromrdr(rdr));
                }
            }

            // The @Total output is read only after the reader is disposed, because ADO.NET makes
            // output parameter values available once the reader is closed.
            m_TotalOfCommissionDetailInfo = (int)myDB.GetParameterValue(mycommand, "@Total");
            return list;
        }

        /// <summary>
        /// Fills a new model from the eight columns read here; properties not read keep the values
        /// set by the model's constructor. Commission passes through DataConverter.CDecimal instead
        /// of a typed getter.
        /// </summary>
        private CommissionDetailInfo CommissionDetailInfoFromrdr(NullableDataReader rdr)
        {
            var model = new CommissionDetailInfo();
            model.Amount = rdr.GetInt32("Amount");
            model.Commission = DataConverter.CDecimal(rdr.GetValue("Commission"));
            model.CreateTime = rdr.GetDateTime("CreateTime");
            model.GatheringID = rdr.GetInt32("GatheringID");
            model.ID = rdr.GetInt32("ID");
            model.OrderID = rdr.GetInt32("OrderID");
            model.ProductID = rdr.GetInt32("ProductID");
            model.UserName = rdr.GetString("UserName");
            return model;
        }

        /// <summary>
        /// Set only by GetCommissionInfoListByUserName and read through
        /// TotalOfCommissionDetailInfo().
        /// </summary>
        private int m_TotalOfCommissionDetailInfo;
        public int TotalOfCommissionDetailInfo()
        {
            return m_TotalOfCommissionDetailInfo;
        }

    }
}
