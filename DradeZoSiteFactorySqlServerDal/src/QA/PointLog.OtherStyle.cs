/*
 * Reads and writes point log rows in the PE_QA_PointLog table. Single statements go through
 * DBHelper, and paged reads go through the Enterprise Library Database object and the
 * PR_Common_GetList stored procedure. GetList and GetPointLogByUserName both save that procedure's
 * @Total output in an instance field, so GetTotalOfPointLog gives the matching count only when
 * called afterwards on the same instance. Every row read is turned into a PointLogInfo by one
 * shared mapper, and Add builds its parameters with a matching helper. The delete methods trim old
 * entries by ID list, by date cutoff, or by a block of IDs just before the last two days.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.Model.QA;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// 积分日志的数据访问类
    /// </summary>
    public class PointLog : IPointLog
    {
        /// <summary>
        /// 记录积分日志总记录数
        /// </summary>
        private int m_TotalOfPointLog;

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_QA_PointLog", "PointLogID");
        }

        /// <summary>
        /// 添加积分日志
        /// </summary>
        /// <param name="pointLogInfo"></param>
        /// <returns></returns>
        public bool Add(PointLogInfo pointLogInfo)
        {
            // A caller-supplied positive ID is kept as is; zero or negative gets the next ID after
            // the current maximum, e.g. a maximum of 41 gives 42.
            if (pointLogInfo.PointLogID <= 0)
            {
                pointLogInfo.PointLogID = GetMaxId() + 1;
            }
            const string strSql = @"INSERT INTO PE_QA_PointLog(PointLogId,UserName,Type,Point,Remark,Inputer,LogTime,IP)
                                VALUES(@PointLogId,@UserName,@Type,@Point,@Remark,@Inputer,@LogTime,@IP)";

            return DBHelper.ExecuteSql(strSql, GetParameters(pointLogInfo));
        }

        /// <summary>
        /// 批量删除积分日志
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(string id)
        {
            // Only rows whose LogTime is more than two days before the server's current time are
            // removed, so listed IDs from the last two days survive. The ID list passes through
            // DBHelper.ToValidId before it is joined into the IN clause.
            string strSql = "Delete From PE_QA_PointLog where [LogTime] < DATEADD(dd,-2,GETDATE()) AND PointLogID IN (" +
                                  DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(strSql);
        }

        /// <summary>
        /// 清空以前的积分日志
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public int Delete(DateTime time)
        {
            // The cutoff is @time plus one day with its time of day kept, so a @time of midnight
            // removes everything up to the end of that day. Returns the affected row count.
            const string strSql = @"DELETE FROM PE_QA_PointLog WHERE [LogTime] < DATEADD(dd,1,@time)";
            return DBHelper.ExecuteNonQuerySql(strSql, new Parameters("@time", DbType.DateTime, time));
        }

        public int DeleteLastRange(int offset)
        {

            // B is the smallest ID logged after midnight two days ago (DATEDIFF counts days from
            // day 0 and DATEADD adds them to day -2). The TOP query takes the offset largest IDs
            // below B, and its minimum L is the lower bound; rows with L <= ID < B are deleted.
            // Example: B=100 and offset=3 with IDs 99, 98, 97 below it gives L=97 and removes 97
            // through 99. If either subquery finds no rows, the bound is NULL and nothing matches.
            string strSql = @"DELETE FROM PE_QA_PointLog 
	                            WHERE PointLogId >= (SELECT Min(PointLogId) FROM(
		                            SELECT TOP " + offset + @" PointLogId FROM PE_QA_PointLog 
			                            WHERE PointLogId<(
				                            SELECT MIN(PointLogId) FROM PE_QA_PointLog
					                            WHERE LogTime> DATEADD(dd, DATEDIFF(dd, 0, GETDATE()), -2))
						                            Order BY PointLogId DESC) AS T)
	                            AND PointLogId<(
		                            SELECT MIN(PointLogId) FROM PE_QA_PointLog
			                            WHERE LogTime> DATEADD(dd, DATEDIFF(dd, 0, GETDATE()), -2))";
            return DBHelper.ExecuteNonQuerySql(strSql);
        }
        /// <summary>
        /// 根据积分日志ID查询积分日志
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public PointLogInfo GetPointLogById(int id)
        {
            // When no row has the ID, the result is built with the true-argument constructor
            // rather than from the reader, so callers get an object in either case.
            PointLogInfo pointLogInfo = new PointLogInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_QA_PointLog WHERE PointLogID=@PointLogID",
                                                                       new Parameters("@PointLogID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    pointLogInfo = PointLogFromrdr(rdr);
                }
                else
                {
                    pointLogInfo = new PointLogInfo(true);
                }
            }
            return pointLogInfo;
        }

        /// <summary>
        /// Fetches one page of the table, newest IDs first, optionally filtered by one search
        /// field. It stores the overall matching count for GetTotalOfPointLog.
        /// </summary>
        public IList<PointLogInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string keyword)
        {
            Database db = DatabaseFactory.CreateDatabase();
            IList<PointLogInfo> listPointLog = new List<PointLogInfo>();

            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "PointLogID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, GetFilterString(searchType, keyword));
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_PointLog");
            // The output parameter is read only after the using block, because ADO.NET fills
            // output parameters once the data reader has been closed.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    listPointLog.Add(PointLogFromrdr(rdr));
                }
            }
            m_TotalOfPointLog = (int)db.GetParameterValue(dbCommand, "@Total");
            return listPointLog;
        }

        /// <summary>
        /// 获取过滤字符
        /// </summary>
        /// <param name="searchType"></param>
        /// <param name="keyword"></param>
        /// <returns></returns>
        private static string GetFilterString(string searchType, string keyword)
        {
            string filter = "";
            // Doubles each single quote so the keyword stays inside the quoted literal, e.g.
            // O'Brien becomes O''Brien.
            keyword = EscapeSqlLiteral(keyword);
            // An unknown searchType returns an empty filter. The "type" case turns the keyword
            // into a number before quoting it, and the other three cases match any value
            // containing the keyword.
            switch (searchType)
            {
                case "type":
                    filter = filter + "Type='" + Framework.Common.DataConverter.CLng(DBHelper.ToNumber(keyword)) + "'";
                    break;
                case "userName":
                    filter = filter + "UserName like'%" + keyword + "%'";
                    break;
                case "remark":
                    filter = filter + "Remark like'%" + keyword + "%'";
                    break;
                case "inputer":
                    filter = filter + "Inputer like'%" + keyword + "%'";
                    break;
            }
            return filter;
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlLiteral(string value)
        {
            // Null and empty input both come back as an empty string, so callers can append the
            // result without a null check.
            return string.IsNullOrEmpty(value) ? string.Empty : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfPointLog()
        {
            // Reflects only the last paged query on this instance; a new instance returns 0.
            return m_TotalOfPointLog;
        }

        /// <summary>
        /// 附加参数
        /// </summary>
        /// <param name="pointLogInfo"></param>
        /// <returns></returns>
        private static Parameters GetParameters(PointLogInfo pointLogInfo)
        {
            // The parameter names match the placeholders of the INSERT in Add.
            var parameter = new Parameters();
            parameter.AddInParameter("@PointLogID", DbType.Int32, pointLogInfo.PointLogID);
            parameter.AddInParameter("@UserName", DbType.String, pointLogInfo.UserName);
            parameter.AddInParameter("@Type", DbType.Int32, pointLogInfo.Type);
            parameter.AddInParameter("@Point", DbType.Int32, pointLogInfo.Point);
            parameter.AddInParameter("@Remark", DbType.String, pointLogInfo.Remark);
            parameter.AddInParameter("@Inputer", DbType.String, pointLogInfo.Inputer);
            parameter.AddInParameter("@LogTime", DbType.DateTime, pointLogInfo.LogTime);
            parameter.AddInParameter("@IP", DbType.String, pointLogInfo.IP);
            return parameter;
        }

        /// <summary>
        /// 只读字段
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static PointLogInfo PointLogFromrdr(NullableDataReader rdr)
        {
            var pointLogInfo = new PointLogInfo();
            pointLogInfo.PointLogID = rdr.GetInt32("PointLogID");
            pointLogInfo.UserName = rdr.GetString("UserName");
            // The stored integer is cast straight to the enum, so values with no named member
            // still pass through.
            pointLogInfo.Type = (Enumerations.QAPointLog)rdr.GetInt32("Type");
            pointLogInfo.Point = rdr.GetInt32("Point");
            pointLogInfo.Remark = rdr.GetString("Remark");
            pointLogInfo.Inputer = rdr.GetString("Inputer");
            pointLogInfo.LogTime = rdr.GetDateTime("LogTime");
            pointLogInfo.IP = rdr.GetString("IP");
            return pointLogInfo;
        }

        /// <summary>
        /// 根据积分日志用户名查询积分日志
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public IList<PointLogInfo> GetPointLogByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            // The exact user-name match is quoted into the filter text, so quotes are escaped
            // first.
            userName = EscapeSqlLiteral(userName);
            var filter = "UserName='" + userName + "'";

            Database db = DatabaseFactory.CreateDatabase();
            IList<PointLogInfo> listNavigation = new List<PointLogInfo>();

            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "PointLogID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_PointLog");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    listNavigation.Add(PointLogFromrdr(rdr));
                }
            }
            // Overwrites the same total used by GetList, so GetTotalOfPointLog then reports the
            // count for this user.
            m_TotalOfPointLog = (int)db.GetParameterValue(dbCommand, "@Total");
            return listNavigation;
        }
    }
}
