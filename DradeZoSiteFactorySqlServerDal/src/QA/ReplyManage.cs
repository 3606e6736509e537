/*
 * Provides SQL Server data access for question-and-answer replies stored in PE_QA_Reply,
 * converting ReplyInfo objects to rows and back. Single-row writes and lookups go through
 * DBHelper, using either stored procedures or parameterized SQL. Paged lists go through the
 * PR_Common_GetList stored procedure via Enterprise Library, passing the table, filter, sort
 * column and page settings. Each row read becomes a ReplyInfo through ReplyFromrdr, or through
 * UserReplyFromrdr when the question title is joined in. Each paged list call stores the
 * procedure's @Total output in an instance field, and the GetTotalOfReply overloads return that
 * field, so a total must be read after its list call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// 回复数据访问类
    /// </summary>
    public class ReplyManage : IReplyManage
    {
        /// <summary>
        /// Holds the total row count reported by the most recent paged list call on this instance.
        /// It stays zero until a list method has run, and each later list call overwrites it.
        /// </summary>
        int m_TotalOfReply;

        public int GetMaxId()
        {
            // Asks DBHelper for the largest ReplyID in PE_QA_Reply. Add uses this value to assign
            // the next ID.
            return DBHelper.GetMaxId("PE_QA_Reply", "ReplyID");
        }

        /// <summary>
        /// 增加一个回复对象实体
        /// </summary>
        /// <param name="replyInfo">回复实体</param>
        public bool Add(ReplyInfo replyInfo)
        {
            // An ID of zero or less is replaced by the current maximum plus one, so a table whose
            // highest ReplyID is 41 gives the new reply 42. A positive ID is kept as given. The
            // assignment is made on the caller's object, so the caller sees the ID that was
            // stored.
            if (replyInfo.ReplyID <= 0) replyInfo.ReplyID = GetMaxId() + 1;
            // PR_QA_Reply_Add receives all fourteen fields built by GetParameters, including the
            // ReplyID set just above.
            return DBHelper.ExecuteProc("PR_QA_Reply_Add", GetParameters(replyInfo));
        }

        /// <summary>
        /// 更新一个回复对象实体
        /// </summary>
        /// <param name="replyInfo">回复实体</param>
        public bool Update(ReplyInfo replyInfo)
        {
            var arms = GetParameters(replyInfo);
            arms.AddInParameter("@ReplyID", DbType.Int32, replyInfo.ReplyID);
            // The procedure receives a parameter set from GetParameters, which already carries
            // @ReplyID from replyInfo, so the row to update is chosen by replyInfo.ReplyID.
            return DBHelper.ExecuteProc("PR_QA_Reply_Update", GetParameters(replyInfo));
        }

        /// <summary>
        /// 删除一个或多个回复
        /// </summary>
        /// <param name="id"></param>
        public bool Delete(int id)
        {
            string strSql = "DELETE FROM PE_QA_Reply WHERE ReplyID = @ReplyID";
            var arm = new Parameters("@ReplyID", DbType.Int32, id);
            // Deletes at most the single row whose ReplyID matches, with the ID bound as a
            // parameter. The returned bool is whatever DBHelper.ExecuteSql reports.
            return DBHelper.ExecuteSql(strSql, arm);
        }

        public bool Delete(string arrayId)
        {
            // The caller's ID list goes through DBHelper.ToValidId and is placed directly inside
            // the IN clause rather than bound as a parameter.
            string strSql = "DELETE FROM PE_QA_Reply WHERE ReplyID IN(" + DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExecuteSql(strSql);
        }

        public string GetReplyId(string questionId)
        {
            var builder = new StringBuilder();
            // Collects the IDs of every reply belonging to any question in the given list. The
            // question list is passed through DBHelper.ToValidId before being inlined.
            string sqlstr = "SELECT ReplyID FROM PE_QA_Reply WHERE QuestionID IN(" + DBHelper.ToValidId(questionId) + ")";
            using (var rdr = DBHelper.ExecuteReaderSql(sqlstr))
            {
                while (rdr.Read())
                {
                    // Each ReplyID is added to the builder through StringHelper.AppendString,
                    // which determines how the IDs are joined.
                    StringHelper.AppendString(builder, rdr.GetInt32("ReplyID").ToString());
                }
            }
            // When no replies match, the builder was never written to, so an empty string is
            // returned.
            return builder.ToString();
        }

        public bool Review(int id, int status)
        {
            var arms = new Parameters();
            arms.AddInParameter("@ReplyID", DbType.Int32, id);
            arms.AddInParameter("@Status", DbType.Int32, status);
            string strSql = "UPDATE PE_QA_Reply SET Status=@Status WHERE  ReplyID=@ReplyID";
            // Sets the status of one reply, with both the ID and the status bound as parameters.
            return DBHelper.ExecuteSql(strSql, arms);
        }

        public bool Review(string arrayId, int status)
        {
            var arms = new Parameters();
            arms.AddInParameter("@Status", DbType.Int32, status);
            string strSql = "UPDATE PE_QA_Reply SET Status=@Status WHERE  ReplyID IN("
                            + DBHelper.ToValidId(arrayId) + ")";
            // Only the status is a bound parameter here; the IDs are inlined after
            // DBHelper.ToValidId. Every listed reply receives the same status.
            return DBHelper.ExecuteSql(strSql, arms);
        }

        public bool SetTheBestAnswer(int id, bool isBest, string replyComment)
        {
            var arms = new Parameters();
            arms.AddInParameter("@ReplyID", DbType.Int32, id);
            arms.AddInParameter("@IsBest", DbType.Boolean, isBest);
            arms.AddInParameter("@ReplyComment", DbType.String, replyComment);
            string strSql = "UPDATE PE_QA_Reply SET IsBest=@IsBest,ReplyComment=@ReplyComment  WHERE  ReplyID=@ReplyID";
            // Writes the IsBest flag and the reviewer's comment together in one statement, so the
            // existing ReplyComment is replaced even when only isBest is meant to change.
            return DBHelper.ExecuteSql(strSql, arms);
        }

        /// <summary>
        /// 判断问答是否存在已通过的回复
        /// </summary>
        /// <param name="arrayId"></param>
        public bool ExistBestAnswerQuestion(string arrayId)
        {
            // Passes DBHelper.ExistsSql a COUNT(*) of replies from the given list whose Status is
            // 2. The query does not check IsBest.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_QA_Reply WHERE Status=2"
                                      + " AND ReplyID IN(" + DBHelper.ToValidId(arrayId) + ")");
        }

        /// <summary>
        /// 获取回复对象实体
        /// </summary>
        /// <param name="id"></param>
        public ReplyInfo GetReplyById(int id)
        {
            // The object created here is always replaced in one of the branches below.
            var replyInfo = new ReplyInfo();
            string cmdText = "SELECT * FROM PE_QA_Reply WHERE ReplyID=@ReplyID";
            var arms = new Parameters("@ReplyID", DbType.Int32, id);
            using (var rdr = DBHelper.ExecuteReaderSql(cmdText, arms))
            {
                if (rdr.Read())
                {
                    replyInfo = ReplyFromrdr(rdr);
                }else
                {
                    // When no row matches, the method returns an instance built with
                    // ReplyInfo(true) instead of null, so callers must examine that instance
                    // rather than test for null.
                    replyInfo = new ReplyInfo(true);
                }
            }
            return replyInfo;
        }

        public ReplyInfo GetReplyById(int id, string userName)
        {
            var arms = new Parameters();
            arms.AddInParameter("@ReplyID", DbType.Int32, id);
            arms.AddInParameter("@UserName", DbType.String, userName);
            var replyInfo = new ReplyInfo();
            // Matches only when the reply exists and belongs to the named user. Either a wrong ID
            // or a wrong owner produces the same ReplyInfo(true) result.
            string cmdText = "SELECT * FROM PE_QA_Reply WHERE ReplyID=@ReplyID AND UserName=@UserName";
            using (var rdr = DBHelper.ExecuteReaderSql(cmdText, arms))
            {
                if (rdr.Read())
                {
                    replyInfo = ReplyFromrdr(rdr);
                }
                else
                {
                    replyInfo = new ReplyInfo(true);
                }
            }
            return replyInfo;
        }

        /// <summary>
        /// 获取已采纳的回复对象实体
        /// </summary>
        /// <param name="replyId"></param>
        public ReplyInfo GetBestReplyInfoByReplyId(int replyId)
        {
            var arms = new Parameters("@ReplyID", DbType.Int32, replyId);
            var replyInfo = new ReplyInfo();
            // Finds the row only if it is marked IsBest; an existing reply that is not marked best
            // gives the ReplyInfo(true) fallback.
            string cmdText = "SELECT * FROM PE_QA_Reply WHERE ReplyID=@ReplyID AND IsBest = 1";
            using (var rdr = DBHelper.ExecuteReaderSql(cmdText,arms ))
            {
                if (rdr.Read())
                {
                    replyInfo = ReplyFromrdr(rdr);
                }
                else
                {
                    replyInfo = new ReplyInfo(true);
                }
            }
            return replyInfo;
        }

        /// <summary>
        /// 返回回复对象实体列表
        /// </summary>
        /// <param name="startRowIndexId">开始行索引</param>
        /// <param name="maxNumberRows">最大返回行数</param>
        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // Enterprise Library creates the default configured database. The stored procedure
            // then returns one page of rows ordered by ReplyID descending, with no filter applied.
            var db = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> list = new List<ReplyInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Reply");
            // @Total is the procedure's output for the number of matching rows across all pages,
            // not just the number on this page.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(ReplyFromrdr(rdr));
                }
            }

            // On SQL Server, an output parameter can be read only once the reader has been closed,
            // so this read must stay after the using block.
            m_TotalOfReply = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            var sb = new StringBuilder();

            // Status 1 or 2 filters on that Status value, 3 or higher filters on IsBest instead,
            // and 0 or below adds no condition. For example, status 3 produces the filter " IsBest
            // = 1".
            if (status > 0)
            {
                if (status < 3)
                {
                    // This overload has no " 1=1 " seed, so the condition is written without a
                    // leading AND and stands alone as the whole filter.
                    sb.Append(" Status =" + status);
                }
                else
                {
                    sb.Append(" IsBest = 1");
                }
            }

            var db = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> list = new List<ReplyInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, sb.ToString());
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Reply");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(ReplyFromrdr(rdr));
                }
            }

            m_TotalOfReply = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, int status)
        {
            // The " 1=1 " seed lets every later condition begin with AND. For example, questionId
            // 7 with status 3 gives " 1=1  AND QuestionID =7 AND IsBest = 1".
            var sb = new StringBuilder(" 1=1 ");
            // Only zero means "any question"; a negative questionId is still added as a condition.
            if (questionId != 0)
            {
                sb.Append(" AND QuestionID =" + questionId);
            }
            if (status > 0)
            {
                if (status < 3)
                {
                    sb.Append(" AND Status =" + status);
                }
                else
                {
                    sb.Append(" AND IsBest = 1");
                } 
            }

            var db = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> list = new List<ReplyInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, sb.ToString());
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Reply");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(ReplyFromrdr(rdr));
                }
            }

            m_TotalOfReply = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            var sb = new StringBuilder(" 1=1 ");

            // Columns are prefixed with PE_QA_Reply because the table can be joined with
            // PE_QA_Question further down.
            if (questionId != 0) sb.Append(" AND PE_QA_Reply.QuestionID =" + questionId);

            if (status > 0)
            {
                if (status < 3)
                {
                    sb.Append(" AND PE_QA_Reply.Status =" + status);
                }
                else
                {
                    sb.Append(" AND PE_QA_Reply.IsBest = 1");
                }
            }

            // searchType 1 searches the reply content, 2 searches by reply time and 3 searches by
            // member name. Any other value adds no search condition.
            switch (searchType)
            {
                case 1: //回复内容
                    // The keyword goes through DBHelper.FilterBadChar and is then placed inside a
                    // LIKE pattern with wildcards on both sides.
                    sb.Append(" AND PE_QA_Reply.Content LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;
                case 2: //回复时间
                    // If both dates are empty, no time condition is added. If only one date is
                    // given, the range is open on the other side.
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // The end date is moved forward one day and compared with a strict
                            // less-than, so replies at any time on the end day itself are still
                            // included.
                            sb.Append(" AND ReplyTime <'" +
                                      DataConverter.CDate(endDate).AddDays(1.0).ToShortDateString() +
                                      "'");
                        }
                    }
                    else if (string.IsNullOrEmpty(endDate))
                    {
                        // Dates are parsed by DataConverter.CDate and written back with
                        // ToShortDateString, so the text of the literal follows the current thread
                        // culture.
                        sb.Append(" AND ReplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() +
                                  "'");
                    }
                    else
                    {
                        // With both dates present, the range is closed on the begin day and open
                        // on the day after the end day, covering whole days at both ends.
                        sb.Append(" AND ReplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() +
                                  "' AND ReplyTime <'" +
                                  DataConverter.CDate(endDate).AddDays(1.0).ToShortDateString() + "'");
                    }
                    break;
                case 3: //回复会员
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        // Matches the member name exactly; an empty keyword adds no condition.
                        sb.Append(" AND PE_QA_Reply.UserName = '" + DBHelper.FilterBadChar(searchKeyword) + "'");
                    }
                    break;
            }

            string tableName = "PE_QA_Reply";
            // A non-empty category list switches the source to a join with PE_QA_Question so the
            // filter can test CategoryId. The category IDs are inlined after DBHelper.ToValidId.
            if (!string.IsNullOrEmpty(categoryId))
            {
                tableName = "PE_QA_Reply INNER JOIN PE_QA_Question ON PE_QA_Reply.QuestionId=PE_QA_Question.QuestionId";
                sb.Append(" AND PE_QA_Question.CategoryId IN (" + DBHelper.ToValidId(categoryId) + ")");
            }


            var db = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> list = new List<ReplyInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, sb.ToString());
            db.AddInParameter(dbCommand, "@TableName", DbType.String, tableName);
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(ReplyFromrdr(rdr));
                }
            }
            // This runs after the reader is disposed, for the same output-parameter reason as in
            // the first GetList overload.
            m_TotalOfReply = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// 获取回复总数
        /// </summary>
        public int GetTotalOfReply()
        {
            // Returns whatever count the most recent list call on this instance stored. If no list
            // method has run yet, the value is 0.
            return m_TotalOfReply;
        }

        public int GetTotalOfReply(int status)
        {
            // Returns the same stored field regardless of its arguments, so the status given here
            // does not change the result.
            return m_TotalOfReply;
        }

        public int GetTotalOfReply(int questionId, int status)
        {
            // The arguments do not affect the result; it is the stored total from the last list
            // call.
            return m_TotalOfReply;
        }

        public int GetTotalOfReply(int questionId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Returns the stored total as well; the search arguments have no effect on the value.
            return m_TotalOfReply;
        }

        ///<summary>
        ///设置参数
        ///</summary>
        ///<param name="replyInfo"></param>
        ///<returns></returns>
        private static Parameters GetParameters(ReplyInfo replyInfo)
        {
            // Builds the fourteen input parameters shared by Add and Update, one for each column
            // of the reply row.
            var arms = new Parameters();
            arms.AddInParameter("@ReplyID", DbType.Int32, replyInfo.ReplyID);
            arms.AddInParameter("@QuestionID", DbType.Int32, replyInfo.QuestionID);
            // UserName is sent as AnsiString, while the text columns below are sent as Unicode
            // String.
            arms.AddInParameter("@UserName", DbType.AnsiString, replyInfo.UserName);
            arms.AddInParameter("@Content", DbType.String, replyInfo.Content);
            arms.AddInParameter("@IsBest", DbType.Boolean, replyInfo.IsBest);
            arms.AddInParameter("@IsAnonymity", DbType.Boolean, replyInfo.IsAnonymity);
            arms.AddInParameter("@IP", DbType.String, replyInfo.IP);
            arms.AddInParameter("@UpdateCount", DbType.Int32, replyInfo.UpdateCount);
            arms.AddInParameter("@ReplyTime", DbType.DateTime, replyInfo.ReplyTime);
            arms.AddInParameter("@UpdateTime", DbType.DateTime, replyInfo.UpdateTime);
            arms.AddInParameter("@Status", DbType.Int32, replyInfo.Status);
            arms.AddInParameter("@AgreeCount", DbType.Int32, replyInfo.AgreeCount);
            arms.AddInParameter("@OpposeCount", DbType.Int32, replyInfo.OpposeCount);
            arms.AddInParameter("@ReplyComment", DbType.String, replyInfo.ReplyComment);
            return arms;
        }

        /// <summary>
        /// 从nullabledatareader中读取
        /// </summary>
        /// <param name="rdr"></param>
        private static ReplyInfo ReplyFromrdr(NullableDataReader rdr)
        {
            // Reads each column by name through NullableDataReader, so every column listed here
            // must be present in the result set.
            var info = new ReplyInfo();
            info.ReplyID = rdr.GetInt32("ReplyID");
            info.QuestionID = rdr.GetInt32("QuestionID");
            info.UserName = rdr.GetString("UserName");
            info.Content = rdr.GetString("Content");
            info.IsBest = rdr.GetBoolean("IsBest");
            info.IsAnonymity = rdr.GetBoolean("IsAnonymity");
            info.IP = rdr.GetString("IP");
            info.UpdateCount = rdr.GetInt32("UpdateCount");
            info.ReplyTime = rdr.GetDateTime("ReplyTime");
            info.UpdateTime = rdr.GetDateTime("UpdateTime");
            info.Status = rdr.GetInt32("Status");
            info.AgreeCount = rdr.GetInt32("AgreeCount");
            info.OpposeCount = rdr.GetInt32("OpposeCount");
            info.ReplyComment = rdr.GetString("ReplyComment");
            return info;
        }

        /// <summary>
        /// 获取指定问题的已采纳的回复对象实体
        /// </summary>
        /// <param name="questionId"></param>
        public ReplyInfo GetBestReplyInfoByQuestionId(int questionId)
        {
            // IsBest is bound to true as a parameter. If several replies to one question are
            // marked best, only the first row the reader returns is used.
            string cmdText = "SELECT * FROM PE_QA_Reply WHERE QuestionId=@QuestionId AND IsBest=@Best";

            var arms = new Parameters();
            arms.AddInParameter("@QuestionId", DbType.Int32, questionId);
            arms.AddInParameter("@Best", DbType.Boolean, true);
            // Starts as null but is assigned in both branches, so the method returns a non-null
            // object unless the query throws.
            ReplyInfo replyInfo = null;

            using (var rdr = DBHelper.ExecuteReaderSql(cmdText, arms))
            {
                if (rdr.Read())
                {
                    replyInfo = ReplyFromrdr(rdr);
                }
                else
                {
                    replyInfo = new ReplyInfo(true);
                }
            }

            return replyInfo;
        }

        /// <summary>
        /// 获取会员最近回复
        /// </summary>
        public IList<ReplyInfo> GetReplyListByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            // The name is passed through DBHelper.FilterBadChar and placed inside a quoted
            // literal. The join is always present so that each row carries the question's Title.
            string strsql = "PE_QA_Reply.UserName='" + DBHelper.FilterBadChar(userName) + "'";
            string strTableName = "PE_QA_Reply INNER JOIN PE_QA_Question ON PE_QA_Reply.QuestionId=PE_QA_Question.QuestionId";
            var db = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> list = new List<ReplyInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, strsql);
            db.AddInParameter(dbCommand, "@TableName", DbType.String, strTableName);
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    // Uses UserReplyFromrdr instead of ReplyFromrdr because this query's rows
                    // include the joined question columns.
                    var replyInfo = UserReplyFromrdr(rdr);
                    list.Add(replyInfo);
                }
            }

            m_TotalOfReply = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        ///  查询是否可以重复回复
        /// </summary>
        /// <param name="questionId">问题Id</param>
        /// <param name="userName">会员名称</param>
        public bool GetReplyViewsByIDAndName(int questionId, string userName)
        {
            var arms = new Parameters();
            arms.AddInParameter("@QuestionID", DbType.Int32, questionId);
            arms.AddInParameter("@UserName", DbType.String, userName);
            // Reports whether the member has already replied to the question, by counting that
            // member's replies on it. Both values are bound as parameters.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_QA_Reply WHERE QuestionID = @QuestionID AND UserName = @UserName",
                arms);
        }

        /// <summary>
        /// Reads the same columns as ReplyFromrdr and also reads Title, so it only works on result
        /// sets joined with PE_QA_Question.
        /// </summary>
        private static ReplyInfo UserReplyFromrdr(NullableDataReader rdr)
        {
            var info = new ReplyInfo();
            info.ReplyID = rdr.GetInt32("ReplyID");
            info.QuestionID = rdr.GetInt32("QuestionID");
            info.UserName = rdr.GetString("UserName");
            info.Content = rdr.GetString("Content");
            info.IsBest = rdr.GetBoolean("IsBest");
            info.IsAnonymity = rdr.GetBoolean("IsAnonymity");
            info.IP = rdr.GetString("IP");
            info.UpdateCount = rdr.GetInt32("UpdateCount");
            info.ReplyTime = rdr.GetDateTime("ReplyTime");
            info.UpdateTime = rdr.GetDateTime("UpdateTime");
            info.Status = rdr.GetInt32("Status");
            info.AgreeCount = rdr.GetInt32("AgreeCount");
            info.OpposeCount =  rdr.GetInt32("OpposeCount");
            info.ReplyComment = rdr.GetString("ReplyComment");
            // Title comes from the joined question row. A result set without that column cannot be
            // read by this method.
            info.Title = rdr.GetString("Title");
            return info;
        }
    }
}
