/*
 * Manages blog tags in PE_BG_Tag and their use counts in QuoteTimes. Tags are created with the
 * next TagID from GetMaxId, found by name with Exists or ExistsTag, and renamed or counted up.
 * They are listed by popularity, by a blog's logs through PE_BG_TagRelationship, or page by page
 * through PR_Common_GetList. The paged list stores its @Total output in m_CountNumber for
 * GetCountNumber, so that list call must come first on the same instance.
 */
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.Model.Blog;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
    /// <summary>
    /// 数据访问类:BlogTag
    /// </summary>
    public class BlogTag : IBlogTag
    {
        /// <summary>
        /// Total from the last GetTagList call on this instance; 0 before any.
        /// </summary>
        private int m_CountNumber;

        /// <summary>
        /// 获得最大ID
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_BG_Tag", "TagID");
        }

        #region - Function -

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public bool Add(string tagName)
        {
            // A tag added here starts with QuoteTimes 0, and its name passes through
            // DBHelper.FilterBadChar. The ID is the current maximum plus one.
            const string sql = "INSERT INTO PE_BG_Tag(TagID, TagName, QuoteTimes) VALUES (@TagID, @TagName, 0)";
            var parameter = new Parameters();
            parameter.AddInParameter("@TagID", DbType.Int32, GetMaxId() + 1);
            parameter.AddInParameter("@TagName", DbType.String, DBHelper.FilterBadChar(tagName));
            return DBHelper.ExecuteSql(sql, parameter);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int AddTag(string tagName)
        {
            // Unlike Add, the name is bound as given and QuoteTimes starts at 1. The method
            // returns the new TagID, for example 8 when the highest is 7, or 0 when
            // DBHelper.ExecuteSql reports failure.
            var tagid = GetMaxId() + 1;
            const string sql = "INSERT INTO PE_BG_Tag(TagID, TagName, QuoteTimes) VALUES (@TagID,@TagName,@QuoteTimes)";
            var parameter = new Parameters();
            parameter.AddInParameter("@TagID", DbType.Int32, tagid);
            parameter.AddInParameter("@TagName", DbType.String, tagName);
            parameter.AddInParameter("@QuoteTimes", DbType.Int32, 1);
            return DBHelper.ExecuteSql(sql, parameter) ? tagid : 0;
        }

        /// <summary>
        /// 根据标签名判断标签是否存在
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public bool Exists(string tagName)
        {
            var parameter = new Parameters();
            parameter.AddInParameter("@TagName", DbType.String, tagName);
            const string sql =
                "SELECT COUNT(*) FROM PE_BG_Tag WHERE TagName = @TagName";

            // Answers through a COUNT query run by DBHelper.ExistsSql.
            return DBHelper.ExistsSql(sql,parameter);
        }

        /// <summary>
        /// 根据标签名判断标签是否存在
        /// </summary>
        /// <param name="tagName"></param>
        /// <returns></returns>
        public int ExistsTag(string tagName)
        {
            var parameter = new Parameters();
            parameter.AddInParameter("@TagName", DbType.String, tagName);
            // TOP 1 returns a single TagID even if several tags share the name. DataConverter.CLng
            // converts the scalar before it is returned.
            const string sql =
                "SELECT TOP 1 TagID FROM PE_BG_Tag WHERE TagName = @TagName";
            return
                DataConverter.CLng(DBHelper.ExecuteScalarSql(sql, parameter));
        }


        /// <summary>
        /// 修改tag标签名
        /// </summary>
        /// <returns></returns>
        public bool Update(int id, string tagName)
        {
            // Renames by ID; QuoteTimes is untouched.
            const string sql = "UPDATE PE_BG_Tag SET TagName = @TagName WHERE TagID = @TagID";
            var parameter = new Parameters();
            parameter.AddInParameter("@TagID", DbType.Int32, id);
            parameter.AddInParameter("@TagName", DbType.String, tagName);
            return DBHelper.ExecuteSql(sql, parameter);
        }

        /// <summary>
        /// 修改tag标签名和tag被引用次数
        /// </summary>
        /// <returns></returns>
        public bool Update(int id, string tagName, int quoteTimes)
        {
            // Sets name and count together, overwriting QuoteTimes with the given value rather
            // than adding to it.
            const string sql = "UPDATE PE_BG_Tag SET TagName = @TagName, QuoteTimes = @QuoteTimes WHERE TagID = @TagID";
            var parameter = new Parameters();
            parameter.AddInParameter("@TagID", DbType.Int32, id);
            parameter.AddInParameter("@QuoteTimes", DbType.Int32, quoteTimes);
            parameter.AddInParameter("@TagName", DbType.String, tagName);
            return DBHelper.ExecuteSql(sql, parameter);
        }

        /// <summary>
        /// 修改tag标签的被引用次数
        /// </summary>
        /// <returns></returns>
        public bool UpdateQuote(string tagName)
        {
            // Increments in SQL rather than reading the count and writing it back, and applies to
            // every tag with that name. An unknown name changes no row.
            const string sql = "UPDATE PE_BG_Tag SET QuoteTimes = QuoteTimes + 1 WHERE TagName = @TagName";
            return DBHelper.ExecuteSql(sql, new Parameters("@TagName", DbType.String, tagName));
        }

        /// <summary>
        /// 删除标签
        /// </summary>
        /// <returns></returns>
        public bool Delete(string id)
        {
            // Deletes every tag whose ID is in the list produced by DBHelper.ToValidId.
            return
                DBHelper.ExecuteSql("DELETE PE_BG_Tag WHERE TagID IN (" + DBHelper.ToValidId(id) +
                                    ")");
        }

        /// <summary>
        /// 前100排行的标签
        /// </summary>
        /// <returns></returns>
        public IList<BlogTagInfo> GetHotTagList()
        {
            IList<BlogTagInfo> ipi = new List<BlogTagInfo>();
            // Returns at most 100 names, most-quoted first; only TagName is filled in each result.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT TOP 100 TagName FROM PE_BG_Tag ORDER BY QuoteTimes DESC"))
            {
                while (rdr.Read())
                {
                    var info = new BlogTagInfo();
                    info.TagName = rdr.GetString("TagName");
                    ipi.Add(info);
                }
            }
            return ipi;
        }

        /// <summary>
        /// 用户最近使用过的标签
        /// </summary>
        /// <returns></returns>
        public IList<BlogTagInfo> GetUserTagList(int blogId)
        {
            // Lists distinct tag names over all logs of the blog. Both joins are LEFT JOINs, so a
            // log with no tags still produces a row with a NULL TagName, and DISTINCT reduces
            // those rows to one entry.
            const string sql = "SELECT DISTINCT T.TagName " +
                               " from PE_BG_Log L" +
                               " LEFT JOIN PE_BG_TagRelationship TR ON L.LogID = TR.LogID" +
                               " LEFT JOIN PE_BG_Tag T ON T.TagID = TR.TagID" +
                               " WHERE L.BlogID = @BlogID";

            IList<BlogTagInfo> ipi = new List<BlogTagInfo>();
            using (var rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@BlogID", DbType.Int32, blogId)))
            {
                while (rdr.Read())
                {
                    var blogTagInfo = new BlogTagInfo {TagName = rdr.GetString("TagName")};
                    ipi.Add(blogTagInfo);
                }
            }
            return ipi;
        }

        /// <summary>
        /// 获得标签数据列表
        /// </summary>
        public IList<BlogTagInfo> GetTagList(int startRowIndexId, int maxNumberRows, string keyword, int listType)
        {
            var db = DatabaseFactory.CreateDatabase();
            var dbc = db.GetStoredProcCommand("PR_Common_GetList");
            IList<BlogTagInfo> blogTagInfoList = new List<BlogTagInfo>();

            var filter = "";
            // listType 1 matches names containing the keyword, filtered and quote-doubled. 2
            // matches the TagID given by DBHelper.ToNumber of the keyword. Other values leave the
            // filter empty. The keyword is cleaned only in case 1.
            switch (listType)
            {
                case 1:
                    filter = " TagName LIKE '%" + EscapeLiteral(DBHelper.FilterBadChar(keyword)) + "%'";
                    break;
                case 2:
                    filter = " TagID =" + DBHelper.ToNumber(keyword);
                    break;
            }

            db.AddInParameter(dbc, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbc, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbc, "@SortColumn", DbType.String, "TagID");
            db.AddInParameter(dbc, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbc, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbc, "@Filter", DbType.String, filter);
            db.AddInParameter(dbc, "@TableName", DbType.String, "PE_BG_Tag");
            db.AddOutParameter(dbc, "@Total", DbType.Int32, 0);
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbc)))
            {
                while (rdr.Read())
                {
                    blogTagInfoList.Add(NullableDataReader(rdr));
                }
            }
            // Read after the reader closes, when the output parameter has been filled.
            m_CountNumber = (int)db.GetParameterValue(dbc, "@Total");
            return blogTagInfoList;
        }

        /// <summary>
        /// Maps TagID, TagName and QuoteTimes. GetTagList selects all columns, so each of them is
        /// present.
        /// </summary>
        private static BlogTagInfo NullableDataReader(NullableDataReader rdr)
        {
            var info = new BlogTagInfo();
            info.TagID = rdr.GetInt32("TagID");
            info.TagName = rdr.GetString("TagName");
            info.QuoteTimes = rdr.GetInt32("QuoteTimes");
            return info;
        }

        /// <summary>
        /// Doubles single quotes; null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return string.IsNullOrEmpty(value) ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 返回数据列表记录总数(要调用顺序执行，不可在GetTagList方法前调用)
        /// </summary>
        /// <returns></returns>
        public int GetCountNumber()
        {
            // Returns the count from the most recent GetTagList on this instance.
            return m_CountNumber;
        }

        #endregion
    }
}
