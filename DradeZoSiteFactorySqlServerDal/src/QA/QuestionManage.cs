/*
 * Reads and writes questions in the PE_QA_Question table through DBHelper for single-statement
 * commands and the Enterprise Library Database for paged stored-procedure queries. Writes either
 * send the full parameter set built by GetParameters to a stored procedure, or run short UPDATE or
 * DELETE statements that touch one column for one ID or a comma list of IDs. Paged reads build a
 * WHERE-clause string, pass it as @Filter to PR_Common_GetList or PR_Common_GetListBySortColumn,
 * and turn each row into a QuestionInfo with QuestionFromrdr. Every paged read stores the
 * procedure's @Total output in an instance field, so the GetTotalOfQuestion overloads must be
 * called after a list call on the same instance.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// 问题管理
    /// </summary>
    public class QuestionManage : IQuestionManage
    {
        private int m_TotalOfQuestion;

        /// <summary>
        /// 取问题最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Asks DBHelper for the largest QuestionID value in PE_QA_Question; Add uses it to
            // pick the next ID.
            return DBHelper.GetMaxId("PE_QA_Question", "QuestionID");
        }
        /// <summary>
        /// 添加问题
        /// </summary>
        public bool Add(QuestionInfo questionInfo)
        {
            // A caller that leaves QuestionID at 0 or below gets the next number, e.g. a current
            // maximum of 41 gives 42; a positive ID is sent unchanged.
            if (questionInfo.QuestionID <= 0)
                questionInfo.QuestionID = GetMaxId() + 1;

            // The ID set above is also written back into questionInfo, so the caller can read the
            // new question's ID after this returns.
            return DBHelper.ExecuteProc("PR_QA_Question_Add", GetParameters(questionInfo));
        }
        /// <summary>
        /// 修改问题
        /// </summary>
        public bool Update(QuestionInfo questionInfo)
        {
            Parameters param = GetParameters(questionInfo);
            param.AddInParameter("@QuestionID", DbType.Int32, questionInfo.QuestionID);

            // The stored procedure receives the same fields that Add sends, including @QuestionID,
            // which identifies the row to change.
            return DBHelper.ExecuteProc("PR_QA_Question_Update", GetParameters(questionInfo));
        }
        /// <summary>
        /// 更新点击数
        /// </summary>
        public bool UpdateHits(int questionId)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@QuestionID", DbType.Int32, questionId);

            // The increment is done by the database inside the UPDATE rather than by reading Hits
            // first and writing it back.
            string sqlText = "UPDATE PE_QA_Question SET Hits=Hits + 1 WHERE  QuestionID = @QuestionID";

            return DBHelper.ExecuteSql(sqlText, param);
        }
        /// <summary>
        /// 更新回复数
        /// </summary>
        public bool UpdateReplyCount(int questionId, int addNum)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@QuestionID", DbType.Int32, questionId);
            param.AddInParameter("@addNum", DbType.Int32, addNum);

            // addNum is added to the stored ReplyCount, so a negative value lowers it, e.g. a
            // count of 5 with addNum -1 becomes 4.
            string sqlText = "UPDATE PE_QA_Question SET ReplyCount=ReplyCount + @addNum WHERE  QuestionID = @QuestionID";
            return DBHelper.ExecuteSql(sqlText, param);
        }
        #region 删除问题

        /// <summary>
        /// 删除问题
        /// </summary>
        public bool Delete(int id)
        {
            return DBHelper.ExecuteSql("Delete From PE_QA_Question where QuestionID = @QuestionID",
                                       new Parameters("@QuestionID", DbType.Int32, id));
        }
        /// <summary>
        /// 删除问题 根据数组Id
        /// </summary>
        public bool Delete(string arrayId)
        {
            // The caller's ID list goes through DBHelper.ToValidId before it is placed inside
            // IN(...), since it cannot be bound as a single parameter.
            return DBHelper.ExecuteSql("DELETE FROM PE_QA_Question WHERE QuestionID IN("
                + DBHelper.ToValidId(arrayId) + ")");
        }
        /// <summary>
        /// 根据分类Id,返回该分类及其子类的问题Id
        /// </summary>
        /// <param name="categoryId">分类Id</param>
        public string GetQuestionId(string categoryId)
        {
            // Collects the matching IDs into one string that the string-array overloads such as
            // Delete(string) and Review(string, ...) can take.
            StringBuilder sbId = new StringBuilder();

            string sqlText = "SELECT QuestionID FROM PE_QA_Question WHERE  CategoryID IN(" +
                            DBHelper.ToValidId(categoryId) + ")";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlText))
            {
                // No matching rows leaves the builder empty, and that empty builder is what gets
                // returned.
                while (rdr.Read())
                {
                    StringHelper.AppendString(sbId, rdr.GetInt32("QuestionID").ToString());
                }
            }
            return sbId.ToString();
        }
        #endregion
        #region 审核
        /// <summary>
        /// 审核问题
        /// </summary>
        public bool Review(int id,QAQusetionStatus status)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@QuestionID", DbType.Int32, id);
            // The enum value is bound as a 32-bit integer, matching the numeric Status column that
            // other queries compare with 0, 1 or 2.
            param.AddInParameter("@Status", DbType.Int32, status);

            string sqlText = "UPDATE PE_QA_Question SET Status=@Status WHERE  QuestionID=@QuestionID";
            return DBHelper.ExecuteSql(sqlText, param);
        }
        /// <summary>
        /// 审核问题 根据数组Id
        /// </summary>
        public bool Review(string arrayId, QAQusetionStatus status)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@Status", DbType.Int32, status);

            // Only @Status is bound; the ID list goes through DBHelper.ToValidId and is placed
            // straight into the IN clause.
            string sqlText = "UPDATE PE_QA_Question SET Status=@Status WHERE  QuestionID IN(" +
                            DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExecuteSql(sqlText, param);
        }

        #endregion

        #region 精华
        /// <summary>
        /// 精华
        /// </summary>
        public bool Elite(int id, bool isElite)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@QuestionID", DbType.Int32, id);
            param.AddInParameter("@IsElite", DbType.Boolean, isElite);

            // The Status=1 condition means only questions in status 1 change; a question in any
            // other status is left as it was.
            string sqlText = "UPDATE PE_QA_Question SET IsElite=@IsElite WHERE  QuestionID=@QuestionID AND Status=1";
            return DBHelper.ExecuteSql(sqlText, param);
        }
        /// <summary>
        /// 精华 根据Id数组
        /// </summary>
        public bool Elite(string arrayId, bool isElite)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@IsElite", DbType.Boolean, isElite);

            // As in the single-ID overload, IDs in the list whose status is not 1 keep their
            // IsElite value.
            string sqlText = "UPDATE PE_QA_Question SET IsElite=@IsElite WHERE  QuestionID IN(" +
                            DBHelper.ToValidId(arrayId) + ") AND Status=1";
            return DBHelper.ExecuteSql(sqlText, param);
        }
        #endregion


        /// <summary>
        /// 是否存在已经审核的记录
        /// </summary>
        public bool ExistReslovedQuestion(string arrayId)
        {
            // Counts the listed questions in status 1 and lets DBHelper.ExistsSql turn that count
            // into a bool.
            string sqlText = "SELECT COUNT(*) FROM PE_QA_Question WHERE Status=1 AND QuestionID IN(" + DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExistsSql(sqlText);
        }


        /// <summary>
        /// 通过Id获得问题详情
        /// </summary>
        public QuestionInfo GetQuestionById(int id)
        {
            // This first instance is replaced on both branches below, so the returned object
            // always comes from one of them.
            QuestionInfo questionInfo = new QuestionInfo();
            string sqlText = "SELECT * FROM PE_QA_Question WHERE QuestionID=@QuestionID";
            Parameters param = new Parameters("@QuestionID", DbType.Int32, id);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlText, param))
            {
                if (rdr.Read())
                {
                    questionInfo = QuestionFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the result is a QuestionInfo built with the true
                    // argument instead of one filled from a reader.
                    questionInfo = new QuestionInfo(true);
                }
            }
            return questionInfo;
        }
        /// <summary>
        /// 通过Id和用户名获得问题详情
        /// </summary>
        public QuestionInfo GetQuestionById(int id, string userName)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@QuestionID", DbType.Int32, id);
            param.AddInParameter("@UserName", DbType.String, userName);

            QuestionInfo questionInfo = new QuestionInfo();
            // Matches on both ID and author, so a question that exists but belongs to another user
            // gives the same no-row result as a missing ID.
            string sqlText = "SELECT * FROM PE_QA_Question WHERE QuestionID=@QuestionID AND UserName=@UserName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlText, param))
            {
                if (rdr.Read())
                {
                    questionInfo = QuestionFromrdr(rdr);
                }
                else
                {
                    questionInfo = new QuestionInfo(true);
                }
            }
            return questionInfo;
        }
        /// <summary>
        /// 取问题基本列表
        /// </summary>
        /// <param name="startRowIndexId">开始行索引Id</param>
        /// <param name="maxNumberRows">最多行数</param>
        /// <param name="keyword">问题关键词</param>
        public IList<QuestionInfo> GetQuestionList(int startRowIndexId, int maxNumberRows, string keyword)
        {
            // Builds the @Filter text for the stored procedure: the keyword is passed through
            // DataSecurity.FilterBadChar and EscapeQuote and then wrapped in LIKE wildcards, and
            // only questions in the Normal status are listed.
            string filter = "Title LIKE '%" + EscapeQuote(DataSecurity.FilterBadChar(keyword)) + "%' AND Status=" +
                           (int)QAQusetionStatus.Normal;

            Database database = DatabaseFactory.CreateDatabase();
            var list = new List<QuestionInfo>();
            DbCommand cmd = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(cmd, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(cmd, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(cmd, "@StrColumn", DbType.String, "*");
            database.AddInParameter(cmd, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(cmd, "@Filter", DbType.String, filter);
            database.AddInParameter(cmd, "@TableName", DbType.String, "PE_QA_Question");
            database.AddOutParameter(cmd, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    list.Add(QuestionFromrdr(rdr));
                }
            }
            // The output parameter is read only after the using block has disposed the reader,
            // because ADO.NET fills output parameters only once the reader is closed.
            m_TotalOfQuestion = (int)database.GetParameterValue(cmd, "@Total");
            return list;
        }

        /// <summary>
        /// 取问题列表
        /// </summary>
        /// <param name="startRowIndexId">开始行索引Id</param>
        /// <param name="maxNumberRows">最大行数</param>
        /// <param name="keywords">问题关键词</param>
        /// <param name="Status">0:待审核,1:完成/正常,2:锁定</param>
        public IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, string keywords, int Status)
        {
            string filter = "";

            // Unlike GetQuestionList, the status is taken from the caller, and the keyword is
            // cleaned with DBHelper.FilterBadChar before its quotes are doubled.
            filter = "Title like '%" + EscapeQuote(DBHelper.FilterBadChar(keywords)) + "%' AND Status = " + Status;

            Database database = DatabaseFactory.CreateDatabase();
            IList<QuestionInfo> questionList = new List<QuestionInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionList.Add(QuestionFromrdr(rdr));
                }
            }
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionList;
        }

        /// <summary>
        /// 取问题列表
        /// </summary>
        /// <param name="startRowIndexId">开始行索引Id</param>
        /// <param name="maxNumberRows">最大行数</param>
        /// <param name="Status">0:待审核,1:完成/正常,2:锁定</param>
        /// <param name="categoryId">类别Id</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        public IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status,int categoryId, int parentId, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Starting with 1=1 lets every later condition begin with AND, whether or not any
            // condition came before it.
            StringBuilder filter = new StringBuilder("1=1");
            if (categoryId != 0)
            {
                // With a nonzero parentId the filter matches questions in categories whose
                // ParentID equals categoryId, so questions filed directly under categoryId itself
                // are not included; with parentId 0 only that exact category matches.
                if (parentId != 0)
                {
                    filter.Append(" AND CategoryID IN(SELECT CategoryID FROM PE_QA_Category WHERE ParentID =" + categoryId + ")");
                }
                else
                {
                    filter.Append(" AND CategoryID =" + categoryId);
                }
            }

            // A negative Status leaves out the status condition, so questions in every status are
            // listed.
            if (Status >= 0)
            {
                filter.Append(" AND Status =" + Status);
            }
            // searchType picks a single extra condition: 1 searches titles, 2 searches content, 3
            // limits by date, 4 matches the author exactly; any other value adds nothing.
            switch (searchType)
            {
                case 1://标题
                    filter.Append("  AND Title LIKE '%" + EscapeQuote(DBHelper.FilterBadChar(searchKeyword)) + "%'");
                    break;
                case 2://内容
                    filter.Append(" AND Content LIKE '%" + EscapeQuote(DBHelper.FilterBadChar(searchKeyword)) + "%'");
                    break;
                case 3://日期
                    // Either date may be empty: only an end date gives an upper bound, only a
                    // begin date gives a lower bound, both give a range, and neither adds no date
                    // condition.
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // Adding one day and comparing with < keeps the whole end day, e.g. an
                            // end date of day D becomes CreateTime < D+1, which includes a
                            // question created late on day D.
                            filter.Append(" AND CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    else if (string.IsNullOrEmpty(endDate))
                    {
                        filter.Append(" AND CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "'");
                    }
                    else
                    {
                        filter.Append(" AND CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "' AND CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                    }
                    break;
                case 4://用户名
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        filter.Append(" AND UserName = '" + EscapeQuote(DBHelper.FilterBadChar(searchKeyword)) + "'");
                    }
                    break;
            }

            Database database = DatabaseFactory.CreateDatabase();
            IList<QuestionInfo> questionList = new List<QuestionInfo>();
            // This procedure sorts on a column other than the key, so it is told the primary
            // column, the sort column UpdateTime and that column's SQL type, and lists the most
            // recently updated questions first.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "datetime");
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "UpdateTime");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionList.Add(QuestionFromrdr(rdr));
                }
            }
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionList;
        }

        /// <summary>
        /// 取问题基本列表
        /// </summary>
        /// <param name="startRowIndexId">开始行索引Id</param>
        /// <param name="maxNumberRows">最大行数</param>
        /// <param name="Status">问题状态</param>
        /// <param name="username">提问者名称</param>
        public IList<QuestionInfo> GetList(int startRowIndexId, int maxNumberRows, int Status, string username)
        {
            // Lists one author's questions in one status, newest QuestionID first; the name is
            // cleaned and its quotes doubled before it goes inside the quoted literal.
            string filter = "Status =" + (int)Status + " AND UserName='" + EscapeQuote(DBHelper.FilterBadChar(username)) + "'";
            Database database = DatabaseFactory.CreateDatabase();
            IList<QuestionInfo> questionList = new List<QuestionInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Question");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionList.Add(QuestionFromrdr(rdr));
                }
            }
            m_TotalOfQuestion = (int)database.GetParameterValue(dbCommand, "@Total");
            return questionList;
        }

        /// <summary>
        /// 取问题的总数
        /// </summary>
        public int GetTotalOfQuestion()
        {
            // Returns the @Total saved by the last list call, so it must be called after that call
            // and on the same instance.
            return m_TotalOfQuestion;
        }
        /// <summary>
        /// 取问题的总数
        /// </summary>
        /// <param name="Status">0:待审核,1:完成/正常,2:锁定</param>
        public int GetTotalOfQuestion(int Status)
        {
            // The Status argument is not used; the result is the count stored by the last list
            // call, whatever status that call filtered on.
            return m_TotalOfQuestion;
        }
        /// <summary>
        /// 取问题的总数
        /// </summary>
        /// <param name="Status">0:待审核,1:完成/正常,2:锁定</param>
        /// <param name="UserName">用户名</param>
        public int GetTotalOfQuestion(int Status, string UserName)
        {
            // Neither argument is used; the value is the one stored by the most recent list
            // method.
            return m_TotalOfQuestion;
        }
        /// <summary>
        /// 取问题的总数
        /// </summary>
        /// <param name="Status">0:待审核,1:完成/正常,2:锁定</param>
        public int GetTotalOfQuestion(string KeyWords, int Status)
        {
            // Like the other overloads, this one ignores its arguments and returns the stored
            // count.
            return m_TotalOfQuestion;
        }
        /// <summary>
        /// 转义字符串常量中的单引号
        /// </summary>
        private static string EscapeQuote(string value)
        {
            // Doubles each single quote so the value stays inside its quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; a null or empty value is returned as it is.
            return string.IsNullOrEmpty(value) ? value : value.Replace("'", "''");
        }
        /// <summary>
        /// 获得问题对应的参数
        /// </summary>
        private static Parameters GetParameters(QuestionInfo questionInfo)
        {
            // Builds the fourteen input parameters shared by the Add and Update procedures;
            // ReplyCount and HasNewReply are not among them and are changed only through
            // UpdateReplyCount or other code.
            Parameters param = new Parameters();
            param.AddInParameter("@QuestionID", DbType.Int32, questionInfo.QuestionID);
            param.AddInParameter("@Title", DbType.String, questionInfo.Title);
            param.AddInParameter("@CategoryID", DbType.Int32, questionInfo.CategoryID);
            param.AddInParameter("@UserName", DbType.String, questionInfo.UserName);
            param.AddInParameter("@Point", DbType.Int32, questionInfo.Point);
            param.AddInParameter("@Content", DbType.String, questionInfo.Content);
            param.AddInParameter("@IsAnonymity", DbType.Boolean, questionInfo.IsAnonymity);
            param.AddInParameter("@IP", DbType.String, questionInfo.IP);
            param.AddInParameter("@Status", DbType.Int32, questionInfo.Status);
            param.AddInParameter("@Hits", DbType.Int32, questionInfo.Hits);
            param.AddInParameter("@IsElite", DbType.Boolean, questionInfo.IsElite);
            param.AddInParameter("@CreateTime", DbType.DateTime, questionInfo.CreateTime);
            param.AddInParameter("@UpdateTime", DbType.DateTime, questionInfo.UpdateTime);
            param.AddInParameter("@ExtraDetail", DbType.String, questionInfo.ExtraDetail);
            return param;
        }
        /// <summary>
        /// 从数据读取器中获得一个QuestionInfo所有的成员
        /// </summary>
        private static QuestionInfo QuestionFromrdr(NullableDataReader rdr)
        {
            // Reads columns by name through NullableDataReader, so the query must return every
            // column read here; SELECT * on PE_QA_Question does so.
            QuestionInfo questionInfo = new QuestionInfo();
            questionInfo.QuestionID = rdr.GetInt32("QuestionID");
            questionInfo.Title = rdr.GetString("Title");
            questionInfo.CategoryID = rdr.GetInt32("CategoryID");
            questionInfo.UserName = rdr.GetString("UserName");
            questionInfo.Point = rdr.GetInt32("Point");
            questionInfo.Content = rdr.GetString("Content");
            questionInfo.IsAnonymity = rdr.GetBoolean("IsAnonymity");
            questionInfo.IP = rdr.GetString("IP");
            // The stored integer is cast straight to the enum; a number with no named member still
            // becomes an enum value without an error.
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
        /// <summary>
        /// 根据状态获得问题数据
        /// </summary>
        public DataTable SelectDataByStatus(int Status)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@Status", DbType.Int32, Status);

            string sqlText = "SELECT * FROM PE_QA_Question WHERE Status=@Status";
            DataSet dt = DBHelper.ExecuteDataSetSql(sqlText, param);
            // Returns the first table of the DataSet, which holds the rows of the single SELECT.
            return dt.Tables[0];
        }

        /// <summary>
        /// 扣除相应积分
        /// </summary>
        public bool DeductionPoint(int Point,string UserName)
        {
            Parameters param = new Parameters();
            param.AddInParameter("@Point", DbType.Int32, Point);
            param.AddInParameter("@UserName", DbType.String, UserName);
            // Subtracts Point from the user's QAPoint in PE_Users, not in the question table; a
            // negative Point raises the balance instead.
            string sqlText  = "Update PE_Users SET QAPoint=QAPoint-@Point WHERE UserName=@UserName";
            return DBHelper.ExecuteSql(sqlText,param);
        }
        /// <summary>
        /// 移动问题类
        /// </summary>
        public bool MoveQuestion(string question,int categoryId)
        {
            question = DBHelper.ToValidId(question);
            // The IDs go through DBHelper.ToValidId and categoryId, being an int, is written
            // straight into the statement text, so every listed question gets that one category.
            string sqlText = "UPDATE PE_QA_Question SET CategoryID=" + categoryId + "" + "  WHERE QuestionId IN(" + question + ")";
            return DBHelper.ExecuteSql(sqlText);
        }
        /// <summary>
        /// 获得用户发表的问题列表
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="startRowIndexId">开始行</param>
        /// <param name="maxNumberRows">每页记录数</param>
        public IList<QuestionInfo> GetQuestionListByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            userName = DBHelper.FilterBadChar(userName);
            string filter = "UserName='" + EscapeQuote(userName) + "'";
            IList<QuestionInfo> questionList = new List<QuestionInfo>();
            Database database = DatabaseFactory.CreateDatabase();
            DbCommand cmd = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(cmd, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(cmd, "@SortColumn", DbType.String, "QuestionID");
            database.AddInParameter(cmd, "@StrColumn", DbType.String, "*");
            database.AddInParameter(cmd, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(cmd, "@Filter", DbType.String, filter);
            // The table name passed to the procedure is a join with PE_QA_Category, so each row
            // also carries the category columns read below.
            database.AddInParameter(cmd, "@TableName", DbType.String, "PE_QA_Question Q INNER JOIN PE_QA_Category C ON Q.CategoryId=C.CategoryId");
            database.AddOutParameter(cmd, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    QuestionInfo question = QuestionFromrdr(rdr);
                    // CategoryName is not part of QuestionFromrdr and is read here from the joined
                    // category columns.
                    question.CategoryName = rdr.GetString("CategoryName");
                    questionList.Add(question);
                }
            }
            m_TotalOfQuestion = (int)database.GetParameterValue(cmd, "@Total");
            return questionList;
        }

    }
}
