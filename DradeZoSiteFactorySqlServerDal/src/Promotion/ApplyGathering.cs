/*
 * Stores and queries withdrawal-application rows in the PE_PM_GatheringDetail table: inserts,
 * field and state updates, deletes, a per-user sum of RealityAmount, and paged lists. The paged
 * lists build a WHERE-clause text filter and hand it to a shared paging stored procedure, then map
 * each row through ApplyGatheringInfoFromrdr, as does the single-row lookup. Each paged list also
 * stores the procedure's @Total output in an instance field, so GetTotalOfApplyGatheringInfo-style
 * callers must read GetTotalOfApplyGathering after the list call on the same instance. Multi-row
 * updates and deletes splice an ID list through DBHelper.ToValidId into an IN clause instead of
 * binding a parameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Promotion;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Promotion;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.SqlServerDal.Promotion
{
    /// <summary>
    /// SQL Server implementation of IApplyGathering; one instance carries the total from its last
    /// paged query, so a list call and the matching total read must use the same instance.
    /// </summary>
    public class ApplyGathering : IDal.Promotion.IApplyGathering
    {
        private int m_TotalOfapplyGathering;

        /// <summary>
        /// Overwrites State, RealityAmount, ProcessingTime, Remark, RemittancesTime, Sender and
        /// ApprovalHuman on the row matching ID; UserName, CreateTime and Amount are left as
        /// stored. The result is whatever DBHelper.ExecuteSql reports for the statement.
        /// </summary>
        public bool UpdateApply(ApplyGatheringInfo applyGatheringInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@State", DbType.String, applyGatheringInfo.State);
            parms.AddInParameter("@RealityAmount", DbType.Decimal, applyGatheringInfo.RealityAmount);
            parms.AddInParameter("@ProcessingTime", DbType.DateTime, applyGatheringInfo.ProcessingTime);
            parms.AddInParameter("@Remark", DbType.String, applyGatheringInfo.Remark);
            parms.AddInParameter("@RemittancesTime", DbType.DateTime, applyGatheringInfo.RemittancesTime);
            parms.AddInParameter("@Sender", DbType.String, applyGatheringInfo.Sender);
            parms.AddInParameter("@ApprovalHuman", DbType.String, applyGatheringInfo.ApprovalHuman);
            parms.AddInParameter("@Id", DbType.Int32, applyGatheringInfo.ID);

            string strSql = @"UPDATE PE_PM_GatheringDetail SET State=@State,RealityAmount=@RealityAmount,ProcessingTime=@ProcessingTime,
            Remark=@Remark,RemittancesTime=@RemittancesTime,Sender=@Sender,ApprovalHuman=@ApprovalHuman WHERE ID=@Id";
            return DBHelper.ExecuteSql(strSql, parms);
        }

        public bool Delete(string id, bool isAll)
        {
            bool flag = false;

            Parameters parms = new Parameters();
            parms.AddInParameter("@ID", DbType.String, DataSecurity.FilterBadChar(id));
            string strSql = "DELETE PE_PM_GatheringDetail WHERE ";
            if (isAll)
            {
                // The ID list comes from DBHelper.ToValidId and is spliced into the IN clause, so
                // this branch runs without any bound parameter.
                strSql += "ID in (" + DBHelper.ToValidId(id) + ")";
                flag = DBHelper.ExecuteSql(strSql);
            }
            else
            {
                strSql += "ID=@ID";
                flag = DBHelper.ExecuteSql(strSql, parms);
            }
            return flag;
        }

        /// <summary>
        /// Returns the total recorded by the last paged list call on this instance, not a fresh
        /// count; call it after the list method whose total is wanted.
        /// </summary>
        public int GetTotalOfApplyGathering()
        {
            return m_TotalOfapplyGathering;
        }

        /// <summary>
        /// Parses the state text as an integer with invariant rules and prints it back, so only
        /// canonical digits reach the filter text and the "-2" checks; for example "+05" becomes
        /// "5" and " -02 " becomes "-2". Non-numeric text throws FormatException, null throws
        /// ArgumentNullException, and values beyond int range throw OverflowException.
        /// </summary>
        private static string NormalizeState(string state)
        {
            return int.Parse(state, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 获取申请记录，分页
        /// </summary>
        /// <returns></returns>
        public IList<ApplyGatheringInfo> GetApplyGatheringInfoList(int startRowIndexId, int maxNumberRows, string state, int sortType, string keywords)
        {
            string filter = "";
            Database database = DatabaseFactory.CreateDatabase();
            // Normalized before the filter is built and before the "-2" comparison, so spellings
            // such as "-02" still hit the all-states case.
            state = NormalizeState(state);
            keywords = DBHelper.FilterBadChar(keywords);
            if (string.IsNullOrEmpty(keywords))
            {
                // With no keywords, for example state "1", the filter is just "state=1".
                filter = "state=" + state;
            }
            else
            {
                // With state "1" and keywords "ab" the filter becomes "state=1 AND username like
                // '%ab%'", a substring match on the user name.
                filter = "state=" + state + " AND username like '%" + keywords + "%'";
            }

            string sortColumn = "Id";
            string sorts = "DESC";
            string columnType = "varchar";
            // State -2 drops the state condition: with no keywords the filter is empty and the
            // procedure gets no restriction, otherwise only the user-name match remains.
            if (state == "-2")
            {
                if (string.IsNullOrEmpty(keywords))
                {
                    filter = "";
                }
                else
                {
                    filter = "username like '%" + keywords + "%'";
                }

            }
            // sortType picks the sort column, direction and the SQL type name sent as
            // @SortColumnDbType.
            InitContentSortColumnAndSort(sortType, ref sortColumn, ref sorts, ref columnType);
            var applyGatheringInfo = new List<ApplyGatheringInfo>();
            // All paged lists share this flow: the procedure receives table name, column list,
            // sort settings, page start and size plus the filter text, and returns the page's rows
            // along with the @Total output.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, sortColumn);
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, sorts);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_GatheringDetail");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, columnType);
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "ID");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    applyGatheringInfo.Add(ApplyGatheringInfoFromrdr(rdr));
                }
            }
            // Read after the using block on purpose: SqlClient fills output parameters only once
            // the data reader is closed, so reading @Total inside the loop would not give the
            // procedure's value.
            m_TotalOfapplyGathering = (int)database.GetParameterValue(dbCommand, "@Total");
            return applyGatheringInfo;
        }

        /// <summary>
        /// 获取申请记录，分页
        /// </summary>
        /// <returns></returns>
        public IList<ApplyGatheringInfo> GetApplyGatheringInfoList(string userName, int startRowIndexId, int maxNumberRows, string state, DateTime startDate, DateTime endDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string filter = "";
            state = NormalizeState(state);
            userName = DBHelper.FilterBadChar(userName);
            // DateTime.MinValue for startDate means no date range; only user name and state are
            // matched.
            if (startDate == DateTime.MinValue)
            {
                filter = "UserName='" + userName + "'AND state=" + state;
            }
            else if (startDate.ToShortDateString() == endDate.ToShortDateString())
            {
                filter = "UserName='" + userName + "'AND state=" + state + " AND  RemittancesTime >= '" + startDate.ToShortDateString() + " 00:00:00' AND  RemittancesTime <='" + endDate.ToShortDateString() + " 23:59:59'";
            }
            else
            {
                // For different days the bare date strings are used, which SQL Server reads as
                // midnight, so the upper bound is the start of endDate's day.
                filter = "UserName='" + userName + "'AND state=" + state + " AND  RemittancesTime >='" + startDate.ToShortDateString() + "' AND RemittancesTime <='" + endDate.ToShortDateString() + "'";
            }
            // State -2 clears the whole filter, including the user name and dates, so the page is
            // drawn from every row in the table.
            if (state == "-2")
            {
                filter = "";
            }
            var applyGatheringInfo = new List<ApplyGatheringInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Sorting here is fixed to ID descending with Int as the sort column type, independent
            // of the arguments.
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_GatheringDetail");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "Int");
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "ID");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    applyGatheringInfo.Add(ApplyGatheringInfoFromrdr(rdr));
                }
            }
            m_TotalOfapplyGathering = (int)database.GetParameterValue(dbCommand, "@Total");
            return applyGatheringInfo;
        }

        /// <summary>
        /// 根据申请状态获取领取佣金的申请记录，分页
        /// </summary>
        /// <returns></returns>
        public IList<ApplyGatheringInfo> GetApplyGatheringInfoListByUserName(string userName, int state, int startRowIndexId, int maxNumberRows)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string filter = "UserName='" + DBHelper.FilterBadChar(userName) + "' AND State=" + state + " ";
            var applyGatheringInfo = new List<ApplyGatheringInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_GatheringDetail");

            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    applyGatheringInfo.Add(ApplyGatheringInfoFromrdr(rdr));
                }
            }
            m_TotalOfapplyGathering = (int)database.GetParameterValue(dbCommand, "@Total");
            return applyGatheringInfo;
        }

        /// <summary>
        /// 从Reader中读取ApplyGatheringInfo
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private ApplyGatheringInfo ApplyGatheringInfoFromrdr(NullableDataReader rdr)
        {
            var applyGatheringInfo = new ApplyGatheringInfo();
            applyGatheringInfo.ID = rdr.GetInt32("ID");
            applyGatheringInfo.UserName = rdr.GetString("UserName");
            applyGatheringInfo.State = rdr.GetInt32("State");
            applyGatheringInfo.CreateTime = rdr.GetDateTime("CreateTime");
            applyGatheringInfo.Amount = rdr.GetDecimal("Amount");
            applyGatheringInfo.ApprovalHuman = rdr.GetString("ApprovalHuman");
            applyGatheringInfo.Remark = rdr.GetString("Remark");
            applyGatheringInfo.RemittancesTime = rdr.GetDateTime("RemittancesTime");
            applyGatheringInfo.Sender = rdr.GetString("Sender");
            applyGatheringInfo.ProcessingTime = rdr.GetDateTime("ProcessingTime");
            applyGatheringInfo.RealityAmount = rdr.GetDecimal("RealityAmount");
            return applyGatheringInfo;
        }

        /// <summary>
        /// 得到Max( Id)
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_PM_GatheringDetail", "Id");
        }

        /// <summary>
        /// 根据Id改变状态
        /// </summary>
        /// <param name="state"></param>
        /// <param name="id"></param>
        /// <param name="isAll"></param>
        /// <returns></returns>
        public bool UpdateState(int state, string id, bool isAll)
        {
            string strSql = "";
            var parms = new Parameters();
            parms.AddInParameter("@State", DbType.Int32, state);
            if (isAll)
            {
                strSql = "UPDATE PE_PM_GatheringDetail SET State=@State WHERE ID in(" + DBHelper.ToValidId(id) + ")";
            }
            else
            {
                parms.AddInParameter("@ID", DbType.Int32, id);
                strSql = "UPDATE PE_PM_GatheringDetail SET State=@State WHERE ID=@ID";
            }
            return DBHelper.ExecuteSql(strSql, parms);
        }

        /// <summary>
        ///根据ID得到会员申请收款对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public ApplyGatheringInfo GetApplyGatheringInfoById(string id)
        {
            var ag = new ApplyGatheringInfo();
            id = DataSecurity.FilterBadChar(id);
            // The filtered id text is bound to an Int32 parameter, so it must be numeric text for
            // the conversion to succeed.
            var parms = new Parameters("@Id", DbType.Int32, id);
            string strSql = "SELECT * FROM PE_PM_GatheringDetail WHERE ID=@Id";
            NullableDataReader dr = DBHelper.ExecuteReader(CommandType.Text, strSql, parms);
            if (dr.Read())
            {
                ag = ApplyGatheringInfoFromrdr(dr);
            }
            else
            {
                ag = new ApplyGatheringInfo(true);
            }
            return ag;
        }

        /// <summary>
        /// 初始化初始化内容排列
        /// </summary>
        /// <param name="sortType"></param>
        /// <param name="sortColumn"></param>
        /// <param name="sorts"></param>
        /// <param name="columnType"></param>
        private static void InitContentSortColumnAndSort(int sortType, ref string sortColumn, ref string sorts, ref string columnType)
        {
            switch (sortType)
            {
                case 0:
                    sortColumn = "UserName";
                    sorts = "ASC";
                    columnType = "nvarchar(255)";
                    break;
                case 1:
                    sortColumn = "ID";
                    sorts = "DESC";
                    columnType = "Int";
                    break;
                case 2:
                    sortColumn = "UserName";
                    sorts = "DESC";
                    columnType = "nvarchar(255)";
                    break;
                case 3:
                    sortColumn = "CreateTime";
                    sorts = "ASC";
                    columnType = "DateTime";
                    break;
                case 4:
                    sortColumn = "CreateTime";
                    sorts = "DESC";
                    columnType = "DateTime";
                    break;
                case 5:
                    sortColumn = "Amount";
                    sorts = "ASC";
                    columnType = "Money";
                    break;
                case 6:
                    sortColumn = "Amount";
                    sorts = "DESC";
                    columnType = "Money";
                    break;
                default:
                    sortColumn = "ID";
                    sorts = "DESC";
                    columnType = "Int";
                    break;
            }
        }

        /// <summary>
        /// Sets the same remark and state on every row in the ID list in one statement; remark and
        /// state are bound while the IDs are spliced in through DBHelper.ToValidId.
        /// </summary>
        public bool AllUpdate(string id, string remark, int state)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@remark", DbType.String, remark);
            parms.AddInParameter("@state", DbType.Int32, state);
            string strSql = "UPDATE PE_PM_GatheringDetail SET remark=@remark,state=@state WHERE ID IN (" + DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(strSql, parms);
        }

        /// <summary>
        /// 增加一个申请提现的用户
        /// </summary>
        /// <param name="applyGatheringInfo"></param>
        /// <returns></returns>
        public bool AddGathering(ApplyGatheringInfo applyGatheringInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, applyGatheringInfo.ID);
            parms.AddInParameter("@UserName", DbType.String, applyGatheringInfo.UserName);
            parms.AddInParameter("@State", DbType.Int32, applyGatheringInfo.State);
            parms.AddInParameter("@CreateTime", DbType.DateTime, applyGatheringInfo.CreateTime);
            parms.AddInParameter("@Amount", DbType.Double, applyGatheringInfo.Amount);
            parms.AddInParameter("@RealityAmount", DbType.Decimal, applyGatheringInfo.RealityAmount);
            parms.AddInParameter("@ProcessingTime", DbType.DateTime, applyGatheringInfo.ProcessingTime);
            parms.AddInParameter("@Remark", DbType.String, applyGatheringInfo.Remark);
            parms.AddInParameter("@RemittancesTime", DbType.DateTime, applyGatheringInfo.RemittancesTime);
            parms.AddInParameter("@Sender", DbType.String, applyGatheringInfo.Sender);
            parms.AddInParameter("@ApprovalHuman", DbType.String, applyGatheringInfo.ApprovalHuman);
            string strSql = @"INSERT INTO PE_PM_GatheringDetail (ID,UserName,State,CreateTime,Amount,RealityAmount,ProcessingTime,Remark,RemittancesTime,Sender,ApprovalHuman)
             VALUES (@ID,@UserName,@State,@CreateTime,@Amount,@RealityAmount,@ProcessingTime,@Remark,@RemittancesTime,@Sender,@ApprovalHuman)";
            return DBHelper.ExecuteSql(strSql, parms);
        }

        /// <summary>
        /// 增加一个申请提现的用户
        /// </summary>
        /// <param name="applyGatheringInfo"></param>
        /// <returns></returns>
        public bool Add(ApplyGatheringInfo applyGatheringInfo)
        {
            Parameters parms = new Parameters();
            // The new ID is the current maximum plus one, so with a highest Id of 41 the row gets
            // 42; the read and the insert are separate round trips.
            parms.AddInParameter("@ID", DbType.Int32, GetMaxId() + 1);
            parms.AddInParameter("@UserName", DbType.String, applyGatheringInfo.UserName);
            parms.AddInParameter("@State", DbType.Int32, applyGatheringInfo.State);
            parms.AddInParameter("@CreateTime", DbType.DateTime, applyGatheringInfo.CreateTime);
            parms.AddInParameter("@Amount", DbType.Double, applyGatheringInfo.Amount);
            string strSql = @"INSERT INTO PE_PM_GatheringDetail (ID,UserName,State,CreateTime,Amount) VALUES (@ID,@UserName,@State,@CreateTime,@Amount)";
            return DBHelper.ExecuteSql(strSql, parms);
        }

        /// <summary>
        /// 按状态得到可用佣金总额
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public decimal GetAvailableCommission(string userName)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@UserName", DbType.String, DataSecurity.FilterBadChar(userName));
            parms.AddInParameter("@State", DbType.Int32, ApplyGatheringState.finish);

            // ISNULL turns the SUM of no rows into 0, so a user without matching rows gets 0
            // rather than a null scalar.
            object obj = DBHelper.ExecuteScalarSql("SELECT ISNULL(SUM(RealityAmount),0) FROM PE_PM_GatheringDetail WHERE UserName=@UserName AND State< = @State", parms);
            return DataConverter.CDecimal(obj);
        }

        /// <summary>
        /// 获取申请记录，分页
        /// </summary>
        /// <returns></returns>
        public IList<ApplyGatheringInfo> GetApplyGatheringInfoListByUserName(string userName, int startRowIndexId, int maxNumberRows, DateTime startDate, DateTime endDate)
        {
            Database database = DatabaseFactory.CreateDatabase();
            string filter = "";
            userName = DataSecurity.FilterBadChar(userName);
            if (startDate == DateTime.MinValue)
            {
                filter = "UserName='" + userName + "'";
            }
            else
            {
                // Whenever startDate is set the range always covers whole days, from startDate's
                // 00:00:00 to endDate's 23:59:59, even when the two dates differ.
                filter = "UserName='" + userName + "' AND CreateTime >= '" + startDate.ToShortDateString() + " 00:00:00' AND  CreateTime <='" + endDate.ToShortDateString() + " 23:59:59'";
            }
            var applyGatheringInfo = new List<ApplyGatheringInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_PM_GatheringDetail");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "Int");
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "ID");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    applyGatheringInfo.Add(ApplyGatheringInfoFromrdr(rdr));
                }
            }
            m_TotalOfapplyGathering = (int)database.GetParameterValue(dbCommand, "@Total");
            return applyGatheringInfo;
        }
    }
}
