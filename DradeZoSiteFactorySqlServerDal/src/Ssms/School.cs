/*
 * Reads and writes school rows in PE_SS_School for SQL Server, behind the ISchool interface. Add,
 * Update, SetOrderId and DisableSchool call stored procedures. Lookups and name checks run inline
 * parameterized SQL through DBHelper and map full rows with SchoolFromrdr. Delete removes a school
 * together with its dependent rows in other tables in one SQL batch. GetList pages through
 * PR_Common_GetList and stores the total in m_TotalOfSchool. GetTotalOfSchool only returns that
 * stored value, so GetList must run first on the same instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    public class School : ISchool
    {
        private int m_TotalOfSchool;

        #region ISchool 成员

        /// <summary>
        /// The next id is the current maximum SchoolId plus one, and it is stored on the passed
        /// object. For example, a maximum of 12 gives SchoolId 13. The add procedure receives the
        /// six-value set from GetParameters, including OrderId.
        /// </summary>
        public bool Add(SchoolInfo schoolInfo)
        {
            Parameters parameters = new Parameters();
            int maxId = GetMaxId() + 1;
            schoolInfo.SchoolId = maxId;
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolInfo.SchoolId);
            parameters.AddInParameter("@SchoolName", DbType.String, schoolInfo.SchoolName);
            parameters.AddInParameter("@Description", DbType.String, schoolInfo.Description);
            parameters.AddInParameter("@SchoolCode", DbType.String, schoolInfo.SchoolCode);
            parameters.AddInParameter("@Disabled", DbType.Boolean, schoolInfo.Disabled);

            return DBHelper.ExecuteProc("PR_Ssms_School_Add", GetParameters(schoolInfo));
        }

        /// <summary>
        /// Sends all six fields, with SchoolId selecting the row, through the update procedure.
        /// </summary>
        public bool Update(SchoolInfo schoolInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_School_Update", GetParameters(schoolInfo));
        }

        /// <summary>
        /// The statements run in dependency order. Purview rows for the school (IdType 1), its
        /// grades (IdType 2) and the classes of those grades (IdType 3) go first, while the grade
        /// and class rows their subqueries look up still exist. Classes, target scores, students,
        /// grades, scores, teacher subjects, schedules and temporary schedules follow, then
        /// teachers, and the school row comes last. If grades or teachers were deleted earlier, the
        /// subqueries that find their dependents would match nothing.
        /// </summary>
        public bool Delete(int schoolId)
        {
            string sqlContent = string.Format(@"Delete from PE_SS_Purview where (IdType=1 and SsmsId=@schoolId) or (IdType=2 and SsmsId in (select gradeid from pe_ss_grade where schoolid = @schoolId))or (idtype = 3 and ssmsid in (select classId from pe_ss_studentclass where gradeId in (select gradeid from pe_ss_grade where schoolid =@schoolid))) ;Delete From PE_SS_StudentClass where GradeId in (select GradeId From PE_SS_Grade Where SchoolId = @schoolId);Delete From PE_SS_TargetScore where studentId in (select studentId from pe_ss_student where schoolId = @schoolId);Delete From PE_SS_Student where SchoolId = @schoolId;Delete From PE_SS_Grade where SchoolId = @schoolId;Delete From PE_SS_Score where SchoolId = @schoolId;Delete From PE_SS_TeacherClassSubject where TeacherId in (select TeacherId from PE_SS_Teacher where SchoolId = @schoolId);Delete from PE_SS_Schedule where teacherId in (select teacherid from pe_ss_teacher where schoolId = @schoolId);Delete from PE_SS_TemporarySchedule where teacherId in (select teacherid from pe_ss_teacher where schoolId = @schoolId);Delete From PE_SS_Teacher where SchoolId = @schoolId;Delete From PE_SS_School where SchoolId = @schoolId;",schoolId);
            // This single @schoolId parameter serves every statement in the batch.
            Parameters parameters = new Parameters("@schoolId", DbType.Int32, schoolId);
            return DBHelper.ExecuteSql(sqlContent,parameters);
        }

        /// <summary>
        /// When no row matches, this returns an object built with the true-flag constructor instead
        /// of null.
        /// </summary>
        public SchoolInfo GetSchoolById(int id)
        {
            SchoolInfo schoolInfo = new SchoolInfo();
            string sql = "select * from PE_SS_School where SchoolId=@ItemId";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    schoolInfo = SchoolFromrdr(rdr);
                }
                else
                {
                    return new SchoolInfo(true);
                }
            }
            return schoolInfo;
        }

        /// <summary>
        /// 取得学校表列表
        /// </summary>
        /// <param name="startRowIndexId"></param>
        /// <param name="maxNumberRows"></param>
        /// <param name="Disabled">指定是否显示所有学校</param>
        /// <returns>学校表List</returns>
        public IList<SchoolInfo> GetList(int startRowIndexId, int maxNumberRows,string Disabled)
        {
            // Pages through the school table sorted by OrderId ascending. Every Disabled value
            // except the exact string "all" adds the filter Disabled =1. "all" uses the
            // always-true filter 1=1 to return every row.
            Database database = DatabaseFactory.CreateDatabase();
            IList<SchoolInfo> schoolInfoList = new List<SchoolInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "OrderId");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_School");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // C# string inequality is ordinal and case-sensitive, so "All" or null still gets the
            // Disabled =1 filter.
            if (Disabled != "all")
            {
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "Disabled =1");
            }
            else
            {
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "1=1");
            }
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    schoolInfoList.Add(SchoolFromrdr(rdr));
                }
            }
            // Read after the reader has closed, because ADO.NET fills output parameters only then.
            m_TotalOfSchool = (int)database.GetParameterValue(dbCommand, "@Total");
            return schoolInfoList;
        }

        /// <summary>
        /// 取得学校表记录总数
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfSchool()
        {
            return m_TotalOfSchool;
        }

        /// <summary>
        /// 获取参数组
        /// </summary>
        /// <param name="schoolInfo"></param>
        /// <returns></returns>
        private static Parameters GetParameters(SchoolInfo schoolInfo)
        {
            // Add and Update both use this six-value set, so it must match the parameters of both
            // procedures.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolInfo.SchoolId);
            parameters.AddInParameter("@SchoolName", DbType.String, schoolInfo.SchoolName);
            parameters.AddInParameter("@Description", DbType.String, schoolInfo.Description);
            parameters.AddInParameter("@SchoolCode", DbType.String, schoolInfo.SchoolCode);
            parameters.AddInParameter("@OrderId", DbType.Int32, schoolInfo.OrderId);
            parameters.AddInParameter("@Disabled", DbType.Boolean, schoolInfo.Disabled);
            return parameters;
        }

        /// <summary>
        /// 创建一个SchoolInfo 对象。
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static SchoolInfo SchoolFromrdr(NullableDataReader rdr)
        {
            // Maps by column name. The callers' SELECT * supplies all six columns.
            SchoolInfo schoolInfo = new SchoolInfo();
            schoolInfo.SchoolId = rdr.GetInt32("SchoolId");
            schoolInfo.SchoolName = rdr.GetString("SchoolName");
            schoolInfo.Description = rdr.GetString("Description");
            schoolInfo.SchoolCode = rdr.GetString("SchoolCode");
            schoolInfo.OrderId = rdr.GetInt32("OrderId");
            schoolInfo.Disabled = rdr.GetBoolean("Disabled");
            return schoolInfo;
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Add adds one to this value to get the next SchoolId.
            return DBHelper.GetMaxId("PE_SS_School", "SchoolId");
        }

        /// <summary>
        /// 设置排序ID
        /// </summary>
        /// <param name="schoolId">学校ID</param>
        /// <param name="orderId">排序ID</param>
        /// <returns></returns>
        public bool SetOrderId(int schoolId, int orderId)
        {
           // Changes only the stored order value, which GetList uses as its sort column.
           Parameters parameters = new Parameters();
           parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
           parameters.AddInParameter("@OrderId", DbType.Int32, orderId);
           return DBHelper.ExecuteProc("PR_Ssms_School_SetOrderId", parameters);
        }

        /// <summary>
        /// 启用禁用学校
        /// </summary>
        /// <param name="schoolId">学校ID</param>
        /// <param name="disabled">启用禁用</param>
        /// <returns></returns>
        public bool DisableSchool(int schoolId, bool disabled)
        {
            // Any exception from the procedure call is caught and returned as false, so the caller
            // cannot tell a failure from an unsuccessful update.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            parameters.AddInParameter("@IsDisabled", DbType.Boolean, disabled);
            try
            {
                return DBHelper.ExecuteProc("PR_Ssms_School_DisablePayPlatform", parameters);
            }
            catch
            {
                return false;
            }
        }


        public string GetSchoolNameById(int schoolId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // Stays empty when the id matches no row. If several rows matched, the loop would keep
            // the last name.
            string sTemp = "";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT SchoolName FROM PE_SS_School WHERE SchoolId = @SchoolId", parameters))
            {
                while (rdr.Read())
                {
                    sTemp = rdr.GetString("SchoolName");
                }
            }
            return sTemp;
        }

        /// <summary>
        /// 获取学校名称列表
        /// </summary>
        /// <returns></returns>
        public Dictionary<int, string> GetSchoolList()
        {
            // Returns only rows whose Disabled is true, the same rows GetList returns by default.
            // Dictionary.Add throws ArgumentException if a SchoolId appears twice.
            Dictionary<int, string> Result = new Dictionary<int, string>();
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Disabled", DbType.Boolean, true);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT SchoolId, SchoolName FROM PE_SS_School WHERE Disabled = @Disabled", parameters))
            {
                while (rdr.Read())
                {
                    Result.Add(rdr.GetInt32("SchoolId"), rdr.GetString("SchoolName"));
                }
            }
            return Result;
        }

        /// <summary>
        /// 通过学校ID获取学校标识码
        /// </summary>
        /// <param name="schoolId"></param>
        /// <returns></returns>
        public string GetSchoolCodeBySchoolId(int schoolId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // Stays empty when no school has this id.
            string Result="";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT SchoolCode FROM PE_SS_School WHERE SchoolId = @SchoolId", parameters))
            {
                while (rdr.Read())
                {
                    Result = rdr.GetString("SchoolCode");
                }
            }
            return Result;
        }

        /// <summary>
        /// 检查学校名称是否存在
        /// </summary>
        /// <param name="schoolName">学校名称</param>
        /// <returns></returns>
        public bool CheckSchoolName(string schoolName)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolName", DbType.String, schoolName);
            // Checks for an exact name match in the WHERE clause and passes the count query to
            // ExistsSql.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_School WHERE SchoolName = @SchoolName", parameters);
        }

        #endregion
    }
}
