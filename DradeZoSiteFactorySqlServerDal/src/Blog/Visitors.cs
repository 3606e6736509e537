/*
 * Reads and writes blog visit records in PE_BG_Visitor. Each record has a numeric ID, is tied to a
 * blog by BlogID and to a visitor by VisitorName. Add takes each new row's ID from GetMaxId, while
 * Exists and Update match on the same BlogID/VisitorName pair. GetVisitorInfoList pages through
 * the table with the PR_Common_GetList stored procedure and keeps the procedure's total in an
 * instance field, which GetCountNumber returns afterwards. The single-row read and the list read
 * both turn rows into VisitorInfo through one private helper.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using DradeZo.Framework.Database;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.Model.Blog;
namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
    /// <summary>
    /// 访客操作类
    /// </summary>
    public class Visitors : IVisitor
    {
        /// <summary>
        /// Total reported by the last GetVisitorInfoList call on this instance; it stays 0 until
        /// that method has run.
        /// </summary>
        private int m_CountNumber;
        #region 增加一条访问记录
        /// <summary>
        /// 增加一条访问记录
        /// </summary>
        public bool Add(VisitorInfo visitorInfo)
        {
            string strSql = "INSERT INTO PE_BG_Visitor(ID,BlogID,VisitorName,VisitTime) VALUES (@ID,@BlogID,@VisitorName,@VisitTime)";
            Parameters parms = new Parameters();
            // The ID column is given explicitly in the INSERT; for example, a current maximum of
            // 57 gives the new row ID 58.
            int maxID = GetMaxId() + 1;  //ID等于MaxId + 1
            parms.AddInParameter("@ID", DbType.Int32, maxID);
            parms.AddInParameter("@BlogID", DbType.Int32, visitorInfo.BlogID);
            parms.AddInParameter("@VisitorName", DbType.String, visitorInfo.VisitorName);
            parms.AddInParameter("@VisitTime", DbType.DateTime, visitorInfo.VisitTime);
            return DBHelper.ExecuteSql(strSql, parms);
        }
        #endregion
        #region 更新一条访问记录
        /// <summary>
        /// 更新一条访问记录
        /// </summary>
        public bool Update(int blogID, string userName)
        {
            // Only VisitTime changes, and it takes the application's current local time rather
            // than a value from the caller. Every row with this BlogID and VisitorName is updated.
            string strSql = "UPDATE PE_BG_Visitor SET VisitTime = @VisitTime WHERE BlogID = @BlogID AND VisitorName = @VisitorName";
            Parameters parms = new Parameters();
            parms.AddInParameter("@BlogID", DbType.Int32, blogID);
            parms.AddInParameter("@VisitorName", DbType.String, userName);
            parms.AddInParameter("@VisitTime", DbType.DateTime, DateTime.Now);
            return DBHelper.ExecuteSql(strSql, parms);
        }
        #endregion
        #region 删除访问记录（多条）
        /// <summary>
        /// 删除访问记录（多条）
        /// </summary>
        public bool Delete(string id)
        {
            // The id text goes through DBHelper.ToValidId and becomes the IN list, so several
            // visit records can be deleted in one statement.
            string strSql = "DELETE PE_BG_Visitor WHERE ID IN (" + DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(strSql);
        }
        #endregion
        #region 按日志ID删除其访问记录（多条）
        /// <summary>
        /// 按日志ID删除其访问记录（多条）
        /// </summary>
        public bool DeleteByBlogID(string blogID)
        {
            // Same IN-list pattern as Delete(string), but matched on BlogID, so all visits to each
            // listed blog are removed.
            string strSql = "DELETE PE_BG_Visitor WHERE BlogID IN (" + DBHelper.ToValidId(blogID) + ")";
            return DBHelper.ExecuteSql(strSql);
        }
        #endregion
        #region 是否已存在某用户的访问记录
        /// <summary>
        /// 是否已存在某用户的访问记录
        /// </summary>
        public bool Exists(int blogID, string userName)
        {
            // Matches the same BlogID and VisitorName pair that Update rewrites, here under the
            // parameter name @UserName.
            string strSql = "SELECT COUNT(*) FROM PE_BG_Visitor WHERE BlogID = @BlogID AND VisitorName = @UserName";
            Parameters parms = new Parameters();
            parms.AddInParameter("@BlogID", DbType.Int32, blogID);
            parms.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExistsSql(strSql, parms);
        }
        #endregion
        #region 查询访问记录
        /// <summary>
        /// 查询访问记录
        /// </summary>
        public VisitorInfo GetVisitorInfoById(int id)
        {
            string strSql = "SELECT * FROM PE_BG_Visitor WHERE ID=@ID";
            Parameters parms = new Parameters("@ID", DbType.Int32, id);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parms))
            {
                // When no row has this ID, a VisitorInfo built with the constructor argument true
                // is returned instead of null, so callers get an object either way.
                return rdr.Read() ? NullableDataReader(rdr) : new VisitorInfo(true);
            }
        }
        #endregion
        #region 获取访问记录（分页）
        /// <summary>
        /// 获取访问记录（分页）
        /// </summary>
        public IList<VisitorInfo> GetVisitorInfoList(int startRowIndexId, int maxNumberRows, string keyword, int listType)
        {
            // CreateDatabase with no name uses the default database configured for the Enterprise
            // Library data block.
            Database database = DatabaseFactory.CreateDatabase();
            IList<VisitorInfo> visitorList = new List<VisitorInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Rows come back with all columns, ordered by ID descending (newest ID first);
            // @StartRows and @PageSize choose the page.
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_BG_Visitor");
            // The filter stays empty for any listType other than 1 or 2, and an empty filter is
            // passed to the procedure unchanged.
            string strWhere = "";
            if (!string.IsNullOrEmpty(keyword))
            {
                keyword = DBHelper.FilterBadChar(keyword);
            }
            switch (listType)
            {
                case 1:
                    // The keyword is put through DBHelper.ToNumber before it is appended as the
                    // BlogID value.
                    strWhere = " BlogID = " + DBHelper.ToNumber(keyword);
                    break;
                case 2:
                    // Single quotes are doubled and a null keyword becomes empty text. The keyword
                    // ann gives " VisitorName LIKE '%ann%'", and an empty keyword gives '%%',
                    // which matches every non-null name.
                    strWhere = " VisitorName LIKE '%" + (keyword == null ? string.Empty : keyword.Replace("'", "''")) + "%'";
                    break;
            }
            database.AddInParameter(dbCommand, "@Filter", DbType.String, strWhere);
            // The procedure fills @Total, which is read only after the reader below has been
            // closed.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    visitorList.Add(NullableDataReader(rdr));
                }
            }
            // This read comes after the using block because ADO.NET fills output parameters only
            // once the data reader is closed. Reading it inside the loop would not see the total.
            m_CountNumber = (int)database.GetParameterValue(dbCommand, "@Total");
            return visitorList;
        }
        #endregion
        #region 转化实体
        /// <summary>
        /// Turns the current reader row into a VisitorInfo. The caller must already have called
        /// Read, and the row must have ID, BlogID, VisitorName and VisitTime columns.
        /// </summary>
        private static VisitorInfo NullableDataReader(NullableDataReader rdr)
        {
            VisitorInfo visitorInfo = new VisitorInfo();
            visitorInfo.ID = rdr.GetInt32("ID");
            visitorInfo.BlogID = rdr.GetInt32("BlogID");
            visitorInfo.VisitorName = rdr.GetString("VisitorName");
            visitorInfo.VisitTime = rdr.GetDateTime("VisitTime");
            return visitorInfo;
        }
        #endregion
        #region 参数赋值
        /// <summary>
        /// Builds parameters for all four columns, named as in Add's INSERT. The ID comes from the
        /// entity instead of from GetMaxId.
        /// </summary>
        private static Parameters GetParameters(VisitorInfo visitorInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, visitorInfo.ID);
            parms.AddInParameter("@BlogID", DbType.Int32, visitorInfo.BlogID);
            parms.AddInParameter("@VisitorName", DbType.String, visitorInfo.VisitorName);
            parms.AddInParameter("@VisitTime", DbType.DateTime, visitorInfo.VisitTime);
            return parms;
        }
        #endregion
        /// <summary>
        /// 获得数据总数(直接获取当前查询到的记录数量),请在调用GetVisitorInfoList后使用
        /// </summary>
        public int GetCountNumber()
        {
            // Returns whatever the latest GetVisitorInfoList on this instance stored; calling it
            // earlier, or on another instance, gives 0.
            return m_CountNumber;
        }
        public int GetMaxId()
        {
            // DBHelper looks up the maximum of the ID column; Add adds one to this value.
            return DBHelper.GetMaxId("PE_BG_Visitor", "ID");
        }
        /// <summary>
        /// 删除访问记录
        /// </summary>
        /// <param name="id">访问记录ID</param>
        public bool Delete(int id, int blogID)
        {
            // Both ID and BlogID must match, so an ID that belongs to a different blog deletes
            // nothing.
            string strSql = "DELETE PE_BG_Visitor WHERE ID = @ID AND BlogID = @BlogID";
            Parameters parms = new Parameters();
            parms.AddInParameter("@ID", DbType.Int32, id);
            parms.AddInParameter("@BlogID", DbType.Int32, blogID);
            return DBHelper.ExecuteSql(strSql, parms);
        }
    }
}
