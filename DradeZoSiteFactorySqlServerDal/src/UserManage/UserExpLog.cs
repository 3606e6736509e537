/*
 * Stores, reads, pages and totals user points log rows in the PE_UserExpLog table for the
 * IUserExpLog contract. Single-row writes and lookups go through DBHelper with named parameters,
 * and GetInfoFromRdr turns every read row into a UserExpLogInfo, so the column lists there and in
 * GetParameters must stay in step with the table. GetList is the one method that pages, through
 * the stored procedure PR_Common_GetList, and it stores the procedure's row count in m_Total.
 * GetTotal returns that count, so a caller must run GetList first and on the same instance. The
 * two income and payout totals share GetIncomeAndPayout, which reads two result sets from one
 * query.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{

    /// <summary>
    /// 数据访问类:UserExpLog
    /// </summary>
    public class UserExpLog : IUserExpLog
    {
        #region Init
        /// <summary>
        /// Row count from the latest GetList call on this instance. It stays 0 until GetList has
        /// run, and each later GetList call overwrites it.
        /// </summary>
        private int m_Total;
        #endregion

        #region IUserExpLog 成员
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(UserExpLogInfo info)
        {
            #region 生成SQL语句和参数
            // LogID is taken from info.LogId and is not produced by this statement, so the caller
            // has to set it before calling Add.
            const string strSql = @"INSERT INTO [PE_UserExpLog](LogID,UserName,ExpNum,IncomePayout,LogTime,Remark,IP,OrderID,Inputer,Memo,IsConsume)
                           VALUES (@LogID,@UserName,@ExpNum,@IncomePayout,@LogTime,@Remark,@IP,@OrderID,@Inputer,@Memo,@IsConsume)";
            #endregion

            return DBHelper.ExecuteSql(strSql, GetParameters(info));
        }

        /// <summary>
        /// 删除某用户的所有积分记录
        /// </summary>
        public bool Delete(string userName)
        {
            // Removes every log row for the user in one statement. The result is whatever
            // DBHelper.ExecuteSql reports for it.
            return
                DBHelper.ExecuteSql("DELETE [PE_UserExpLog] WHERE UserName=@UserName",
                    new Parameters("@UserName", DbType.String, userName));
        }

        /// <summary>
        /// 获取单条记录
        /// </summary>
        public UserExpLogInfo GetLogById(int logId)
        {
            using (
                var rdr =
                    DBHelper.ExecuteReaderSql("SELECT * FROM [PE_UserExpLog] WHERE LogID=@LogID",
                        new Parameters("@LogID", DbType.Int32, logId)))
            {
                // LogID is matched for equality, and only the first row read is used.
                if (rdr.Read())
                {
                    return GetInfoFromRdr(rdr);
                }
                // When no row matches, this returns a UserExpLogInfo built with the true argument
                // instead of null, so callers test that object rather than checking for null.
                return new UserExpLogInfo(true);
            }
        }

        /// <summary>
        /// 取得用户记录列表
        /// </summary>
        /// <param name="startRowIndexId">开始行Id</param>
        /// <param name="maxNumberRows">取行数</param>
        /// <param name="userName">用户名</param>
        /// <param name="searchType">搜索方式</param>
        /// <param name="keyword">搜索词</param>
        /// <returns>用户记录</returns>
        public IList<UserExpLogInfo> GetList(int startRowIndexId, int maxNumberRows, string userName, int searchType,
                                             string keyword)
        {
            IList<UserExpLogInfo> list = new List<UserExpLogInfo>();

            #region 构造 WHERE 及 Params
            var db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            // WHERE 语句
            string where = "1=1 ";
            // The filter starts as "1=1 " so that each optional clause below can be appended with
            // a leading AND, whatever combination applies. For example, userName "bob" (if
            // FilterBadChar leaves it unchanged) with searchType 3 gives "1=1  AND UserName='bob'
            // AND OrderID=" followed by DataConverter.CLng(keyword). An empty or null userName
            // adds no user clause.
            if (!string.IsNullOrEmpty(userName))
            {
                where += " AND UserName='" + DBHelper.FilterBadChar(userName) + "'";
            }

            // Types 1 and 2 keep only IncomePayout 1 or 2 rows and ignore keyword. Type 3 matches
            // OrderID against keyword converted by DataConverter.CLng. Type 4 uses the OrderID of
            // the first PE_Orders row whose OrderNum equals the filtered keyword. Any other
            // searchType adds no clause.
            switch (searchType)
            {
                case 1:
                    where += " AND IncomePayout=1";
                    break;
                case 2:
                    where += " AND incomePayout=2";
                    break;
                case 3:
                    where += " AND OrderID=" + DataConverter.CLng(keyword);
                    break;
                case 4:
                    where += " AND OrderID=(SELECT TOP 1 OrderID FROM PE_Orders WHERE OrderNum= '" +
                             DBHelper.FilterBadChar(keyword) + "')";
                    break;
            }

            // 参数生成
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            // startRowIndexId and maxNumberRows pass straight through as @StartRows and @PageSize.
            // Their meaning as offsets or counts is defined by PR_Common_GetList.
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // The procedure receives the sort column, sort direction, column list, filter and
            // table name as plain strings, so rows come back newest LogID first with all columns
            // for GetInfoFromRdr.
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "LogID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, where);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_UserExpLog");
            // Output parameter that the procedure fills with the filtered row count, which ends up
            // in m_Total.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            #endregion

            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(GetInfoFromRdr(rdr));
                }
            }
            // @Total is read only after the using block has closed the reader. With SQL Server,
            // output parameter values are filled in only once the reader is closed, so reading it
            // inside the loop would not yet give the count.
            m_Total = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// 分页相关
        /// </summary>
        public int GetTotal()
        {
            return m_Total;
        }

        /// <summary>
        /// 获取最大Id
        /// </summary>
        public int GetMaxId()
        {
            // Returns DBHelper's largest LogID in the table. Add does not call it, so using it for
            // new keys is up to the caller.
            return DBHelper.GetMaxId("PE_UserExpLog", "LogID");
        }

        /// <summary>
        /// 统计所有的用户积分收支情况
        /// </summary>
        /// <returns>ArrayList(0=合计收入,1=合计支出)</returns>
        public ArrayList GetTotalInComeAndPayOutAll()
        {
            // Both queries skip rows with ExpNum of 0 or less and wrap SUM in ISNULL, so a type
            // with no matching rows totals 0 rather than NULL. Index 0 holds the IncomePayout 1
            // sum and index 1 the IncomePayout 2 sum.
            return
                GetIncomeAndPayout(
                    "SELECT ISNULL(SUM(ExpNum), 0) FROM PE_UserExpLog WHERE ExpNum>0 AND IncomePayout = 1 ; " +
                    "SELECT ISNULL(SUM(ExpNum), 0) FROM PE_UserExpLog WHERE ExpNum > 0 AND IncomePayout = 2");
        }

        /// <summary>
        /// 统计所有的用户积分收支情况
        /// </summary>
        /// <returns>ArrayList(0=合计收入,1=合计支出)</returns>
        public ArrayList GetTotalInComeAndPayOutAll(string userName)
        {
            // The name is passed through FilterBadChar and then bound as @UserName, so the query
            // compares against the filtered value, not the raw argument.
            userName = DBHelper.FilterBadChar(userName);
            var parms = new Parameters("@UserName", DbType.String, userName);
            return
                GetIncomeAndPayout(
                    "SELECT ISNULL(SUM(ExpNum), 0) FROM PE_UserExpLog WHERE ExpNum>0 AND IncomePayout = 1 " +
                    "AND UserName = @UserName; " +
                    "SELECT ISNULL(SUM(ExpNum), 0) FROM PE_UserExpLog WHERE ExpNum > 0 AND IncomePayout = 2 " +
                    "AND UserName = @UserName", parms);
        }


        /// <summary>
        /// 是否存在该记录（购物）
        /// </summary>
        public bool ExistsLogByOrderId(int orderid)
        {
            // True when at least one log row carries this order ID, as reported by
            // DBHelper.ExistsSql.
            return
                DBHelper.ExistsSql("SELECT LogID FROM PE_UserExpLog WHERE OrderID=@OrderID",
                    new Parameters("@OrderID", DbType.Int32, orderid));
        }
        #endregion

        #region private method

        /// <summary>
        /// Reads the first column of the first row of each of the first two result sets, so the
        /// list normally has two entries. If a result set is missing or empty its entry is skipped,
        /// and a missing first sum would move the second into index 0. Values are added as the raw
        /// objects from the reader.
        /// </summary>
        private static ArrayList GetIncomeAndPayout(string sql, Parameters parms = null)
        {
            var arry = new ArrayList();
            // When parms is null the query runs without parameters, which lets the all-users total
            // reuse this helper through the default argument.
            using (NullableDataReader rdr = parms == null ? DBHelper.ExecuteReaderSql(sql) : DBHelper.ExecuteReaderSql(sql, parms))
            {
                if (rdr.Read())
                {
                    arry.Add(rdr[0]);
                }
                if (rdr.NextResult() && rdr.Read())
                {
                    arry.Add(rdr[0]);
                }
            }
            return arry;
        }

        /// <summary>
        /// Binds one parameter per column in Add's INSERT, under the same names, so adding a column
        /// means changing both places.
        /// </summary>
        private static Parameters GetParameters(UserExpLogInfo info)
        {
            var parms = new Parameters();
            parms.AddInParameter("@LogID", DbType.Int32, info.LogId);
            parms.AddInParameter("@UserName", DbType.String, info.UserName);
            parms.AddInParameter("@ExpNum", DbType.Int32, info.ExpNum);
            parms.AddInParameter("@IncomePayout", DbType.Int32, info.IncomePayout);
            parms.AddInParameter("@LogTime", DbType.DateTime, info.LogTime);
            parms.AddInParameter("@Remark", DbType.String, info.Remark);
            parms.AddInParameter("@IP", DbType.String, info.IP);
            parms.AddInParameter("@OrderID", DbType.Int32, info.OrderId);
            parms.AddInParameter("@Inputer", DbType.String, info.Inputer);
            parms.AddInParameter("@Memo", DbType.String, info.Memo);
            parms.AddInParameter("@IsConsume", DbType.Boolean, info.IsConsume);
            return parms;
        }

        /// <summary>
        /// Builds one UserExpLogInfo from the reader's current row by column name. The caller must
        /// already have called Read and got true.
        /// </summary>
        private static UserExpLogInfo GetInfoFromRdr(NullableDataReader rdr)
        {
            var userexplog = new UserExpLogInfo();
            userexplog.LogId = rdr.GetInt32("LogID");
            userexplog.UserName = rdr.GetString("UserName");
            userexplog.ExpNum = rdr.GetInt32("ExpNum");
            userexplog.IncomePayout = rdr.GetInt32("IncomePayout");
            userexplog.LogTime = rdr.GetDateTime("LogTime");
            userexplog.Remark = rdr.GetString("Remark");
            userexplog.IP = rdr.GetString("IP");
            userexplog.OrderId = rdr.GetInt32("OrderId");
            userexplog.Inputer = rdr.GetString("Inputer");
            userexplog.Memo = rdr.GetString("Memo");
            userexplog.IsConsume = rdr.GetBoolean("IsConsume");
            return userexplog;
        }

        #endregion
    }
}
