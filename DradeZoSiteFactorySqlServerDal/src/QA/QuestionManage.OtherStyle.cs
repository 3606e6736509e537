/*
 * Stores and reads questions in the PE_QA_Question table on SQL Server, through DBHelper calls and
 * Enterprise Library stored-procedure commands. Single-row and batch updates build SQL text or
 * parameter sets and run them directly. The paged list methods pass a filter string, sort column
 * and table name to a shared paging procedure and map each returned row with QuestionFromrdr. Each
 * paged call stores the procedure's @Total output in the instance field m_TotalOfQuestion. The
 * GetTotalOfQuestion overloads only read that field back, so a paged list must run first on the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    public class QuestionManage : IQuestionManage
    {
        /// <summary>
        /// Row count from the most recent paged query on this instance; it stays 0 until one runs,
        /// and each paged call overwrites it.
        /// </summary>
        private int m_TotalOfQuestion;

        /// <summary>
        /// Delegates to DBHelper for the largest QuestionID in the table; Add uses it to assign new
        /// IDs.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_QA_Question", "QuestionID");
        }

        public bool Add(QuestionInfo questionInfo)
        {
            // Only a non-positive ID is replaced, so a caller-chosen positive ID reaches the
            // procedure unchanged; for example, with a current maximum of 41 the new question gets
            // 42.
            if (questionInfo.QuestionID <= 0)
            {
                questionInfo.QuestionID = GetMaxId() + 1;
            }
            // The procedure receives the full parameter set from GetParameters, including the
            // assigned QuestionID.
            return DBHelper.ExecuteProc("PR_QA_Question_Add", GetParameters(questionInfo));
        }

        public bool Update(QuestionInfo questionInfo)
        {
            // GetParameters already adds @QuestionID, so the set built here carries that name
            // twice after the next line.
            Parameters parameterCollections = GetParameters(questionInfo);
            parameterCollections.AddInParameter("@QuestionID", DbType.Int32, questionInfo.QuestionID);
            return DBHelper.ExecuteProc("PR_QA_Question_Update", GetParameters(questionInfo));
        }

        public bool UpdateHits(int questionId)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@QuestionID", DbType.Int32, questionId);
            // Incrementing in SQL reads and writes Hits in one statement, rather than reading the
            // count into code and writing it back.
            string cmdText = "UPDATE PE_QA_Question SET Hits=Hits + 1 WHERE  QuestionID = @QuestionID";
            return DBHelper.ExecuteSql(cmdText, parameterCollections);
        }

        public bool UpdateReplyCount(int questionId, int addNum)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@QuestionID", DbType.Int32, questionId);
            parameterCollections.AddInParameter("@addNum", DbType.Int32, addNum);
            // addNum is added as given, so a negative value lowers ReplyCount and zero leaves it
            // unchanged.
            string cmdText = "UPDATE PE_QA_Question SET ReplyCount=ReplyCount + @addNum WHERE  QuestionID = @QuestionID";
            return DBHelper.ExecuteSql(cmdText, parameterCollections);
        }

        public bool Delete(int id)
        {
            // Removes the single row whose key matches; the SQL statement touches no other table.
            return DBHelper.ExecuteSql("Delete From PE_QA_Question where QuestionID = @QuestionID",
                                       new Parameters("@QuestionID", DbType.Int32, id));
        }

        public bool Delete(string arrayId)
        {
            // The comma list is passed through DBHelper.ToValidId and spliced into the IN clause
            // as text, so it is not a bound parameter.
            return
                DBHelper.ExecuteSql("DELETE FROM PE_QA_Question WHERE QuestionID IN(" + DBHelper.ToValidId(arrayId) +
                                    ")");
        }

        public string GetQuestionId(string categoryId)
        {
            // Collects the IDs of every question in the given categories; the result is an empty
            // string when no row matches.
            var resultId = new System.Text.StringBuilder();
            string cmdText = "SELECT QuestionID FROM PE_QA_Question WHERE  CategoryID IN(" +
                             DBHelper.ToValidId(categoryId) + ")";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText))
            {
                while (rdr.Read())
                {
                    // StringHelper.AppendString adds each ID to the builder in reader order; the
                    // statement has no ORDER BY, so that order is not fixed.
                    StringHelper.AppendString(resultId, rdr.GetInt32("QuestionID").ToString());
                }
            }
            return resultId.ToString();
        }

        public bool Review(int id, QAQusetionStatus status)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@QuestionID", DbType.Int32, id);
            // The enum is sent as an Int32, so the column holds the enum's underlying number.
            parameterCollections.AddInParameter("@Status", DbType.Int32, status);
            string cmdText = "UPDATE PE_QA_Question SET Status=@Status WHERE  QuestionID=@QuestionID";
            return DBHelper.ExecuteSql(cmdText, parameterCollections);
        }

        public bool Review(string arrayId, QAQusetionStatus status)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@Status", DbType.Int32, status);
            // Same status change as the single-ID overload, but over every ID in the list; only
            // @Status is bound and the IDs are inlined.
            string cmdText = "UPDATE PE_QA_Question SET Status=@Status WHERE  QuestionID IN(" +
                             DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExecuteSql(cmdText, parameterCollections);
        }

        public bool Elite(int id, bool isElite)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@QuestionID", DbType.Int32, id);
            parameterCollections.AddInParameter("@IsElite", DbType.Boolean, isElite);
            // The Status=1 condition means rows with any other status are left untouched, and the
            // call still runs without error.
            string cmdText = "UPDATE PE_QA_Question SET IsElite=@IsElite WHERE  QuestionID=@QuestionID AND Status=1";
            return DBHelper.ExecuteSql(cmdText, parameterCollections);
        }

        public bool Elite(string arrayId, bool isElite)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@IsElite", DbType.Boolean, isElite);
            string cmdText = "UPDATE PE_QA_Question SET IsElite=@IsElite WHERE  QuestionID IN(" +
                             DBHelper.ToValidId(arrayId) + ") AND Status=1";
            return DBHelper.ExecuteSql(cmdText, parameterCollections);
        }

        public bool ExistReslovedQuestion(string arrayId)
        {
            // DBHelper.ExistsSql judges the COUNT(*) result, which counts rows in the list whose
            // Status is 1.
            return
                DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_QA_Question WHERE Status=1 AND QuestionID IN(" +
                                   DBHelper.ToValidId(arrayId) + ")");
        }

        public QuestionInfo GetQuestionById(int id)
        {
            // The default instance is always replaced below, by either the mapped row or the
            // not-found object.
            var questionInfo = new QuestionInfo();
            using (
                NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_QA_Question WHERE QuestionID=@QuestionID",
                                                                   new Parameters("@QuestionID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    questionInfo = QuestionFromrdr(rdr);
                }
                else
                {
                    // When no row matches, a QuestionInfo built with the true argument is returned
                    // instead of null, so callers always get an object.
                    questionInfo = new QuestionInfo(true);
                }
            }
            return questionInfo;
        }

        /// <summary>
        /// Also matches on UserName, so a question owned by a different user is treated like a
        /// missing ID.
        /// </summary>
        public QuestionInfo GetQuestionById(int id, string userName)
        {
            var parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@QuestionID", DbType.Int32, id);
            parameterCollections.AddInParameter("@UserName", DbType.String, userName);
            var questionInfo = new QuestionInfo();
            using (
                NullableDataReader rdr =
                    DBHelper.ExecuteReaderSql("SELECT * FROM PE_QA_Question WHERE QuestionID=@QuestionID AND UserName=@UserName",
                                              parameterCollections))
            {
                if (rdr.Read())
                {
                    questionInfo = QuestionFromrdr(rdr);
                }
                else
                {
                    // As in the single-ID overload, a miss yields new QuestionInfo(true) rather
                    // than null.
                    questionInfo = new QuestionInfo(true);
                }
            }
            return questionInfo;
        }

        public IList<QuestionInfo> GetQuestionList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            // The keyword goes through DataSecurity.FilterBadChar before being placed inside a
            // LIKE pattern; this method always lists Status 1 only.
            string filter = "Title LIKE '%" + DataSecurity.FilterBadChar(keyword) + "%' AND Status=" + 1;
            // DatabaseFactory.CreateDatabase() with no name uses the default database set in
            // Enterprise Library configuration.
            Database database = DatabaseFactory.CreateDatabase();
            var questionInfoList = new List<QuestionInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            // @StartRows and @PageSize select the page; rows are ordered by QuestionID DESC, so
            // the newest IDs come first.
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question");
            // The procedure fills @Total with the total count of matching rows; the value passed
            // here is only the declared parameter size.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionInfoList.Add(QuestionFromrdr(rdr));
                }
            }
            // The output value is read only after the using block has disposed the reader, because
            // SQL Server returns output parameters once the result set is closed.
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionInfoList;
        }
        public IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, string keywords, int Status)
        {
            string filter = "";
            // Same paging as GetQuestionList, but the status comes from the caller and the keyword
            // goes through DBHelper.FilterBadChar instead.
            filter = "Title like '%" + DBHelper.FilterBadChar(keywords) + "%' AND Status = " + Status;

            Database database = DatabaseFactory.CreateDatabase();
            var questionInfoList = new List<QuestionInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionInfoList.Add(QuestionFromrdr(rdr));
                }
            }
            // Records this page's total for the GetTotalOfQuestion overloads.
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionInfoList;
        }
        public IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status, int categoryId, int parentId, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Starting with the always-true 1=1 lets each optional condition be appended with a
            // leading AND.
            var builder = new System.Text.StringBuilder("1=1");
            // A categoryId of 0 means no category condition at all.
            if (categoryId != 0)
            {
                // parentId only acts as a switch here; the subquery matches child categories whose
                // ParentID equals categoryId, and the value of parentId itself is never used.
                if (parentId != 0)
                {
                    builder.Append(" AND CategoryID IN(SELECT CategoryID FROM PE_QA_Category WHERE ParentID =" +
                                   categoryId + ")");
                }
                else
                {
                    builder.Append(" AND CategoryID =" + categoryId);
                }
            }
            // A negative Status skips the status filter, so every status is listed.
            if (Status >= 0) builder.Append(" AND Status =" + Status);
            // searchType chooses the condition: 1 matches the title, 2 the content, 3 a
            // creation-date range and 4 an exact user name; any other value adds nothing.
            switch (searchType)
            {
                case 1:
                    builder.Append("  AND Title LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;
                case 2:
                    builder.Append(" AND Content LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;
                case 3:
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // With only an end date D, the condition is CreateTime < D plus one
                            // day, so the whole of day D is included even for entries late in that
                            // day.
                            builder.Append(" AND CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(endDate))
                        {
                            // With only a begin date, rows from midnight of that day onward match.
                            builder.Append(" AND CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "'");
                        }
                        else
                        {
                            // With both dates, the range is half-open: from the begin date's
                            // midnight up to, but not including, midnight after the end date.
                            builder.Append(" AND CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "' AND CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    break;
                case 4:
                    // An empty keyword adds no user condition, so searchType 4 with no name lists
                    // every user.
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        builder.Append(" AND UserName = '" + DBHelper.FilterBadChar(searchKeyword) + "'");
                    }
                    break;
            }
            Database database = DatabaseFactory.CreateDatabase();
            var questionInfoList = new List<QuestionInfo>();
            // This procedure sorts on UpdateTime, declared as datetime through @SortColumnDbType,
            // and uses QuestionID as @PrimaryColumn.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "datetime");
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "UpdateTime");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, builder.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question");
            // Unlike the other paged calls, @Total is declared with size 0 here.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionInfoList.Add(QuestionFromrdr(rdr));
                }
            }
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionInfoList;
        }

        public IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status, string username)
        {
            // Lists one user's questions at a single status, newest QuestionID first.
            string filter = "Status =" + Status + " AND UserName='" + DBHelper.FilterBadChar(username) + "'";


            Database database = DatabaseFactory.CreateDatabase();
            var questionInfoList = new List<QuestionInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionInfoList.Add(QuestionFromrdr(rdr));
                }
            }
            // Stores the user-and-status total for GetTotalOfQuestion.
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionInfoList;
        }

        /// <summary>
        /// Returns whatever the last paged query on this instance stored, or 0 if none has run.
        /// </summary>
        public int GetTotalOfQuestion()
        {
            return m_TotalOfQuestion;
        }
        /// <summary>
        /// Status is not read; the result is the same stored total as the parameterless overload.
        /// </summary>
        public int GetTotalOfQuestion(int Status)
        {
            return m_TotalOfQuestion;
        }
        /// <summary>
        /// Neither argument is read; the stored total is returned as is.
        /// </summary>
        public int GetTotalOfQuestion(int Status, string UserName)
        {
            return m_TotalOfQuestion;
        }
        /// <summary>
        /// Neither argument is read; the stored total is returned as is.
        /// </summary>
        public int GetTotalOfQuestion(string KeyWords, int Status)
        {
            return m_TotalOfQuestion;
        }


        #region result tool
        /// <summary>
        /// Builds the shared parameter set for the Add and Update procedures from every writable
        /// field; ReplyCount and HasNewReply are not included, though QuestionFromrdr reads them
        /// back.
        /// </summary>
        private static Parameters GetParameters(QuestionInfo questionInfo)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@QuestionID", DbType.Int32, questionInfo.QuestionID);
            parameterCollections.AddInParameter("@Title", DbType.String, questionInfo.Title);
            parameterCollections.AddInParameter("@CategoryID", DbType.Int32, questionInfo.CategoryID);
            parameterCollections.AddInParameter("@UserName", DbType.String, questionInfo.UserName);
            parameterCollections.AddInParameter("@Point", DbType.Int32, questionInfo.Point);
            parameterCollections.AddInParameter("@Content", DbType.String, questionInfo.Content);
            parameterCollections.AddInParameter("@IsAnonymity", DbType.Boolean, questionInfo.IsAnonymity);
            parameterCollections.AddInParameter("@IP", DbType.String, questionInfo.IP);
            parameterCollections.AddInParameter("@Status", DbType.Int32, questionInfo.Status);
            parameterCollections.AddInParameter("@Hits", DbType.Int32, questionInfo.Hits);
            parameterCollections.AddInParameter("@IsElite", DbType.Boolean, questionInfo.IsElite);
            parameterCollections.AddInParameter("@CreateTime", DbType.DateTime, questionInfo.CreateTime);
            parameterCollections.AddInParameter("@UpdateTime", DbType.DateTime, questionInfo.UpdateTime);
            parameterCollections.AddInParameter("@ExtraDetail", DbType.String, questionInfo.ExtraDetail);
            return parameterCollections;
        }

        /// <summary>
        /// Maps one reader row to a QuestionInfo by column name, so the query must return every
        /// column listed here; the SELECT * queries on PE_QA_Question meet this.
        /// </summary>
        private static QuestionInfo QuestionFromrdr(NullableDataReader rdr)
        {
            var questionInfo = new QuestionInfo();
            questionInfo.QuestionID = rdr.GetInt32("QuestionID");
            questionInfo.Title = rdr.GetString("Title");
            questionInfo.CategoryID = rdr.GetInt32("CategoryID");
            questionInfo.UserName = rdr.GetString("UserName");
            questionInfo.Point = rdr.GetInt32("Point");
            questionInfo.Content = rdr.GetString("Content");
            questionInfo.IsAnonymity = rdr.GetBoolean("IsAnonymity");
            questionInfo.IP = rdr.GetString("IP");
            // The stored integer is cast straight to the enum, so a number with no named member
            // still produces a value and does not throw.
            questionInfo.Status = (QAQusetionStatus)rdr.GetInt32("Status");
            questionInfo.Hits = rdr.GetInt32("Hits");
            questionInfo.IsElite = rdr.GetBoolean("IsElite");
            questionInfo.CreateTime = rdr.GetDateTime("CreateTime");
            questionInfo.UpdateTime = rdr.GetDateTime("UpdateTime");
            questionInfo.ReplyCount = rdr.GetInt32("ReplyCount");
            questionInfo.HasNewReply = rdr.GetBoolean("HasNewReply");
            questionInfo.ExtraDetail = rdr.GetString("ExtraDetail");
            return questionInfo;
        }
        #endregion

        /// <summary>
        /// Returns all questions with the given status as one untyped table, with no paging and no
        /// set order.
        /// </summary>
        public DataTable SelectDataByStatus(int Status)
        {
            var parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@Status", DbType.Int32, Status);
            string cmdText = "SELECT * FROM PE_QA_Question WHERE Status=@Status";
            DataSet ds = DBHelper.ExecuteDataSetSql(cmdText, parameterCollections);
            // Only the first table of the data set is returned, since the query yields exactly one
            // result set.
            return ds.Tables[0];
        }

        public bool DeductionPoint(int Point, string UserName)
        {
            Parameters parameterCollections = new Parameters();
            parameterCollections.AddInParameter("@Point", DbType.Int32, Point);
            parameterCollections.AddInParameter("@UserName", DbType.String, UserName);
            // QAPoint is reduced in SQL by exactly Point, so a negative Point raises the balance;
            // the return value comes from DBHelper.ExecuteSql.
            string cmdText = "Update PE_Users SET QAPoint=QAPoint-@Point WHERE UserName=@UserName";
            return DBHelper.ExecuteSql(cmdText, parameterCollections);
        }

        /// <summary>
        /// Moves every listed question to categoryId in one statement; the ID list goes through
        /// DBHelper.ToValidId first.
        /// </summary>
        public bool MoveQuestion(string question, int categoryId)
        {
            question = DBHelper.ToValidId(question);
            // categoryId is an int, so concatenating it can only insert digits and an optional
            // sign.
            string cmdText = "UPDATE PE_QA_Question SET CategoryID=" + categoryId + "  WHERE QuestionId IN(" + question +
                             ")";
            return DBHelper.ExecuteSql(cmdText);
        }

        public IList<QuestionInfo> GetQuestionListByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            // The name is passed through DBHelper.FilterBadChar and then quoted directly into the
            // filter text.
            userName = DBHelper.FilterBadChar(userName);
            string filter = "UserName='" + userName + "'";
            IList<QuestionInfo> questionInfoList = new List<QuestionInfo>();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            // The join with PE_QA_Category adds CategoryName to each row; a question whose
            // CategoryId has no category row is left out.
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question Q INNER JOIN PE_QA_Category C ON Q.CategoryId=C.CategoryId");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (var rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    QuestionInfo questionInfo = QuestionFromrdr(rdr);
                    // CategoryName is read here because QuestionFromrdr maps only question
                    // columns.
                    questionInfo.CategoryName = rdr.GetString("CategoryName");
                    questionInfoList.Add(questionInfo);
                }
            }
            // Stores this user's question total for a following GetTotalOfQuestion call.
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionInfoList;
        }
    }
}
