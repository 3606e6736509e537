/*
 * Stores and reads the links between tags and blog posts in PE_BG_TagRelationship, one row per
 * TagID/LogID pair. Add, Exists and the two Delete overloads each send one statement through
 * DBHelper. GetList joins the links to PE_BG_Tag so callers also get each tag's name.
 */
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
    /// <summary>
    /// 标签关系操作类
    /// </summary>
    public class TagRelationship : ITagRelationship
    {
        #region 增加一条记录
        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Add(int tagID, int logID)
        {
            // Nothing here looks for an existing pair before inserting; Exists tests that same
            // TagID/LogID pair with the same two parameters.
            string strSql = "INSERT INTO PE_BG_TagRelationship(TagID, LogID) VALUES (@TagID,@LogID)";
            Parameters parms = new Parameters();
            parms.AddInParameter("@TagID", DbType.Int32, tagID);
            parms.AddInParameter("@LogID", DbType.Int32, logID);
            return DBHelper.ExecuteSql(strSql, parms);
        }
        #endregion
        #region 检查某标签是否已存在于某文章中
        /// <summary>
        /// 检查某标签是否已存在于某文章中
        /// </summary>
        public bool Exists(int tagID, int logID)
        {
            // The COUNT(*) scalar is handed to DBHelper.ExistsSql, which turns it into the
            // returned bool.
            string strSql = "SELECT COUNT(*) FROM PE_BG_TagRelationship WHERE LogID = @LogID AND TagID = @TagID  ";
            Parameters parms = new Parameters();
            parms.AddInParameter("@TagID", DbType.Int32, tagID);
            parms.AddInParameter("@LogID", DbType.Int32, logID);
            return DBHelper.ExistsSql(strSql, parms);
        }
        #endregion
        #region 删除标签关系（多条）
        /// <summary>
        /// 删除标签关系（多条）
        /// </summary>
        public bool Delete(string logID)
        {
            // The logID text goes through DBHelper.ToValidId and becomes the IN list, so one call
            // removes every tag link of each post listed.
            string strSql = "DELETE PE_BG_TagRelationship WHERE LogID IN (" + DBHelper.ToValidId(logID) + ")";
            return DBHelper.ExecuteSql(strSql);
        }
        #endregion
        #region 删除标签关系
        /// <summary>
        /// 删除标签关系
        /// </summary>
        public bool Delete(int tagID, int logID)
        {
            // Removes only the one link where both the post and the tag match; the post's other
            // tags stay.
            string strSql = "DELETE PE_BG_TagRelationship WHERE LogID = @LogID AND TagID = @TagID";
            Parameters parms = new Parameters();
            parms.AddInParameter("@LogID", DbType.Int32, logID);
            parms.AddInParameter("@TagID", DbType.Int32, tagID);
            return DBHelper.ExecuteSql(strSql, parms);
        }
        #endregion
        #region 获取一篇文章所有标签（表格集合）
        /// <summary>
        /// 获取一篇文章所有标签（表格集合）
        /// </summary>
        public DataTable GetList(int logID)
        {
            // The inner join leaves out relationship rows whose TagID has no row in PE_BG_Tag.
            // Each returned row has the relationship columns plus TagName.
            string strSql = "SELECT TR.*,T.TagName FROM PE_BG_TagRelationship TR INNER JOIN PE_BG_Tag T ON TR.TagID = T.TagID WHERE TR.LogID = @LogID";
            Parameters parms = new Parameters("@LogID", DbType.Int32, logID);
            // Tables[0] holds the single result set of this one SELECT.
            return DBHelper.ExecuteDataSetSql(strSql,parms).Tables[0];
        }
        #endregion
    }
}
