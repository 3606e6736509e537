/*
 * Stores and reads point log rows in the PE_QA_PointLog table. It uses DBHelper for single
 * statements and the Enterprise Library Database for the paged stored procedure PR_Common_GetList.
 * Rows become PointLogInfo objects in PointLogFromrdr, and go back as named parameters from
 * GetParameters, whose names match the INSERT in Add. GetList and GetPointLogByUserName both write
 * the total row count into one instance field, which GetTotalOfPointLog returns, so the total must
 * be read from the same instance right after the list call it belongs to. The three delete methods
 * prune old rows by age, by id list, or by a count of rows before a cut-off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
	/// <summary>
	/// 数据访问类:PointLog
	/// </summary>
	public class PointLog : DradeZo.SiteFactory.IDal.QA.IPointLog
	{
		public PointLog()
		{}

		/// <summary>
		/// 总记录数
		/// </summary>
		private int m_TotalOfPointLog = 0;
		#region  成员方法
		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			// Asks DBHelper for the largest PointLogID in the table; Add numbers a new row as this
			// plus one.
			return DBHelper.GetMaxId("PE_QA_PointLog", "PointLogID");
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public bool Add(DradeZo.SiteFactory.Model.QA.PointLogInfo pointLogInfo)
		{
            // A caller-supplied id above zero is kept, while zero or a negative id asks for the
            // next number: with a largest stored id of 41 the row gets 42. The id is written back
            // onto the passed object, so the caller sees it after the call.
            if (pointLogInfo.PointLogID <= 0)
            {
                pointLogInfo.PointLogID = GetMaxId() + 1;
            }
            // Values go in as named parameters built by GetParameters, so each placeholder here
            // needs a matching name there.
            string strSql = "INSERT INTO PE_QA_PointLog(PointLogId,UserName,Type,Point,Remark,Inputer,LogTime,IP)\r\n                                VALUES(@PointLogId,@UserName,@Type,@Point,@Remark,@Inputer,@LogTime,@IP)";
            return DBHelper.ExecuteSql(strSql, GetParameters(pointLogInfo));
		}

		/// <summary>
		/// 删除2日前的点卷记录
		/// </summary>
		public bool Delete(string id)
		{
			// A row is removed only if it is in the id list and was logged more than two days
			// before the current server time (GETDATE, not midnight); listed ids that are newer
			// stay.
			return DBHelper.ExecuteSql("Delete From PE_QA_PointLog where [LogTime] < DATEADD(dd,-2,GETDATE()) AND PointLogID IN (" + DBHelper.ToValidId(id) + ")");
		}

        /// <summary>
        /// 删除指定时间前的点券记录
        /// </summary>
        public int Delete(DateTime time)
        {
            // The cut-off is one day after the given time, so the whole given day is included: a
            // time of midnight on day D removes every row logged before midnight on day D+1.
            // Returns the affected row count from ExecuteNonQuerySql.
            return DBHelper.ExecuteNonQuerySql(
                "DELETE FROM PE_QA_PointLog WHERE [LogTime] < DATEADD(dd,1,@time)", new Parameters("@time", DbType.DateTime, time));
        }

        /// <summary>
        /// First finds B, the smallest PointLogId logged after midnight two days before today. It
        /// then takes the offset ids just below B (TOP with descending order), uses their minimum
        /// L, and deletes ids from L up to but not including B. Example: B = 100 and offset = 3
        /// pick 99, 98 and 97, so L = 97 and ids 97 to 99 go. If no row is newer than the cut-off,
        /// B is NULL and no row matches.
        /// </summary>
        public int DeleteLastRange(int offset)
        {
            //偏移记录数+当前时间所属日最小记录数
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
        /// 得到一个对象实体
        /// </summary>
        public DradeZo.SiteFactory.Model.QA.PointLogInfo GetPointLogById(int id)
        {
            DradeZo.SiteFactory.Model.QA.PointLogInfo categoryInfo = new DradeZo.SiteFactory.Model.QA.PointLogInfo();
            string strSql = "SELECT * FROM PE_QA_PointLog WHERE PointLogID=@PointLogID";
            Parameters sqlParams = new Parameters("@PointLogID", DbType.Int32, id);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, sqlParams))
            {
                // When no row has the id, the object from the PointLogInfo(true) constructor is
                // returned instead of null, so callers get an object either way.
                if (rdr.Read())
                {
                    categoryInfo = PointLogFromrdr(rdr);
                }
                else
                {
                    categoryInfo = new DradeZo.SiteFactory.Model.QA.PointLogInfo(true);
                }
            }
            return categoryInfo;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public IList<DradeZo.SiteFactory.Model.QA.PointLogInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string keyword)
        {
            // Paging, sorting by PointLogID descending and filtering all run in the stored
            // procedure; this method only passes the table name, column list and WHERE text from
            // GetFilterString.
            Database database = DatabaseFactory.CreateDatabase();

            IList<DradeZo.SiteFactory.Model.QA.PointLogInfo> list = new List<DradeZo.SiteFactory.Model.QA.PointLogInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "PointLogID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, GetFilterString(searchType, keyword));
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_PointLog");
            // @Total is an output parameter that the procedure fills with the count of all
            // matching rows, not only this page.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(PointLogFromrdr(rdr));
                }
            }
            // The output value is read after the using block has closed the reader, because
            // ADO.NET fills output parameters once the reader is closed. It overwrites the count
            // from any earlier list call on this instance.
            m_TotalOfPointLog = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        //获取WHERE条件信息（仅供GetList方法使用）
        private static string GetFilterString(string searchType, string keyword)
        {
            // Returns a WHERE fragment without the WHERE keyword; an empty string, for "all" or
            // any unknown searchType, leaves the list unfiltered.
            string sqlFilter = "";
            keyword = DBHelper.FilterBadChar(keyword);

            switch (searchType)
            {
                case "all": sqlFilter = ""; break;
                // For "type" the keyword is reduced to a number before it reaches the SQL; the
                // other cases place the text inside a LIKE pattern, with quotes doubled by
                // EscapeSqlLiteral.
                case "type": sqlFilter = "Type='" + DataConverter.CLng(DBHelper.ToNumber(keyword)) + "'"; break;
                case "userName": sqlFilter += "UserName like'%" + EscapeSqlLiteral(keyword) + "%'"; break;
                case "remark": sqlFilter += "Remark like'%" + EscapeSqlLiteral(keyword) + "%'"; break;
                case "inputer": sqlFilter += "Inputer like'%" + EscapeSqlLiteral(keyword) + "%'"; break;
                default: sqlFilter = ""; break;
            }

            return sqlFilter;
        }

        //将值转换为可放入SQL单引号字符串中的形式
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside a quoted SQL literal, e.g. a'b
            // becomes a''b; null becomes an empty string.
            return value == null ? string.Empty : value.Replace("'", "''");
        }


        /// <summary>
        /// 获取结果集总条数
        /// </summary>
        public int GetTotalOfPointLog()
        {
            // Holds the total from the most recent GetList or GetPointLogByUserName call on this
            // instance, and 0 before either has run.
            return m_TotalOfPointLog;
        }

		#endregion  成员方法


        /// <summary>
        /// 得到参数列表
        /// </summary>
        /// <returns></returns>
        private static Parameters GetParameters(DradeZo.SiteFactory.Model.QA.PointLogInfo pointLogInfo)
        {
            Parameters parms = new Parameters();
            // The parameter set covers every column of the INSERT in Add, including the id that
            // Add may have just assigned.
            parms.AddInParameter("@PointLogID", DbType.Int32, pointLogInfo.PointLogID);
            parms.AddInParameter("@UserName", DbType.String, pointLogInfo.UserName);
            // The Type enum is sent as its Int32 value.
            parms.AddInParameter("@Type", DbType.Int32, pointLogInfo.Type);
            parms.AddInParameter("@Point", DbType.Int32, pointLogInfo.Point);
            parms.AddInParameter("@Remark", DbType.String, pointLogInfo.Remark);
            parms.AddInParameter("@Inputer", DbType.String, pointLogInfo.Inputer);
            parms.AddInParameter("@LogTime", DbType.DateTime, pointLogInfo.LogTime);
            parms.AddInParameter("@IP", DbType.String, pointLogInfo.IP);
            return parms;
        }

        /// <summary>
        /// 从IDataReader里面生成PointLogInfo
        /// </summary>
        private static DradeZo.SiteFactory.Model.QA.PointLogInfo PointLogFromrdr(NullableDataReader rdr)
        {
            DradeZo.SiteFactory.Model.QA.PointLogInfo pointLogInfo = new DradeZo.SiteFactory.Model.QA.PointLogInfo();
            pointLogInfo.PointLogID = rdr.GetInt32("PointLogID");
            pointLogInfo.UserName = rdr.GetString("UserName");
            // Type is stored as an integer and cast to the QAPointLog enum; a C# enum cast does
            // not throw for an integer with no named member.
            pointLogInfo.Type = (QAPointLog)rdr.GetInt32("Type");
            pointLogInfo.Point = rdr.GetInt32("Point");
            pointLogInfo.Remark = rdr.GetString("Remark");
            pointLogInfo.Inputer = rdr.GetString("Inputer");
            pointLogInfo.LogTime = rdr.GetDateTime("LogTime");
            pointLogInfo.IP = rdr.GetString("IP");
            return pointLogInfo;
        }

        /// <summary>
        /// Pages one user's rows by exact name match through the same stored procedure and sort as
        /// GetList; it also overwrites the shared total read by GetTotalOfPointLog.
        /// </summary>
        public IList<PointLogInfo> GetPointLogByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            userName = DBHelper.FilterBadChar(userName);
            // The name is escaped after FilterBadChar, so a quote in it cannot end the literal
            // inside the filter text.
            string filter = "UserName='" + EscapeSqlLiteral(userName) + "'";
            Database database = DatabaseFactory.CreateDatabase();

            IList<DradeZo.SiteFactory.Model.QA.PointLogInfo> list = new List<DradeZo.SiteFactory.Model.QA.PointLogInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "PointLogID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_PointLog");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(PointLogFromrdr(rdr));
                }
            }
            m_TotalOfPointLog = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }
    }
}
