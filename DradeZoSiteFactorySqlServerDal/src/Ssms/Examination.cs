/*
 * Stores and reads exam records in the PE_SS_Examination table, using DBHelper calls for most work
 * and an Enterprise Library Database command for paging. Add and Update send the same parameter
 * set from GetParameters to their stored procedures, and Add first gives the record an id one
 * above GetMaxId. Whole-row reads go through TestFromrdr, so any query used with it must return
 * ExaminationId, ExaminationName, Description and Locked. GetList stores the row count reported by
 * the paging procedure in an instance field, and GetTotalOfTest returns it, so that total only has
 * meaning after a GetList call on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.Common;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 数据访问类:Test
    /// </summary>
    public class Examination : IExamination
    {
        private int m_TotalOfTest;

        #region IExamination 成员

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="testInfo">统一考试</param>
        /// <returns></returns>
        public bool Add(ExaminationInfo testInfo)
        {
            var parameters = new Parameters();
            // The new id is the current maximum plus one: a maximum of 41 gives 42. It is written
            // back into testInfo, so GetParameters sends it and the caller can read the id that
            // was used.
            int newId = GetMaxId() + 1;
            testInfo.ExaminationId = newId;
            parameters.AddInParameter("@ExaminationId", DbType.Int32, testInfo.ExaminationId);
            // The parameter set comes from GetParameters, so the procedure receives the assigned
            // id together with the name, description and Locked values.
            return DBHelper.ExecuteProc("PR_Ssms_Examination_Add", GetParameters(testInfo));
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="testInfo">统一考试</param>
        /// <returns></returns>
        public bool Update(ExaminationInfo testInfo)
        {
            // Uses the same parameter set as Add; nothing here assigns ExaminationId, so testInfo
            // is sent with whatever id it already carries.
            return DBHelper.ExecuteProc("PR_Ssms_Examination_Update", GetParameters(testInfo));
        }

        /// <summary>
        /// 删除某个对象
        /// </summary>
        /// <returns></returns>
        public bool Delete(int testId)
        {
            // One batch removes the score rows whose TestId matches before it removes the exam
            // row, so no scores are left with an exam id that no longer exists. Both statements
            // share the single @ExaminationId parameter.
            return DBHelper.ExecuteSql("Delete From PE_SS_Score Where TestId = @ExaminationId;Delete From PE_SS_Examination where ExaminationId = @ExaminationId",
                                       new Parameters("@ExaminationId", DbType.Int32, testId));
        }

        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <returns>对象</returns>
        public ExaminationInfo GetTestById(int id)
        {
            ExaminationInfo testInfo = new ExaminationInfo();
            // The select * result feeds TestFromrdr, which reads its four columns by name.
            using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_Examination where ExaminationId=@ItemId",
                                                       new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    testInfo = TestFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the method returns a separate ExaminationInfo(true)
                    // instance in place of a reader-filled one; it never returns null.
                    return new ExaminationInfo(true);
                }
            }
            return testInfo;
        }

        #endregion

        #region 获取数据列表

        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <returns>分页数据</returns>
        public IList<ExaminationInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            var db = DatabaseFactory.CreateDatabase();
            var list = new List<ExaminationInfo>();
            // PR_Common_GetList is a generic paging procedure that takes the table, column list,
            // sort column, direction and filter as strings. Here it reads every column of
            // PE_SS_Examination, ordered by ExaminationID descending, with no filter.
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ExaminationID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Examination");
            // @Total is an output parameter. It is read only after the reader below is disposed,
            // because ADO.NET fills output parameters once the reader is closed.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(TestFromrdr(rdr));
                }
            }
            // Saved for GetTotalOfTest; the next GetList call overwrites it.
            m_TotalOfTest = (int) db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Builds an id-to-name map of the exams whose Locked column matches the bound true value.
        /// Dictionary.Add throws ArgumentException if the same ExaminationId comes back twice.
        /// </summary>
        public Dictionary<int, string> GetTestList()
        {
            var dic = new Dictionary<int, string>();
            var parameters = new Parameters();
            parameters.AddInParameter("@Locked", DbType.Int32, true);
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT ExaminationId, ExaminationName FROM PE_SS_Examination WHERE Locked = @Locked", parameters))
            {
                while (rdr.Read())
                {
                    dic.Add(rdr.GetInt32("ExaminationId"), rdr.GetString("ExaminationName"));
                }
            }
            return dic;
        }

        /// <summary>
        /// 返回记录总数
        /// </summary>
        public int GetTotalOfTest()
        {
            return m_TotalOfTest;
        }
        #endregion

        #region 私有过程和方法

        /// <summary>
        /// 设置统一考试实体参数
        /// </summary>
        /// <param name="testInfo">统一考试实体</param>
        /// <returns></returns>
        private static Parameters GetParameters(ExaminationInfo testInfo)
        {
            // Keys must match the parameter names of the Add and Update procedures. The model's
            // ExaminationIdName is sent as @ExaminationName.
            var parameters = new Parameters();
            parameters.AddInParameter("@ExaminationId", DbType.Int32, testInfo.ExaminationId);
            parameters.AddInParameter("@ExaminationName", DbType.String, testInfo.ExaminationIdName);
            parameters.AddInParameter("@Description", DbType.String, testInfo.Description);
            parameters.AddInParameter("@Locked", DbType.Boolean, testInfo.Locked);
            return parameters;
        }

        /// <summary>
        /// 从DataReader中读取数据
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static ExaminationInfo TestFromrdr(NullableDataReader rdr)
        {
            // Reads by column name, so the column order of select * does not matter. Both the
            // single-record read and the paged list use it.
            var testInfo = new ExaminationInfo();
            testInfo.ExaminationId = rdr.GetInt32("ExaminationId");
            testInfo.ExaminationIdName = rdr.GetString("ExaminationName");
            testInfo.Description = rdr.GetString("Description");
            testInfo.Locked = rdr.GetBoolean("Locked");
            return testInfo;
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Delegates to DBHelper with the table and id column; Add uses this value to choose
            // the next id.
            return DBHelper.GetMaxId("PE_SS_Examination", "ExaminationId");
        }

        /// <summary>
        /// 统一考试锁定和开放
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="Locked"></param>
        /// <returns></returns>
        public bool LockedTest(int testId, bool Locked)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ExaminationId", DbType.Int32, testId);
            parameters.AddInParameter("@Locked", DbType.Boolean, Locked);
            try
            {
                // Success means the procedure reported at least one affected row; zero rows, for
                // example for an unknown testId, gives false.
                return DBHelper.ExecuteNonQuery(CommandType.StoredProcedure, "PR_Ssms_Examination_LockedTest", parameters) > 0;
            }
            catch
            {
                // Any exception from the call also yields false, which is the same result as no
                // affected rows.
                return false;
            }
        }

        /// <summary>
        /// 根据统一考试ID获取统一考试的名称
        /// </summary>
        /// <param name="testId"></param>
        /// <returns></returns>
        public string GetTestNameByTestId(int testId)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ExaminationId", DbType.Int32, testId);
            string testName = "";
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT ExaminationName FROM PE_SS_Examination WHERE ExaminationId = @ExaminationId", parameters))
            {
                // If no row matches, the initial empty name is returned; if several rows match,
                // the last one read wins.
                while (rdr.Read())
                {
                    testName = rdr.GetString("ExaminationName");
                }
            }
            return testName;
        }


        /// <summary>
        /// 判断统一考试名称是否已经存在
        /// </summary>
        /// <param name="examinationName"></param>
        /// <returns></returns>
        public bool ExistsExaminationName(string examinationName)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ExaminationName", DbType.String, examinationName);
            // Sends the COUNT(*) query to DBHelper.ExistsSql, which returns a bool. Add does not
            // run this check itself.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_Examination WHERE ExaminationName = @ExaminationName", parameters);

        }
        
        #endregion
    }
}
