/*
 * Reads and writes rows of the PE_BG_Blog table and maps them to BlogInfo objects. Inserts take
 * the new BlogID from GetMaxId plus one. Single-row lookups go through the shared
 * NullableDataReader mapper and return a BlogInfo built with the flag true when no row matches.
 * Batch operations splice the result of DBHelper.ToValidId into an IN list. Paged listing runs the
 * PR_Common_GetList procedure and stores its @Total output in m_CountNumber, so GetCountNumber is
 * only meaningful after GetBlogInfoList has run on the same instance. Several updates select rows
 * by UserName rather than BlogID.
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
    /// 数据访问类:Blog
    /// </summary>
    public class Blog : IBlog
    {
        /// <summary>
        /// Total row count reported by the last GetBlogInfoList call on this instance. It keeps the
        /// int default of 0 until that method runs, and each later call overwrites it.
        /// </summary>
        private int m_CountNumber;

        #region - Function -

        /// <summary>
        /// 增加一条新博客
        /// </summary>
        /// <param name="blogInfo">BlogInfo</param>
        /// <returns></returns>
        public bool Add(BlogInfo blogInfo)
        {
            const string sql =
                "INSERT INTO PE_BG_Blog(BlogID,TemplateID,BlogName,UserName,Module,EliteLevel,Domain,State,CreateTime,Nickname,Face,Intro) VALUES (@BlogID,@TemplateID,@BlogName,@UserName,@Module,@EliteLevel,@Domain,@State,@CreateTime,@Nickname,@Face,@Intro)";
            // The ID is written back into blogInfo before the parameters are built, so
            // GetParameters binds it and the caller can read the new ID afterwards. For example,
            // if the highest stored BlogID is 41, the new blog gets 42.
            blogInfo.BlogID = GetMaxId() + 1;
            return DBHelper.ExecuteSql(sql, GetParameters(blogInfo));
        }

        /// <summary>
        /// 根据博客ID更新博客信息，模板、模块除外
        /// </summary>
        /// <param name="blogInfo"></param>
        /// <returns></returns>
        public bool Update(BlogInfo blogInfo)
        {
            // Only the name, elite level, domain, state, nickname, face and intro change.
            // GetParameters also binds TemplateID, Module, UserName and CreateTime, but this
            // statement does not name them, so those columns keep their stored values.
            // UpdateTemplate and UpdateModule change the excluded template and module.
            const string sql =
                "UPDATE PE_BG_Blog SET BlogName = @BlogName,EliteLevel = @EliteLevel, Domain = @Domain, State = @State,Nickname=@Nickname,Face=@Face,Intro = @Intro WHERE BlogID = @BlogID";
            return DBHelper.ExecuteSql(sql, GetParameters(blogInfo));
        }

        /// <summary>
        /// 批量删除博客
        /// </summary>
        /// <returns></returns>
        public bool Delete(string id)
        {
            // The ID string passes through DBHelper.ToValidId and is concatenated into the IN list
            // rather than bound as a parameter, so one call can delete several blogs.
            string sql = "DELETE PE_BG_Blog WHERE BlogID IN (" + DBHelper.ToValidId(id) + ")";
            return DBHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// 通过id得到blog实体
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BlogInfo GetBlogInfoById(int id)
        {
            BlogInfo info;
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_Blog WHERE BlogID=@BlogID", new Parameters("@BlogID", DbType.Int32, id)))
            {
                // When no row matches, a BlogInfo created with the constructor flag true is
                // returned instead of null, so callers receive an object in either case.
                if (rdr.Read())
                {
                    info = NullableDataReader(rdr);
                }
                else
                {
                    info = new BlogInfo(true);
                }
            }
            return info;
        }

        /// <summary>
        /// 获取选中博客
        /// </summary>
        public IList<BlogInfo> GetBlogInfoById(string id)
        {
            // Only the UserName column is selected, so each returned BlogInfo carries just that
            // value and every other property keeps its default. No match gives an empty list.
            IList<BlogInfo> ipi = new List<BlogInfo>();
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT UserName FROM PE_BG_Blog WHERE BlogID IN (" + DBHelper.ToValidId(id) + ")"))
            {
                while (rdr.Read())
                {
                    var info = new BlogInfo();
                    info.UserName = rdr.GetString("UserName");
                    ipi.Add(info);
                }
            }
            return ipi;
        }

        /// <summary>
        /// 通过 用户名 得到博客的所有信息
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public BlogInfo GetBlogInfoByUserName(string userName)
        {
            BlogInfo info;
            // Uses the same not-found handling as the ID lookup. If several rows share the user
            // name, only the first row the reader returns is mapped.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_Blog WHERE UserName=@UserName", new Parameters("@UserName", DbType.String, userName)))
            {
                if (rdr.Read())
                {
                    info = NullableDataReader(rdr);
                }
                else
                {
                    info = new BlogInfo(true);
                }
            }
            return info;
        }

        /// <summary>
        /// 获得博客数据列表
        /// </summary>
        public IList<BlogInfo> GetBlogInfoList(int startRowIndexId, int maxNumberRows, string keyword, int listType)
        {
            var db = DatabaseFactory.CreateDatabase();
            IList<BlogInfo> blogInfoList = new List<BlogInfo>();
            // PR_Common_GetList receives the page start, page size, sort column, column list, sort
            // direction, table name and filter text, and reports a total through the @Total output
            // parameter. Rows come back with the highest BlogID first.
            var dbc = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbc, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbc, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbc, "@SortColumn", DbType.String, "BlogID");
            db.AddInParameter(dbc, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbc, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbc, "@TableName", DbType.String, "PE_BG_Blog");

            var filter = "";
            // Quotes in the keyword are doubled after DBHelper.FilterBadChar so the keyword can
            // sit inside the quoted LIKE patterns below. For example, O'Neil becomes O''Neil. A
            // null or empty keyword is left as is.
            if (!string.IsNullOrEmpty(keyword))
            {
                keyword = EscapeLiteral(DBHelper.FilterBadChar(keyword));
            }
            // listType picks the filter. 1 compares EliteLevel with the keyword converted by
            // DBHelper.ToNumber. 2 and 3 select State 1 or State 0 and ignore the keyword. 4 and 5
            // match a BlogName or UserName that contains the keyword. Any other value leaves the
            // filter empty.
            switch (listType)
            {
                case 1:
                    filter = " EliteLevel = " + DBHelper.ToNumber(keyword);
                    break;
                case 2:
                    filter = " State = 1";
                    break;
                case 3:
                    filter = " State = 0";
                    break;
                case 4:
                    filter = " BlogName LIKE '%" + keyword + "%'";
                    break;
                case 5:
                    filter = " UserName LIKE '%" + keyword + "%'";
                    break;
            }

            db.AddInParameter(dbc, "@Filter", DbType.String, filter);
            db.AddOutParameter(dbc, "@Total", DbType.Int32, 0);
            // Each row is mapped with the full-row mapper, which reads every blog column; this
            // matches the * passed as @StrColumn.
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbc)))
            {
                while (rdr.Read())
                {
                    blogInfoList.Add(NullableDataReader(rdr));
                }
            }
            // The output parameter is read after the using block has closed the reader, because
            // ADO.NET fills output parameters only once the reader is closed. GetCountNumber then
            // returns this value.
            m_CountNumber = (int)db.GetParameterValue(dbc, "@Total");
            return blogInfoList;
        }

        /// <summary>
        /// Maps the reader's current row into a new BlogInfo by column name. Every lookup here and
        /// the list query select all columns, so each read finds its column. The method has the
        /// same name as the reader type it takes.
        /// </summary>
        private static BlogInfo NullableDataReader(NullableDataReader rdr)
        {
            var info = new BlogInfo();
            info.BlogID = rdr.GetInt32("BlogID");
            info.TemplateID = rdr.GetInt32("TemplateID");
            info.BlogName = rdr.GetString("BlogName");
            info.UserName = rdr.GetString("UserName");
            info.Module = rdr.GetString("Module");
            info.EliteLevel = rdr.GetInt32("EliteLevel");
            info.Domain = rdr.GetString("Domain");
            info.State = rdr.GetInt32("State");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.Nickname = rdr.GetString("Nickname");
            info.Face = rdr.GetString("Face");
            info.Intro = rdr.GetString("Intro");
            return info;
        }

        /// <summary>
        /// 批量改变博客状态
        /// </summary>
        /// <returns></returns>
        public bool SetStatus(string id, int status)
        {
            // status is an int, so the concatenation yields only digits. The ID list comes from
            // DBHelper.ToValidId as in Delete, and every listed blog gets the same State.
            return
                DBHelper.ExecuteSql("UPDATE PE_BG_Blog SET State = " + status +
                                    " WHERE BlogID IN (" + DBHelper.ToValidId(id) + ")");
        }

        /// <summary>
        /// Binds every BlogInfo property the insert uses. Update reuses the same set, and its
        /// statement leaves out the names it does not need.
        /// </summary>
        private static Parameters GetParameters(BlogInfo blogInfo)
        {
            var parameter = new Parameters();
            parameter.AddInParameter("@BlogID", DbType.Int32, blogInfo.BlogID);
            parameter.AddInParameter("@TemplateID", DbType.Int32, blogInfo.TemplateID);
            parameter.AddInParameter("@BlogName", DbType.String, blogInfo.BlogName);
            parameter.AddInParameter("@UserName", DbType.String, blogInfo.UserName);
            parameter.AddInParameter("@EliteLevel", DbType.Int32, blogInfo.EliteLevel);
            parameter.AddInParameter("@Module", DbType.String, blogInfo.Module);
            parameter.AddInParameter("@Domain", DbType.String, blogInfo.Domain);
            parameter.AddInParameter("@State", DbType.Int32, blogInfo.State);
            parameter.AddInParameter("@CreateTime", DbType.DateTime, blogInfo.CreateTime);
            parameter.AddInParameter("@Face", DbType.String, blogInfo.Face);
            parameter.AddInParameter("@Nickname", DbType.String, blogInfo.Nickname);
            parameter.AddInParameter("@Intro", DbType.String, blogInfo.Intro);
            return parameter;
        }

        /// <summary>
        /// Doubles single quotes so a value can be placed inside a SQL string literal. Null and
        /// empty strings are returned unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return string.IsNullOrEmpty(value) ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 返回数据列表记录总数(要调用顺序执行，不可在GetBlogInfoList方法前调用)
        /// </summary>
        /// <returns></returns>
        public int GetCountNumber()
        {
            // Returns the count saved by the most recent GetBlogInfoList on this instance, or 0 if
            // none has run.
            return m_CountNumber;
        }


        /// <summary>
        /// 获得最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Returns the highest BlogID as computed by DBHelper.GetMaxId; Add uses it to pick the
            // next ID.
            return DBHelper.GetMaxId("PE_BG_Blog", "BlogID");
        }

        /// <summary>
        /// 修改博客模板
        /// </summary>
        /// <returns></returns>
        public bool UpdateTemplate(int templateId, string userName)
        {
            var paramter = new Parameters();
            paramter.AddInParameter("@TemplateID", DbType.Int32, templateId);
            paramter.AddInParameter("@UserName", DbType.String, userName);
            // Rows are selected by UserName, so every blog row with that user name gets the
            // template, and no matching row leaves the table unchanged.
            const string sql = "UPDATE PE_BG_Blog SET TemplateID = @TemplateID WHERE UserName = @UserName ";
            return DBHelper.ExecuteSql(sql, paramter);
        }

        /// <summary>
        /// 修改博客模块
        /// </summary>
        /// <returns></returns>
        public bool UpdateModule(string module, string userName)
        {
            // Uses the same UserName keying as UpdateTemplate, applied to the Module column.
            var parameter = new Parameters();
            parameter.AddInParameter("@Module", DbType.String, module);
            parameter.AddInParameter("@UserName", DbType.String, userName);
            return DBHelper.ExecuteSql("UPDATE PE_BG_Blog SET Module = @Module WHERE UserName = @UserName", parameter);
        }

        /// <summary>
        /// 前台调用的方法，获得博客信息
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        public BlogInfo GetBlogInfoByVisitorName(string userName)
        {
            BlogInfo info;
            // Only blogs with State 1 are found here, unlike GetBlogInfoByUserName. The user name
            // passes through DataSecurity.FilterBadChar before binding, so the lookup compares
            // against the filtered value.
            using (var rdr =
                DBHelper.ExecuteReaderSql(
                    "SELECT * FROM PE_BG_Blog WHERE UserName=@UserName AND State = 1",
                    new Parameters("@UserName", DbType.String, DataSecurity.FilterBadChar(userName))))
            {
                if (rdr.Read())
                {
                    info = NullableDataReader(rdr);
                }
                else
                {
                    info = new BlogInfo(true);
                }
            }
            return info;
        }

        /// <summary>
        /// 修改博客名称
        /// </summary>
        public bool UpdateBlogName(string blogname, string userName)
        {
            var parameter = new Parameters();
            parameter.AddInParameter("@BlogName", DbType.String, blogname);
            parameter.AddInParameter("@UserName", DbType.String, userName);
            // Changes only BlogName, on all rows with the given user name.
            return DBHelper.ExecuteSql("UPDATE PE_BG_Blog SET BlogName = @BlogName WHERE UserName = @UserName", parameter);
        }

        /// <summary>
        /// 修改博客的个性资料
        /// </summary>
        /// <param name="blogInfo"></param>
        /// <returns></returns>
        public bool UpdateUserInfo(BlogInfo blogInfo)
        {
            // Only Nickname, Face, Intro and UserName are read from blogInfo. Its BlogID is not
            // used; the user name selects the rows.
            var parameter = new Parameters();
            parameter.AddInParameter("@Nickname", DbType.String, blogInfo.Nickname);
            parameter.AddInParameter("@Face", DbType.String, blogInfo.Face);
            parameter.AddInParameter("@UserName", DbType.String, blogInfo.UserName);
            parameter.AddInParameter("@Intro", DbType.String, blogInfo.Intro);

            return
                DBHelper.ExecuteSql(
                    "UPDATE PE_BG_Blog SET Nickname = @Nickname,Face=@Face,Intro=@Intro WHERE UserName = @UserName",
                    parameter);
        }

        #endregion
    }
}
