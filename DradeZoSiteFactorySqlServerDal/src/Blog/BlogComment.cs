/*
 * Stores and queries blog comments in PE_BG_Comment as BlogCommentInfo objects. Add assigns the
 * next CommentID under a static lock, and the single lookup and the paged list share one row
 * mapper. Batch status changes and deletes work on ID lists passed through DBHelper.ToValidId.
 * GetCommentInfoList fills m_CountNumber from the procedure's @Total output and GetCountNumber
 * returns it, so the list call must come first on the same instance.
 */
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
    /// <summary>
    /// 数据访问类:BlogComment
    /// </summary>
    public class BlogComment : IBlogComment
    {
        /// <summary>
        /// Total from the last GetCommentInfoList call on this instance; it is 0 until then.
        /// </summary>
        private int m_CountNumber;

        /// <summary>
        /// Static, so all instances share it. Reading the maximum ID and inserting then happen as
        /// one step for every Add call within this process.
        /// </summary>
        private static readonly object s_AddLock = new object();

        /// <summary>
        /// 获得最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_BG_Comment", "CommentID");
        }

        #region - Function -

        /// <summary>
        /// 增加一条新日志评论
        /// </summary>
        /// <param name="bgCommentInfo"></param>
        /// <returns></returns>
        public bool Add(BlogCommentInfo bgCommentInfo)
        {
            string sql =
                "INSERT INTO PE_BG_Comment(CommentID, LogID, UserName, Nickname, Content, IP, CreateTime, UpdateTime, Status) VALUES (@CommentID, @LogID, @UserName, @Nickname, @Content, @IP, @CreateTime, @UpdateTime, @Status)";
            lock (s_AddLock)
            {
                // The ID is computed inside the lock and stored on the passed object. With a
                // highest CommentID of 99, the comment gets 100.
                bgCommentInfo.CommentID = GetMaxId() + 1;
                return DBHelper.ExecuteSql(sql, GetParameters(bgCommentInfo));
            }
        }

        /// <summary>
        /// 更新评论
        /// </summary>
        /// <param name="bgCommentInfo">BlogCommentInfo实体类</param>
        /// <returns></returns>
        public bool Update(BlogCommentInfo bgCommentInfo)
        {
            // GetParameters binds IP and CreateTime, but this statement does not name them, so
            // they keep the values stored at insert.
            string sql =
                "UPDATE PE_BG_Comment SET LogID = @LogID, UserName = @UserName, Nickname = @Nickname, Content = @Content, UpdateTime = @UpdateTime, Status = @Status WHERE CommentID = @CommentID";
            return DBHelper.ExecuteSql(sql, GetParameters(bgCommentInfo));
        }

        /// <summary>
        /// 将所有用户名为userName的博文评论中的用户名设为空
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns></returns>
        public bool UpdateUserName(string userName)
        {
            // Blanks the user name on every comment by that user while keeping the comments
            // themselves. No match changes nothing.
            const string sql = "UPDATE PE_BG_Comment SET UserName = '' WHERE UserName = @UserName";
            return DBHelper.ExecuteSql(sql, new Parameters("@UserName", DbType.String, userName));
        }

        private static Parameters GetParameters(BlogCommentInfo bgCommentInfo)
        {
            var parameter = new Parameters();
            parameter.AddInParameter("@CommentID", DbType.Int32, bgCommentInfo.CommentID);
            parameter.AddInParameter("@LogID", DbType.Int32, bgCommentInfo.LogID);
            parameter.AddInParameter("@UserName", DbType.String, bgCommentInfo.UserName);
            parameter.AddInParameter("@Content", DbType.String, bgCommentInfo.Content);
            parameter.AddInParameter("@IP", DbType.String, bgCommentInfo.IP);
            parameter.AddInParameter("@CreateTime", DbType.DateTime, bgCommentInfo.CreateTime);
            parameter.AddInParameter("@UpdateTime", DbType.DateTime, bgCommentInfo.UpdateTime);
            parameter.AddInParameter("@Status", DbType.Int32, bgCommentInfo.Status);
            parameter.AddInParameter("@Nickname", DbType.String, bgCommentInfo.Nickname);
            return parameter;
        }

        /// <summary>
        /// 批量改变评论状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        /// <returns></returns>
        public bool SetStatus(string id, int status)
        {
            // Follows the same batch pattern as Delete: every comment ID in the list gets the same
            // Status value.
            return
                DBHelper.ExecuteSql("UPDATE PE_BG_Comment SET Status = " + status +
                                    " WHERE CommentID IN (" + DBHelper.ToValidId(id) + ")");
        }

        /// <summary>
        /// 批量删除评论
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(string id)
        {
            string sql = "DELETE PE_BG_Comment WHERE CommentID IN (" + DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// 通过log删除对应的评论
        /// </summary>
        /// <param name="logID"></param>
        /// <returns></returns>
        public bool DeleteByLogID(string logID)
        {
            // Removes all comments whose LogID is in the list, so the comments of several logs go
            // in one statement.
            return DBHelper.ExecuteSql("DELETE PE_BG_Comment WHERE LogID IN (" + DBHelper.ToValidId(logID) + ")");
        }


        /// <summary>
        /// 通过id得到评论实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BlogCommentInfo GetCommentInfoById(int id)
        {
            // This initial object is always replaced, either by the mapped row or by a
            // BlogCommentInfo built with the flag true when no comment has that ID.
            var info = new BlogCommentInfo();
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_Comment WHERE CommentID=@CommentID", new Parameters("@CommentID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    info = NullableDataReader(rdr);
                }
                else
                {
                    info = new BlogCommentInfo(true);
                }
            }
            return info;
        }

        /// <summary>
        /// Maps one full comment row. UpdateTime is read with GetNullableDateTime, unlike
        /// CreateTime, so a NULL in that column is accepted.
        /// </summary>
        private static BlogCommentInfo NullableDataReader(NullableDataReader rdr)
        {
            var info = new BlogCommentInfo();
            info.CommentID = rdr.GetInt32("CommentID");
            info.LogID = rdr.GetInt32("LogID");
            info.UserName = rdr.GetString("UserName");
            info.Content = rdr.GetString("Content");
            info.IP = rdr.GetString("IP");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.UpdateTime = rdr.GetNullableDateTime("UpdateTime");
            info.Status = rdr.GetInt32("Status");
            info.Nickname = rdr.GetString("Nickname");
            return info;
        }

        /// <summary>
        /// 获得评论数据列表
        /// </summary>
        public IList<BlogCommentInfo> GetCommentInfoList(int startRowIndexId, int maxNumberRows, int status,string keyword, int listType)
        {
            var db = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase();
            IList<BlogCommentInfo> blogCommentInfoList = new List<BlogCommentInfo>();
            var dbc = db.GetStoredProcCommand("PR_Common_GetList");

            var filter = new System.Text.StringBuilder();
            filter.Append(" 1=1 ");
            // status 1 adds Status = 0 and status 2 adds Status = 1; any other value adds no
            // status condition. The leading 1=1 lets every added clause begin with AND.
            switch (status)
            {
                case 1:
                    filter.Append(" AND Status = 0 ");
                    break;
                case 2:
                    filter.Append(" AND Status = 1 ");
                    break;
            }

            // The keyword is always filtered and quote-doubled here, even when listType adds no
            // keyword clause.
            keyword = EscapeLiteral(DBHelper.FilterBadChar(keyword));
            string tableName = "PE_BG_Comment C";
            // listType 1 to 3 match Nickname, an exact IP or Content. 4 matches the title of the
            // comment's log and swaps in a join with PE_BG_Log. For example, status 2, listType 1
            // and keyword ann give the filter 1=1 AND Status = 1 AND Nickname LIKE '%ann%'.
            switch (listType)
            {
                case 1:
                    filter.Append(" AND Nickname LIKE '%" + keyword + "%' ");
                    break;
                case 2:
                    filter.Append(" AND IP ='" + keyword + "' ");
                    break;
                case 3:
                    filter.Append(" AND Content LIKE '%" + keyword + "%' ");
                    break;
                case 4:
                    filter.Append(" AND L.Title LIKE '%" + keyword + "%' ");
                    tableName = "PE_BG_Comment C Inner Join PE_BG_Log L ON C.LogId = L.LogId";
                    break;
            }


            db.AddInParameter(dbc, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbc, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbc, "@SortColumn", DbType.String, "CommentID");
            // C.* limits the selected columns to comment columns even when the log table is
            // joined, which is what the full-row mapper expects. Every tableName value declares
            // the alias C.
            db.AddInParameter(dbc, "@StrColumn", DbType.String, "C.*");
            db.AddInParameter(dbc, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbc, "@Filter", DbType.String, filter.ToString());
            db.AddInParameter(dbc, "@TableName", DbType.String, tableName);
            db.AddOutParameter(dbc, "@Total", DbType.Int32, 0);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbc)))
            {
                while (rdr.Read())
                {
                    blogCommentInfoList.Add(NullableDataReader(rdr));
                }
            }
            // Read after the reader is closed, because output parameters are filled only then.
            m_CountNumber = (int)db.GetParameterValue(dbc, "@Total");
            return blogCommentInfoList;
        }

        /// <summary>
        /// Doubles single quotes for use inside SQL literals; null or empty input comes back
        /// unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return string.IsNullOrEmpty(value) ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 返回数据列表记录总数(要调用顺序执行，不可在GetCommentInfoList方法前调用)
        /// </summary>
        /// <returns></returns>
        public int GetCountNumber()
        {
            // Returns the count saved by the latest GetCommentInfoList on this instance.
            return m_CountNumber;
        }

        #endregion
    }
}
