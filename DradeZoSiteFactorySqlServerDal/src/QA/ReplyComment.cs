/*
 * Reads and writes rows of the PE_QA_Comment table, where each row is tied to a ReplyID.
 * Single-row work goes through the DBHelper and Parameters helpers with parameterized SQL. Paged
 * lists run the PR_Common_GetList stored procedure with a text filter built here, map each row
 * through ReplyCommentFromrdr, and keep the procedure's @Total output in an instance field. The
 * GetTotalOfReplyComment overloads only hand back that stored value, so they must be called after
 * a list method on the same instance. Add gives a new row the next CommentID after the current
 * largest one, under a static lock.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.IDal.QA;
namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// One instance carries the total from its latest paged query. A list call and the total call
    /// that follows must therefore use the same instance. Two list calls running at once on a
    /// shared instance overwrite each other's total.
    /// </summary>
    public class ReplyComment : IReplyComment
    {
        #region IReplyComment 成员
        private int m_TotalOfReplyComment;
        /// <summary>
        /// Makes the adds of this process run one at a time, so two adds cannot read the same
        /// largest CommentID.
        /// </summary>
        private static readonly object s_AddLock = new object();
        /// <summary>
        /// Returns the largest CommentID now in the table. Add uses it to derive the next key, so
        /// it is read inside the add lock.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_QA_Comment", "CommentID");
        }
        /// <summary>
        /// 添加
        /// </summary>
        public bool Add(ReplyCommentInfo replyCommentInfo)
        {
            // The read of the largest id and the insert happen together inside the lock. Without
            // the lock, two adds in this process could both read 41 and both try to insert 42.
            lock (s_AddLock)
            {
                // A caller-supplied positive CommentID is kept as given. Zero or a negative value
                // means the key should be generated here, for example a largest existing id of 41
                // gives 42. The generated id is written back onto the passed object, so the caller
                // can read it after the call.
                if (replyCommentInfo.CommentID <= 0)
                {
                    replyCommentInfo.CommentID = GetMaxId() + 1;
                }
                string sql =
                   @"INSERT INTO PE_QA_Comment(CommentId,ReplyId,UserName,Content,IP,CreateTime,UpdateTime,Status)
                                VALUES(@CommentId,@ReplyId,@UserName,@Content,@IP,@CreateTime,@UpdateTime,@Status)";
                // The id, reply, user, content, IP, both times and status all come from
                // GetParameters, which binds every column named in the insert.
                return DBHelper.ExecuteSql(sql, GetParameters(replyCommentInfo));
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        public bool Update(ReplyCommentInfo replyCommentInfo)
        {
            // Only Content, Status and UpdateTime are changed. ReplyID, UserName, IP and
            // CreateTime of the row stay as stored, whatever values the passed object holds.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CommentID", DbType.Int32, replyCommentInfo.CommentID);
            parameters.AddInParameter("@Content", DbType.String, replyCommentInfo.Content);
            parameters.AddInParameter("@Status", DbType.Int32, replyCommentInfo.Status);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, replyCommentInfo.UpdateTime);

            string sql =
               @"UPDATE PE_QA_Comment SET Content=@Content,UpdateTime=@UpdateTime,Status=@Status
                                WHERE CommentId=@CommentID";
            // Returns the helper's success flag. A CommentID that matches no row changes nothing.
            return DBHelper.ExecuteSql(sql, parameters);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(int id)
        {
            string sql = "DELETE FROM PE_QA_Comment WHERE CommentID = @CommentID";
            Parameters parameters = new Parameters("@CommentID", DbType.Int32, id);
            return DBHelper.ExecuteSql(sql, parameters);
        }
        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(string arrayId)
        {
            // The comma-separated id list is passed through DBHelper.ToValidId and placed in the
            // IN list as text, so the whole batch is removed by one statement.
            return DBHelper.ExecuteSql("DELETE FROM PE_QA_Comment WHERE CommentID IN(" + DBHelper.ToValidId(arrayId) + ")");
        }
        /// <summary>
        /// 获取回复列表下的点评ID
        /// </summary>
        /// <param name="replyId">回复列表ID</param>
        /// <returns>点评ID</returns>
        public string GetReplyCommentId(string replyId)
        {
            StringBuilder sb = new StringBuilder();
            // Selects the ids of comments belonging to any of the given reply ids, with the list
            // passed through ToValidId before it is placed in the IN clause.
            string sql = "SELECT CommentID FROM PE_QA_Comment WHERE ReplyID IN(" + DBHelper.ToValidId(replyId) + ")";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    // Each id is added through StringHelper.AppendString, so the result is the ids
                    // joined the way that helper joins them. When no row matches, the builder
                    // stays empty.
                    StringHelper.AppendString(sb, rdr.GetInt32("CommentID").ToString());
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// 审核点评
        /// </summary>
        public bool Review(int id, int status)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CommentID", DbType.Int32, id);
            parameters.AddInParameter("@Status", DbType.Int32, status);
            // Only the status of one comment is set, and the other columns are untouched.
            string sql = "UPDATE PE_QA_Comment SET Status=@Status WHERE  CommentID=@CommentID";
            return DBHelper.ExecuteSql(sql, parameters);
        }
        /// <summary>
        /// 批量审核点评
        /// </summary>
        public bool Review(string arrayId, int status)
        {
            // Only the status is bound as a parameter. The id list is inserted as text after
            // ToValidId, so one statement sets the same status on every listed comment.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Status", DbType.Int32, status);
            string sql = "UPDATE PE_QA_Comment SET Status=@Status WHERE  CommentID IN(" + DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExecuteSql(sql, parameters);
        }
       /// <summary>
        /// 返回一个实体对象
       /// </summary>
        public ReplyCommentInfo GetReplyCommentById(int id)
        {
            ReplyCommentInfo _replyCommentInfo = new ReplyCommentInfo();
            // Binds the id as a parameter and reads at most the first row, since CommentID is the
            // lookup key.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_QA_Comment WHERE CommentID=@CommentID", new Parameters("@CommentID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    _replyCommentInfo = ReplyCommentFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the method returns an object built with the true
                    // constructor argument instead of null. Callers always receive a non-null
                    // object and must tell the two cases apart from that object.
                    _replyCommentInfo = new ReplyCommentInfo(true);
                }
            }

            return _replyCommentInfo;
        }
        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        public System.Collections.Generic.IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // A new Enterprise Library Database is created from the configured default connection
            // on each call. The same procedure call pattern repeats in every list method below.
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            System.Collections.Generic.IList<ReplyCommentInfo> objList = new System.Collections.Generic.List<ReplyCommentInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            // StartRows and PageSize select the page, and rows are sorted by CommentID descending,
            // so the newest ids come first.
            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            // An empty filter string asks the procedure for the whole table with no condition.
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_QA_Comment");
            // Total is an output parameter through which the procedure reports the count of
            // matching rows, not just the rows on this page.
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);


            // Each row is read through NullableDataReader and mapped by ReplyCommentFromrdr. The
            // using block closes the reader before @Total is read.
            using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dataReader.Read())
                {
                    objList.Add(ReplyCommentFromrdr(dataReader));
                }
            }

            // With SqlClient, output parameter values are filled in only once the data reader is
            // closed. Reading @Total inside the using block would therefore not give the count.
            // The cast assumes the procedure sets it, since a DBNull value would fail the cast.
            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return objList;
        }
        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        public System.Collections.Generic.IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            StringBuilder filters = new StringBuilder();
            // A status of 0 adds no condition and lists every status. Any other value filters on
            // it, so status 2 gives the filter " Status =2".
            if (status != 0)
            {
                filters.Append(" Status =" + status);
            }
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            System.Collections.Generic.IList<ReplyCommentInfo> objList = new System.Collections.Generic.List<ReplyCommentInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, filters.ToString());
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_QA_Comment");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);

            using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dataReader.Read())
                {
                    objList.Add(ReplyCommentFromrdr(dataReader));
                }
            }

            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return objList;
        }
        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        public System.Collections.Generic.IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, int status)
        {
            StringBuilder filters = new StringBuilder();
            // The filter is joined from two optional parts. With replyId 5 and status 0 the result
            // is " ReplyID =5 AND  1 = 1 ", and with replyId 0 and status 3 it is " Status =3".
            if (replyId != 0)
            {
                filters.Append(" ReplyID =" + replyId);
            }
            // The AND is added only when the reply condition is present. The status part that
            // follows always writes something, either the status test or the always-true 1 = 1, so
            // the AND never dangles.
            if (filters.Length > 0)
            {
                filters.Append(" AND ");
            }
            if (status != 0)
            {
                filters.Append(" Status =" + status);
            }
            else
            {
                filters.Append(" 1 = 1 ");
            }
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            System.Collections.Generic.IList<ReplyCommentInfo> objList = new System.Collections.Generic.List<ReplyCommentInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, filters.ToString());
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_QA_Comment");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);

            using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dataReader.Read())
                {
                    objList.Add(ReplyCommentFromrdr(dataReader));
                }
            }

            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return objList;
        }
        /// <summary>
        /// 返回一个实体列表
        /// </summary>
        public System.Collections.Generic.IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // The filter starts with the always-true 1=1, so every optional condition below can
            // simply begin with AND.
            StringBuilder filters = new StringBuilder("1=1");
            if (replyId != 0)
            {
                filters.Append(" AND PE_QA_Comment.ReplyID =" + replyId);
            }
            // Unlike the shorter overloads, only a positive status filters here, so negative
            // values also list every status.
            if (status > 0)
            {
                filters.Append(" AND PE_QA_Comment.Status =" + status);
            }
            #region 根据查询类型设置过滤条件
            switch (searchType)
            {
                case 1: //查询内容
                    // Case 1 matches the keyword anywhere in Content. The keyword is escaped by
                    // ToSqlLiteralText because it is placed inside a quoted literal. An empty
                    // keyword gives LIKE '%%', which matches any non-null content.
                    filters.Append(" AND PE_QA_Comment.Content LIKE '%" + ToSqlLiteralText(searchKeyword) + "%'");
                    break;
                case 2: //按日期
                    // Case 2 filters on CreateTime by date. With only an end date, rows before the
                    // day after it are kept.
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            // The end date is moved forward one day and compared with strict
                            // less-than. Rows created at any time on the end day itself still
                            // match, while the first moment of the next day does not.
                            filters.Append(" AND PE_QA_Comment.CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(endDate))
                        {
                            // With only a begin date, rows from the start of that day onward are
                            // kept.
                            filters.Append(" AND PE_QA_Comment.CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "'");
                        }
                        else
                        {
                            // With both dates, the begin bound is inclusive and the end bound is
                            // the day after the end date, exclusive, as above.
                            filters.Append(" AND PE_QA_Comment.CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "' AND CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    break;
                case 3: //提问者
                    // Case 3 filters on an exact UserName, but only when a keyword is given. An
                    // empty keyword adds no condition.
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        filters.Append(" AND PE_QA_Comment.UserName = '" + ToSqlLiteralText(searchKeyword) + "'");
                    }
                    break;
                // Any other search type, such as 0, adds no search condition.
                default:
                    break;
            }
            #endregion
            string tableName="PE_QA_Comment";
            if (!string.IsNullOrEmpty(categoryId))
            {
                tableName = "PE_QA_Comment";
                // Keeps only comments whose reply belongs to a question in one of the listed
                // categories. The nesting goes from comment to reply through ReplyId, and from
                // reply to question through QuestionId. The category list passes through ToValidId
                // first.
                filters.Append(" AND PE_QA_Comment.ReplyId IN(SELECT ReplyId FROM PE_QA_Reply WHERE QuestionId IN(SELECT QuestionId FROM PE_QA_Question WHERE CategoryID IN (" + DBHelper.ToValidId(categoryId) + ")))");
            }
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            System.Collections.Generic.IList<ReplyCommentInfo> objList = new System.Collections.Generic.List<ReplyCommentInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, filters.ToString());
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, tableName);
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);

            using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dataReader.Read())
                {
                    objList.Add(ReplyCommentFromrdr(dataReader));
                }
            }

            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return objList;
        }
        /// <summary>
        /// 取得点评总数
        /// </summary>
        public int GetTotalOfReplyComment()
        {
            // Returns the count stored by the most recent list call on this instance, regardless
            // of filters.
            return m_TotalOfReplyComment;
        }
        /// <summary>
        /// 取得点评总数
        /// </summary>
        public int GetTotalOfReplyComment(int status)
        {
            // The status argument does not change the result. It returns whatever total the last
            // list call stored.
            return m_TotalOfReplyComment;
        }
        /// <summary>
        /// 取得点评总数
        /// </summary>
        public int GetTotalOfReplyComment(int replyId, int status)
        {
            // The arguments do not change the result. The caller must have just run the list with
            // the same replyId and status for the number to match.
            return m_TotalOfReplyComment;
        }
        /// <summary>
        /// 取得回复点评总数
        /// </summary>
        /// <param name="searchType">查找类型:0为全部查找，1提问内容，2按日期，3提问者</param>
        /// <param name="searchKeyword">查找的内容</param>
        /// <param name="beginDate">搜索日期大于此值的</param>
        /// <param name="endDate">搜索日期小于此值的</param>
        /// <returns>回复点评总数</returns>
        public int GetTotalOfReplyComment(int replyId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // Returns the stored total from the last list call. To get a count for these search
            // arguments, call the matching GetList overload with them first.
            return m_TotalOfReplyComment;
        }
        /// <summary>
        /// 获取参数列表
        /// </summary>
        private static Parameters GetParameters(ReplyCommentInfo replyCommentInfo)
        {
            // Builds the full parameter set that Add's insert needs, one entry per column.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CommentID", DbType.Int32, replyCommentInfo.CommentID);
            parameters.AddInParameter("@ReplyID", DbType.Int32, replyCommentInfo.ReplyID);
            // UserName is bound as a non-Unicode AnsiString here, while the member methods below
            // bind it as String.
            parameters.AddInParameter("@UserName", DbType.AnsiString, replyCommentInfo.UserName);
            parameters.AddInParameter("@Content", DbType.String, replyCommentInfo.Content);
            parameters.AddInParameter("@IP", DbType.String, replyCommentInfo.IP);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, replyCommentInfo.CreateTime);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, replyCommentInfo.UpdateTime);
            parameters.AddInParameter("@Status", DbType.Int32, replyCommentInfo.Status);
            return parameters;
        }
        /// <summary>
        /// 转换为可放入SQL字符串常量中的文本
        /// </summary>
        private static string ToSqlLiteralText(string value)
        {
            // Passes the value through DBHelper.FilterBadChar first, then doubles each single
            // quote so the text cannot close the literal it is placed in. For example, it's
            // becomes it''s. A null or empty result is returned as it is, without calling Replace.
            string filtered = DBHelper.FilterBadChar(value);
            return string.IsNullOrEmpty(filtered) ? filtered : filtered.Replace("'", "''");
        }
        /// <summary>
        /// 把记录转换成实体
        /// </summary>
        private static ReplyCommentInfo ReplyCommentFromrdr(NullableDataReader rdr)
        {
            // Maps one current row to a new entity by column name. Every list method uses it for
            // each row, and both single lookups use it for the row they found. Any query passed to
            // it must return all eight columns.
            ReplyCommentInfo replyCommentInfo = new ReplyCommentInfo();
            replyCommentInfo.CommentID = rdr.GetInt32("CommentID");
            replyCommentInfo.ReplyID = rdr.GetInt32("ReplyID");
            replyCommentInfo.UserName = rdr.GetString("UserName");
            replyCommentInfo.Content = rdr.GetString("Content");
            replyCommentInfo.IP = rdr.GetString("IP");
            replyCommentInfo.CreateTime = rdr.GetDateTime("CreateTime");
            replyCommentInfo.UpdateTime = rdr.GetDateTime("UpdateTime");
            replyCommentInfo.Status = rdr.GetInt32("Status");
            return replyCommentInfo;
        }
        #endregion

        #region 前台使用的方法
        /// <summary>
        /// 删除会员自己发送的点评
        /// </summary>
        public bool DeleteByUserName(string userName, int commentId)
        {
            // The row is deleted only when both the user name and the id match, so a member can
            // remove only comments stored under their own name. No match deletes nothing.
            string sql = "DELETE FROM PE_QA_Comment WHERE UserName=@UserName AND CommentId=@CommentId";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@UserName", DbType.String, userName);
            parameters.AddInParameter("@CommentId", DbType.Int32, commentId);
            return DBHelper.ExecuteSql(sql, parameters);
        }
        /// <summary>
        /// 修改会员的点评
        /// </summary>
        public bool UpdateByUserName(ReplyCommentInfo commentInfo)
        {
            // Like Update, this requires both the owner's name and the id to match. It changes the
            // content, IP and update time but leaves Status and CreateTime as they are.
            string sql = @"UPDATE PE_QA_Comment SET Content=@Content,IP=@IP,UpdateTime=@UpdateTime
                            WHERE UserName=@UserName AND CommentId=@CommentId";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Content", DbType.String, commentInfo.Content);
            parameters.AddInParameter("@Ip", DbType.String, commentInfo.IP);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, commentInfo.UpdateTime);
            parameters.AddInParameter("@UserName", DbType.String, commentInfo.UserName);
            parameters.AddInParameter("@CommentId", DbType.Int32, commentInfo.CommentID);
            return DBHelper.ExecuteSql(sql, parameters);
        }
        /// <summary>
        /// 通过会员获取点评信息
        /// </summary>
        public ReplyCommentInfo GetReplyCommentByUserName(string userName, int commentId)
        {
            // The lookup requires the id to belong to the given user. When the id exists under
            // another name, no row is found.
            string sql = "SELECT * FROM PE_QA_Comment WHERE UserName=@UserName AND CommentId=@CommentId";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@UserName", DbType.String, userName);
            parameters.AddInParameter("@CommentId", DbType.Int32, commentId);
            ReplyCommentInfo _replyCommentInfo = new ReplyCommentInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                if (rdr.Read())
                {
                    _replyCommentInfo = ReplyCommentFromrdr(rdr);
                }
                else
                {
                    // When there is no match, including an id owned by someone else, it returns
                    // the same non-null object built with the true argument as
                    // GetReplyCommentById.
                    _replyCommentInfo = new ReplyCommentInfo(true);
                }
            }

            return _replyCommentInfo;
        }
        /// <summary>
        ///会员点评列表
        /// </summary>
        public System.Collections.Generic.IList<ReplyCommentInfo> GetReplyCommentListByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            // The name is escaped and placed in a quoted filter string, because the procedure
            // takes its filter as text, not as a bound parameter.
            userName = ToSqlLiteralText(userName);
            string filters = "UserName='" + userName + "'";
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            System.Collections.Generic.IList<ReplyCommentInfo> objList = new System.Collections.Generic.List<ReplyCommentInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");

            database.AddInParameter(dbCommand, "@StartRows", System.Data.DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", System.Data.DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", System.Data.DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", System.Data.DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", System.Data.DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", System.Data.DbType.String, filters);
            database.AddInParameter(dbCommand, "@TableName", System.Data.DbType.String, "PE_QA_Comment");
            database.AddOutParameter(dbCommand, "@Total", System.Data.DbType.Int32, maxNumberRows);

            using (NullableDataReader dataReader = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (dataReader.Read())
                {
                    objList.Add(ReplyCommentFromrdr(dataReader));
                }
            }

            // Like the GetList overloads, this stores the member's match count, so a following
            // GetTotalOfReplyComment call returns the count for this member.
            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return objList;
        }

        #endregion

    }
}
