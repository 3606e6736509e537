/*
 * Manages the topic question rows tied to an interview in PE_GV_InterviewTopic, including a Status
 * column that can be changed for one topic or a list of topics. Writes go either through
 * GetParameters to the Add and Update procedures, or through direct UPDATE and DELETE statements.
 * Reads map rows with GV_InterviewTopicFromrdr. The filter-building GetList turns a search type
 * and keyword into SQL text for the paged GetList, which saves @Total for
 * GetTotalOfInterviewTopic.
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
    /// 访谈话题提问数据访问类
    /// </summary>
    public class InterviewTopic : IInterviewTopic
	{
		/// <summary>
		/// Count from the last paged GetList call; GetTotalOfInterviewTopic is meaningful only
		/// after that call on the same instance.
		/// </summary>
		private int m_TotalOfGV_InterviewTopic;
		private static int GetNewId()
		{
            // The new TopicId is the current maximum plus one, so ids 1 to 20 give 21.
            return DBHelper.GetMaxId("PE_GV_InterviewTopic", "TopicId") + 1;
		}

		public bool Add(InterviewTopicInfo interviewTopicInfo)
		{
			// The assigned TopicId is written back into the caller's object so it matches the
			// stored row.
			interviewTopicInfo.TopicId = GetNewId();
            return DBHelper.ExecuteProc("PR_GV_InterviewTopic_Add", GetParameters(interviewTopicInfo));
		}

		
		public bool Update(InterviewTopicInfo interviewTopicInfo)
		{
            return DBHelper.ExecuteProc("PR_GV_InterviewTopic_Update", GetParameters(interviewTopicInfo));
		}
		
		/// <summary>
		/// Changes only the Status column of one topic and leaves every other column as stored.
		/// </summary>
		public bool UpdateStatus(int id, int status)
		{
			Parameters parameters = new Parameters();
			parameters.AddInParameter("@TopicId", DbType.Int32, id);
			parameters.AddInParameter("@Status", DbType.Int32, status);
            return DBHelper.ExecuteSql("UPDATE PE_GV_InterviewTopic SET Status = @Status WHERE TopicId = @TopicId", parameters);
		}
		
		public bool UpdateStatus(string ids, int status)
		{
            // The status stays a parameter, while the id list from DBHelper.ToValidId is spliced
            // into the IN clause as text. Unlike Delete(string), this method passes null or empty
            // ids straight to ToValidId without its own check.
            return DBHelper.ExecuteSql("UPDATE PE_GV_InterviewTopic SET Status = @Status WHERE TopicId IN(" + DBHelper.ToValidId(ids) + ")", new Parameters("@Status", DbType.Int32, status));
		}
		
		public bool Delete(int id)
		{
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewTopic WHERE TopicId = @TopicId", new Parameters("@TopicId", DbType.Int32, id));
		}
		
		public bool DeleteByInterviewId(int interviewId)
		{
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewTopic WHERE InterviewId = @InterviewId", new Parameters("@InterviewId", DbType.Int32, interviewId));
		}
		
		public bool Delete(string ids)
		{
			// A null or empty list returns false without running a statement.
			if (string.IsNullOrEmpty(ids)) return false;
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewTopic WHERE TopicId IN(" + DBHelper.ToValidId(ids) + ")");
		}

        public bool DeleteByInterviewId(string interviewIds)
        {
            if (string.IsNullOrEmpty(interviewIds)) return false;
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_InterviewTopic WHERE InterviewId IN(" + DBHelper.ToValidId(interviewIds) + ")");
        }

		public InterviewTopicInfo GetInterviewTopicById(int id)
		{
            InterviewTopicInfo aInfo;
            // When no topic matches, an object built with the true constructor argument is
            // returned instead of null.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_InterviewTopic WHERE TopicId=@TopicId", new Parameters("@TopicId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    aInfo = GV_InterviewTopicFromrdr(rdr);
                }
                else
                {
                    aInfo = new InterviewTopicInfo(true);
                }
            }
            return aInfo;
		}

        public IList<InterviewTopicInfo> GetInterviewTopicByInterviewId(int interviewId)
        {
            IList<InterviewTopicInfo> InterviewTopicInfoArraylist = new List<InterviewTopicInfo>();
            // Returns every topic of one interview; there is no ORDER BY, so the row order is up
            // to the database.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_InterviewTopic WHERE InterviewId=@InterviewId", new Parameters("@InterviewId", DbType.Int32, interviewId)))
            {
                while (rdr.Read())
                {
                    InterviewTopicInfoArraylist.Add(GV_InterviewTopicFromrdr(rdr));
                }
            }
            return InterviewTopicInfoArraylist;
        }

        /// <summary>
        /// Fetches one page via PR_Common_GetList over all columns, sorted by TopicId descending,
        /// with filter as the WHERE text.
        /// </summary>
        public IList<InterviewTopicInfo> GetList(int startRowIndexId, int maxNumberRows, string filter, int total)
        {
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            IList<InterviewTopicInfo> InterviewTopicInfoArraylist = new List<InterviewTopicInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "TopicId");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_GV_InterviewTopic");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, total);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    InterviewTopicInfoArraylist.Add(GV_InterviewTopicFromrdr(rdr));
                }
            }
            // Read after the reader is disposed, because output parameters are filled only once
            // the reader closes.
            m_TotalOfGV_InterviewTopic = (int)database.GetParameterValue(dbCommand, "@Total");
            return InterviewTopicInfoArraylist;
        }

        public IList<InterviewTopicInfo> GetList(int startRowIndexId, int maxNumberRows, int interviewId, string searchType, string keyword, int total)
        {
            // Conditions are appended after 1=1 with a leading AND. For example, interviewId 3
            // with searchType "Status" and a keyword that CBoolean reads as true gives 1=1 AND
            // InterviewId = 3 AND Status = 2.
            System.Text.StringBuilder filter = new System.Text.StringBuilder("1=1");
            if (interviewId > 0)
            {
                filter.Append(" AND InterviewId = " + interviewId);
            }
            if (!string.IsNullOrEmpty(keyword))
            {
                // This test stands alone, and the following chain checks only "Content" and
                // "Status", so a NickName search adds just its own condition.
                if (searchType == "NickName")
                {
                    filter.Append(" AND NickName LIKE '%" + ToLikeLiteral(keyword) + "%'");
                }
                if (searchType == "Content")
                {
                    filter.Append(" AND Content LIKE '%" + ToLikeLiteral(keyword) + "%'");
                }
                else if (searchType == "Status")
                {
                    // A keyword that DataConverter.CBoolean reads as true, or the literal "公开",
                    // selects Status = 2.
                    if (DradeZo.Framework.Common.DataConverter.CBoolean(keyword) || string.Compare(keyword, "公开") == 0)
                    {
                        filter.Append(" AND Status = 2");
                    }
                    else if (!DradeZo.Framework.Common.DataConverter.CBoolean(keyword) || string.Compare(keyword, "隐藏") == 0)
                    {
                        // Any keyword that fails the first test lands here, because the negated
                        // CBoolean half of this test is then always true; the "隐藏" comparison
                        // never decides the outcome.
                        filter.Append(" AND Status = 1");
                    }
                }
            }
            return GetList(startRowIndexId, maxNumberRows, filter.ToString(), total);
        }

        public int GetTotalOfInterviewTopic()
        {
            return m_TotalOfGV_InterviewTopic;
        }

        private static string ToLikeLiteral(string keyword)
        {
            // Filters the keyword with DBHelper.FilterBadChar, turns a null result into empty, and
            // doubles single quotes so the value stays inside the quoted LIKE literal.
            string value = DBHelper.FilterBadChar(keyword) ?? string.Empty;
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Status is included, so Update overwrites it along with the other columns; these names
        /// must match the procedures' parameters.
        /// </summary>
        private static Parameters GetParameters(InterviewTopicInfo interviewTopicInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TopicId", DbType.Int32, interviewTopicInfo.TopicId);
            parms.AddInParameter("@InterviewId", DbType.Int32, interviewTopicInfo.InterviewId);
            parms.AddInParameter("@NickName", DbType.String, interviewTopicInfo.NickName);
            parms.AddInParameter("@Content", DbType.String, interviewTopicInfo.Content);
            parms.AddInParameter("@InputTime", DbType.DateTime, interviewTopicInfo.InputTime);
            parms.AddInParameter("@Status", DbType.Int32, interviewTopicInfo.Status);
            return parms;
        }

        /// <summary>
        /// Builds one object from the reader's current row by column name; the caller has already
        /// called Read.
        /// </summary>
        private static InterviewTopicInfo GV_InterviewTopicFromrdr(NullableDataReader rdr)
        {
            InterviewTopicInfo interviewTopicInfo = new InterviewTopicInfo();
			interviewTopicInfo.TopicId = rdr.GetInt32("TopicId");
			interviewTopicInfo.InterviewId = rdr.GetInt32("InterviewId");
			interviewTopicInfo.NickName = rdr.GetString("NickName");
			interviewTopicInfo.Content = rdr.GetString("Content");
			interviewTopicInfo.InputTime = rdr.GetDateTime("InputTime");
			interviewTopicInfo.Status = rdr.GetInt32("Status");
            return interviewTopicInfo;
        }
    }
}
