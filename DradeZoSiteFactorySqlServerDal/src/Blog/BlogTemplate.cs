/*
 * Stores and reads blog page templates in the PE_BG_Template table, through DBHelper calls and,
 * for paging, an Enterprise Library stored procedure. Rows become BlogTemplateInfo objects through
 * one of two mappers. TemplateFromrdr needs every template column, while InfoFromrdr needs only
 * the three columns of the per-user lookup. Add and Update both send all fields through
 * GetParameters, and Add first assigns the next TemplateID itself. GetList keeps the procedure's
 * total row count in an instance field, so GetTotalOfTemplate reports that total only after
 * GetList has run on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DradeZo.Framework.Database;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Model.Blog;
using DradeZo.SiteFactory.Model;


namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
    public class BlogTemplate : IBlogTemplate
    {
        /// <summary>
        /// Total row count from the most recent GetList call on this instance; it stays zero until
        /// GetList runs.
        /// </summary>
        private int m_TotalOfTemplate;


        public int GetMaxId()
        {
            // Highest TemplateID as returned by DBHelper.GetMaxId; Add uses it plus one as the
            // next key.
            return DBHelper.GetMaxId("PE_BG_Template", "TemplateID");
        }

        public bool Add(BlogTemplateInfo templateInfo)
        {
            string CmdText = @"INSERT INTO PE_BG_Template 
                            ( 
                              TemplateID,
                              CategoryID,
                              TemplateName,
                              CreateTime,
                              Author,Remark,
                              IndexTemplate,
                              LogTemplate,
                              LogContentTemplate,
                              CategoryTemplate,
                              CommentTemplate,
                              VisitorTemplate,
                              TemplateImage,
                              UserInfoTemplate
                            ) 
                              VALUES 
                           (
                              @TemplateID, 
                              @CategoryID,
                              @TemplateName,
                              @CreateTime,
                              @Author,
                              @Remark,
                              @IndexTemplate,
                              @LogTemplate,
                              @LogContentTemplate,
                              @CategoryTemplate,
                              @CommentTemplate,
                              @VisitorTemplate,
                              @TemplateImage,
                              @UserInfoTemplate
                           )";

            // The key is computed here rather than by the database and is written back into the
            // caller's object, so after Add the caller holds the new id; for example, a highest id
            // of 7 gives 8.
            templateInfo.TemplateID = GetMaxId() + 1;

            Parameters parms = GetParameters(templateInfo);
            return DBHelper.ExecuteSql(CmdText, parms);

        }

        /// <summary>
        /// Overwrites the editable columns of the row matching TemplateID; CreateTime, Author and
        /// IsDefault are not in the SET list, so they keep their stored values.
        /// </summary>
        public bool Update(BlogTemplateInfo templateInfo)
        {
            string CmdText = @"UPDATE PE_BG_Template 
                              SET 
                              CategoryID=@CategoryID,
                              TemplateName=@TemplateName,
                              Remark=@Remark,
                              IndexTemplate=@IndexTemplate,
                              LogTemplate=@LogTemplate,
                              LogContentTemplate=@LogContentTemplate,
                              CategoryTemplate=@CategoryTemplate,
                              CommentTemplate=@CommentTemplate,
                              VisitorTemplate=@VisitorTemplate,
                              TemplateImage=@TemplateImage,
                              UserInfoTemplate=@UserInfoTemplate 
                              WHERE 
                              TemplateID = @TemplateID ";

            Parameters parms = GetParameters(templateInfo);
            return DBHelper.ExecuteSql(CmdText, parms);
        }

        /// <summary>
        /// id may hold several ids for the IN clause; it passes through DBHelper.ToValidId before
        /// it is joined into the SQL.
        /// </summary>
        public bool Delete(string id)
        {
            return DBHelper.ExecuteSql("Delete From PE_BG_Template where TemplateID IN (" + DBHelper.ToValidId(id) + ")");
        }

        public bool SetDefault(string id)
        {
            // Two statements run in one batch. The first clears IsDefault on every row and the
            // second sets it on the given id, so only that id stays marked. If the id matches no
            // row, no template is default afterwards.
            string CmdText = "Update PE_BG_Template Set IsDefault = 0 Update PE_BG_Template Set IsDefault = 1 where TemplateID=" + DBHelper.ToValidId(id);
            return DBHelper.ExecuteSql(CmdText);
        }

         


        public BlogTemplateInfo GetBlogTemplateById(int id)
        {
            BlogTemplateInfo templateInfo = new BlogTemplateInfo();
            string CmdText = "SELECT * FROM PE_BG_Template WHERE TemplateID=@TemplateID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(CmdText, new Parameters("@TemplateID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    templateInfo = TemplateFromrdr(rdr);
                }
                else
                {
                    // A miss yields a BlogTemplateInfo built with the true flag instead of null,
                    // so callers always receive an object and must tell a miss from a hit by that
                    // flag.
                    templateInfo = new BlogTemplateInfo(true);
                }
            }
            return templateInfo;
        }

        public int GetDefaultBlogTemplateId()
        {
            string CmdText = "Select TemplateID FROM PE_BG_Template WHERE IsDefault=1";
            // Looks for the row that SetDefault marked; the scalar result goes through
            // DataConverter.CLng before it is returned.
            return DataConverter.CLng(DBHelper.ExecuteScalarSql(CmdText));
        }

        /// <summary>
        /// The paging is done by the stored procedure PR_Common_GetList. It receives the table
        /// name, the column list, TemplateID as the sort column with DESC, and a filter built by
        /// GetFilterString.
        /// </summary>
        public IList<BlogTemplateInfo> GetList(int startRowIndexId, int maxNumberRows, string searchType, string field, string keyword)
        {
            Database dbase = DatabaseFactory.CreateDatabase();
            IList<BlogTemplateInfo> list = new List<BlogTemplateInfo>();
            DbCommand dbCommand = dbase.GetStoredProcCommand("PR_Common_GetList");
            dbase.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            dbase.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            dbase.AddInParameter(dbCommand, "@SortColumn", DbType.String, "TemplateID");
            dbase.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            dbase.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            // GetFilterString returns a condition string; for a searchType it does not recognise,
            // this is just 1 = 1, so no template is excluded.
            dbase.AddInParameter(dbCommand, "@Filter", DbType.String, GetFilterString(searchType, field, keyword));
            dbase.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_BG_Template");
            dbase.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(dbase.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(TemplateFromrdr(rdr));
                }
            }
            // Output parameter values can be read only after the reader is closed, which is why
            // @Total is fetched after the using block.
            m_TotalOfTemplate = (int)dbase.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Starts from the always-true 1 = 1 so that a condition can be appended with a leading
        /// AND. vsop with field name or author adds a LIKE match on that column, and any other
        /// field adds nothing. category adds an equality on CategoryID using
        /// DBHelper.ToNumber(keyword).
        /// </summary>
        private static string GetFilterString(string searchType, string field, string keyword)
        {
            string sqlString = "1 = 1 ";
            keyword = DBHelper.FilterBadChar(keyword);
            if (!string.IsNullOrEmpty(keyword))
            {
                // Any quote left after FilterBadChar is doubled because the keyword goes inside a
                // quoted SQL literal: O'Neil becomes O''Neil, giving TemplateName LIKE
                // '%O''Neil%'.
                keyword = keyword.Replace("'", "''");
            }
            switch (searchType)
            {
                case "vsop":
                    switch (field)
                    {
                        case "name":
                            sqlString += "AND TemplateName LIKE '%" + keyword + "%'";
                            break;
                        case "author":
                            sqlString += "AND Author LIKE '%" + keyword + "%'";
                            break;
                    }
                    break;
                case "category":
                    sqlString += "AND CategoryID=" + DBHelper.ToNumber(keyword);
                    break;
            }
            return sqlString;
        }

        /// <summary>
        /// Meaningful only after GetList; it reflects the filter and table of the last call on this
        /// instance.
        /// </summary>
        public int GetTotalOfTemplate()
        {
            return m_TotalOfTemplate;
        }

        /// <summary>
        /// Add and Update both use this full set; each statement picks out its parameters by name.
        /// </summary>
        private static Parameters GetParameters(BlogTemplateInfo templateInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TemplateID", DbType.Int32, templateInfo.TemplateID);
            parms.AddInParameter("@CategoryID", DbType.Int32, templateInfo.CategoryID);
            parms.AddInParameter("@TemplateName", DbType.String, templateInfo.TemplateName);
            parms.AddInParameter("@CreateTime", DbType.DateTime, templateInfo.CreateTime);
            parms.AddInParameter("@Author", DbType.String, templateInfo.Author);
            parms.AddInParameter("@Remark", DbType.String, templateInfo.Remark);
            parms.AddInParameter("@IndexTemplate", DbType.String, templateInfo.IndexTemplate);
            parms.AddInParameter("@LogTemplate", DbType.String, templateInfo.LogTemplate);
            parms.AddInParameter("@LogContentTemplate", DbType.String, templateInfo.LogContentTemplate);
            parms.AddInParameter("@CategoryTemplate", DbType.String, templateInfo.CategoryTemplate);
            parms.AddInParameter("@CommentTemplate", DbType.String, templateInfo.CommentTemplate);
            parms.AddInParameter("@VisitorTemplate", DbType.String, templateInfo.VisitorTemplate);
            parms.AddInParameter("@TemplateImage", DbType.String, templateInfo.TemplateImage);
            parms.AddInParameter("@UserInfoTemplate", DbType.String, templateInfo.UserInfoTemplate);
            return parms;
        }

        /// <summary>
        /// Reads columns by name, so the query must return every column listed here, IsDefault
        /// included; the SELECT * and T.* queries in this class return them.
        /// </summary>
        private static BlogTemplateInfo TemplateFromrdr(NullableDataReader rdr)
        {
            BlogTemplateInfo info = new BlogTemplateInfo();
            info.TemplateID = rdr.GetInt32("TemplateID");
            info.CategoryID = rdr.GetInt32("CategoryID");
            info.TemplateName = rdr.GetString("TemplateName");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.Author = rdr.GetString("Author");
            info.Remark = rdr.GetString("Remark");
            info.IndexTemplate = rdr.GetString("IndexTemplate");
            info.LogTemplate = rdr.GetString("LogTemplate");
            info.LogContentTemplate = rdr.GetString("LogContentTemplate");
            info.CategoryTemplate = rdr.GetString("CategoryTemplate");
            info.CommentTemplate = rdr.GetString("CommentTemplate");
            info.VisitorTemplate = rdr.GetString("VisitorTemplate");
            info.TemplateImage = rdr.GetString("TemplateImage");
            info.UserInfoTemplate = rdr.GetString("UserInfoTemplate");
            info.IsDefault = rdr.GetBoolean("IsDefault");
            return info;
        }

        /// <summary>
        /// Returns all templates with no filter and no ORDER BY, so the row order is whatever SQL
        /// Server returns.
        /// </summary>
        public IList<BlogTemplateInfo> GetTemplate()
        {
            IList<BlogTemplateInfo> list = new List<BlogTemplateInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_Template"))
            {
                while (rdr.Read())
                {
                    list.Add(TemplateFromrdr(rdr));
                }
            }
            return list;
        }

        public BlogTemplateInfo GetBlogTemplateInfoByUserName(string userName)
        {
            BlogTemplateInfo templateInfo = new BlogTemplateInfo();
            // TemplateName is aliased as Data so that InfoFromrdr can read it; that value is
            // replaced below after a hit.
            string CmdText = @" SELECT T.CategoryID,T.TemplateID,T.TemplateName AS Data FROM PE_BG_Blog B INNER JOIN PE_BG_Template T ON B.TemplateID = T.TemplateID WHERE B.UserName=@UserName ";
            
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(CmdText, new Parameters("@UserName", DbType.String, userName)))
            {
                if (rdr.Read())
                {
                    templateInfo = InfoFromrdr(rdr);
                }
                else
                {
                    templateInfo = new BlogTemplateInfo(true);
                }
            }
            // Only after a hit does a second query collect every template that shares the user's
            // template's CategoryID. Data is then overwritten with that list, and becomes an empty
            // string if no rows come back.
            if (!templateInfo.IsNull)
            {
                StringBuilder strArray = new StringBuilder();
                string CmdText2 = "SELECT TemplateID,TemplateName,TemplateImage FROM PE_BG_Template WHERE CategoryID=@CategoryID";
                using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(CmdText2, new Parameters("@CategoryID", DbType.Int32, templateInfo.CategoryID)))
                {
                    while (rdr.Read())
                    {
                        // Entries are id|name|image joined by commas; for example, templates 3
                        // Blue b.gif and 5 Red r.gif give 3|Blue|b.gif,5|Red|r.gif.
                        if (strArray.Length > 0) strArray.Append(",");
                        strArray.Append(rdr.GetInt32("TemplateID") + "|" + rdr.GetString("TemplateName") + "|" + rdr.GetString("TemplateImage")); 
                    }
                }
                templateInfo.Data = strArray.ToString();
            }
            return templateInfo;
        }

        /// <summary>
        /// Maps only the three columns of the first query in GetBlogTemplateInfoByUserName; every
        /// other field keeps its default value.
        /// </summary>
        private static BlogTemplateInfo InfoFromrdr(NullableDataReader rdr)
        {
            BlogTemplateInfo info = new BlogTemplateInfo();
            info.TemplateID = rdr.GetInt32("TemplateID");
            info.CategoryID = rdr.GetInt32("CategoryID");
            info.Data = rdr.GetString("Data");
            return info;
        }

        /// <summary>
        /// Unlike GetBlogTemplateInfoByUserName, this returns the user's template row in full
        /// through TemplateFromrdr and builds no list of templates in the same category.
        /// </summary>
        public BlogTemplateInfo GetTemplateInfoByUserName(string userName)
        {
            BlogTemplateInfo templateInfo = new BlogTemplateInfo();
            string CmdText = "SELECT T.* FROM PE_BG_Blog B INNER JOIN PE_BG_Template T ON B.TemplateID = T.TemplateID WHERE B.UserName=@UserName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(CmdText, new Parameters("@UserName", DbType.String, userName)))
            {
                if (rdr.Read())
                {
                    templateInfo = TemplateFromrdr(rdr);
                }
                else
                {
                    templateInfo = new BlogTemplateInfo(true);
                }
            }
            return templateInfo;
        }

        }
}
