/*
 * Manages per-blog user categories in PE_BG_UserCategory. Rows are added with the next free
 * UserCategoryID and are changed or deleted by id, by blog, or by blog plus position (OrderID) or
 * name. Single-row and per-blog reads go through DBHelper with bound parameters, while
 * GetUserCategoryInfoList pages through PR_Common_GetList with a filter built from the list type
 * and an escaped keyword. That method leaves the procedure's total in an instance field, which
 * GetCountNumber returns afterwards. Full rows are mapped by the private method named
 * NullableDataReader.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.Model.Blog;

namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
    public class UserCategory : IUserCategory
    {
        /// <summary>
        /// Total count from the last GetUserCategoryInfoList call; it is 0 before the first call.
        /// </summary>
        private int m_CountNumber;

        #region Public Method

        public bool DeleteByBlogID(string blogID)
        {
            // Removes the categories of all blogs whose ids appear in the text from
            // DBHelper.ToValidId.
            string sql = "DELETE PE_BG_UserCategory WHERE BlogID IN (" + DBHelper.ToValidId(blogID) + ")";
            return DBHelper.ExecuteSql(sql);
        }

        public bool Add(UserCategoryInfo userCategoryInfo)
        {
            string sql =
                "INSERT INTO PE_BG_UserCategory(UserCategoryID,BlogID,CategoryName,OrderID) VALUES( @UserCategoryID,@BlogID,@CategoryName,@OrderID)";

            // The id is the highest existing UserCategoryID plus one and is stored in the argument
            // before binding, so the caller can read it afterwards; a highest id of 12 gives 13.
            int newId = GetMaxId() + 1;
            userCategoryInfo.UserCategoryID = newId;
            Parameters paras = GetParameters(userCategoryInfo);

            return DBHelper.ExecuteSql(sql, paras);
        }

        public bool Update(UserCategoryInfo userCategoryInfo)
        {
            // Matches by UserCategoryID, and can also move the category to another blog by
            // changing BlogID.
            string sql = "UPDATE PE_BG_UserCategory SET CategoryName = @CategoryName,OrderID=@OrderID,BlogID = @BlogID WHERE UserCategoryID = @UserCategoryID";

            return DBHelper.ExecuteSql(sql, GetParameters(userCategoryInfo));
        }

        public bool Update2(UserCategoryInfo userCategoryInfo)
        {
            // Matches by blog and name instead of by id, and only sets OrderID; if one blog holds
            // two categories with the same name, both get the new position.
            string sql = "UPDATE PE_BG_UserCategory SET OrderID = @OrderID WHERE BlogID = @BlogID AND CategoryName = @CategoryName";

            return DBHelper.ExecuteSql(sql, GetParameters(userCategoryInfo));
        }

        public bool Delete(string id)
        {
            string sql = "DELETE PE_BG_UserCategory WHERE UserCategoryID IN (" + DBHelper.ToValidId(id) + ")";

            return DBHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// 删除博客对应位置分类。
        /// </summary>
        /// <param name="blogId"></param>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public bool Delete2(int blogId, int orderID)
        {
            // Every row in that blog with that OrderID is removed.
            string sql = "DELETE PE_BG_UserCategory WHERE BlogID=@BlogID AND OrderID=@OrderID";
            Parameters paras = new Parameters();
            paras.AddInParameter("BlogID", DbType.Int32, blogId);
            paras.AddInParameter("OrderID", DbType.Int32, orderID);
            return DBHelper.ExecuteSql(sql, paras);
        }

        public UserCategoryInfo GetUserCategoryInfoById(int id)
        {
            UserCategoryInfo userCategoryInfo;
            string sql = "SELECT * FROM PE_BG_UserCategory WHERE UserCategoryID=@UserCategoryID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@UserCategoryID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    // A missing id returns an object built by the constructor taking true, never
                    // null.
                    userCategoryInfo = NullableDataReader(rdr);
                }
                else
                {
                    userCategoryInfo = new UserCategoryInfo(true);
                }
            }

            return userCategoryInfo;
        }

        public IList<UserCategoryInfo> GetCategoryListByBlogId(int blogId)
        {
            IList<UserCategoryInfo> list = new List<UserCategoryInfo>();
            // Only CategoryName is selected and filled, so the other properties of each item keep
            // their defaults; rows come back in OrderID order.
            string sql = "SELECT CategoryName FROM PE_BG_UserCategory WHERE BlogID=@BlogID ORDER BY OrderID";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@BlogID", DbType.String, blogId)))
            {
                while (rdr.Read())
                {
                    UserCategoryInfo category = new UserCategoryInfo();
                    category.CategoryName = rdr.GetString("CategoryName");
                    list.Add(category);
                }
            }

            return list;
        }

        public IList<UserCategoryInfo> GetUserCategoryInfoList(int startRowIndexId, int maxNumberRows, string keyword, int listType)
        {
            Database db = DatabaseFactory.CreateDatabase();
            IList<UserCategoryInfo> result = new List<UserCategoryInfo>();

            var query = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(query, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(query, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(query, "@SortColumn", DbType.String, "UserCategoryID");
            db.AddInParameter(query, "@StrColumn", DbType.String, "*");
            db.AddInParameter(query, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(query, "@TableName", DbType.String, "PE_BG_UserCategory");
            string condition = "";

            // The keyword is escaped once here because it is concatenated into a quoted LIKE
            // pattern inside the filter text, not bound as a parameter.
            if (keyword != "")
            {
                keyword = ToLikeLiteral(keyword);
            }
            // 1 means all rows, 2 keeps categories of blogs whose name contains the keyword, and 3
            // keeps categories whose own name contains it; any other value leaves the condition
            // empty, the same as 1.
            switch (listType)
            {
                case 1://全部
                    condition = "";
                    break;
                case 2:
                    condition =
                        @"BlogID IN (SELECT BlogID FROM PE_BG_Blog WHERE BlogName LIKE '%" + keyword + "%')";
                    break;
                case 3:
                    condition = @" CategoryName LIKE '%" + keyword + "%'";
                    break;
            }
            db.AddInParameter(query, "@Filter", DbType.String, condition);
            db.AddOutParameter(query, "@Total", DbType.Int32, 0);

            using (var rdr = new NullableDataReader(db.ExecuteReader(query)))
            {
                while (rdr.Read())
                {
                    result.Add(NullableDataReader(rdr));
                }
            }

            // Output parameter values are available only after the reader is closed, which is why
            // this runs after the using block.
            m_CountNumber = (int)db.GetParameterValue(query, "@Total");

            return result;
        }

        /// <summary>
        /// Escapes text for a quoted T-SQL LIKE pattern: quotes are doubled, and [, % and _ are
        /// wrapped in brackets so they match literally. The [ replacement must run before the % and
        /// _ ones, or the brackets those add would be escaped again; for example, a[b%'c becomes
        /// a[[]b[%]''c.
        /// </summary>
        private static string ToLikeLiteral(string value)
        {
            return value.Replace("'", "''")
                .Replace("[", "[[]")
                .Replace("%", "[%]")
                .Replace("_", "[_]");
        }

        /// <summary>
        /// Maps a full row, so the query must return UserCategoryID, CategoryName, BlogID and
        /// OrderID.
        /// </summary>
        private static UserCategoryInfo NullableDataReader(NullableDataReader rdr)
        {

            var category = new UserCategoryInfo();
            category.UserCategoryID = rdr.GetInt32("UserCategoryID");
            category.CategoryName = rdr.GetString("CategoryName");
            category.BlogID = rdr.GetInt32("BlogID");

            category.OrderID = rdr.GetInt32("OrderID");
            return category;
        }

        /// <summary>
        /// Shared by Add, Update and Update2; each statement uses only the placeholders it names.
        /// </summary>
        private static Parameters GetParameters(UserCategoryInfo userCategoryInfo)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@UserCategoryID", DbType.Int32, userCategoryInfo.UserCategoryID);
            paras.AddInParameter("@CategoryName", DbType.String, userCategoryInfo.CategoryName);
            paras.AddInParameter("@BlogID", DbType.String, userCategoryInfo.BlogID);
            paras.AddInParameter("@OrderID", DbType.Int32, userCategoryInfo.OrderID);
            return paras;
        }

        public int GetCountNumber()
        {
            return m_CountNumber;
        }

        #endregion Public Method

        #region Private Method

        /// <summary>
        /// 得到一个用户分类Id
        /// </summary>
        /// <returns>最大Id</returns>
        private static int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_BG_UserCategory", "UserCategoryID");
        }

        /// <summary>
        /// Finds a category by blog and exact name; when none exists it returns the object made by
        /// the constructor taking true, not null.
        /// </summary>
        public UserCategoryInfo GetUserCategoryInfo(int blogID, string categoryName)
        {
            UserCategoryInfo userCategoryInfo;
            Parameters paras = new Parameters();
            paras.AddInParameter("@BlogID", DbType.Int32, blogID);
            paras.AddInParameter("@CategoryName", DbType.String, categoryName);
            string sql = "SELECT * FROM PE_BG_UserCategory WHERE BlogID = @BlogID AND CategoryName=@CategoryName";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, paras))
            {
                if (rdr.Read())
                {
                    userCategoryInfo = NullableDataReader(rdr);
                }
                else
                {
                    userCategoryInfo = new UserCategoryInfo(true);
                }
            }

            return userCategoryInfo;
        }

        #endregion Private Method
    }
}
