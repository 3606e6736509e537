/*
 * Reads predefined themes from the PE_GV_PublicInfoTheme table and turns each row into a
 * PublicInfoThemeInfo. The constructor passes the table, key, parent and order column names to
 * BaseCategory. A lookup by id, the children of one parent, the first-level entries and the whole
 * table each run their own SELECT through DBHelper. All of them share one row-mapping method. A
 * first-level theme is a row whose ThemeId equals its own ParentId, and both list queries depend
 * on that rule.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.SqlServerDal.Category;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 类名：PublicInfoTheme.cs
    /// </summary>	
    public class PublicInfoTheme : BaseCategory, IPublicInfoTheme
    {
        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public PublicInfoTheme()
            : base("PE_GV_PublicInfoTheme", "ThemeId", "ParentId", "OrderId")
        {
        }

        #endregion

        #region IPublicInfoTheme 成员

        /// <summary>
        /// 根据ID 获取信息预定义主题的实体。
        /// </summary>
        /// <param name="themeId">信息预定义主题的ThemeId</param>
        public PublicInfoThemeInfo GetThemeInfoByThemeId(int themeId)
        {
            string strSql = @"SELECT * FROM PE_GV_PublicInfoTheme WHERE ThemeId=@ThemeId";

            var parm = new Parameters("@ThemeId", DbType.Int32, themeId);

            PublicInfoThemeInfo publicInfoThemeInfo = null;
            using (var reader = new NullableDataReader(DBHelper.ExecuteReaderSql(strSql, parm)))
            {
                // When no row matches, a PublicInfoThemeInfo built with true is returned instead
                // of null, so callers always get an object back.
                if (reader.Read())
                {
                    publicInfoThemeInfo = GetThemeInfoFromDataRead(reader);
                }
                else
                {
                    publicInfoThemeInfo = new PublicInfoThemeInfo(true);
                }
            }

            return publicInfoThemeInfo;
        }

        /// <summary>
        /// 获取信息预定义主题列表。
        /// </summary>
        public IList<PublicInfoThemeInfo> GetListByParentId(int parentId)
        {
            //有ParentId的第一项为存放第一级菜单的属性
            string strSql = @"SELECT * FROM PE_GV_PublicInfoTheme WHERE ThemeId!=@ParentId AND ParentId=@ParentId ORDER BY OrderId ASC";

            // The one @ParentId parameter is used twice in the query. The ThemeId != ParentId test
            // keeps a first-level row out of its own child list: for parentId 3, rows with
            // ParentId 3 come back except the row whose ThemeId is 3.
            var parms = new Parameters();
            parms.AddInParameter("@ParentId", DbType.Int32, parentId);

            // A parent with no children yields an empty list, never null.
            IList<PublicInfoThemeInfo> publicInfoThemeList = new List<PublicInfoThemeInfo>();

            using (var reader = new NullableDataReader(DBHelper.ExecuteReaderSql(strSql, parms)))
            {
                while (reader.Read())
                {
                    publicInfoThemeList.Add(GetThemeInfoFromDataRead(reader));
                }
            }
            return publicInfoThemeList;

        }

        /// <summary>
        /// First-level themes are the rows that are their own parent (ThemeId = ParentId), sorted
        /// by OrderId. The query takes no input, so the overload without Parameters is used.
        /// </summary>
        public IList<PublicInfoThemeInfo> GetParentList()
        {
            string strSql = "SELECT * FROM  PE_GV_PublicInfoTheme WHERE ThemeId = ParentId ORDER BY OrderId ASC";

            IList<PublicInfoThemeInfo> publicInfoThemeList = new List<PublicInfoThemeInfo>();

            using (var reader = new NullableDataReader(DBHelper.ExecuteReaderSql(strSql)))
            {
                while (reader.Read())
                {
                    publicInfoThemeList.Add(GetThemeInfoFromDataRead(reader));
                }
            }
            return publicInfoThemeList;
        }

        public IList<PublicInfoThemeInfo> GetList()
        {
            // Sorting by ParentId and then OrderId keeps rows that share a parent together. A
            // first-level row has ParentId equal to its own ThemeId, so it falls into the same
            // group as its children and is ordered among them by OrderId.
            string strSql = "SELECT * FROM  PE_GV_PublicInfoTheme ORDER BY ParentId, OrderId ASC";

            IList<PublicInfoThemeInfo> publicInfoThemeList = new List<PublicInfoThemeInfo>();

            using (var reader = new NullableDataReader(DBHelper.ExecuteReaderSql(strSql)))
            {
                while (reader.Read())
                {
                    publicInfoThemeList.Add(GetThemeInfoFromDataRead(reader));
                }
            }
            return publicInfoThemeList;
        }

        private static Parameters GetParamters(PublicInfoThemeInfo themeInfo)
        {
            var publicInfoThemeParms = new Parameters();
            publicInfoThemeParms.AddInParameter("@ThemeId", DbType.Int32, themeInfo.NodeId);
            publicInfoThemeParms.AddInParameter("@ParentId", DbType.Int32, themeInfo.ParentId);
            publicInfoThemeParms.AddInParameter("@ThemeTitle", DbType.String, themeInfo.ThemeTitle);
            publicInfoThemeParms.AddInParameter("@Description", DbType.String, themeInfo.Description);
            publicInfoThemeParms.AddInParameter("@OrderId", DbType.Int32, themeInfo.OrderId);
            return publicInfoThemeParms;
        }

        /// <summary>
        /// Maps the reader's current row by column name into a new object, so the caller must
        /// already have advanced the reader with Read.
        /// </summary>
        private static PublicInfoThemeInfo GetThemeInfoFromDataRead(NullableDataReader rdr)
        {
            var themeInfo = new PublicInfoThemeInfo();
            themeInfo.ThemeId = rdr.GetInt32("ThemeId");
            themeInfo.ParentId = rdr.GetInt32("ParentId");
            themeInfo.ThemeTitle = rdr.GetString("ThemeTitle");
            themeInfo.OrderId = rdr.GetInt32("OrderId");
            themeInfo.Description = rdr.GetString("Description");
            return themeInfo;
        }

        private static int GetNewThemeId()
        {
            // The next key is the current largest ThemeId plus one; for example, a table whose
            // largest ThemeId is 6 gives 7.
            return DBHelper.GetMaxId("PE_GV_PublicInfoTheme", "ThemeId") + 1;
        }

        #endregion
    }
}
