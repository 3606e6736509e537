/*
 * Reads and writes PE_GV_InterviewDetail rows as InterviewDetailInfo objects. Single-row and keyed
 * operations go through DBHelper, and paged lists go through an Enterprise Library Database. Add
 * and Update send the same parameter set from GetParameters to their stored procedures, and every
 * read path turns rows into objects with GV_InterviewDetailFromrdr. The paged GetList stores the
 * procedure's @Total output in an instance field. GetTotalOfInterviewDetail therefore reports the
 * count from the latest GetList call on the same instance, and returns the field's default of 0
 * before any such call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;

 
namespace DradeZo.SiteFactory.SqlServerDal.Government
{

    /// <summary>
    /// 访谈话题提问详细数据访问类
    /// </summary>
    public class InterviewDetail : IInterviewDetail
	{
		/// <summary>
		/// Row count from the last paged GetList call; it is written only there and read only by
		/// GetTotalOfInterviewDetail.
		/// </summary>
		private int m_TotalOfGV_InterviewDetail;
		private static int GetNewId()
		{
            // The next id is the current DetailId maximum plus one, so existing ids 3 and 9 give
            // 10; it is computed here in code before the insert runs.
            return DBHelper.GetMaxId("PE_GV_InterviewDetail", "DetailId") + 1;
		}

		public bool Add(InterviewDetailInfo interviewDetailInfo)
		{
			// The new id is written back into the caller's object, so after Add the caller holds
			// the key the row was stored under.
			interviewDetailInfo.DetailId = GetNewId();
            return DBHelper.ExecuteProc("PR_GV_InterviewDetail_Add", GetParameters(interviewDetailInfo));
		}

		
		public bool Update(InterviewDetailInfo interviewDetailInfo)
		{
            // The full parameter set, DetailId included, is sent, so the procedure gets the key
            // together with every column value.
            return DBHelper.ExecuteProc("PR_GV_InterviewDetail_Update", GetParameters(interviewDetailInfo));
		}
		
		public bool Delete(int id)
		{
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewDetail WHERE DetailId = @DetailId", new Parameters("@DetailId", DbType.Int32, id));
		}

        public bool DeleteByInterviewId(int interviewId)
        {
            // Removes every detail row of one interview, matching on InterviewId rather than
            // DetailId.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewDetail WHERE InterviewId = @InterviewId", new Parameters("@InterviewId", DbType.Int32, interviewId));
        }
		
		public bool Delete(string ids)
		{
			// A null or empty list returns false without touching the database.
			if (string.IsNullOrEmpty(ids)) return false;
            // The id list goes through DBHelper.ToValidId and is spliced into the IN clause as
            // text, because a single SQL parameter cannot expand into a list.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewDetail WHERE DetailId IN(" + DBHelper.ToValidId(ids) + ")");
		}

        public bool DeleteByInterviewId(string interviewIds)
        {
            if (string.IsNullOrEmpty(interviewIds)) return false;
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewDetail WHERE InterviewId IN(" + DBHelper.ToValidId(interviewIds) + ")");
        }

		public InterviewDetailInfo GetInterviewDetailById(int id)
		{
            InterviewDetailInfo aInfo;
            // When no row matches, an object built with the true constructor argument is returned
            // instead of null, so callers always receive an instance.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_InterviewDetail WHERE DetailId=@DetailId", new Parameters("@DetailId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    aInfo = GV_InterviewDetailFromrdr(rdr);
                }
                else
                {
                    aInfo = new InterviewDetailInfo(true);
                }
            }
            return aInfo;
		}

        public IList<InterviewDetailInfo> GetInterviewDetailByInterviewId(int interviewId, int outputQty, string sort)
        {
            // Any sort value other than ASC, ignoring case and surrounding spaces, becomes DESC.
            // For example, " asc " gives ASC, while null, "" or "up" give DESC.
            if (string.IsNullOrEmpty(sort) || string.Compare(sort.Trim(), "ASC", StringComparison.OrdinalIgnoreCase) != 0) { sort = "DESC"; } else { sort = "ASC"; }
            IList<InterviewDetailInfo> InterviewDetailInfoArraylist = new List<InterviewDetailInfo>();
            // {0} takes the optional TOP clause and {1} the direction. Only those fixed words and
            // an int are formatted in, while InterviewId stays a parameter.
            string SelectSql = "SELECT {0} * FROM PE_GV_InterviewDetail WHERE InterviewId=@InterviewId ORDER BY InputTime {1}";
            // A positive outputQty limits the rows, so 5 gives SELECT TOP 5 * ... ORDER BY
            // InputTime DESC; zero or a negative value returns every matching row.
            if (outputQty > 0)
            {
                SelectSql = string.Format(SelectSql, "TOP " + outputQty, sort);
            }
            else
            {
                SelectSql = string.Format(SelectSql, "", sort);
            }
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(SelectSql , new Parameters("@InterviewId", DbType.Int32, interviewId)))
            {
                while (rdr.Read())
                {
                    InterviewDetailInfoArraylist.Add(GV_InterviewDetailFromrdr(rdr));
                }
            }
            return InterviewDetailInfoArraylist;
        }

        public IList<InterviewDetailInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            IList<InterviewDetailInfo> InterviewDetailInfoArraylist = new List<InterviewDetailInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "DetailId");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_GV_InterviewDetail");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, total);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    InterviewDetailInfoArraylist.Add(GV_InterviewDetailFromrdr(rdr));
                }
            }
            // This read must follow the using block, because ADO.NET fills output parameters only
            // once the reader is closed; reading it earlier would not see the value.
            m_TotalOfGV_InterviewDetail = (int)database.GetParameterValue(dbCommand, "@Total");
            return InterviewDetailInfoArraylist;
        }

        public IList<InterviewDetailInfo> GetList(int startRowIndexId, int maxNumberRows, int interviewId, string searchType, string keyword, int total)
        {
            // Starting with 1=1 lets each optional condition be appended with a leading AND. For
            // interviewId 7, searchType "Speaker" and keyword "abc", the filter becomes 1=1 AND
            // InterviewId = 7 AND Speaker LIKE '%abc%'.
            System.Text.StringBuilder filter = new System.Text.StringBuilder("1=1"); 
            if (interviewId > 0)
            {
                filter.Append(" AND InterviewId = " + interviewId);
            }
            if (!string.IsNullOrEmpty(keyword)) 
            {
                // Only "Speaker" and "Content" add a condition; any other searchType leaves the
                // filter as built so far, even with a keyword.
                if (searchType == "Speaker")
                {
                    filter.Append(" AND Speaker LIKE '%" + ToLikeLiteral(keyword) + "%'");
                }
                else if (searchType == "Content")
                {
                    filter.Append(" AND Content LIKE '%" + ToLikeLiteral(keyword) + "%'");
                }
            }
            return GetList(startRowIndexId, maxNumberRows, filter.ToString(), total);
        }

        public int GetTotalOfInterviewDetail()
        {
            return m_TotalOfGV_InterviewDetail;
        }

        private static string ToLikeLiteral(string keyword)
        {
            // The keyword goes through DBHelper.FilterBadChar, and a null result becomes empty.
            // Single quotes are then doubled so the text stays inside the quoted LIKE literal; for
            // example, a'b becomes a''b.
            string value = DBHelper.FilterBadChar(keyword) ?? string.Empty;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// These names must match the stored procedures' parameters, since Add and Update both send
        /// this same set.
        /// </summary>
        private static Parameters GetParameters(InterviewDetailInfo interviewDetailInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@DetailId", DbType.Int32, interviewDetailInfo.DetailId);
            parms.AddInParameter("@InterviewId", DbType.Int32, interviewDetailInfo.InterviewId);
            parms.AddInParameter("@Speaker", DbType.String, interviewDetailInfo.Speaker);
            parms.AddInParameter("@Content", DbType.String, interviewDetailInfo.Content);
            parms.AddInParameter("@InputTime", DbType.DateTime, interviewDetailInfo.InputTime);
            return parms;
        }

        /// <summary>
        /// Builds one object from the reader's current row by column name; the caller must already
        /// have advanced the reader with Read.
        /// </summary>
        private static InterviewDetailInfo GV_InterviewDetailFromrdr(NullableDataReader rdr)
        {
            InterviewDetailInfo interviewDetailInfo = new InterviewDetailInfo();
			interviewDetailInfo.DetailId = rdr.GetInt32("DetailId");
			interviewDetailInfo.InterviewId = rdr.GetInt32("InterviewId");
			interviewDetailInfo.Speaker = rdr.GetString("Speaker");
			interviewDetailInfo.Content = rdr.GetString("Content");
			interviewDetailInfo.InputTime = rdr.GetDateTime("InputTime");
            return interviewDetailInfo;
        }
    }
}
