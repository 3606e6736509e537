/*
 * Reads and writes question-and-answer reply comments in the PE_QA_Comment table of SQL Server.
 * Single-row inserts, updates, deletes and status changes go through DBHelper with named
 * parameters. Every paged list builds a filter string and calls the PR_Common_GetList stored
 * procedure through an Enterprise Library Database. Each list call stores the procedure's @Total
 * output in an instance field, and the GetTotalOfReplyComment overloads only return that field, so
 * a caller must run a list method on the same instance before asking for the total. Rows become
 * ReplyCommentInfo objects through one shared mapping method.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DradeZo.Framework.Common;

using DradeZo.SiteFactory.Model.QA;
using DradeZo.SiteFactory.IDal.QA;
namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// SQLSERVER回复评论
    /// </summary>
	public class ReplyComment : IReplyComment
	{
        /// <summary>
        /// Row count reported by the last paged list call on this instance. It stays 0 until a list
        /// runs, and every later list call overwrites it, whatever its filter.
        /// </summary>
        int m_TotalOfReplyComment = 0;
        /// <summary>
        /// Makes the adds of this process run one at a time, so two adds cannot read the same
        /// largest CommentID.
        /// </summary>
        private static readonly object s_AddLock = new object();
        /// <summary>
        /// Asks DBHelper for the largest CommentID in PE_QA_Comment. Add uses it, inside its lock,
        /// to number new rows.
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_QA_Comment", "CommentID");
        }//End GetMaxID

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="replyCommentInfo">回复评论实体</param>
        /// <returns>布尔值</returns>
        public bool Add(ReplyCommentInfo replyCommentInfo)
        {
            // Reading the maximum and inserting must happen as one step. Without the lock, two
            // calls could both read the same maximum and try to insert the same CommentID. The
            // lock is static, so it covers every instance in this process but not other processes.
            lock (s_AddLock)
            {
                // A positive id supplied by the caller is kept, while zero or a negative id means
                // the id is numbered here. For example, if the largest CommentID is 41 the new row
                // gets 42, and the entity itself is updated so the caller sees the id.
                if (replyCommentInfo.CommentID <= 0)
                {
                    replyCommentInfo.CommentID = GetMaxId() + 1;
                }
                string strSql = @"INSERT INTO PE_QA_Comment(CommentId,ReplyId,UserName,Content,IP,CreateTime,UpdateTime,Status)
                                VALUES(@CommentId,@ReplyId,@UserName,@Content,@IP,@CreateTime,@UpdateTime,@Status)";
                // All eight columns come from GetParameters, so the entity must carry every value,
                // including both timestamps and the status.
                return DBHelper.ExecuteSql(strSql, GetParameters(replyCommentInfo));
            }
        }//End Add

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="replyCommentInfo">回复评论实体</param>
        /// <returns>布尔值</returns>
        public bool Update(ReplyCommentInfo replyCommentInfo)
        {
            // Only content, status and update time change; ReplyId, UserName, IP and CreateTime
            // keep their stored values.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CommentID", DbType.Int32, replyCommentInfo.CommentID);
            parameters.AddInParameter("@Content", DbType.String, replyCommentInfo.Content);
            parameters.AddInParameter("@Status", DbType.Int32, replyCommentInfo.Status);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, replyCommentInfo.UpdateTime);
            string strSql = @"UPDATE PE_QA_Comment SET Content=@Content,UpdateTime=@UpdateTime,Status=@Status
                                WHERE CommentId=@CommentID";
            return DBHelper.ExecuteSql(strSql, parameters);
        }//End Update

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id">ID值</param>
        /// <returns>布尔值</returns>
        public bool Delete(int id)
        {
            // Removes one row of PE_QA_Comment by id; no other table is touched here.
            string strSql = @"DELETE FROM PE_QA_Comment WHERE CommentID = @CommentID";
            Parameters parameters = new Parameters("@CommentID", DbType.Int32, id);
            return DBHelper.ExecuteSql(strSql, parameters);
        }//End Delete

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="arrayId">ID值集合</param>
        /// <returns>布尔值</returns>
        public bool Delete(string arrayId)
        {
            // arrayId, a list of ids such as "3,7,9", passes through DBHelper.ToValidId and is
            // placed inside IN(...) as SQL text, so this statement runs without parameters.
            string strSql = @"DELETE FROM PE_QA_Comment WHERE CommentID IN(" + DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExecuteSql(strSql);

        }//End Delete

        /// <summary>
        /// 获取回复评论ID集合
        /// </summary>
        /// <param name="replyId">回复评论IDS</param>
        /// <returns>回复评论IDS</returns>
        public string GetReplyCommentId(string replyId)
        {
            StringBuilder sb = new StringBuilder();
            // Finds the comments that belong to the given reply ids; the ids pass through
            // DBHelper.ToValidId and are placed inline in IN(...).
            string strSql = @"SELECT CommentID FROM PE_QA_Comment WHERE ReplyID IN(" + DBHelper.ToValidId(replyId) + ")";
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(strSql))
            {
                // Each CommentID is added to the builder through StringHelper.AppendString. With
                // no matching rows nothing is appended and an empty string is returned.
                while (reader.Read())
                {
                    StringHelper.AppendString(sb, reader.GetInt32("CommentID").ToString());
                }
            }
            return sb.ToString();
        }//End GetReplyCommentId

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="id">id</param>
        /// <param name="status">状态</param>
        /// <returns>bool值</returns>
        public bool Review(int id, int status)
        {
            // Changes only the Status column of one comment, leaving content and timestamps
            // untouched.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CommentID", DbType.Int32, id);
            parameters.AddInParameter("@Status", DbType.Int32, status);
            string strSql = @"UPDATE PE_QA_Comment SET Status=@Status WHERE  CommentID=@CommentID";
            return DBHelper.ExecuteSql(strSql, parameters);
        }//End Review

        /// <summary>
        /// 审核
        /// </summary>
        /// <param name="arrayId">回复评论IDS</param>
        /// <param name="status">状态</param>
        /// <returns>bool值</returns>
        public bool Review(string arrayId, int status)
        {
            // Status stays a parameter while the id list is inlined, so one statement updates
            // every listed comment at once.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Status", DbType.Int32, status);
            string strSql = @"UPDATE PE_QA_Comment SET Status=@Status WHERE  CommentID IN(" + DBHelper.ToValidId(arrayId) + ")";
            return DBHelper.ExecuteSql(strSql, parameters);
        }//End Review


        /// <summary>
        /// 得到回复评论实体
        /// </summary>
        /// <param name="id">回复评论ID</param>
        /// <returns></returns>
        public ReplyCommentInfo GetReplyCommentById(int id)
        {
            ReplyCommentInfo replyCommentInfo = new ReplyCommentInfo();
            // SELECT * returns every column that ReplyCommentFromrdr reads by name.
            string strSql = @"SELECT * FROM PE_QA_Comment WHERE CommentID=@CommentID";
            Parameters parameters = new Parameters("@CommentID", DbType.Int32, id);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {
                if (rdr.Read())
                {
                    replyCommentInfo = ReplyCommentFromrdr(rdr);
                }
                else
                {
                    // No row with this id: an entity built with the true argument is returned
                    // instead of null, so callers always get an object.
                    replyCommentInfo = new ReplyCommentInfo(true);
                }
            }
            return replyCommentInfo;
        }//End GetReplyCommentById

        /// <summary>
        /// 得到评论分页列表
        /// </summary>
        /// <param name="startRowIndexId">起始ID</param>
        /// <param name="maxNumberRows">最大条数</param>
        /// <returns>评论泛型列表</returns>
        public IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // The parameterless CreateDatabase uses the default database from the application's
            // Enterprise Library configuration.
            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyCommentInfo> replyCommentList = new List<ReplyCommentInfo>();
            // PR_Common_GetList receives the table, columns, sort and filter as values. Here that
            // means all columns of PE_QA_Comment, highest CommentID first, with an empty filter.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Comment");
            // @Total is an output parameter; its value is copied into m_TotalOfReplyComment after
            // the rows are read.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            // Every row is mapped by ReplyCommentFromrdr, which needs all of its columns; the "*"
            // column list makes sure they are selected.
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    replyCommentList.Add(ReplyCommentFromrdr(rdr));
                }
            }
            // Output parameters are filled only once the command's data reader is closed, so the
            // total is read after the using block disposes the reader.
            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyCommentList;
        }//End 

        /// <summary>
        /// 得到评论分页列表
        /// </summary>
        /// <param name="startRowIndexId">起始ID</param>
        /// <param name="maxNumberRows">最大条数</param>
        /// <param name="status">评论状态</param>
        /// <returns>评论泛型列表</returns>
        public IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int status)
        {
            StringBuilder strWhere = new StringBuilder();
            // Status 0 adds no condition and leaves an empty filter, as in the unfiltered
            // overload. Any other value becomes text such as " Status =2".
            if (status != 0)
            {
                strWhere.Append(" Status =" + status);
            }

            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyCommentInfo> replyCommentList = new List<ReplyCommentInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strWhere.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Comment");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    replyCommentList.Add(ReplyCommentFromrdr(rdr));
                }
            }
            // Overwrites the shared total with the count for this status filter.
            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyCommentList;
        }//End

        /// <summary>
        /// 获取评论分页列表
        /// </summary>
        /// <param name="startRowIndexId">起始ID</param>
        /// <param name="maxNumberRows">最大条数</param>
        /// <param name="replyId">回复评论分类ID</param>
        /// <param name="status">回复评论状态</param>
        /// <returns>评论泛型列表</returns>
        public IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, int status)
        {
            StringBuilder strWhere = new StringBuilder();
            // A reply id of 0 means all replies.
            if (replyId != 0)
            {
                strWhere.Append(" ReplyID =" + replyId);
            }
            // The AND is added only after a reply condition, and the status branch or the 1 = 1
            // branch then always completes it, so the filter never ends in a bare AND. For replyId
            // 5 and status 0 the filter is " ReplyID =5 AND  1 = 1 ", and for replyId 0 and status
            // 2 it is " Status =2".
            if (strWhere.Length > 0)
            {
                strWhere.Append(" AND ");
            }
            if (status != 0)
            {
                strWhere.Append(" Status =" + status);
            }
            else
            {
                strWhere.Append(" 1 = 1 ");
            }

            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyCommentInfo> replyCommentList = new List<ReplyCommentInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strWhere.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Comment");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    replyCommentList.Add(ReplyCommentFromrdr(rdr));
                }
            }
            // Overwrites the shared total with the count for this reply and status filter.
            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyCommentList;
        }//End

        /// <summary>
        /// 获取评论分页列表
        /// </summary>
        /// <param name="startRowIndexId">起始ID</param>
        /// <param name="maxNumberRows">最大条数</param>
        /// <param name="replyId">回复评论ID</param>
        /// <param name="categoryId">问答分类</param>
        /// <param name="status">状态</param>
        /// <param name="searchType">搜索类型</param>
        /// <param name="searchKeyword">搜索关键字</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>评论泛型列表</returns>
        public IList<ReplyCommentInfo> GetList(int startRowIndexId, int maxNumberRows, int replyId, string categoryId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            StringBuilder strWhere = new StringBuilder();
            // Starting with 1=1 lets every later condition begin with AND, whichever of them
            // apply.
            strWhere.Append("1=1");
            if (replyId != 0)
            {
                strWhere.Append(" AND PE_QA_Comment.ReplyID =" + replyId);
            }
            // Only positive statuses filter; 0 and negative values list comments of every status.
            if (status > 0)
            {
                strWhere.Append(" AND PE_QA_Comment.Status =" + status);
            }
            // searchType sets what the keyword or dates mean: 1 searches content, 2 bounds
            // CreateTime by the date strings, and 3 matches one user name exactly. Any other value
            // adds no search condition.
            switch (searchType)
            {
                case 1:
                    // The keyword passes through DBHelper.FilterBadChar before it is placed inside
                    // the quoted LIKE pattern, which matches it anywhere in Content.
                    strWhere.Append(" AND PE_QA_Comment.Content LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                    break;
                case 2:
                    // With only an end date, the bound is CreateTime before the day after it, so
                    // the whole end day is included. With only a begin date, the bound is
                    // CreateTime on or after that day; with both dates, both bounds apply, and
                    // with neither, nothing is added. Dates are parsed by DataConverter.CDate and
                    // written back with ToShortDateString in the current culture's format.
                    if (string.IsNullOrEmpty(beginDate))
                    {
                        if (!string.IsNullOrEmpty(endDate))
                        {
                            strWhere.Append(" AND PE_QA_Comment.CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                        }
                    }
                    else if (string.IsNullOrEmpty(endDate))
                    {
                        strWhere.Append(" AND PE_QA_Comment.CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "'");
                    }
                    else
                    {
                        strWhere.Append(" AND PE_QA_Comment.CreateTime >='" + DataConverter.CDate(beginDate).ToShortDateString() + "' AND CreateTime <'" + DataConverter.CDate(endDate).AddDays(1).ToShortDateString() + "'");
                    }
                    break;
                case 3:
                    // An empty keyword adds no condition here, whereas content search always adds
                    // its LIKE.
                    if (!string.IsNullOrEmpty(searchKeyword))
                    {
                        strWhere.Append(" AND PE_QA_Comment.UserName = '" + DBHelper.FilterBadChar(searchKeyword) + "'");
                    }
                    break;
            }
            string tableName = "PE_QA_Comment";
            // A category filter keeps only comments whose reply belongs to a question in the given
            // categories. It goes from comment to reply to question through nested IN subqueries,
            // and the category ids pass through DBHelper.ToValidId.
            if (!string.IsNullOrEmpty(categoryId))
            {
                strWhere.Append(" AND PE_QA_Comment.ReplyId IN(SELECT ReplyId FROM PE_QA_Reply WHERE QuestionId IN(SELECT QuestionId FROM PE_QA_Question WHERE CategoryID IN (" + DBHelper.ToValidId(categoryId) + ")))");
                tableName = "PE_QA_Comment";
            }
            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyCommentInfo> replyCommentList = new List<ReplyCommentInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strWhere.ToString());
            database.AddInParameter(dbCommand, "@TableName", DbType.String, tableName);
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    replyCommentList.Add(ReplyCommentFromrdr(rdr));
                }
            }
            // Overwrites the shared total with the count for this combined filter.
            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyCommentList;
        }//End
        /// <summary>
        /// 得到回复评论实体总数
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfReplyComment()
        {
            // Returns the total stored by the latest list call on this instance rather than
            // running a new count; it is 0 if no list has run yet.
            return m_TotalOfReplyComment;
        }//End GetTotalOfReplyComment

        /// <summary>
        /// 得到回复评论实体总数
        /// </summary>
        /// <param name="status">状态</param>
        /// <returns>总条数</returns>
        public int GetTotalOfReplyComment(int status)
        {
            // The status argument is not read; the result matches this status only if the last
            // list call on this instance used the same status.
            return m_TotalOfReplyComment;
        }//End GetTotalOfReplyComment

        /// <summary>
        /// 得到回复评论实体总数
        /// </summary>
        /// <param name="replyId">回复ID</param>
        /// <param name="status">回复评论状态</param>
        /// <returns>总条数</returns>
        public int GetTotalOfReplyComment(int replyId, int status)
        {
            // Neither argument is read; the result is whatever total the last list call stored.
            return m_TotalOfReplyComment;
        }//End

        /// <summary>
        /// 得到回复评论实体总数
        /// </summary>
        /// <param name="replyId">回复ID</param>
        /// <param name="status">状态</param>
        /// <param name="searchType">搜索类型</param>
        /// <param name="searchKeyword">搜索关键字</param>
        /// <param name="beginDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>总条数</returns>
        public int GetTotalOfReplyComment(int replyId, int status, int searchType, string searchKeyword, string beginDate, string endDate)
        {
            // None of the arguments are read; the result is whatever total the last list call
            // stored.
            return m_TotalOfReplyComment;
        }//End

        /// <summary>
        /// 通用方法获取参数
        /// </summary>
        /// <param name="replyCommentInfo">评论实体</param>
        /// <returns>参数集合</returns>
        private static Parameters GetParameters(ReplyCommentInfo replyCommentInfo)
        {
            // The parameter names match the INSERT in Add. UserName is sent as a non-Unicode
            // string (AnsiString), unlike Content and IP.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@CommentID", DbType.Int32, replyCommentInfo.CommentID);
            parameters.AddInParameter("@ReplyID", DbType.Int32, replyCommentInfo.ReplyID);
            parameters.AddInParameter("@UserName", DbType.AnsiString, replyCommentInfo.UserName);
            parameters.AddInParameter("@Content", DbType.String, replyCommentInfo.Content);
            parameters.AddInParameter("@IP", DbType.String, replyCommentInfo.IP);
            parameters.AddInParameter("@CreateTime", DbType.DateTime, replyCommentInfo.CreateTime);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, replyCommentInfo.UpdateTime);
            parameters.AddInParameter("@Status", DbType.Int32, replyCommentInfo.Status);
            return parameters;
        }//End

        /// <summary>
        /// 回复评论实体赋值方法
        /// </summary>
        /// <param name="rdr">读取器</param>
        /// <returns>返回评论实体类</returns>
        private static ReplyCommentInfo ReplyCommentFromrdr(NullableDataReader rdr)
        {
            // Reads columns by name, so the result set must include all eight. The SELECT *
            // queries and the "*" column list of the paged calls provide them.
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
        }//End


        #region 前台方法

        /// <summary>
        /// 删除用户评论
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="commentId">评论ID</param>
        /// <returns>布尔值</returns>
        public bool DeleteByUserName(string userName, int commentId)
        {
            // The row is removed only when both the user name and the id match, so a user name
            // cannot reach another user's comment by id.
            string strSql = @"DELETE FROM PE_QA_Comment WHERE UserName=@UserName AND CommentId=@CommentId";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@UserName", DbType.String, userName);
            parameters.AddInParameter("@CommentId", DbType.Int32, commentId);
            return DBHelper.ExecuteSql(strSql, parameters);
        }//End

        /// <summary>
        /// 修改用户评论
        /// </summary>
        /// <param name="commentInfo">评论实体</param>
        /// <returns>布尔值</returns>
        public bool UpdateByUserName(ReplyCommentInfo commentInfo)
        {
            // Like Update, but keyed on the user name as well as the id, and it also rewrites IP;
            // status is left as stored.
            string strSql = @"UPDATE PE_QA_Comment SET Content=@Content,IP=@IP,UpdateTime=@UpdateTime
                            WHERE UserName=@UserName AND CommentId=@CommentId";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Content", DbType.String, commentInfo.Content);
            parameters.AddInParameter("@Ip", DbType.String, commentInfo.IP);
            parameters.AddInParameter("@UpdateTime", DbType.DateTime, commentInfo.UpdateTime);
            parameters.AddInParameter("@UserName", DbType.String, commentInfo.UserName);
            parameters.AddInParameter("@CommentId", DbType.Int32, commentInfo.CommentID);
            return DBHelper.ExecuteSql(strSql, parameters);
        }//End

        /// <summary>
        /// 获取用户评论实体
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="commentId">评论ID</param>
        /// <returns>评论实体</returns>
        public ReplyCommentInfo GetReplyCommentByUserName(string userName, int commentId)
        {
            string strSql = @"SELECT * FROM PE_QA_Comment WHERE UserName=@UserName AND CommentId=@CommentId";
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@UserName", DbType.String, userName);
            parameters.AddInParameter("@CommentId", DbType.Int32, commentId);
            ReplyCommentInfo replyCommentInfo = new ReplyCommentInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parameters))
            {

                // As in GetReplyCommentById, a missing comment or one owned by another user
                // returns an entity built with true rather than null.
                if (rdr.Read())
                {
                    replyCommentInfo = ReplyCommentFromrdr(rdr);
                }
                else
                {
                    replyCommentInfo = new ReplyCommentInfo(true);
                }
            }
            return replyCommentInfo;
        }//End

        /// <summary>
        /// 获取用户评论分页列表
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="startRowIndexId">起始ID</param>
        /// <param name="maxNumberRows">获取最大条数</param>
        /// <returns>用户评论泛型列表</returns>
        public IList<ReplyCommentInfo> GetReplyCommentListByUserName(string userName, int startRowIndexId, int maxNumberRows)
        {
            // The user name is put into the filter as quoted text, so it is first passed through
            // DBHelper.FilterBadChar.
            userName = DBHelper.FilterBadChar(userName);
            string strWhere = "UserName='" + userName + "'";

            Database database = DatabaseFactory.CreateDatabase();
            IList<ReplyCommentInfo> replyCommentList = new List<ReplyCommentInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "CommentID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strWhere);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Comment");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    replyCommentList.Add(ReplyCommentFromrdr(rdr));
                }
            }
            // This also overwrites the shared total, so GetTotalOfReplyComment called afterwards
            // reports this user's count.
            m_TotalOfReplyComment = (int)database.GetParameterValue(dbCommand, "@Total");
            return replyCommentList;
        }//End
        #endregion
    }
}
