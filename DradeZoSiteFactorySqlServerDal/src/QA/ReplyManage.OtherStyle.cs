/*
 * Stores and reads question-and-answer replies in the SQL Server table PE_QA_Reply: inserts,
 * updates, deletes, status and best-answer changes, single-row lookups and paged lists. Writes go
 * through DBHelper, either as stored procedures fed by GetParameters or as inline SQL that binds
 * scalar values and splices ID lists after passing them through DBHelper.ToValidId. Every paged
 * list calls the shared PR_Common_GetList procedure with a table expression and a filter string
 * built here, maps rows through ReplyFromrdr or UserReplyFromrdr, and stores the procedure's
 * @Total output in m_TotalOfReply. The GetTotalOfReply overloads only return that stored value, so
 * a caller must run the matching list query on the same instance first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// Each instance keeps the total from its most recent paged query, so a list call and its count
    /// call must use the same instance, with nothing else listing in between.
    /// </summary>
    public class ReplyManage:IReplyManage
    {
        /// <summary>
        /// Row count reported by the last PR_Common_GetList call made through this instance; it
        /// stays 0 until a paged list has run, and each list call overwrites it.
        /// </summary>
        int m_TotalOfReply;

        /// <summary>
        /// 获取最大ID值
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Returns the largest ReplyID in the table; Add relies on it to pick the next ID when
            // the caller did not supply one.
            return DBHelper.GetMaxId("PE_QA_Reply", "ReplyID");
        }

        /// <summary>
        /// 插入一条回复
        /// </summary>
        /// <param name="replyInfo">回复信息实体</param>
        /// <returns></returns>
        public bool Add(ReplyInfo replyInfo)
        {
            // An ID of zero or below counts as unassigned; if the current maximum is 41, the reply
            // gets 42, written back into replyInfo so the caller can see the new key.
            if (replyInfo.ReplyID <= 0)
            {
                replyInfo.ReplyID = GetMaxId() + 1;
            }

            // The add procedure receives every column from GetParameters, including the ReplyID
            // chosen above, and the DBHelper result is returned as the success flag.
            return DBHelper.ExecuteProc("PR_QA_Reply_Add", GetParameters(replyInfo));
        }

        /// <summary>
        /// 更新一条回复
        /// </summary>
        /// <param name="replyInfo">回复信息实体</param>
        /// <returns></returns>
        public bool Update(ReplyInfo replyInfo)
        {
            Parameters paras = GetParameters(replyInfo);
            paras.AddInParameter("@ReplyID", DbType.Int32, replyInfo.ReplyID);

            // The procedure receives a fresh set from GetParameters, which already carries
            // @ReplyID along with every other column, so the row is found by the ID held in
            // replyInfo.
            return DBHelper.ExecuteProc("PR_QA_Reply_Update", GetParameters(replyInfo));
        }

        /// <summary>
        /// 删除回复信息
        /// </summary>
        /// <param name="id">回复ID</param>
        /// <returns></returns>
        public bool Delete(int id)
        {
            // Removes a single reply by binding the ID as a parameter; the bool comes straight
            // from DBHelper.ExecuteSql.
            const string strSql = "DELETE FROM PE_QA_Reply WHERE ReplyID = @ReplyID";

            Parameters paras = new Parameters();
            paras.AddInParameter("@ReplyID", DbType.Int32, id);

            return DBHelper.ExecuteSql(strSql, paras);
        }

        /// <summary>
        /// 删除回复信息
        /// </summary>
        /// <param name="arrayId">回复ID组</param>
        /// <returns></returns>
        public bool Delete(string arrayId)
        {
            // An ID list cannot be bound as one parameter, so the text is passed through
            // DBHelper.ToValidId and spliced into the IN clause.
            string strSql = "DELETE FROM PE_QA_Reply WHERE ReplyID IN(" 
                + DBHelper.ToValidId(arrayId)
                + ")";

            return DBHelper.ExecuteSql(strSql);
        }

        /// <summary>
        /// 根据问题ID提组获取回复ID提组
        /// </summary>
        /// <param name="questionId">问题ID提组</param>
        /// <returns>回复ID提组</returns>
        public string GetReplyId(string questionId)
        {
            // Collects the IDs of every reply that belongs to any of the given questions, so
            // callers can pass them on to the list-based Delete or Review.
            StringBuilder builder = new StringBuilder();
            string strSql = "SELECT ReplyID FROM PE_QA_Reply WHERE QuestionID IN(" 
                + DBHelper.ToValidId(questionId) + ")";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    // Each ReplyID is added through StringHelper.AppendString; when no question
                    // has replies the loop never runs and an empty string is returned.
                    StringHelper.AppendString(builder, rdr.GetInt32("ReplyID").ToString());
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// 更改回复状态
        /// </summary>
        /// <param name="id">回复ID</param>
        /// <param name="status">状态</param>
        /// <returns></returns>
        public bool Review(int id, int status)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@ReplyID", DbType.Int32, id);
            // Status is stored as given; the list queries read 1 and 2 as Status values, and
            // ExistBestAnswerQuestion looks for 2.
            paras.AddInParameter("@Status", DbType.Int32, status);

            string strSql = "UPDATE PE_QA_Reply SET Status=@Status WHERE  ReplyID=@ReplyID";

            return DBHelper.ExecuteSql(strSql, paras);
        }

        /// <summary>
        /// 更改回复状态
        /// </summary>
        /// <param name="arrayId">回复ID组</param>
        /// <param name="status">状态</param>
        /// <returns></returns>
        public bool Review(string arrayId, int status)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@Status", DbType.Int32, status);

            // Only the ID list is spliced into the text; the new status is still bound as @Status,
            // so one statement updates every listed reply.
            string strSql = "UPDATE PE_QA_Reply SET Status=@Status WHERE  ReplyID IN("
                + DBHelper.ToValidId(arrayId)
                + ")";

            return DBHelper.ExecuteSql(strSql, paras);
        }

        /// <summary>
        /// 设置最佳答案
        /// </summary>
        /// <param name="id">回复ID</param>
        /// <param name="isBest">是否最佳</param>
        /// <param name="replyComment">回复评论</param>
        /// <returns></returns>
        public bool SetTheBestAnswer(int id, bool isBest, string replyComment)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@ReplyID", DbType.Int32, id);
            paras.AddInParameter("@IsBest", DbType.Boolean, isBest);
            paras.AddInParameter("@ReplyComment", DbType.String, replyComment);

            // IsBest and ReplyComment are always written together, so clearing the best flag with
            // isBest false also replaces the stored comment with the one given.
            string strSql = "UPDATE PE_QA_Reply SET IsBest=@IsBest,ReplyComment=@ReplyComment  WHERE  ReplyID=@ReplyID";

            return DBHelper.ExecuteSql(strSql, paras);
        }

        /// <summary>
        /// 是否存在最佳答案
        /// </summary>
        /// <param name="arrayId"></param>
        /// <returns></returns>
        public bool ExistBestAnswerQuestion(string arrayId)
        {
            // Counts listed replies whose Status is 2 and lets DBHelper.ExistsSql turn that count
            // into a bool; the IsBest column is not consulted.
            string strSql = "SELECT COUNT(*) FROM PE_QA_Reply WHERE Status=2 AND ReplyID IN("
                + DBHelper.ToValidId(arrayId)
                + ")";

            return DBHelper.ExistsSql(strSql);
        }

        /// <summary>
        /// 根据回复ID取得所有回复信息
        /// </summary>
        /// <param name="id">回复ID</param>
        /// <returns>回复信息实体</returns>
        public ReplyInfo GetReplyById(int id)
        {
            // This first instance is always replaced below, by the mapped row or by the not-found
            // object.
            ReplyInfo replyInfo = new ReplyInfo();

            const string strSql = "SELECT * FROM PE_QA_Reply WHERE ReplyID=@ReplyID";
            Parameters paras = new Parameters();
            paras.AddInParameter("@ReplyID", DbType.Int32, id);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, paras))
            {
                if (rdr.Read())
                {
                    replyInfo = ReplyFromrdr(rdr);
                }
                else
                {
                    // With no matching row the caller gets a ReplyInfo built with true instead of
                    // null, so callers must test that object rather than checking for null.
                    replyInfo = new ReplyInfo(true);
                }
            }

            return replyInfo;
        }

        /// <summary>
        /// 获取指定用户的回复内容
        /// </summary>
        /// <param name="id">回复ID</param>
        /// <param name="userName">用户名</param>
        /// <returns></returns>
        public ReplyInfo GetReplyById(int id, string userName)
        {
            // Both ID and author must match, so another user's reply comes back as the same
            // not-found object as a missing reply.
            const string strSql = "SELECT * FROM PE_QA_Reply WHERE ReplyID=@ReplyID AND UserName=@UserName";

            Parameters paras = new Parameters();
            paras.AddInParameter("@ReplyID", DbType.Int32, id);
            paras.AddInParameter("@UserName", DbType.String, userName);

            ReplyInfo replyInfo = new ReplyInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, paras))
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
        /// 根据回复ID取得最佳回复
        /// </summary>
        /// <param name="replyId">回复ID</param>
        /// <returns>回复信息实体</returns>
        public ReplyInfo GetBestReplyInfoByReplyId(int replyId)
        {
            ReplyInfo replyInfo = new ReplyInfo();

            // A reply that exists but is not flagged IsBest is treated exactly like a missing
            // reply.
            const string strSql = "SELECT * FROM PE_QA_Reply WHERE ReplyID=@ReplyID AND IsBest = 1";

            Parameters paras = new Parameters();
            paras.AddInParameter("@ReplyID", DbType.Int32, replyId);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql,paras))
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
        /// 取得回复信息
        /// </summary>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">读取行数</param>
        /// <returns>回复信息实体</returns>
        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // Pages through all replies by handing PR_Common_GetList the table name, a sort of
            // ReplyID descending (highest ID first), every column and an empty filter.
            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> replyList = new List<ReplyInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            // StartRows and PageSize pass straight through to the procedure; this code does no
            // range checking on either value.
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Reply");
            // @Total is an output parameter that the procedure fills with the count of matching
            // rows, not just the rows of this page.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    replyList.Add(ReplyFromrdr(reader));
                }
            }

            // The output value is read only after the reader is disposed, since ADO.NET fills
            // output parameters once the result set is closed; it becomes the count that
            // GetTotalOfReply returns.
            this.m_TotalOfReply = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyList;
        }

        /// <summary>
        /// 按状态取得回复信息
        /// </summary>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">读取行数</param>
        /// <param name="status">状态 0：所有状态 1：待审核 2：正常 3：最佳答案</param>
        /// <returns>回复信息实体</returns>
        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            StringBuilder strSqlBuilder = new StringBuilder();

            // Status codes 1 and 2 filter the Status column, any value of 3 or more filters IsBest
            // = 1 (so 5 acts like 3), and 0 or below adds no condition.
            if (status > 0)
            {
                if (status < 3)
                {
                    // This filter has no leading 1=1, so with status 0 the procedure receives an
                    // empty filter, and otherwise a single condition with no AND.
                    strSqlBuilder.Append(" Status =" + status);
                }
                else
                {
                    strSqlBuilder.Append(" IsBest = 1");
                }
            }

            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> replyList = new List<ReplyInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strSqlBuilder.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Reply");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    replyList.Add(ReplyFromrdr(reader));
                }
            }

            this.m_TotalOfReply = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyList;
        }

        /// <summary>
        /// 按问题按状态取得回复信息
        /// </summary>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">读取行数</param>
        /// <param name="questionId">问题Id</param>
        /// <param name="status">状态 0：所有状态 1：待审核 2：正常 3：最佳答案</param>
        /// <returns>回复信息实体</returns>
        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, int status)
        {
            // Seeding the filter with 1=1 lets each later condition start with AND whether or not
            // an earlier one was added.
            StringBuilder strSqlBuilder = new StringBuilder(" 1=1 ");

            if (questionId != 0)
            {
                // A questionId of 0 means all questions; the integer is concatenated into the
                // filter text rather than bound.
                strSqlBuilder.Append(" AND QuestionID =" + questionId);
            }

            if (status > 0)
            {
                if (status < 3)
                {
                    strSqlBuilder.Append(" AND Status =" + status);
                }
                else
                {
                    strSqlBuilder.Append(" AND IsBest = 1");
                }
            }

            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> replyList = new List<ReplyInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strSqlBuilder.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Reply");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    replyList.Add(ReplyFromrdr(reader));
                }
            }

            this.m_TotalOfReply = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyList;
        }

        /// <summary>
        /// 按问题按状态取得回复信息
        /// </summary>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">读取行数</param>
        /// <param name="questionId">问题Id</param>
        /// <param name="categoryId">分类Id</param>
        /// <param name="status">状态 0：所有状态 1：待审核 2：正常 3：最佳答案</param>
        /// <param name="searchType">搜索类型 1：关键字搜索 2：日期范围搜索：3：搜索指定用户发表的问题</param>
        /// <param name="searchKeyword"> 搜索关键字</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns>回复信息实体</returns>
        public IList<ReplyInfo> GetList(int startRowIndexId, int maxNumberRows, int questionId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Columns here are qualified with PE_QA_Reply because a category filter below joins
            // PE_QA_Question, whose columns could otherwise make names ambiguous.
            StringBuilder strSqlBuilder = new StringBuilder(" 1=1 ");

            #region 拼SQL条件
            if (questionId != 0)
            {
                strSqlBuilder.Append(" AND PE_QA_Reply.QuestionID =" + questionId);
            }

            if (status > 0)
            {
                if (status < 3)
                {
                    strSqlBuilder.Append(" AND PE_QA_Reply.Status =" + status);
                }
                else
                {
                    strSqlBuilder.Append(" AND PE_QA_Reply.IsBest = 1");
                }
            }

            // Search types other than 1, 2 or 3 add no condition, and the keyword and date
            // arguments are then ignored.
            switch (searchType)
            {
                case 1:
                    // The keyword goes through DBHelper.FilterBadChar and is wrapped in % on both
                    // sides, so it matches anywhere in the reply content.
                    strSqlBuilder.Append(" AND PE_QA_Reply.Content LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;

                case 2:
                    // Either date may be empty: only an end date gives an upper bound, only a
                    // begin date a lower bound, both give a range, and neither adds nothing.
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // The end date is moved forward one day and compared with <, so
                            // replies posted at any time on the end day itself still match.
                            strSqlBuilder.Append(" AND ReplyTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(endDate))
                        {
                            strSqlBuilder.Append(" AND ReplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "'");
                        }
                        else
                        {
                            // Dates are parsed with DataConverter.CDate and rendered with
                            // ToShortDateString, so the SQL literal follows the current culture's
                            // short date format.
                            strSqlBuilder.Append(" AND ReplyTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "' AND ReplyTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    break;

                case 3:
                    // Type 3 reuses searchKeyword as an exact user name; an empty keyword adds no
                    // condition rather than matching blank names.
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        strSqlBuilder.Append(" AND PE_QA_Reply.UserName = '" + DBHelper.FilterBadChar(searchKeyword) + "'");
                    }
                    break;
            }
            #endregion

            string str = "PE_QA_Reply";
            // Category filtering needs the question's CategoryId, so the table expression becomes
            // an inner join and replies without a matching question drop out.
            if (!string.IsNullOrEmpty(categoryId))
            {
                str = "PE_QA_Reply INNER JOIN PE_QA_Question ON PE_QA_Reply.QuestionId=PE_QA_Question.QuestionId";
                strSqlBuilder.Append(" AND PE_QA_Question.CategoryId IN (" + DBHelper.ToValidId(categoryId) + ")");
            }

            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> replyList = new List<ReplyInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // The filter text assembled above is passed as one string for the procedure to apply,
            // and the table expression chosen above goes with it.
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strSqlBuilder.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, str);
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // ReplyFromrdr reads only reply columns, so the extra question columns from
                    // the join are ignored.
                    replyList.Add(ReplyFromrdr(reader));
                }
            }

            this.m_TotalOfReply = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyList;
        }

        /// <summary>
        /// 取得回复总数
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfReply()
        {
            // Returns the count stored by the most recent paged list on this instance, or 0 if
            // none has run yet.
            return this.m_TotalOfReply;
        }
        /// <summary>
        /// 取得回复总数
        /// </summary>
        /// <param name="status">状态 0：所有状态 1：待审核 2：正常 3：最佳答案</param>
        /// <returns></returns>
        public int GetTotalOfReply(int status)
        {
            // The status argument is not used; the count reflects whatever filter the preceding
            // GetList call applied.
            return this.m_TotalOfReply;
        }

        /// <summary>
        /// 取得回复总数
        /// </summary>
        /// <param name="questionId">问题ID</param>
        /// <param name="status">状态 0：所有状态 1：待审核 2：正常 3：最佳答案</param>
        /// <returns></returns>
        public int GetTotalOfReply(int questionId, int status)
        {
            // Neither argument is used; call the matching GetList overload first so the stored
            // total matches these filters.
            return this.m_TotalOfReply;
        }

        /// <summary>
        /// 取得回复总数
        /// </summary>
        /// <param name="questionId">问题ID</param>
        /// <param name="status">状态 0：所有状态 1：待审核 2：正常 3：最佳答案</param>
        /// <param name="searchType">搜索类型 1：关键字搜索 2：日期范围搜索：3：搜索指定用户发表的问题</param>
        /// <param name="searchKeyword">搜索关键字</param>
        /// <param name="beginDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public int GetTotalOfReply(int questionId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // None of the search arguments are used here; the value is whatever the last list
            // query on this instance recorded in m_TotalOfReply.
            return this.m_TotalOfReply;
        }

        #region Private Method

        /// <summary>
        /// 回复参数
        /// </summary>
        /// <param name="replyInfo">回复信息对象</param>
        /// <returns>回复参数信息组</returns>
        static private Parameters GetParameters(ReplyInfo replyInfo)
        {
            // Builds the full column set for the add and update procedures, with ReplyID first;
            // UserName is bound as AnsiString while the other text fields use DbType.String.
            Parameters paras = new Parameters();

            paras.AddInParameter("@ReplyID", DbType.Int32, replyInfo.ReplyID);
            paras.AddInParameter("@QuestionID", DbType.Int32, replyInfo.QuestionID);
            paras.AddInParameter("@UserName", DbType.AnsiString, replyInfo.UserName);
            paras.AddInParameter("@Content", DbType.String, replyInfo.Content);
            paras.AddInParameter("@IsBest", DbType.Boolean, replyInfo.IsBest);
            paras.AddInParameter("@IsAnonymity", DbType.Boolean, replyInfo.IsAnonymity);
            paras.AddInParameter("@IP", DbType.String, replyInfo.IP);
            paras.AddInParameter("@UpdateCount", DbType.Int32, replyInfo.UpdateCount);
            paras.AddInParameter("@ReplyTime", DbType.DateTime, replyInfo.ReplyTime);
            paras.AddInParameter("@UpdateTime", DbType.DateTime, replyInfo.UpdateTime);
            paras.AddInParameter("@Status", DbType.Int32, replyInfo.Status);
            paras.AddInParameter("@AgreeCount", DbType.Int32, replyInfo.AgreeCount);
            paras.AddInParameter("@OpposeCount", DbType.Int32, replyInfo.OpposeCount);
            paras.AddInParameter("@ReplyComment", DbType.String, replyInfo.ReplyComment);

            return paras;
        }

        /// <summary>
        /// 回复内容从rdr中读取出来放入ReplyInfo
        /// </summary>
        /// <param name="rdr">IDataReader</param>
        /// <returns>回复信息对象</returns>
        static private ReplyInfo ReplyFromrdr(NullableDataReader rdr)
        {
            // Maps one PE_QA_Reply row by column name into a new ReplyInfo; any query passed in
            // must return all fourteen columns read here.
            ReplyInfo replyInfo = new ReplyInfo();

            replyInfo.ReplyID = rdr.GetInt32("ReplyID");
            replyInfo.QuestionID = rdr.GetInt32("QuestionID");
            replyInfo.UserName = rdr.GetString("UserName");
            replyInfo.Content = rdr.GetString("Content");
            replyInfo.IsBest = rdr.GetBoolean("IsBest");
            replyInfo.IsAnonymity = rdr.GetBoolean("IsAnonymity");
            replyInfo.IP = rdr.GetString("IP");
            replyInfo.UpdateCount = rdr.GetInt32("UpdateCount");
            replyInfo.ReplyTime = rdr.GetDateTime("ReplyTime");
            replyInfo.UpdateTime = rdr.GetDateTime("UpdateTime");
            replyInfo.Status = rdr.GetInt32("Status");
            replyInfo.AgreeCount = rdr.GetInt32("AgreeCount");
            replyInfo.OpposeCount = rdr.GetInt32("OpposeCount");
            replyInfo.ReplyComment = rdr.GetString("ReplyComment");

            return replyInfo;
        }


        /// <summary>
        /// 根据问题Id获取最佳回复信息
        /// </summary>
        /// <param name="questionId">问题id</param>
        /// <returns>回复信息对象</returns>
        public DradeZo.SiteFactory.Model.QA.ReplyInfo GetBestReplyInfoByQuestionId(int questionId)
        {
            // If several replies to one question carry IsBest, only the first row returned is
            // used, and the query sets no order.
            string strSql = @"SELECT * FROM PE_QA_Reply WHERE QuestionId=@QuestionId AND IsBest=@Best";
            Parameters paras = new Parameters();
            paras.AddInParameter("@QuestionId", DbType.Int32, questionId);
            paras.AddInParameter("@Best", DbType.Boolean, true);
            ReplyInfo replyInfo = null;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, paras))
            {
                if (rdr.Read())
                {
                    replyInfo = ReplyFromrdr(rdr);
                }
                else
                {
                    // No best reply yields the same not-found ReplyInfo as the ID lookups, never
                    // null.
                    replyInfo = new ReplyInfo(true);
                }
            }
            return replyInfo;
        }
        
        /// <summary>
        /// 通过用户名获取回复列表
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">读取行数</param>
        /// <returns>回复信息对象集合</returns>
        public IList<ReplyInfo> GetReplyListByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            // The user name is passed through DBHelper.FilterBadChar and quoted into the filter,
            // and the join brings in the question so each reply can carry its question's Title.
            string strFilter = "PE_QA_Reply.UserName='" + DBHelper.FilterBadChar(userName) + "'";
            string tableName = "PE_QA_Reply INNER JOIN PE_QA_Question ON PE_QA_Reply.QuestionId=PE_QA_Question.QuestionId";

            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyInfo> replyList = new List<ReplyInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ReplyID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strFilter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, tableName);
            // As with the other lists, @Total receives the full match count for this user, later
            // exposed through GetTotalOfReply.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader reader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (reader.Read())
                {
                    // UserReplyFromrdr is used here rather than ReplyFromrdr because only this
                    // joined result set includes the Title column.
                    ReplyInfo replyInfo = UserReplyFromrdr(reader);
                    replyList.Add(replyInfo);
                }
            }

            // Read after the reader closes, for the same reason as in GetList, and it replaces any
            // earlier total on this instance.
            this.m_TotalOfReply = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyList;

        }

        /// <summary>
        /// 判断是否已经回复
        /// </summary>
        /// <param name="questionId">问题ID</param>
        /// <param name="userName">用户名</param>
        /// <returns>是否已经回复</returns>
        public bool GetReplyViewsByIDAndName(int questionId, string userName)
        {
            // Reports whether the user has already replied to the question: DBHelper.ExistsSql
            // turns the COUNT(*) result into a bool.
            Parameters paras = new Parameters();
            paras.AddInParameter("@QuestionID", DbType.Int32, questionId);
            paras.AddInParameter("@UserName", DbType.String, userName);

            string strSql = "SELECT COUNT(*) FROM PE_QA_Reply WHERE QuestionID = @QuestionID AND UserName = @UserName";

            return DBHelper.ExistsSql(strSql, paras);
        }

        /// <summary>
        /// 通过用户回复信息
        /// </summary>
        /// <param name="rdr">阅读器</param>
        /// <returns>回复信息对象</returns>
        private static ReplyInfo UserReplyFromrdr(NullableDataReader rdr)
        {
            // Same mapping as ReplyFromrdr plus Title, so it can only read rows from queries that
            // join PE_QA_Question.
            ReplyInfo replyInfo = new ReplyInfo();

            replyInfo.ReplyID = rdr.GetInt32("ReplyID");
            replyInfo.QuestionID = rdr.GetInt32("QuestionID");
            replyInfo.UserName = rdr.GetString("UserName");
            replyInfo.Content = rdr.GetString("Content");
            replyInfo.IsBest = rdr.GetBoolean("IsBest");
            replyInfo.IsAnonymity = rdr.GetBoolean("IsAnonymity");
            replyInfo.IP = rdr.GetString("IP");
            replyInfo.UpdateCount = rdr.GetInt32("UpdateCount");
            replyInfo.ReplyTime = rdr.GetDateTime("ReplyTime");
            replyInfo.UpdateTime = rdr.GetDateTime("UpdateTime");
            replyInfo.Status = rdr.GetInt32("Status");
            replyInfo.AgreeCount = rdr.GetInt32("AgreeCount");
            replyInfo.OpposeCount = rdr.GetInt32("OpposeCount");
            replyInfo.ReplyComment = rdr.GetString("ReplyComment");
            replyInfo.Title = rdr.GetString("Title");

            return replyInfo;
        }

        #endregion
    }
}
