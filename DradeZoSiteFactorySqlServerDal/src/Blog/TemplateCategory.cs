/*
 * Reads and writes blog template categories in PE_BG_TemplateCategory, using parameterized SQL
 * through DBHelper for single rows and the PR_Common_GetList stored procedure for paging. GetList
 * stores the procedure's total row count in an instance field that GetTotalOfTemplateCategory
 * returns, so that count only means something after GetList has run on the same instance. Add and
 * Update share GetParameters. The category-returning reads map rows through
 * TemplateCategoryFromrdr, except GetBlogTemplate, which also fills each category's Data with a
 * packed list of its templates from PE_BG_Template.
 */
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Blog;
using DradeZo.SiteFactory.Model.Blog;
using System.Text;

namespace DradeZo.SiteFactory.SqlServerDal.Blog
{
    public class TemplateCategory : ITemplateCategory
    {
        /// <summary>
        /// Total row count from the most recent GetList call; it stays 0 until GetList runs.
        /// </summary>
        private int m_TotalOfTemplateCategory;

        #region ITemplateCategory 成员

        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_BG_TemplateCategory", "CategoryID");
        }

        public bool Add(TemplateCategoryInfo templateCategoryInfo)
        {
            // The new id is the current highest CategoryID plus one, written back into the
            // argument so the caller sees it; for example, a highest id of 7 gives 8.
            templateCategoryInfo.CategoryID = GetMaxId() + 1;
            Parameters paras = GetParameters(templateCategoryInfo);

            return
                DBHelper.ExecuteSql(
                    "INSERT INTO PE_BG_TemplateCategory (CategoryID,CategoryName) VALUES (@CategoryID ,@CategoryName)",
                    paras);
        }

        /// <summary>
        /// 模块分类资料更新
        /// </summary>
        /// <param name="templateCategoryInfo"></param>
        /// <returns></returns>
        public bool Update(TemplateCategoryInfo templateCategoryInfo)
        {
            // Both parameters are bound, but the statement only changes the name; CategoryID
            // selects the row.
            Parameters paras = GetParameters(templateCategoryInfo);
            return
                DBHelper.ExecuteSql(
                    "UPDATE PE_BG_TemplateCategory SET CategoryName=@CategoryName WHERE CategoryID = @CategoryID ",
                    paras);
        }

        /// <summary>
        /// 模块分类资料删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool Delete(string id)
        {
            // The text from DBHelper.ToValidId goes inside an IN list, so one call removes every
            // row whose id appears in it.
            return DBHelper.ExecuteSql("Delete From PE_BG_TemplateCategory where CategoryID IN (" + DBHelper.ToValidId(id) + ")");
        }

        /// <summary>
        /// 是否存在某个模块分类
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsExists(int id)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@CategoryID", DbType.Int32, id);

            // Checks PE_BG_Template, not the category table: the result is true when any template
            // row carries this CategoryID.
            return DBHelper.ExistsSql("SELECT * From PE_BG_Template WHERE CategoryID=@CategoryID", paras);
        }

        public bool IsExists(string name)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@CategoryName", DbType.String, name);

            return
                DBHelper.ExistsSql("SELECT * From PE_BG_TemplateCategory WHERE CategoryName=@CategoryName", paras);
        }

        public TemplateCategoryInfo GetTemplateCategoryById(int id)
        {
            var category = new TemplateCategoryInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_TemplateCategory WHERE CategoryID=@CategoryID", new Parameters("@CategoryID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    category = TemplateCategoryFromrdr(rdr);
                }
                else
                {
                    // A missing id still returns an object, made by the constructor taking true,
                    // never null.
                    category = new TemplateCategoryInfo(true);
                }
            }

            return category;
        }

        public IList<TemplateCategoryInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Database db = DatabaseFactory.CreateDatabase();
            IList<TemplateCategoryInfo> result = new List<TemplateCategoryInfo>();

            var query = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(query, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(query, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(query, "@SortColumn", DbType.String, "CategoryID");
            db.AddInParameter(query, "@StrColumn", DbType.String, "*");
            db.AddInParameter(query, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(query, "@Filter", DbType.String, "");
            db.AddInParameter(query, "@TableName", DbType.String, "PE_BG_TemplateCategory");
            // The fourth argument of AddOutParameter is the parameter size, not an initial value;
            // the procedure fills @Total.
            db.AddOutParameter(query, "@Total", DbType.Int32, maxNumberRows);

            using (var rdr = new NullableDataReader(db.ExecuteReader(query)))
            {
                while (rdr.Read())
                {
                    result.Add(TemplateCategoryFromrdr(rdr));
                }
            }

            // ADO.NET fills output parameter values only after the data reader is closed, so the
            // total is read after the using block ends.
            m_TotalOfTemplateCategory = (int)db.GetParameterValue(query, "@Total");

            return result;
        }

        public int GetTotalOfTemplateCategory()
        {
            return m_TotalOfTemplateCategory;
        }

        #endregion ITemplateCategory 成员

        #region Private Method

        private static Parameters GetParameters(TemplateCategoryInfo templateCategoryInfo)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@CategoryID", DbType.Int32, templateCategoryInfo.CategoryID);
            paras.AddInParameter("@CategoryName", DbType.String, templateCategoryInfo.CategoryName);

            return paras;
        }

        /// <summary>
        /// Maps the current row, so the query must return CategoryID and CategoryName columns.
        /// </summary>
        private static TemplateCategoryInfo TemplateCategoryFromrdr(NullableDataReader rdr)
        {
            var category = new TemplateCategoryInfo();
            category.CategoryID = rdr.GetInt32("CategoryID");
            category.CategoryName = rdr.GetString("CategoryName");

            return category;
        }

        public IList<TemplateCategoryInfo> GetTemplateCategory()
        {
            IList<TemplateCategoryInfo> list = new List<TemplateCategoryInfo>();

            // Unpaged and unsorted: returns every category in the order SQL Server yields them,
            // and leaves the total count field untouched.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_BG_TemplateCategory"))
            {
                while (rdr.Read())
                {
                    list.Add(TemplateCategoryFromrdr(rdr));
                }
            }
            return list;
        }

        public IList<TemplateCategoryInfo> GetBlogTemplate()
        {
            IList<TemplateCategoryInfo> list = new List<TemplateCategoryInfo>();
            // CategoryName is selected a second time as Data so TempTemplateFromrdr can fill Data,
            // though the loop below replaces Data for each category.
            string sql = "SELECT CategoryID,CategoryName,CategoryName AS Data FROM PE_BG_TemplateCategory";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    list.Add(TempTemplateFromrdr(rdr));
                }
            }
            if (list.Count > 0)
            {
                foreach (TemplateCategoryInfo info in list)
                {
                    var soha = new StringBuilder();
                    // One extra query runs per category, reading only the three template columns
                    // packed below.
                    string templateSql = "SELECT TemplateID,TemplateName,TemplateImage FROM PE_BG_Template WHERE CategoryID=@CategoryID";
                    using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(templateSql, new Parameters("@CategoryID", DbType.Int32, info.CategoryID)))
                    {
                        while (rdr.Read())
                        {
                            if (soha.Length > 0)
                            {
                                soha.Append(",");
                            }
                            // Each template becomes "id|name|image", with templates joined by
                            // commas in read order; templates 3 "Blue" "b.png" and 5 "Red" "r.png"
                            // give "3|Blue|b.png,5|Red|r.png".
                            soha.Append(rdr.GetInt32("TemplateID").ToString() + "|" + rdr.GetString("TemplateName") + "|" + rdr.GetString("TemplateImage"));
                        }
                    }
                    // A category without templates ends up with an empty string here.
                    info.Data = soha.ToString();
                }
            }
            return list;
        }

        /// <summary>
        /// Like TemplateCategoryFromrdr, but it also reads a Data column, so it only fits queries
        /// that return one, such as the first query in GetBlogTemplate.
        /// </summary>
        private static TemplateCategoryInfo TempTemplateFromrdr(NullableDataReader rdr)
        {
            var category = new TemplateCategoryInfo();
            category.CategoryID = rdr.GetInt32("CategoryID");
            category.CategoryName = rdr.GetString("CategoryName");
            category.Data = rdr.GetString("Data");
            return category;
        }

        #endregion Private Method
    }
}
