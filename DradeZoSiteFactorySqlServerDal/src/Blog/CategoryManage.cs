/*
 * Stores and reads blog categories in the PE_BG_Category table, each with an id, a name and an
 * OrderID used for sorting. Add assigns both the id and the order value itself from the current
 * maxima. The paged GetList calls the shared PR_Common_GetList procedure and keeps its total in an
 * instance field. GetTotalOfCategory returns that field, so it reflects only a GetList that has
 * already run on the same instance.
 */
using System;
using System.Collections.Generic;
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
    public class CategoryManage : ICategory
    {
        /// <summary>
        /// Total from the latest paged GetList on this instance; it stays zero until that method
        /// runs.
        /// </summary>
        private int m_TotalOfCategory;

        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_BG_Category", "CategoryID");
        }

        public int GetMaxOrderId()
        {
            // Uses the same max helper on the OrderId column, giving the order value that Add
            // counts up from.
            return DBHelper.GetMaxId("PE_BG_Category", "OrderId");
        }


        public bool Add(CategoryInfo categoryInfo)
        {
            // Example: with a highest CategoryID of 4 and a highest OrderID of 9, the new category
            // gets id 5 and order 10. Both values are written back into categoryInfo, and the new
            // category sorts last by OrderID.
            categoryInfo.CategoryId = GetMaxId() + 1;
            categoryInfo.OrderID = GetMaxOrderId() + 1;

            string CmdText = @"INSERT INTO PE_BG_Category(
	        CategoryID, 
	        CategoryName, 
	        OrderID
	        ) VALUES(
	        @CategoryID, 
	        @CategoryName, 
	        @OrderID
	        )";

            return DBHelper.ExecuteSql(CmdText, GetParameters(categoryInfo));
        }

        /// <summary>
        /// Changes the name and OrderID of the row with the given CategoryID; the id itself is only
        /// used to find the row.
        /// </summary>
        public bool Update(CategoryInfo categoryInfo)
        {
            Parameters parms = GetParameters(categoryInfo);
            parms.AddInParameter("@CategoryID", DbType.Int32, categoryInfo.CategoryId);
            parms.AddInParameter("@OrderID", DbType.Int32, categoryInfo.OrderID);

            string CmdText = "UPDATE PE_BG_Category SET CategoryName=@CategoryName,OrderID=@OrderID WHERE CategoryID=@CategoryID";

            return DBHelper.ExecuteSql(CmdText, GetParameters(categoryInfo));
        }

        public bool Delete(int id)
        {
            // Deletes a single integer id; the string overload below takes a list for an IN
            // clause, passed through DBHelper.ToValidId.
            return DBHelper.ExecuteSql("DELETE FROM PE_BG_Category WHERE CategoryID =" + id);
        }

        public bool Delete(string id)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_BG_Category WHERE CategoryID IN (" + DBHelper.ToValidId(id) + ")");

        }

        public CategoryInfo GetCategoryById(int id)
        {
            CategoryInfo CategoryInfo = new CategoryInfo();
            string CmdText = "SELECT * FROM PE_BG_Category WHERE CategoryID=@CategoryID";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(CmdText, new Parameters("@CategoryID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    CategoryInfo = CategoryFromrdr(rdr);
                }
                else
                {
                    CategoryInfo = new CategoryInfo(true);
                }
            }
            return CategoryInfo;
        }

 
        /// <summary>
        /// Pages with an empty filter and OrderID ascending as the sort settings, so the listing
        /// follows the OrderID values that Add assigns.
        /// </summary>
        public IList<CategoryInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Database dbase = DatabaseFactory.CreateDatabase();
            IList<CategoryInfo> li = new List<CategoryInfo>();
            DbCommand dbCommand = dbase.GetStoredProcCommand("PR_Common_GetList");

            dbase.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            dbase.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            dbase.AddInParameter(dbCommand, "@SortColumn", DbType.String, "OrderID");
            dbase.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            dbase.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            dbase.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            dbase.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_BG_Category");
            dbase.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(dbase.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    li.Add(CategoryFromrdr(rdr));
                }
            }
            // Read after the reader is disposed, because output parameters are filled in only once
            // the reader closes.
            m_TotalOfCategory = (int)dbase.GetParameterValue(dbCommand, "@Total");
            return li;

        }

        public int GetTotalOfCategory()
        {
            return m_TotalOfCategory;
        }

        private static Parameters GetParameters(CategoryInfo categoryInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@CategoryID", DbType.Int32, categoryInfo.CategoryId);
            parms.AddInParameter("@CategoryName", DbType.String, categoryInfo.CategoryName);
            parms.AddInParameter("@OrderID", DbType.Int32, categoryInfo.OrderID);
            return parms;
        }

        private static CategoryInfo CategoryFromrdr(NullableDataReader rdr)
        {
            CategoryInfo info = new CategoryInfo();
            info.CategoryId = rdr.GetInt32("CategoryID");
            info.CategoryName = rdr.GetString("CategoryName");
            info.OrderID = rdr.GetInt32("OrderID");
            return info;
        }


        /// <summary>
        /// Counts categories whose name equals the name after DataSecurity.FilterBadChar. It can
        /// therefore compare a different string than IsExistCategoryName, which passes the name
        /// unchanged; duplicate names give a count above 1.
        /// </summary>
        public int IsExistNums(string categoryName)
        {
            Parameters parms = new Parameters("@categoryName", DbType.String, DataSecurity.FilterBadChar(categoryName));

            return DataConverter.CLng(DBHelper.ExecuteScalarSql("SELECT count(*) FROM PE_BG_Category WHERE CategoryName=@categoryName" ,parms));

        }


        /// <summary>
        /// Returns every category with no ORDER BY, so unlike the paged overload the order is not
        /// guaranteed to follow OrderID.
        /// </summary>
        public IList<CategoryInfo> GetList()
        {
            IList<CategoryInfo> list = new List<CategoryInfo>();
            string CmdText = "SELECT * FROM PE_BG_Category";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(CmdText))
            {
                while (rdr.Read())
                {
                    list.Add(CategoryFromrdr(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// True if any row has exactly this name; the name goes to DBHelper.Exists as a parameter
        /// without filtering.
        /// </summary>
        public bool IsExistCategoryName(string categoryName)
        {
            Parameters parms = new Parameters("@categoryName", DbType.String, categoryName);
            return DBHelper.Exists(CommandType.Text, "SELECT * FROM PE_BG_Category WHERE CategoryName=@categoryName", parms);
        }
        

    }
}
