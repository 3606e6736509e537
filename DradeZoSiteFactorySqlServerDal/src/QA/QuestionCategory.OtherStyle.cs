/*
 * Reads and writes question categories in the PE_QA_Category table as a two-level tree. A
 * top-level category is its own parent (ParentID equals CategoryID), and a child points ParentID
 * at a top-level ID. Nearly every query tells the levels apart by that rule, and id 0 or "0" means
 * the top level. Add assigns the next ID and an order number within the target level. GetList
 * pages through PR_Common_GetListBySortColumn and saves the @Total output for GetTotalOfCategory,
 * so that count is valid only after GetList on the same instance.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.SiteFactory.Model.QA;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// 问题分类的提供数据访问方法
    /// </summary>
    public class QuestionCategory : IQuestionCategory
    {
        /// <summary>
        /// 记录问题分类总记录数
        /// </summary>
        private int m_TotalOfQuestionCategory;
        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Largest CategoryID in the table, used by Add to assign the next one.
            return DBHelper.GetMaxId("PE_QA_Category", "CategoryID");
        }
        /// <summary>
        /// 获取最大OrderID
        /// </summary>
        /// <returns></returns>
        public int GetMaxOrderId(int id)
        {
            // For a parent id, counts only its children; the ParentID!=CategoryId term leaves out
            // the top-level row that is its own parent.
            string mainColumn = "ParentID!=CategoryId AND ParentID=" + id;
            if (id == 0)
            {
                // Id 0 selects the top-level rows instead, which are exactly those that are their
                // own parent. Example: top-level OrderIds 1, 2 and 5 give 5.
                mainColumn = "ParentID=CategoryId";
            }
            return DBHelper.GetMaxId("PE_QA_Category", "OrderId", mainColumn);
        }
        /// <summary>
        /// 添加问题分类
        /// </summary>
        /// <param name="categoryInfo"></param>
        /// <returns></returns>
        public bool Add(QuestionCategoryInfo categoryInfo)
        {
            // Any CategoryID already on the object is replaced; with a current maximum of 7 the
            // new category gets 8.
            categoryInfo.CategoryID = GetMaxId() + 1;
            if (categoryInfo.ParentID == 0)
            {
                // A new top-level category becomes its own parent (ParentID 8 in the example) and
                // goes after the last top-level order number.
                categoryInfo.ParentID = categoryInfo.CategoryID;
                categoryInfo.OrderID = GetMaxOrderId(0) + 1;
            }
            else
            {
                // A child goes after its siblings' highest order number within that parent.
                categoryInfo.OrderID = GetMaxOrderId(categoryInfo.ParentID) + 1;
            }
            
            return DBHelper.ExecuteProc("PR_QA_Category_Add", GetParameters(categoryInfo));
        }

        /// <summary>
        /// 更新问题分类
        /// </summary>
        /// <param name="categoryInfo"></param>
        /// <returns></returns>
        public bool Update(QuestionCategoryInfo categoryInfo)
        {
            // Sends ID, parent, name, description and order to the update procedure; unlike Add it
            // assigns no new ID or order number.
            Parameters parameters = GetParameters(categoryInfo);
            parameters.AddInParameter("@CategoryID", DbType.Int32, categoryInfo.CategoryID);
            return DBHelper.ExecuteProc("PR_QA_Category_Update", GetParameters(categoryInfo));
        }
        /// <summary>
        /// 根据多个ID批量删除问题分类（同时删除其子分类）
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(string id)
        {
            // Removes the listed categories and every row whose ParentID is listed, i.e. their
            // direct children. A listed top-level category also matches itself through the
            // ParentID test.
            return DBHelper.ExecuteSql("Delete From PE_QA_Category WHERE CategoryID IN (" + DBHelper.ToValidId(id) + ") OR ParentID IN (" + DBHelper.ToValidId(id) + ")");
        }
        /// <summary>
        /// 根据ID查询问题分类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public QuestionCategoryInfo GetCategoryById(int id)
        {
            QuestionCategoryInfo categoryInfo = new QuestionCategoryInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_QA_Category WHERE CategoryID=@CategoryID",
                                                                       new Parameters("@CategoryID", DbType.Int32, id)))
            {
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
        /// 根据多个所属大类ID获取多个父类和子类名称
        /// </summary>
        /// <param name="categoryIds"></param>
        /// <returns></returns>
        public DataTable GetCategoryName(string categoryIds)
        {
            // Columns are declared first so that each reader row can be copied into a typed
            // DataRow.
            DataTable dt = new DataTable();
            dt.Columns.Add(new DataColumn("CategoryLevel1Id", typeof(int)));
            dt.Columns.Add(new DataColumn("CategoryLevel2Id", typeof(int)));
            dt.Columns.Add(new DataColumn("CategoryLevel1", typeof(string)));
            dt.Columns.Add(new DataColumn("CategoryLevel2", typeof(string)));
            // Self-join: B is each requested category and A is the row named by B's ParentID. A
            // requested top-level category joins to itself, so both level columns carry the same
            // ID and name. Requested IDs with no row give no output row.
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
        /// parent is "All" for every category, "0" for top-level ones only, or a numeric ID for
        /// that parent's children. Results are sorted by OrderID ascending.
        /// </summary>
        public IList<QuestionCategoryInfo> GetList(int startRowIndexId, int maxNumberRows, string parent)
        {
            Database db = DatabaseFactory.CreateDatabase();
            IList<QuestionCategoryInfo> listQuestion = new List<QuestionCategoryInfo>();

            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetListBySortColumn");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "C.OrderID");
            db.AddInParameter(dbCommand, "@PrimaryColumn", DbType.String, "C.CategoryID");
            db.AddInParameter(dbCommand, "@SortColumnDbType", DbType.String, "int");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "C.CategoryID, C.ParentID, C.CategoryName, Q.CategoryName AS ParentName");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            if (parent == "All")
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            }
            else if (parent == "0")
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "C.ParentID=C.CategoryID");
            }
            else
            {
                // The parent value is converted to a number before it is quoted, and the
                // CategoryID test drops the parent's own self-referencing row.
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "C.ParentID='" + Framework.Common.DataConverter.CLng(DBHelper.ToNumber(parent)) + "' AND C.CategoryID!='" + Framework.Common.DataConverter.CLng(DBHelper.ToNumber(parent)) + "'");
            }
            // The left join supplies ParentName; for a top-level category it is the category's own
            // name.
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_QA_Category C LEFT JOIN  PE_QA_Category Q ON C.ParentID = Q.CategoryID");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    // Uses the short mapper because @StrColumn selects only the four columns it
                    // reads; Description and OrderID keep their defaults.
                    listQuestion.Add(CategoryFromrdrList(rdr));
                }
            }
            // Read after the reader closes, when ADO.NET has filled the output parameter;
            // GetTotalOfCategory returns this value.
            m_TotalOfQuestionCategory = (int)db.GetParameterValue(dbCommand, "@Total");
            return listQuestion;
        }
        /// <summary>
        /// 获取总记录数
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfCategory()
        {
            // Holds 0 until GetList has run on this instance.
            return m_TotalOfQuestionCategory;
        }
        /// <summary>
        /// 参数设置
        /// </summary>
        private static Parameters GetParameters(QuestionCategoryInfo categoryInfo)
        {
            var parameter = new Parameters();
            // @CategoryID is included for both the add and the update procedures.
            parameter.AddInParameter("@CategoryID", DbType.Int32, categoryInfo.CategoryID);
            parameter.AddInParameter("@ParentID", DbType.Int32, categoryInfo.ParentID);
            parameter.AddInParameter("@CategoryName", DbType.String, categoryInfo.CategoryName);
            parameter.AddInParameter("@Description", DbType.String, categoryInfo.Description);
            parameter.AddInParameter("@OrderID", DbType.Int32, categoryInfo.OrderID);
            return parameter;
        }

        /// <summary>
        /// 只读字段
        /// </summary>
        private static QuestionCategoryInfo CategoryFromrdr(NullableDataReader rdr)
        {
            // Maps a full SELECT * row; GetCategoryList and GetCategoryById rely on it.
            var categoryInfo = new QuestionCategoryInfo();
            categoryInfo.CategoryID = rdr.GetInt32("CategoryID");
            categoryInfo.ParentID = rdr.GetInt32("ParentID");
            categoryInfo.CategoryName = rdr.GetString("CategoryName");
            categoryInfo.Description = rdr.GetString("Description");
            categoryInfo.OrderID = rdr.GetInt32("OrderID");
            return categoryInfo;
        }
        /// <summary>
        /// 只读字段
        /// </summary>
        private static QuestionCategoryInfo CategoryFromrdrList(NullableDataReader rdr)
        {
            var categoryInfo = new QuestionCategoryInfo();
            categoryInfo.CategoryID = rdr.GetInt32("CategoryID");
            categoryInfo.ParentID = rdr.GetInt32("ParentID");
            categoryInfo.CategoryName = rdr.GetString("CategoryName");
            categoryInfo.ParentName = rdr.GetString("ParentName");
            return categoryInfo;
        }
        /// <summary>
        /// 根据大类或小类ID获取问题分类树型结构
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public IList<QuestionCategoryInfo> GetCategoryList(int id)
        {
            var listLink = new List<QuestionCategoryInfo>();
            string sql = string.Empty;
            Parameters parameters = null;
            // Id 0 lists the top level, and no parameters are needed; any other id lists its
            // children in order.
            if (id == 0)
            {
                sql = "SELECT * FROM PE_QA_Category WHERE ParentID=CategoryID ORDER BY OrderID ASC";
            }
            else
            {
                parameters = new Parameters();
                sql = "SELECT * FROM PE_QA_Category WHERE ParentID=@ID AND CategoryID!=@ID ORDER BY OrderID ASC";
                parameters.AddInParameter("@ID",DbType.Int32,id);
            }
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (rdr.Read())
                {
                    listLink.Add(CategoryFromrdr(rdr));
                }
            }
            return listLink;
        }
        /// <summary>
        /// 根据分类ID判断分类是否存在子类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool HasChild(int id)
        {
            // Excluding the self-referencing row means a top-level category with no children
            // returns false.
            return DBHelper.ExistsSql("SELECT * FROM PE_QA_Category WHERE ParentID=@ParentID AND CategoryID!=@ParentID", new Parameters("@ParentID", DbType.Int32, id));
        }
    }
}
