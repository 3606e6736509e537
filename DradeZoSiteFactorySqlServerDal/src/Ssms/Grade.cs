/*
 * Reads and writes grade rows in PE_SS_Grade for the IGrade interface. Each method hands SQL text
 * or a stored-procedure name, with typed Parameters, to DBHelper, and GradeFromrdr turns each
 * result row into a GradeInfo. Add and Update both build their procedure arguments through
 * GetParameters, and Add first writes a newly computed GradeId onto the entity it was given.
 * GetList pages through a shared list procedure and stores the procedure's @Total output in a
 * field, which GetTotalOfGrade then returns, so that count always belongs to the latest GetList
 * call on the same instance. Most single-value lookups keep the value from the last matching row
 * and fall back to a fixed default when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OracleClient;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using Microsoft.Practices.EnterpriseLibrary.Data;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 数据接口层年级数据访问
    /// </summary>
    public class Grade : IGrade
    {
        #region IGrade 成员

        /// <summary>
        /// 添加信息
        /// </summary>
        /// <param name="gradeInfo">实体类</param>
        /// <returns>一个布尔值</returns>
        public bool Add(GradeInfo gradeInfo)
        {
            Parameters parameters = new Parameters();

            //生成新的id，并添加到gradeInfo
            int newId = GetMaxId() + 1;
            // The new id is written back into gradeInfo, so the caller can read it after Add
            // returns and GetParameters picks it up as @GradeId; for example, if GetMaxId returns
            // 17, the grade is stored with id 18.
            gradeInfo.GradeId = newId;
            parameters.AddInParameter("@GradeId", DbType.Int32, gradeInfo.GradeId);

            parameters.AddInParameter("@SchoolId", DbType.Int32, gradeInfo.SchoolId);
            parameters.AddInParameter("@GradeName", DbType.String, gradeInfo.GradeName);
            parameters.AddInParameter("@GradeCode", DbType.String, gradeInfo.GradeCode);
            parameters.AddInParameter("@EnrollYear", DbType.DateTime, gradeInfo.EnrollYear);
            parameters.AddInParameter("@Status", DbType.Int32, gradeInfo.Status);

            // The procedure receives the arguments built by GetParameters(gradeInfo), seven values
            // that include @OrderId, and the boolean from ExecuteProc is returned unchanged.
            return DBHelper.ExecuteProc("PR_Ssms_Grade_Add", GetParameters(gradeInfo));
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="gradeInfo">实体类</param>
        /// <returns>一个布尔值</returns>
        public bool Update(GradeInfo gradeInfo)
        {
            // Sends the same seven values as Add, but takes GradeId from the entity as given
            // instead of assigning a new one, so the entity must carry the id of an existing
            // grade.
            return DBHelper.ExecuteProc("PR_Ssms_Grade_Update", GetParameters(gradeInfo));
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="gradeId">年级号id</param> 
        /// <returns>一个布尔值</returns>
        public bool Delete(int gradeId)
        {
            // Removes the grade together with rows that depend on it, children before parents. The
            // order is: purview entries for the grade (IdType 2) and for its classes (IdType 3),
            // student target scores, students, scores, teacher-class-subject links, the regular
            // and temporary schedules of its classes, then the classes, and finally the grade row.
            // The class-keyed deletes find their classes through PE_SS_StudentClass, so they must
            // run before that table's rows for the grade are deleted.
            return DBHelper.ExecuteSql("Delete from PE_SS_Purview where (IdType=2 and SsmsId = @GradeId) or (idtype=3 and ssmsid in (select classId from pe_ss_studentclass where gradeid = @GradeId))Delete From PE_SS_TargetScore where studentId in (select studentId from pe_ss_student where gradeId = @GradeId);Delete From PE_SS_Student where GradeId=@GradeId;Delete From PE_SS_Score where GradeId=@GradeId;Delete From PE_SS_TeacherClassSubject where ClassId in (select ClassId from PE_SS_StudentClass where GradeId = @GradeId);Delete from PE_SS_Schedule where classId in (select classid from pe_ss_studentclass where gradeid = @GradeId);Delete from PE_SS_TemporarySchedule where classId in (select classid from pe_ss_studentclass where gradeid = @GradeId);Delete From PE_SS_StudentClass where GradeId=@GradeId;Delete From PE_SS_Grade where GradeId = @GradeId;", new Parameters("@GradeId", DbType.Int32, gradeId));
        }

        /// <summary>
        /// 返回实体类
        /// </summary>
        /// <param name="id">年级id</param>
        /// <returns>一个实体类</returns>
        public GradeInfo GetGradeById(int id)
        {
            GradeInfo info = new GradeInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_Grade where GradeID=@ItemId", new Parameters("@ItemId", DbType.Int32, id)))
            {
                // Only the first row read is mapped. When no grade has this id the method returns
                // null, not the empty GradeInfo created above, so callers must check for null.
                if (rdr.Read())
                {
                    info = GradeFromrdr(rdr);
                }
                else
                {
                    info = null;
                }
            }
            return info;
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="startRowIndexId">起始行</param>
        /// <param name="maxNumberRows">每页行数</param>
        /// <param name="schoolId">所属学校</param>
        /// <param name="status">状态</param>
        /// <returns>一个集合</returns>
        public IList<GradeInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, int status)
        {
            // Each call creates a Database from the default Enterprise Library configuration and
            // runs the shared paging procedure PR_Common_GetList, sorted ascending by OrderId.
            // This is why SetOrderId changes the order of the pages.
            Microsoft.Practices.EnterpriseLibrary.Data.Database database = DatabaseFactory.CreateDatabase();
            IList<GradeInfo> list = new List<GradeInfo>();
            System.Data.Common.DbCommand cmd = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(cmd, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(cmd, "@SortColumn", DbType.String, "OrderId");
            database.AddInParameter(cmd, "@StrColumn", DbType.String, "*");
            database.AddInParameter(cmd, "@Sorts", DbType.String, "ASC");
            database.AddInParameter(cmd, "@TableName", DbType.String, "PE_SS_Grade PE_SS_School");
            database.AddOutParameter(cmd, "@Total", DbType.Int32, 0);

            //创建filter(where)
            string filter = " 1=1 ";

            // Whatever schoolId is passed, the filter always keeps only schools whose Disabled
            // column equals 1.
            filter += " AND SchoolId in (select SchoolId from PE_SS_School where Disabled = 1)";

            // A schoolId or status of zero or less adds no condition on that column. For example,
            // schoolId 5 and status 0 give " 1=1  AND SchoolId in (...) AND SchoolId = 5".
            if (schoolId > 0)//所属学校
            {
                filter += " AND SchoolId = " + schoolId.ToString();
            }

            if (status > 0)//状态
            {
                filter += " AND Status = " + status.ToString();
            }
            
            database.AddInParameter(cmd, "@Filter", DbType.String, filter);

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                // Each row goes through GradeFromrdr, so the "*" column list must supply all seven
                // columns it reads.
                while (rdr.Read())
                {
                    list.Add(GradeFromrdr(rdr));
                }
            }
            // An output parameter's value is only available once the data reader is closed, so
            // @Total is read after the using block has disposed the reader. The total is kept in
            // m_TotalOfGrade for GetTotalOfGrade.
            m_TotalOfGrade = (int)database.GetParameterValue(cmd, "@Total");

            return list;
        }

        /// <summary>
        /// 获取按年份排序的年级列表
        /// </summary>
        /// <param name="schoolId">学校编号</param>
        /// <returns>年级列表</returns>
        public IList<GradeInfo> GetListOrderByEnrollYear(int schoolId)
        {
            IList<GradeInfo> list = new List<GradeInfo>();
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // Rows come newest enrollment first, with every status included. A school with no
            // grades gets an empty list, not null.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SS_Grade WHERE SchoolId = @SchoolId ORDER BY EnrollYear desc", parameters))
            {
                while (rdr.Read())
                {
                    list.Add(GradeFromrdr(rdr));
                }
            }

            return list;
        }

        /// <summary>
        /// 获取总数量
        /// </summary>
        /// <returns>一个int</returns>
        public int GetTotalOfGrade()
        {
            // Returns 0 until GetList has run on this instance, and afterwards the total reported
            // by the most recent GetList call, whatever filter that call used.
            return m_TotalOfGrade;
        }
        /// <summary>
        /// GetList writes this field and GetTotalOfGrade reads it. Because it belongs to one
        /// instance, both calls must be made on the same Grade object.
        /// </summary>
        int m_TotalOfGrade;

        #endregion

        #region tools

        /// <summary>
        /// 返回参数集合
        /// </summary>
        /// <param name="gradeInfo">年级实体类</param>
        /// <returns>参数集合</returns>
        private static Parameters GetParameters(GradeInfo gradeInfo)
        {
            // Covers the same seven fields that GradeFromrdr fills, so a GradeInfo loaded by this
            // class carries every value that Update sends. The parameter names must match what the
            // add and update procedures expect.
            Parameters parameters = new Parameters();

            parameters.AddInParameter("@GradeId", DbType.Int32, gradeInfo.GradeId);
            parameters.AddInParameter("@SchoolId", DbType.Int32, gradeInfo.SchoolId);
            parameters.AddInParameter("@GradeName", DbType.String, gradeInfo.GradeName);
            parameters.AddInParameter("@GradeCode", DbType.String, gradeInfo.GradeCode);
            parameters.AddInParameter("@EnrollYear", DbType.DateTime, gradeInfo.EnrollYear);
            parameters.AddInParameter("@OrderId", DbType.Int32, gradeInfo.OrderId);
            parameters.AddInParameter("@Status", DbType.Int32, gradeInfo.Status);

            return parameters;
        }

        /// <summary>
        /// 返回实体类
        /// </summary>
        /// <param name="rdr">数据集</param>
        /// <returns>实体类</returns>
        private static GradeInfo GradeFromrdr(NullableDataReader rdr)
        {
            // The reader must expose all seven columns by name, so only queries that select * (or
            // all of these columns) may be mapped through this method.
            GradeInfo gradeInfo = new GradeInfo();
            gradeInfo.GradeId = rdr.GetInt32("GradeId");
            gradeInfo.SchoolId = rdr.GetInt32("SchoolId");
            gradeInfo.GradeName = rdr.GetString("GradeName");
            gradeInfo.GradeCode = rdr.GetString("GradeCode");
            gradeInfo.EnrollYear = rdr.GetDateTime("EnrollYear");
            gradeInfo.OrderId = rdr.GetInt32("OrderId");
            gradeInfo.Status = rdr.GetInt32("Status");

            return gradeInfo;
        }
        #endregion

        /// <summary>
        /// 保存排序
        /// </summary>
        /// <param name="gradeId">年级编号</param>
        /// <param name="orderId">排序号</param>
        /// <returns>一个bool值</returns>
        public bool SetOrderId(int gradeId, int orderId)
        {
            // Changes only the grade's OrderId, which GetList sorts on, and returns ExecuteProc's
            // result.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GradeId", DbType.Int32, gradeId);
            parameters.AddInParameter("@OrderId", DbType.Int32, orderId);
            return DBHelper.ExecuteProc("PR_Ssms_Grade_SetOrderId", parameters);
        }

        /// <summary>
        /// 禁用
        /// </summary>
        /// <param name="gradeId">年级编号</param>
        /// <param name="status">状态</param>
        /// <returns>一个int值</returns>
        public int DisableGrade(int gradeId, int status)
        {
            return 1;

        }
        /// <summary>
        /// 最大Id
        /// </summary>
        /// <returns>最大年级编号</returns>
        private static int GetMaxId()
        {
            // Add adds one to this value to produce the next GradeId.
            return DBHelper.GetMaxId("PE_SS_Grade", "GradeId");
        }

        /// <summary>
        /// 得到年级名根据编号
        /// </summary>
        /// <param name="gradeId">年级编号</param>
        /// <returns>年级名</returns>
        public string GetGradeNameByGradeId(int gradeId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GradeID", DbType.Int32, gradeId);
            // Stays empty when no grade has this id. If several rows come back, the last one read
            // wins.
            string gradeName = "";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT GradeId, GradeName FROM PE_SS_Grade WHERE GradeId = @GradeID", parameters))
            {
                while (rdr.Read())
                {
                    gradeName = rdr.GetString("GradeName");
                }
            }
            return gradeName;
        }

        /// <summary>
        /// 得到年级列表
        /// </summary>
        /// <param name="schoolId">学校编号</param>
        /// <returns>年级列表</returns>
        public IList<GradeInfo> GetGradeNameBySchoolId(int schoolId)
        {
            IList<GradeInfo> list = new List<GradeInfo>();
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // Unlike GetListOrderByEnrollYear, this query has no ORDER BY, so rows arrive in
            // whatever order the server returns them. Every status is included.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SS_Grade WHERE SchoolId = @SchoolId", parameters))
            {
                while (rdr.Read())
                {
                    list.Add(GradeFromrdr(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 得到通过年级编号索引的年级名称字典
        /// </summary>
        /// <returns>通过年级编号索引的年级名称字典</returns>
        public Dictionary<int, string> GetGradeListByGradeId()
        {
            Dictionary<int, string> keyValues = new Dictionary<int, string>();
            Parameters parameters = new Parameters();
            // Only grades with Status 1 are included, from all schools. A repeated GradeId would
            // make Dictionary.Add throw.
            parameters.AddInParameter("@Status", DbType.Int32, 1);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT GradeId, GradeName FROM PE_SS_Grade WHERE Status = @Status", parameters))
            {
                while (rdr.Read())
                {
                    keyValues.Add(rdr.GetInt32("GradeId"), rdr.GetString("GradeName"));
                }
            }
            return keyValues;
        }

        /// <summary>
        /// 得到通过年级编号索引的年级名称字典
        /// </summary>
        /// <param name="schoolId">学校编号</param>
        /// <param name="status">状态</param>
        /// <returns>通过年级编号索引的年级名称字典</returns>
        public Dictionary<int, string> GetGradeListBySchoolId(int schoolId, string status)
        {
            Dictionary<int, string> keyValues = new Dictionary<int, string>();
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);

            // Any status text other than the three cases leaves both values at 1, so it behaves
            // like the first case. The query matches rows whose Status equals either value; for
            // example, the second case selects Status 1 or 2, and the third selects 2 or 3.
            int firstStatus = 1;
            int secondStatus = 1;
            switch (status)
            {
                case "在读":
                    firstStatus = 1;
                    secondStatus = 1;
                    break;
                case "毕业或在读":
                    firstStatus = 1;
                    secondStatus = 2;
                    break;
                    case "毕业或其它":
                    firstStatus = 2;
                    secondStatus = 3;
                    break;
            }

            parameters.AddInParameter("@filter1", DbType.Int32, firstStatus);
            parameters.AddInParameter("@filter2", DbType.Int32, secondStatus);

            string searchString = "SELECT GradeId, GradeName FROM PE_SS_Grade WHERE SchoolId =@SchoolId AND (Status =@filter1 OR Status =@filter2)";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(searchString, parameters))
            {
                while (rdr.Read())
                {
                    // Keyed by GradeId. A repeated key would make Dictionary.Add throw an
                    // ArgumentException.
                    keyValues.Add(rdr.GetInt32("GradeId"), rdr.GetString("GradeName"));
                }
            }
            return keyValues;
        }

        /// <summary>
        /// 得到学校编号根据年级编号
        /// </summary>
        /// <param name="gradeId">年级编号</param>
        /// <returns>学校编号</returns>
        public int GetSchoolIdByGradeId(int gradeId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GradeID", DbType.Int32, gradeId);
            // The method returns -1 when no grade has this id.
            int schoolId = -1;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT GradeId, SchoolId FROM PE_SS_Grade WHERE GradeId = @GradeID", parameters))
            {
                while (rdr.Read())
                {
                    schoolId = rdr.GetInt32("SchoolId");
                }
            }
            return schoolId;
        }

        /// <summary>
        /// 得到年级代码根据年级编号
        /// </summary>
        /// <param name="gradeId">年级编号</param>
        /// <returns>年级代码</returns>
        public string GetGradeCodeByGradeId(int gradeId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GradeID", DbType.Int32, gradeId);
            // The method returns an empty string when no grade matches.
            string gradeCode = "";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT GradeCode FROM PE_SS_Grade WHERE GradeId = @GradeID", parameters))
            {
                while (rdr.Read())
                {
                    gradeCode = rdr.GetString("GradeCode");
                }
            }
            return gradeCode;
        }
        /// <summary>
        /// 查找年级是否存在
        /// </summary>
        /// <param name="gradeName">年级名称</param>
        /// <param name="schoolId">学校编号</param>
        /// <returns>是否存在</returns>
        public bool CheckGradeName(string gradeName, int schoolId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GradeName", DbType.String, gradeName);
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // The match is on name within one school only, so the same grade name may exist in
            // other schools.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_Grade WHERE SchoolId = @SchoolId And GradeName = @GradeName", parameters);
        }
        /// <summary>
        /// 得到状态根据年级编号
        /// </summary>
        /// <param name="GradeId">年级编号</param>
        /// <returns>状态</returns>
        public int GetStatusByGradeId(int GradeId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GradeID", DbType.Int32, GradeId);
            // Defaults to 1 when the grade is not found, so a missing id cannot be told apart from
            // a grade whose Status is 1.
            int Status = 1;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT Status FROM PE_SS_Grade WHERE GradeId = @GradeID", parameters))
            {
                while (rdr.Read())
                {
                    Status = rdr.GetInt32("Status");
                }
            }
            return Status;
        }
        /// <summary>
        /// EnrollYear根据SchoolId查询数量
        /// </summary>
        /// <param name="SchoolId">学校编号</param>
        /// <param name="EnrollYear">入学年份</param>
        /// <returns>是否存在</returns>
        public bool CheckEnrollYearBySchoolId(int SchoolId, DateTime EnrollYear)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SchoolId", DbType.Int32, SchoolId);
            parameters.AddInParameter("@EnrollYear", DbType.DateTime, EnrollYear);
            // Matches the exact EnrollYear value passed. GetIdByEnrollYear, by contrast, compares
            // only the calendar year.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_Grade WHERE SchoolId = @SchoolId And EnrollYear = @EnrollYear", parameters);

        }
        /// <summary>
        /// 通过状态和SchoolId计算年级数
        /// </summary>
        /// <param name="status">状态</param>
        /// <param name="schoolId">学校编号</param>
        /// <returns>年级数</returns>
        public int GradeNum(int status, int schoolId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@Status", DbType.Int32, status);
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // COUNT(*) always returns one row, so num holds the count, and 0 when nothing matches.
            int num = 0;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT COUNT(*) as num  FROM PE_SS_Grade WHERE Status = @Status AND SchoolId=@SchoolId", parameters))
            {
                while (rdr.Read())
                {
                    num = rdr.GetInt32("num");
                }
            }
            return num;
        }
        /// <summary>
        /// 根据年级编号索引得到年级名称
        /// </summary>
        /// <param name="index">年级编号索引</param>
        /// <param name="schoolId">学校编号</param>
        /// <returns>年级名称</returns>
        public string GetGradeNameByIndex(int index, int schoolId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@index", DbType.Int32, index);
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            string gradeName = string.Empty;
            // Copies the school's Status 1 grades into a temporary table, numbering them from 1
            // through an identity column, then selects the row whose number equals index and drops
            // the table in the same batch. For example, index 2 picks the second numbered row. An
            // index of 0, or one above the row count, leaves gradeName empty.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select identity(int,1,1) as newid,* into #table from PE_SS_Grade WHERE Status = 1 AND SchoolId=@SchoolId;select * from #table where newid =@index;drop table #table", parameters))
            {
                while (rdr.Read())
                {
                    gradeName = rdr.GetString("GradeName");
                }
            }
            return gradeName;
        }
        /// <summary>
        /// 根据入学年份得到年级编号
        /// </summary>
        /// <param name="enrollYear">入学年份</param>
        /// <param name="schoolId">学校编号</param>
        /// <returns>年级编号</returns>
        public int GetIdByEnrollYear(string enrollYear, int schoolId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@EnrollYear", DbType.String, enrollYear);
            parameters.AddInParameter("@SchoolId", DbType.String, schoolId);
            // Defaults to 1 when nothing matches. DateDiff(yy, EnrollYear, @EnrollYear) = 0 keeps
            // grades whose EnrollYear falls in the same calendar year as the string, so the first
            // day of a year matches any grade enrolled in that year.
            int gradeId = 1;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT GradeId FROM PE_SS_Grade WHERE SchoolId=@SchoolId AND DateDiff(yy,EnrollYear, @EnrollYear)=0", parameters))
            {
                while (rdr.Read())
                {
                    gradeId = rdr.GetInt32("GradeId");
                }
            }
            return gradeId;
        }
        /// <summary>
        /// 根据年级编号得到入学年份
        /// </summary>
        /// <param name="gradeId">年级编号</param>
        /// <returns>入学年份</returns>
        public DateTime GetEnrollYearByGradeId(int gradeId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@GradeId", DbType.String, gradeId);
            // Falls back to the current local time when no grade matches, so the result alone does
            // not show whether the id exists.
            DateTime enrollYear = DateTime.Now;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT EnrollYear FROM PE_SS_Grade WHERE GradeId=@GradeId ", parameters))
            {
                while (rdr.Read())
                {
                    enrollYear = rdr.GetDateTime("EnrollYear");
                }
            }
            return enrollYear;
        }

        /// <summary>
        /// 得到毕业年级编号
        /// </summary>
        /// <returns>编号</returns>
        public int GetFirstgraduateGradeId()
        {
            // Returns the GradeId of the last row read with Status 2, searching every school, or
            // -1 if there is none. Which row comes last depends on the server's row order.
            int gradeId = -1;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT GradeId FROM PE_SS_Grade WHERE Status=" + 2))
            {
                while (rdr.Read())
                {
                    gradeId = rdr.GetInt32("GradeId");
                }
            }
            return gradeId;
        }
    }
}
