/*
 * Reads and writes rows of the PE_GV_Department table through DBHelper calls, using either SQL
 * text or stored procedures, and maps each row to a DepartmentInfo with DepartmentFromrdr. Add
 * takes the new DepartmentId from the current table maximum, and then Add and Update both get
 * their procedure parameters from GetParameters. The paged GetList builds a filter string and
 * hands it to the shared PR_Common_GetList procedure. It stores the row total that the procedure
 * returns in an instance field, which GetTotalOfDepartment then reads, so GetList must run first
 * on the same instance.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DradeZo.Framework.Common;

using DradeZo.SiteFactory.Model.Government;
using IDepartment = DradeZo.SiteFactory.IDal.Government.IDepartment;
using NullableDataReader = DradeZo.SiteFactory.SqlServerDal.NullableDataReader;
using Parameters = DradeZo.SiteFactory.SqlServerDal.Parameters;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 单位
    /// </summary>
    public class Department : IDepartment
    {
        /// <summary>
        /// Total row count reported by the last GetList call on this instance; it stays 0 until
        /// GetList runs, and each later call overwrites it.
        /// </summary>
        private int m_TotalOfDepartment;


        /// <summary>
        /// 单位是是否有单位目录
        /// </summary>
        /// <param name="departmentId">单位Id.</param>
        public bool HasPublicCatalog(int departmentId)
        {
            // Looks only for a department row with this id; because the id is an int, formatting
            // it into the text yields a plain number.
            string sqlText = string.Format("SELECT * FROM PE_GV_Department WHERE DepartmentId = {0}", departmentId.ToString());

            return DBHelper.ExistsSql(sqlText);
        }

        /// <summary>
        /// 取得DepartmentId最大值
        /// </summary>
        private int GetMaxDepartmentId()
        {
            // Returns the current largest DepartmentId, which Add uses as the base for the next
            // id.
            return DBHelper.GetMaxId("PE_GV_Department", "DepartmentId");
        }

        /// <summary>
        /// 增加一个实体.
        /// </summary>
        /// <param name="departmentInfo">单位实体</param>
        public bool Add(DepartmentInfo departmentInfo)
        {
            // The id is set before GetParameters runs, so the procedure receives the new value and
            // the caller's object keeps it afterwards; for example, with 41 as the largest id, the
            // new row gets 42.
            departmentInfo.DepartmentId = GetMaxDepartmentId() + 1;
            return DBHelper.ExecuteProc("PR_GV_Department_Add",
                                           GetParameters(departmentInfo));
        }

        /// <summary>
        /// 修改一个实体.
        /// </summary>
        /// <param name="departmentInfo">单位实体</param>
        public bool Update(DepartmentInfo departmentInfo)
        {
            // Sends the same five parameters as Add, so the DepartmentId already in the object
            // selects the row to change.
            return DBHelper.ExecuteProc("PR_GV_Department_Update",
                                   GetParameters(departmentInfo));
        }

        /// <summary>
        /// 删除一个实体.
        /// </summary>
        /// <param name="id">单位Id</param>
        public bool Delete(int id)
        {
            // Deletes only the department row; rows in PE_GV_DepartmentPermissions keyed by the
            // same id are not touched here.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Department WHERE DepartmentId = @DepartmentId",
                                        new Parameters("@DepartmentId", DbType.Int32, id));
        }

        /// <summary>
        /// 删除多个实体(以id为条件)
        /// </summary>
        /// <param name="arrayId">单位Id列表</param>
        public bool Delete(string arrayId)
        {
            // The comma-separated id list passes through DBHelper.ToValidId and is then spliced
            // into the IN clause as text, since a list cannot be bound as a single parameter.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_Department WHERE DepartmentId IN(" + DBHelper.ToValidId(arrayId) + ")");
        }
        /// <summary>
        /// 单位目录是否存在
        /// </summary>
        /// <param name="uploadDir">上传栏目路径名</param>
        public bool ExistsUploadDir(string uploadDir)
        {
            Parameters sqlParams = new Parameters();
            sqlParams.AddInParameter("@UploadDir", DbType.String, uploadDir);

            // The folder name is bound as a parameter, so it is compared exactly as given.
            return DBHelper.ExistsSql(@"SELECT COUNT(*) FROM PE_GV_Department WHERE UploadDir = @UploadDir", sqlParams);
        }

        /// <summary>
        /// 单位代码是否存在
        /// </summary>
        /// <param name="number">单位代码</param>
        public bool ExistsNumber(string number)
        {
            Parameters sqlParams = new Parameters();
            sqlParams.AddInParameter("@Number", DbType.String, number);

            return DBHelper.ExistsSql(@"SELECT COUNT(*) FROM PE_GV_Department WHERE Number = @Number", sqlParams);
        }


        /// <summary>
        /// 得到一个实体对象.
        /// </summary>
        /// <param name="id">单位Id</param>
        public DepartmentInfo GetDepartmentById(int id)
        {
            // This object is replaced in both branches below, so the caller receives either the
            // mapped row or the object built with the true argument.
            var model = new DepartmentInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_Department WHERE DepartmentId=@DepartmentId", new Parameters("@DepartmentId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    model = DepartmentFromrdr(rdr);
                }
                else
                {
                    // When no row matches, an object built with the true argument is returned
                    // instead of null, so callers always get a DepartmentInfo back.
                    model = new DepartmentInfo(true);
                }
            }

            return model;
        }


        /// <summary>
        /// 取得实体列表.
        /// </summary>
        /// <param name="startRowIndexId">起始行</param>
        /// <param name="maxNumberRows">最大结果数</param>
        /// <param name="categoryName">单位分类名称</param>
        /// <param name="searchType">查询类型</param>
        /// <param name="searchKeyword">查询关键字</param>
        /// <param name="arrayDepartmentId">单位Id列表</param>
        public IList<DepartmentInfo> GetList(int startRowIndexId, int maxNumberRows, string categoryName, string searchType, string searchKeyword, string arrayDepartmentId)
        {
            IList<DepartmentInfo> departmentList = new List<DepartmentInfo>();

            // Starts the WHERE text with an always-true term so that every later condition can
            // begin with AND.
            StringBuilder emsql = new StringBuilder(" 1=1 ");//构造查询SQL条件

            // An empty category or "All" adds no category condition.
            if (!string.IsNullOrEmpty(categoryName) && categoryName != "All")
            {
                emsql.Append(" AND CategoryName='" + DBHelper.FilterBadChar(categoryName) + "'");
            }

            if (!string.IsNullOrEmpty(searchKeyword))
            {
                // searchType "1" matches the name as a substring and "2" matches the id; any other
                // type, or an empty keyword, adds nothing. Example: type "2" with keyword "15"
                // gives " 1=1  AND DepartmentId =15".
                switch (searchType)
                {
                    case "1":
                        emsql.Append(" AND DepartmentName LIKE '%" + DBHelper.FilterBadChar(searchKeyword) + "%'");
                        break;

                    case "2":
                        emsql.Append(" AND DepartmentId =" + DataConverter.CLng(searchKeyword));
                        break;

                    default:
                        break;
                }
            }



            // An empty list or "0" means no restriction to particular ids.
            if (!string.IsNullOrEmpty(arrayDepartmentId) && arrayDepartmentId != "0")
            {
                emsql.Append(" AND DepartmentId IN(" + DBHelper.ToValidId(arrayDepartmentId) + ")");
            }

            Database db = DatabaseFactory.CreateDatabase();
            // The shared paging procedure receives the table, the column list, the sort and the
            // filter as text, and it reports the matching row count through @Total.
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "DepartmentID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, emsql.ToString());
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_Department");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    departmentList.Add(DepartmentFromrdr(rdr));
                }
            }
            // The value is read only after the reader is disposed, because ADO.NET fills output
            // parameters once the reader is closed; reading it inside the using block would not
            // yet give the count.
            m_TotalOfDepartment = (int)db.GetParameterValue(dbCommand, "@Total");
            return departmentList;
        }


        /// <summary>
        /// 获取单位列表
        /// </summary>
        public IList<DepartmentInfo> GetAllList()
        {
            IList<DepartmentInfo> departmentList = new List<DepartmentInfo>();
            string cmdText = "SELECT * FROM PE_GV_Department ORDER BY DepartmentId ASC";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText))
            {
                while (rdr.Read())
                {
                    departmentList.Add(DepartmentFromrdr(rdr));
                }
            }
            return departmentList;
        }

        /// <summary>
        /// 根据单位Id列表取得实体列表
        /// </summary>
        public IList<DepartmentInfo> GetListByDepartmentId(string departmentIds)
        {
            IList<DepartmentInfo> departmentList = new List<DepartmentInfo>();

            string cmdText = string.Empty;
            // A null or empty id list returns every department rather than none.
            if (!string.IsNullOrEmpty(departmentIds))
            {
                cmdText = string.Format("select * from PE_GV_Department where DepartmentID in ({0}) order by DepartmentId asc", DBHelper.ToValidId(departmentIds));
            }
            else
            {
                cmdText = "select * from PE_GV_Department order by DepartmentId asc";
            }


            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText))
            {
                while (rdr.Read())
                {
                    departmentList.Add(DepartmentFromrdr(rdr));
                }
            }

            return departmentList;
        }




        /// <summary>
        /// 取得实体列表 的总数量
        /// </summary>
        /// <param name="categoryName">单位分类名称</param>
        /// <param name="searchType">查询类型</param>
        /// <param name="searchKeyword">查询关键字</param>
        /// <remarks>必须运行完GetList之后才能运行此方法</remarks>
        public int GetTotalOfDepartment(string categoryName, string searchType, string searchKeyword)
        {
            // The three arguments are not used; the result is the total stored by the most recent
            // GetList call on this instance, or 0 if none has run.
            return m_TotalOfDepartment;
        }




        /// <summary>
        /// 取得分类列表
        /// </summary>
        public IList<string> GetCategoryNameList()
        {
            // GROUP BY yields each category once; null or empty names are skipped below, so
            // departments without a category add nothing to the list.
            string cmdText = "SELECT CategoryName FROM PE_GV_Department GROUP BY CategoryName";
            IList<string> list = new List<string>();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(cmdText))
            {
                while (rdr.Read())
                {
                    if (!string.IsNullOrEmpty(rdr.GetString("CategoryName")))
                        list.Add(rdr.GetString("CategoryName"));
                }
            }

            return list;
        }


        /// <summary>
        /// 构造参数
        /// </summary>
        /// <param name="departmentInfo">单位实体</param>
        private static Parameters GetParameters(DepartmentInfo departmentInfo)
        {
            // Parameter names must match those declared by the Add and Update procedures;
            // DepartmentId is sent to both, so Add sets it before calling here.
            Parameters sqlParams = new Parameters();

            sqlParams.AddInParameter("@DepartmentId", DbType.Int32, departmentInfo.DepartmentId);
            sqlParams.AddInParameter("@DepartmentName", DbType.String, departmentInfo.DepartmentName);
            sqlParams.AddInParameter("@CategoryName", DbType.String, departmentInfo.CategoryName);
            sqlParams.AddInParameter("@UploadDir", DbType.String, departmentInfo.UploadDir);
            sqlParams.AddInParameter("@Number", DbType.String, departmentInfo.Number);

            return sqlParams;
        }


        /// <summary>
        /// 实体类赋值
        /// </summary>
        /// <param name="rdr">数据读取器</param>
        private static DepartmentInfo DepartmentFromrdr(NullableDataReader rdr)
        {
            // Columns are read by name, so the query must return all five, as the SELECT * queries
            // here do.
            var model = new DepartmentInfo();

            model.DepartmentId = rdr.GetInt32("DepartmentId");
            model.DepartmentName = rdr.GetString("DepartmentName");
            model.CategoryName = rdr.GetString("CategoryName");
            model.UploadDir = rdr.GetString("UploadDir");
            model.Number = rdr.GetString("Number");

            return model;
        }

    }
}
