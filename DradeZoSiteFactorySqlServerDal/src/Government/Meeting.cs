/*
 * Reads and writes rows of the PE_GV_Meeting table through DBHelper calls and the shared
 * PR_Common_GetList paging procedure. Add gives each new row the current MeetingId maximum plus
 * one, and Add and Update use the same parameter builder. Both search overloads build a WHERE text
 * and pass it to the paging GetList. That method maps each row with the same reader helper that
 * GetMeetingById uses. It also stores the matching row count in an instance field, so
 * GetTotalOfMeeting gives a current value only after a GetList call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 届次信息表(PE_GV_Meeting)数据访问实现类
    /// </summary>
    public class Meeting : IMeeting
    {
        /// <summary>
        /// 记录总数
        /// </summary>
        private int m_TotalOfMeeting;
        /// <summary>
        /// 获取Id最大值
        /// </summary>
        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_Meeting", "MeetingId");
        }
        /// <summary>
        /// 添加一条记录
        /// </summary>
        public bool Add(MeetingInfo meetingInfo)
        {
            // The id is written into the caller's object before the procedure runs, so the caller
            // keeps it even when the insert fails; with a current maximum of 41 the new row gets
            // 42.
            meetingInfo.MeetingId = GetMaxId() + 1;

            return DBHelper.ExecuteProc("PR_GV_Meeting_Add", GetParameters(meetingInfo));
        }

        /// <summary>
        /// 修改一条记录
        /// </summary>
        public bool Update(MeetingInfo meetingInfo)
        {
            return DBHelper.ExecuteProc("PR_GV_Meeting_Update", GetParameters(meetingInfo));
        }

        /// <summary>
        /// 删除一条记录
        /// </summary>
        public bool Delete(int id)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Meeting WHERE MeetingId = @MeetingId",
                new Parameters("@MeetingId", DbType.Int32, id));
        }
        /// <summary>
        /// 删除多条记录
        /// </summary>
        public bool Delete(string ids)
        {
            // A null or empty list returns false at once, without sending any statement.
            if (string.IsNullOrEmpty(ids))
            {
                return false;
            }
            // The list holds a variable number of ids, so it is passed through DBHelper.ToValidId
            // and placed in the IN clause as text rather than bound as a parameter.
            return DBHelper.ExecuteSql(string.Concat("DELETE FROM PE_GV_Meeting WHERE MeetingId IN(", DBHelper.ToValidId(ids), ")"));
        }
        /// <summary>
        /// 根据记录Id获取记录对象
        /// </summary>
        public MeetingInfo GetMeetingById(int id)
        {
            Parameters param = new Parameters("@MeetingId", DbType.Int32, id);

            MeetingInfo meetingInfo = new MeetingInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Meeting WHERE MeetingId=@MeetingId", param))
            {
                // Only the first row is read; a missing id yields the object from the bool
                // constructor, so the method never returns null.
                if (rdr.Read())
                {
                    meetingInfo = MeetingFromrdr(rdr);
                }
                else
                {
                    meetingInfo = new MeetingInfo(true);
                }
            }
            return meetingInfo;
        }
        /// <summary>
        /// 根据查询条件获取一页记录
        /// </summary>
        /// <param name="startRowIndexId">起始行索引id</param>
        /// <param name="maxNumberRows">读取的行数</param>
        /// <param name="filter">查询条件</param>
        public IList<MeetingInfo> GetList(int startRowIndexId, int maxNumberRows, string filter)
        {
            Database database = DatabaseFactory.CreateDatabase();

            IList<MeetingInfo> meetingList = new List<MeetingInfo>();

            // PR_Common_GetList takes the table, column list, sort column, sort direction, filter
            // and start/size values as parameters, so one procedure serves all the data classes
            // here; rows come back ordered by MeetingId descending.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "MeetingId");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Meeting");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    meetingList.Add(MeetingFromrdr(rdr));
                }
            }
            // The output parameter is read after the using block has closed the reader, because
            // ADO.NET fills the output parameters of a reader command only once the reader is
            // closed.
            m_TotalOfMeeting = (int)database.GetParameterValue(dbCommand, "@Total");

            return meetingList;
        }
        /// <summary>
        /// 搜索记录
        /// </summary>
        /// <param name="startRowIndexId">起始行索引id</param>
        /// <param name="maxNumberRows">读取的行数</param>
        /// <param name="type">类型（0-主席会议；1-常委会议）</param>
        /// <param name="searchType">搜索类型</param>
        /// <param name="keyword">关键词</param>
        public IList<MeetingInfo> GetList(int startRowIndexId, int maxNumberRows, int type, string searchType, string keyword)
        {
            // Starting the filter with 1=1 lets each optional condition begin with " AND " whether
            // or not an earlier one was added.
            StringBuilder filter = new StringBuilder("1=1");

            // Only types 0 and 1 add a condition; any other value leaves MeetingType unfiltered.
            if (type == 0)
            {
                filter.Append(" AND MeetingType = 0");
            }
            else if (type == 1)
            {
                filter.Append(" AND MeetingType = 1");
            }

            // An empty keyword, or a searchType other than "Full" or "Short", adds no name
            // condition; the keyword goes through DBHelper.FilterBadChar before it is placed
            // inside the LIKE pattern.
            if (!string.IsNullOrEmpty(keyword))
            {
                if (searchType == "Full")
                {
                    filter.Append(" AND FullName LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'");
                }
                else if (searchType == "Short")
                {
                    filter.Append(" AND ShortName LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'");
                }
            }

            return GetList(startRowIndexId, maxNumberRows, filter.ToString());
        }
           /// <summary>
        /// 根据类别获得列表
        /// </summary>
        /// <param name="meetType">The meet type.</param>
        public IList<MeetingInfo> GetAllListByMeetingType(int meetType)
        {
            string filter = string.Empty;
            // -1 means every type and leaves the filter empty; for example, meetType 1 gives
            // "MeetingType = 1".
            if (meetType != -1)
            {
                filter = string.Format("MeetingType = {0}", meetType.ToString());
            }
            // Start 0 with int.MaxValue as the page size asks for every matching row in one call;
            // this also overwrites the stored total.
            return GetList(0, int.MaxValue, filter);
        }
        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetTotalOfMeeting()
        {
            return m_TotalOfMeeting;
        }
        /// <summary>
        /// Add and Update both send all five fields, including MeetingId, so these names must match
        /// the parameters of both procedures.
        /// </summary>
        private static Parameters GetParameters(MeetingInfo meetingInfo)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@MeetingId", DbType.Int32, meetingInfo.MeetingId);
            param.AddInParameter("@FullName", DbType.String, meetingInfo.FullName);
            param.AddInParameter("@ShortName", DbType.String, meetingInfo.ShortName);
            param.AddInParameter("@Year", DbType.Int32, meetingInfo.Year);
            param.AddInParameter("@MeetingType", DbType.Int32, meetingInfo.MeetingType);
            return param;
        }
        /// <summary>
        /// Columns are read by name, so a SELECT * result works whatever the column order.
        /// </summary>
        private static MeetingInfo MeetingFromrdr(NullableDataReader rdr)
        {
            MeetingInfo meetingInfo = new MeetingInfo();
            meetingInfo.MeetingId = rdr.GetInt32("MeetingId");
            meetingInfo.FullName = rdr.GetString("FullName");
            meetingInfo.ShortName = rdr.GetString("ShortName");
            meetingInfo.Year = rdr.GetInt32("Year");
            meetingInfo.MeetingType = rdr.GetInt32("MeetingType");

            return meetingInfo;
        }
    }
}
