/*
 * Stores and reads question categories in the PE_QA_Category table, a tree in which a top-level
 * category is its own parent (ParentID equals CategoryID) and a child points at its parent's id.
 * Add numbers a new row and its order among siblings from the current maxima before calling a
 * stored procedure, so ids come from this code, not from the database. Reads go through DBHelper
 * for single queries and through the Enterprise Library Database for the paged list. GetList
 * stores the total in an instance field that GetTotalOfCategory returns. Rows become
 * QuestionCategoryInfo through CategoryFromrdr, or through CategoryFromrdrList when a parent name
 * is joined in.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model.QA;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// 数据访问类:QuestionCategory
    /// </summary>
    public class QuestionCategory : DradeZo.SiteFactory.IDal.QA.IQuestionCategory
    {
        /// <summary>
        /// 总记录数
        /// </summary>
        private int m_TotalOfQuestionCategory = 0;
        #region  成员方法

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            // Largest CategoryID in the table; Add numbers a new category as this plus one.
            return DBHelper.GetMaxId("PE_QA_Category", "CategoryID");
        }

        /// <summary>
        /// Returns the largest OrderId among siblings. An id of 0 means the top-level categories
        /// (self-parented rows); any other id means that category's children, leaving out the
        /// parent's own self-parented row. id is an int, so it is concatenated directly into the
        /// filter.
        /// </summary>
        public int GetMaxOrderId(int id)
        {
            string filter = "ParentID!=CategoryId AND ParentID=" + id;
            if (id == 0)
            {
                filter = "ParentID=CategoryId";
            }
            return DBHelper.GetMaxId("PE_QA_Category", "OrderId", filter);
        }

        /// <summary>
        /// 创建分类信息
        /// </summary>
        /// <param name="categoryInfo">分类实体</param>
        public bool Add(QuestionCategoryInfo categoryInfo)
        {
            // Any CategoryID already set on the object is replaced by the next number.
            categoryInfo.CategoryID = GetMaxId() + 1;
            // ParentID 0 marks a new top-level category: it becomes its own parent and is ordered
            // after the other top-level ones. Example: a largest id of 7 and a largest top-level
            // OrderId of 3 give CategoryID 8, ParentID 8 and OrderID 4.
            if (categoryInfo.ParentID == 0)
            {
                categoryInfo.ParentID = categoryInfo.CategoryID;
                categoryInfo.OrderID = GetMaxOrderId(0) + 1;
            }
            else
            {
                // A child is placed after its existing siblings under the given parent.
                categoryInfo.OrderID = GetMaxOrderId(categoryInfo.ParentID) + 1;
            }
            return DBHelper.ExecuteProc("PR_QA_Category_Add",GetParameters(categoryInfo));
        }
        /// <summary>
        /// 更新分类信息
        /// </summary>
        /// <param name="categoryInfo">分类实体</param>
        public bool Update(QuestionCategoryInfo categoryInfo)
        {
            Parameters parms = GetParameters(categoryInfo);
            parms.AddInParameter("@CategoryID", DbType.Int32, categoryInfo.CategoryID);
            // GetParameters already carries CategoryID along with the other four fields; ParentID
            // and OrderID are sent as they are set on the object and are not recomputed as in Add.
            return DBHelper.ExecuteProc("PR_QA_Category_Update",GetParameters(categoryInfo));
        }

        /// <summary>
        /// 删除分类信息
        /// </summary>
        public bool Delete(string id)
        {
            // Removes each listed category and each row whose ParentID is in the list, i.e. its
            // direct children. A top-level row is its own parent, so it also matches the ParentID
            // test. Rows more than one level below a listed category do not match.
            return DBHelper.ExecuteSql("Delete From PE_QA_Category WHERE CategoryID IN (" + DBHelper.ToValidId(id) + ") OR ParentID IN (" + DBHelper.ToValidId(id) + ")");
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public QuestionCategoryInfo GetCategoryById(int id)
        {
            QuestionCategoryInfo categoryInfo = new QuestionCategoryInfo();
            string strSql = "SELECT * FROM PE_QA_Category WHERE CategoryID=@CategoryID";
            Parameters sqlParams = new Parameters("@CategoryID", DbType.Int32, id);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, sqlParams))
            {
                // A missing id gives the object from the QuestionCategoryInfo(true) constructor
                // instead of null.
                if (rdr.Read())
                {
                    categoryInfo = CategoryFromrdr(rdr);
                }
                else
                {
                    categoryInfo = new QuestionCategoryInfo(true);
                }
            }
            return categoryInfo;
        }

        /// <summary>
        /// 得到一级分类和二级分类的名称
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetCategoryName(string categoryIds)
        {
            // The columns are fixed up front, so the table has the same shape even when no
            // category matches.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("CategoryLevel1Id", typeof(int)));
            dt.Columns.Add(new DataColumn("CategoryLevel2Id", typeof(int)));
            dt.Columns.Add(new DataColumn("CategoryLevel1", typeof(string)));
            dt.Columns.Add(new DataColumn("CategoryLevel2", typeof(string)));

            // Self-join in which A is the parent row and B the requested row. For a child, Level1
            // is its parent and Level2 is the child itself. For a top-level category, A and B are
            // the same row, so both levels carry its own id and name. Ids that are not in the
            // table yield no row.
            string strSql = "SELECT A.CategoryID AS 'CategoryLevel1Id', B.CategoryID AS 'CategoryLevel2Id', A.CategoryName AS 'CategoryLevel1', B.CategoryName AS 'CategoryLevel2' FROM PE_QA_Category A, PE_QA_Category B WHERE A.CategoryID = B.ParentID AND B.CategoryID IN(" + DBHelper.ToValidId(categoryIds) + ")";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql))
            {
                while (rdr.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["CategoryLevel1Id"] = rdr.GetInt32("CategoryLevel1Id");
                    dr["CategoryLevel2Id"] = rdr.GetInt32("CategoryLevel2Id");
                    dr["CategoryLevel1"] = rdr.GetString("CategoryLevel1");
                    dr["CategoryLevel2"] = rdr.GetString("CategoryLevel2");
                    dt.Rows.Add(dr);
                }
            }
            return dt;
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public IList<QuestionCategoryInfo> GetList(int startRowIndexId, int maxNumberRows, string parent)
        {
            // Pages over a self-join in which C is the listed category and Q is its parent, joined
            // to supply ParentName. Rows are ordered by C.OrderID ascending, with C.CategoryID
            // passed as the primary column.
            Database database = DatabaseFactory.CreateDatabase();

            IList<QuestionCategoryInfo> list = new List<QuestionCategoryInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "C.OrderID");
            database.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "C.CategoryID");
            database.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "int");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "C.CategoryID, C.ParentID, C.CategoryName, Q.CategoryName AS ParentName");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            // parent picks the filter: "All" lists every category, "0" only the top-level ones,
            // and any other text is parsed to a number to list that category's children without
            // the category itself.
            if (parent == "All")
            {
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            }
            else if (parent == "0")
            {
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "C.ParentID=C.CategoryID");
            }
            else
            {
                // Passing the text through ToNumber and CLng places only a numeric value in the
                // filter.
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "C.ParentID='" + DataConverter.CLng(DBHelper.ToNumber(parent)) + "' AND C.CategoryID!='" + DataConverter.CLng(DBHelper.ToNumber(parent)) + "'");
            }
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Category C LEFT JOIN  PE_QA_Category Q ON C.ParentID = Q.CategoryID");
            // @Total is filled by the procedure with the count of all rows that match the filter.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(CategoryFromrdrList(rdr));
                }
            }
            // Read after the reader is closed, when ADO.NET fills output parameters; it replaces
            // the total of any earlier call on this instance.
            m_TotalOfQuestionCategory = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// 获取结果集总条数
        /// </summary>
        public int GetTotalOfCategory()
        {
            // Returns the total from the latest GetList call on this instance, or 0 if none has
            // run.
            return m_TotalOfQuestionCategory;
        }

        #endregion  成员方法

        /// <summary>
        /// 得到参数列表
        /// </summary>
        /// <returns></returns>
        private static Parameters GetParameters(QuestionCategoryInfo categoryInfo)
        {
            // These five values are the whole input to the stored procedures used by Add and
            // Update.
            Parameters parms = new Parameters();
            parms.AddInParameter("@CategoryID", DbType.Int32, categoryInfo.CategoryID);
            parms.AddInParameter("@ParentID", DbType.Int32, categoryInfo.ParentID);
            parms.AddInParameter("@CategoryName", DbType.String, categoryInfo.CategoryName);
            parms.AddInParameter("@Description", DbType.String, categoryInfo.Description);
            parms.AddInParameter("@OrderID", DbType.Int32, categoryInfo.OrderID);
            return parms;
        }

        /// <summary>
        /// 从IDataReader里面生成QuestionCategoryInfo
        /// </summary>
        private static QuestionCategoryInfo CategoryFromrdr(NullableDataReader rdr)
        {
            // Reads all five stored columns, for queries that select every column.
            QuestionCategoryInfo categoryInfo = new QuestionCategoryInfo();
            categoryInfo.CategoryID = rdr.GetInt32("CategoryID");
            categoryInfo.ParentID = rdr.GetInt32("ParentID");
            categoryInfo.CategoryName = rdr.GetString("CategoryName");
            categoryInfo.Description = rdr.GetString("Description");
            categoryInfo.OrderID = rdr.GetInt32("OrderID");
            return categoryInfo;
        }

        /// <summary>
        /// 从IDataReader里面生成带父分类名称的QuestionCategoryInfo
        /// </summary>
        private static QuestionCategoryInfo CategoryFromrdrList(NullableDataReader rdr)
        {
            // Reads only the four columns that GetList selects, so Description and OrderID keep
            // their defaults. ParentName comes from the joined parent row.
            QuestionCategoryInfo announceInfo = new QuestionCategoryInfo();
            announceInfo.CategoryID = rdr.GetInt32("CategoryID");
            announceInfo.ParentID = rdr.GetInt32("ParentID");
            announceInfo.CategoryName = rdr.GetString("CategoryName");
            announceInfo.ParentName = rdr.GetString("ParentName");
            return announceInfo;
        }

        /// <summary>
        /// 获取分类列表
        /// </summary>
        /// <param name="id">分类编号（填写0表示显示所有分类）</param>
        public IList<QuestionCategoryInfo> GetCategoryList(int id)
        {
            List<QuestionCategoryInfo> list = new List<QuestionCategoryInfo>();
            string strSql = string.Empty;
            Parameters parms = null;
            // An id of 0 lists the top-level categories; any other id lists its children without
            // the self-parented row of that id. Both are sorted by OrderID.
            if (id == 0)
            {
                strSql = "SELECT * FROM PE_QA_Category WHERE ParentID=CategoryID ORDER BY OrderID ASC";
            }
            else
            {
                parms = new Parameters();
                strSql = "SELECT * FROM PE_QA_Category WHERE ParentID=@ID AND CategoryID!=@ID ORDER BY OrderID ASC";
                parms.AddInParameter("@ID", DbType.Int32, id);
            }

            // parms stays null for the top-level query, which uses no parameters.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, parms))
            {
                while (rdr.Read())
                {
                    list.Add(CategoryFromrdr(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 判断当前类别是否有子类
        /// </summary>
        /// <param name="id">类别编号</param>
        public bool HasChild(int id)
        {
            // A top-level category is its own parent, so its own row is left out; only other rows
            // that point to id count as children.
            return DBHelper.ExistsSql("SELECT * FROM PE_QA_Category WHERE ParentID=@ParentID AND CategoryID!=@ParentID", new Parameters("@ParentID", DbType.Int32, id));
        }
    }
}
