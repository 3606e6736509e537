/*
 * Stores and queries interview (reception) records in the PE_GV_Interview table. Inserts and full
 * updates go through stored procedures using GetParameters, while status changes, deletes and
 * single-row lookups run inline SQL through DBHelper. Paged listing calls PR_Common_GetList with a
 * WHERE fragment, which the search overload builds from a status and a keyword before delegating.
 * Every row read becomes an InterviewInfo through GV_InterviewFromrdr. The paged total is stored
 * on the instance for GetTotalOfInterview.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DradeZo.Framework;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 领导接访
    /// </summary>
    public class Interview : IInterview
    {
        private int m_TotalOfGV_Interview;

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="interviewInfo">Interview model.</param>
        /// <returns>是否添加成功.</returns>
        public bool Add(InterviewInfo interviewInfo)
        {
            // An id is generated only when the caller has not supplied a positive one; a positive
            // InterviewId is inserted as given.
            if (interviewInfo.InterviewId <= 0)
                interviewInfo.InterviewId = GetNewId();
            return DBHelper.ExecuteProc("PR_GV_Interview_Add", GetParameters(interviewInfo));
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="interviewInfo">Interview model.</param>
        /// <returns>是否更新成功.</returns>
        public bool Update(InterviewInfo interviewInfo)
        {
            return DBHelper.ExecuteProc("PR_GV_Interview_Update", GetParameters(interviewInfo));
        }

        /// <summary>
        /// 更新接访预约状态
        /// </summary>
        /// <param name="id">接访ID</param>
        /// <param name="status">新状态</param>
        public bool UpdateStatus(int id, GVInterviewType status)
        {
            // The SQL below has a {0} slot, so the set of parameters depends on the status being
            // written.
            Parameters spParams = new Parameters();
            spParams.AddInParameter("@Id", DbType.Int32, id);
            spParams.AddInParameter("@Status", DbType.Int32, (int)status);

            string sql = "UPDATE PE_GV_Interview SET Status = @Status {0} WHERE InterviewId = @Id";
            // Only the Finished status stamps EndTime, using the local clock. For example,
            // Finished gives "SET Status = @Status ,EndTime = @EndTime WHERE …", and any other
            // status leaves EndTime untouched.
            if (status == GVInterviewType.Finished)
            {
                spParams.AddInParameter("@EndTime", DbType.DateTime, DateTime.Now);
                sql = string.Format(sql, ",EndTime = @EndTime");
            }
            else
            {
                sql = string.Format(sql, "");
            }

            return DBHelper.ExecuteSql(sql, spParams);
        }

        /// <summary>
        /// 更新接访预约状态.
        /// </summary>
        /// <param name="ids">接访ID列表</param>
        /// <param name="status">新状态</param>
        public bool UpdateStatus(string ids, GVInterviewType status)
        {
            // The bulk variant sets only Status and never stamps EndTime, even for Finished. The
            // ids pass through ToValidId into the IN list.
            return DBHelper.ExecuteSql("UPDATE PE_GV_Interview SET Status = @Status WHERE InterviewId IN(" + DBHelper.ToValidId(ids) + ")"
                                       , new Parameters("@Status", DbType.Int32, (int)status));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">接访ID</param>
        public bool Delete(int id)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Interview WHERE InterviewId = @InterviewId", new Parameters("@InterviewId", DbType.Int32, id));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="ids">接访ID列表.</param>
        public bool Delete(string ids)
        {
            // Null or empty input returns false without touching the database.
            if (string.IsNullOrEmpty(ids)) return false;
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Interview WHERE InterviewId IN(" + DBHelper.ToValidId(ids) + ")");
        }

        /// <summary>
        /// 根据ID获得上一个信息
        /// </summary>
        /// <param name="id">接访ID.</param>
        /// <returns>Interview model.</returns>
        public InterviewInfo GetPrevInfo(int id)
        {
            InterviewInfo interviewInfo;
            // Takes the nearest smaller id, so "previous" follows id order rather than input time.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_GV_Interview WHERE InterviewId < @InterviewId ORDER BY InterviewId DESC"
                                                                      , new Parameters("@InterviewId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    interviewInfo = GV_InterviewFromrdr(rdr);
                }
                else
                {
                    // At the lowest id there is no previous row, and the model built with the true
                    // argument is returned instead of null.
                    interviewInfo = new InterviewInfo(true);
                }
            }
            return interviewInfo;
        }

        /// <summary>
        /// 根据ID获得下一个信息
        /// </summary>
        /// <param name="id">接访ID.</param>
        /// <returns>Interview model.</returns>
        public InterviewInfo GetNextInfo(int id)
        {
            InterviewInfo interviewInfo;
            // Mirror of GetPrevInfo: the nearest larger id. At the highest id the model built with
            // true is returned.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_GV_Interview WHERE InterviewId > @InterviewId ORDER BY InterviewId ASC"
                                                                      , new Parameters("@InterviewId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    interviewInfo = GV_InterviewFromrdr(rdr);
                }
                else
                {
                    interviewInfo = new InterviewInfo(true);
                }
            }
            return interviewInfo;
        }

        /// <summary>
        /// 获得信息
        /// </summary>
        /// <param name="id">接访ID.</param>
        /// <returns>Interview model.</returns>
        public InterviewInfo GetInterviewById(int id)
        {
            InterviewInfo interviewInfo;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Interview WHERE InterviewId=@InterviewId"
                                                                      , new Parameters("@InterviewId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    interviewInfo = GV_InterviewFromrdr(rdr);
                }
                else
                {
                    // A missing id gives the model built with the true argument rather than null.
                    interviewInfo = new InterviewInfo(true);
                }
            }
            return interviewInfo;
        }

        /// <summary>
        /// 获得单条记录或多条预约记录
        /// </summary>
        /// <param name="id">接访ID，若为0则返回指定状态下的所有预约，否则返回对应ID的预约.</param>
        public IList<InterviewInfo> GetList(int id, GVInterviewType status)
        {
            IList<InterviewInfo> interviewInfoList = new List<InterviewInfo>();

            Parameters spParams = new Parameters();
            spParams.AddInParameter("@Status", DbType.Int32, (int)status);

            // Results are ordered by InputTime, newest first, unlike GetAllList, which orders by
            // id ascending.
            string sql = "SELECT * FROM PE_GV_Interview WHERE Status = @Status {0} ORDER BY InputTime DESC";
            // An id of 0 or below selects every row in the given status; a positive id narrows the
            // result to that one row, and only if it is in that status.
            if (id > 0)
            {
                spParams.AddInParameter("@InterviewId", DbType.Int32, id);
                sql = string.Format(sql, "AND InterviewId = @InterviewId");
            }
            else
            {
                sql = string.Format(sql, "");
            }

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, spParams))
            {
                while (rdr.Read())
                {
                    interviewInfoList.Add(GV_InterviewFromrdr(rdr));
                }
            }
            return interviewInfoList;
        }

        /// <summary>
        /// 获得所有的接访列表.
        /// </summary>
        /// <returns>Interview Model集合.</returns>
        public IList<InterviewInfo> GetAllList()
        {
            IList<InterviewInfo> interviewInfoList = new List<InterviewInfo>();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Interview ORDER BY InterviewId ASC"))
            {
                while (rdr.Read())
                {
                    interviewInfoList.Add(GV_InterviewFromrdr(rdr));
                }
            }
            return interviewInfoList;
        }

        /// <summary>
        /// 新ID（最大ID加1）
        /// </summary>
        public int GetNewId()
        {
            // Adds 1 to the largest InterviewId that DBHelper reports, so a maximum of 41 yields
            // 42.
            return DBHelper.GetMaxId("PE_GV_Interview", "InterviewId") + 1;
        }

        /// <summary>
        /// 获得接访列表（分页）.
        /// </summary>
        /// <param name="startRowIndexId">开始位置.</param>
        /// <param name="maxNumberRows">读取行数.</param>
        /// <param name="filter">查询条件</param>
        /// <returns>Interview Model集合.</returns>
        public IList<InterviewInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total)
        {
            Database db = DatabaseFactory.CreateDatabase();
            IList<InterviewInfo> interviewInfoList = new List<InterviewInfo>();

            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "InterviewId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Interview");
            // The total argument is only the size argument of the output parameter. The count read
            // back after execution is what gets stored.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, total);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    interviewInfoList.Add(GV_InterviewFromrdr(rdr));
                }
            }
            // This is read after the reader is disposed, because output parameters are filled only
            // once the reader is closed.
            m_TotalOfGV_Interview = (int)db.GetParameterValue(dbCommand, "@Total");
            return interviewInfoList;
        }

        /// <summary>
        /// 获取接访查询列表.
        /// </summary>
        /// <param name="searchType">搜索选项</param>
        /// <param name="keyword">搜索字符串</param>
        public IList<InterviewInfo> GetList(int startRowIndexId, int maxNumberRows, GVInterviewType status, string searchType, string keyword, int total)
        {
            StringBuilder sqlFilter = new StringBuilder("1=1");
            // Each of the four handled statuses maps to its numeric literal 0 to 3. Any other
            // value adds no status clause, so all statuses are listed.
            if (status == GVInterviewType.WaitOnline)
            {
                sqlFilter.Append(" AND Status = 0");
            }
            else if (status == GVInterviewType.RightNow)
            {
                sqlFilter.Append(" AND Status = 1");
            }
            else if (status == GVInterviewType.End)
            {
                sqlFilter.Append(" AND Status = 2");
            }
            else if (status == GVInterviewType.Finished)
            {
                sqlFilter.Append(" AND Status = 3");
            }

            // The keyword is applied only when searchType is exactly "Title", "Guest" or
            // "Inputer", compared case-sensitively. Any other searchType ignores the keyword.
            if (!string.IsNullOrEmpty(keyword))
            {
                if (searchType == "Title")
                    sqlFilter.Append(" AND InterviewTitle LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'");
                else if (searchType == "Guest")
                    sqlFilter.Append(" AND HonoredGuest LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'");
                else if (searchType == "Inputer")
                    sqlFilter.Append(" AND Inputer LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'");
            }

            // Delegates to the raw-filter overload, so the stored total comes from that call.
            return GetList(startRowIndexId, maxNumberRows, sqlFilter.ToString(), total);
        }

        /// <summary>
        /// GetList返回的totalCount
        /// </summary>
        public int GetTotalOfInterview()
        {
            // Only meaningful after one of the paged GetList overloads has run on this instance.
            return m_TotalOfGV_Interview;
        }

        /// <summary>
        /// Supplies every column, including InterviewId, to both the Add and Update procedures.
        /// Update therefore rewrites all fields from the model.
        /// </summary>
        private static Parameters GetParameters(InterviewInfo interviewInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@InterviewId", DbType.Int32, interviewInfo.InterviewId);
            parameters.AddInParameter("@InterviewTitle", DbType.String, interviewInfo.InterviewTitle);
            parameters.AddInParameter("@InterviewTime", DbType.DateTime, interviewInfo.InterviewTime);
            parameters.AddInParameter("@HonoredGuest", DbType.String, interviewInfo.HonoredGuest);
            parameters.AddInParameter("@Content", DbType.String, interviewInfo.Content);
            parameters.AddInParameter("@BeginTime", DbType.DateTime, interviewInfo.BeginTime);
            parameters.AddInParameter("@EndTime", DbType.DateTime, interviewInfo.EndTime);
            parameters.AddInParameter("@InputTime", DbType.DateTime, interviewInfo.InputTime);
            parameters.AddInParameter("@Inputer", DbType.String, interviewInfo.Inputer);
            parameters.AddInParameter("@Status", DbType.Int32, interviewInfo.Status);

            return parameters;
        }

        /// <summary>
        /// Reads columns by name. Status is cast from int to GVInterviewType, and in C# an integer
        /// that matches no enum member still casts without error.
        /// </summary>
        private static InterviewInfo GV_InterviewFromrdr(NullableDataReader rdr)
        {
            InterviewInfo interviewInfo = new InterviewInfo();
            interviewInfo.InterviewId = rdr.GetInt32("InterviewId");
            interviewInfo.InterviewTitle = rdr.GetString("InterviewTitle");
            interviewInfo.InterviewTime = rdr.GetDateTime("InterviewTime");
            interviewInfo.HonoredGuest = rdr.GetString("HonoredGuest");
            interviewInfo.Content = rdr.GetString("Content");
            interviewInfo.BeginTime = rdr.GetDateTime("BeginTime");
            interviewInfo.EndTime = rdr.GetDateTime("EndTime");
            interviewInfo.InputTime = rdr.GetDateTime("InputTime");
            interviewInfo.Inputer = rdr.GetString("Inputer");
            interviewInfo.Status = (GVInterviewType)rdr.GetInt32("Status");

            return interviewInfo;
        }
    }
}
