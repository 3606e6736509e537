/*
 * Reads and writes the PE_SS_TeacherSubject table, whose rows link a teacher, a school and a
 * subject under a TeacherSubjectId, and answers lookups that join it to the teacher, subject and
 * schedule tables. Add and Update share GetParameters to turn a TeacherSubjectInfo into procedure
 * parameters. GetTeacherSubjectById and GetList share SubjectFromrdr to turn reader rows back into
 * objects. GetList pages through a shared listing procedure and stores the row total it reports in
 * an instance field, which TotalOfTeacherSubject returns, so that total only means something after
 * GetList has run on the same instance.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 教师介绍数据访问类
    /// </summary>
    public class TeacherSubject : ITeacherSubject
    {
        /// <summary>
        /// Row total reported by the most recent GetList call on this instance; it stays 0 until
        /// GetList runs and each later call overwrites it.
        /// </summary>
        private int m_TotalOfTeacherSubject;

        #region ITeacherSubject 成员

        /// <summary>
        /// 添加教师介绍
        /// </summary>
        /// <param name="teacherSubjectInfo">教师介绍信息</param>
        /// <returns>是否添加成功</returns>
        public bool Add(TeacherSubjectInfo teacherSubjectInfo)
        {
            Parameters paras = new Parameters();
            // The new key is the value DBHelper.GetMaxId returns for TeacherSubjectId plus one,
            // e.g. 12 gives 13; it is written into the caller's object before GetParameters reads
            // it, so the caller also sees the assigned id.
            int maxid = GetMaxId() + 1;
            teacherSubjectInfo.TeacherSubjectId = maxid;

            return DBHelper.ExecuteProc("PR_Ssms_TeacherSubject_Add", GetParameters(teacherSubjectInfo));
        }

        /// <summary>
        /// 更新教师介绍信息
        /// </summary>
        /// <param name="teacherSubjectInfo">教师介绍信息</param>
        /// <returns>是否更新成功</returns>
        public bool Update(TeacherSubjectInfo teacherSubjectInfo)
        {
            // Update sends the same four parameters as Add, so the object must already carry the
            // TeacherSubjectId of the row it targets.
            return DBHelper.ExecuteProc("PR_Ssms_TeacherSubject_Update", GetParameters(teacherSubjectInfo));
        }

        /// <summary>
        /// 删除教师介绍
        /// </summary>
        /// <param name="id">教师介绍Id</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(int id, int subjectId, string type)
        {
            var pars = new Parameters();
            pars.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            string sql = "Delete From PE_SS_TeacherSubject";
            // type picks the scope: "school" removes only the link for subjectId at school id, and
            // "teacher" removes every link of teacher id and ignores subjectId. The comparison is
            // case-sensitive, so "School" or any other value returns false without running SQL.
            if (type == "school")
            {
                // id is an int, so it is appended as a plain number, e.g. id 4 gives "... where
                // SubjectId = @SubjectId and schoolid=4".
                sql += " where SubjectId = @SubjectId and schoolid=" + id;
            }
            else if (type == "teacher")
            {
                sql += " where teacherId=" + id;
            }
            else
            {
                return false;
            }
            return DBHelper.ExecuteSql(sql, pars);
        }

        /// <summary>
        /// 根据ID检索带有返回值的教师介绍信息 
        /// </summary>
        /// <param name="id">教师介绍ID</param>
        /// <returns>教师介绍信息</returns>
        public TeacherSubjectInfo GetTeacherSubjectById(int id)
        {
            TeacherSubjectInfo model = new TeacherSubjectInfo();

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                @"select * from PE_SS_TeacherSubject where TeacherSubjectId=@ItemId",
                new Parameters("@ItemId", DbType.Int32, id)))
            {
                // When no row matches, the method returns an instance made by the bool constructor
                // instead of the default-constructed model, so callers get a non-null object
                // either way.
                if (rdr.Read())
                {
                    model = SubjectFromrdr(rdr);
                }
                else
                {
                    return new TeacherSubjectInfo(true);
                }
            }
            return model;
        }

        /// <summary>
        /// 检索教师介绍列表
        /// </summary>
        /// <param name="startRowIndexId">开始行序号</param>
        /// <param name="maxNumberRows">最大可检索行</param>
        /// <param name="teacherId">教师Id</param>
        /// <returns>教师介绍列表</returns>
        public IList<TeacherSubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int teacherId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<TeacherSubjectInfo> list = new List<TeacherSubjectInfo>();
            // Paging, sorting by TeacherSubjectId descending and counting are left to the
            // PR_Common_GetList procedure; the table, column list and sort order are passed to it
            // as strings.
            DbCommand cmd = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(cmd, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(cmd, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(cmd, "@SortColumn", DbType.String, "TeacherSubjectId");
            database.AddInParameter(cmd, "@StrColumn", DbType.String, "*");
            database.AddInParameter(cmd, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(cmd, "@TableName", DbType.String, "PE_SS_TeacherSubject");
            database.AddOutParameter(cmd, "@Total", DbType.Int32, 0);
            // A positive teacherId becomes the filter text, e.g. 7 gives "TeacherId=7"; zero or a
            // negative id sends an empty filter.
            if (teacherId > 0)
            {
                database.AddInParameter(cmd, "@Filter", DbType.String,
                                        "TeacherId=" + teacherId);
            }
            else
            {
                database.AddInParameter(cmd, "@Filter", DbType.String, "");
            }

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(cmd)))
            {
                while (rdr.Read())
                {
                    list.Add(SubjectFromrdr(rdr));
                }
            }
            // @Total is read only after the reader has been disposed, because ADO.NET fills output
            // parameters once the reader is closed.
            m_TotalOfTeacherSubject = (int)database.GetParameterValue(cmd, "@Total");
            return list;
        }

        #region 公共方法

        /// <summary>
        /// 获取教师介绍最大的下一个Id
        /// </summary>
        /// <returns>最大的下一个Id</returns>
        private static int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SS_TeacherSubject", "TeacherSubjectId");
        }

        public int TotalOfTeacherSubject()
        {
            return m_TotalOfTeacherSubject;
        }

        /// <summary>
        /// Builds the parameter set that the Add and Update procedures share; TeacherSubjectId must
        /// be set on the object first.
        /// </summary>
        private static Parameters GetParameters(TeacherSubjectInfo teacherSubjectInfo)
        {
            Parameters paras = new Parameters();
            paras.AddInParameter("@TeacherSubjectId", DbType.Int32, teacherSubjectInfo.TeacherSubjectId);
            paras.AddInParameter("@SchoolId", DbType.Int32, teacherSubjectInfo.SchoolId);
            paras.AddInParameter("@TeacherId", DbType.String, teacherSubjectInfo.TeacherId);
            paras.AddInParameter("@SubjectId", DbType.Int32, teacherSubjectInfo.SubjectId);
            return paras;
        }

        /// <summary>
        /// Maps one reader row to a TeacherSubjectInfo by column name; the caller must already have
        /// moved the reader onto a row with Read.
        /// </summary>
        private static TeacherSubjectInfo SubjectFromrdr(NullableDataReader rdr)
        {
            TeacherSubjectInfo tsi = new TeacherSubjectInfo();
            tsi.TeacherSubjectId = rdr.GetInt32("TeacherSubjectId");
            tsi.SchoolId = rdr.GetInt32("SchoolId");
            tsi.TeacherId = rdr.GetInt32("TeacherId");
            tsi.SubjectId = rdr.GetInt32("SubjectId");
            return tsi;
        }

        #endregion

        #endregion

        public string GetTeacherNameById(int schoolId, int subjectId)
        {
            Parameters pars = new Parameters();
            pars.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            pars.AddInParameter("@SubjectId", DbType.Int32, subjectId);

            string result = string.Empty;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                "SELECT TeacherName FROM PE_SS_Teacher WHERE TeacherId IN " +
                "(SELECT TeacherId FROM PE_SS_TeacherSubject WHERE SchoolId = @SchoolId AND SubjectId = @SubjectId)"
                , pars))
            {
                // Each linked teacher's name is appended with a trailing space, e.g. rows X and Y
                // build "X Y "; the last space is then cut off to give "X Y". No rows leave the
                // empty string.
                while (rdr.Read())
                {
                    result += rdr.GetString("TeacherName") + " ";
                }
            }
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }
        /// <summary>
        /// Uses the same joining scheme as GetTeacherNameById, but lists the names of all subjects
        /// linked to the teacher, separated by single spaces.
        /// </summary>
        public string GetSubjectNameBy(int teacherId)
        {
            Parameters pars = new Parameters();
            pars.AddInParameter("@TeacherId", DbType.Int32, teacherId);

            string result = string.Empty;
            using (
                NullableDataReader rdr =
                    DBHelper.ExecuteReaderSql(
                        "SELECT SubjectName FROM PE_SS_Subject WHERE SubjectId IN " +
                        "(SELECT SubjectId FROM PE_SS_TeacherSubject WHERE TeacherId = @TeacherId)"
                        , pars))
            {
                while (rdr.Read())
                {
                    result += rdr.GetString("SubjectName") + " ";
                }
            }
            if (!string.IsNullOrEmpty(result))
            {
                result = result.Substring(0, result.Length - 1);
            }
            return result;
        }
        public Dictionary<int,string> GetSubjectDicBy(int teacherId)
        {
            var result = new Dictionary<int,string>();
            Parameters pars = new Parameters();
            pars.AddInParameter("@TeacherId", DbType.Int32, teacherId);

            using (
                NullableDataReader rdr =
                    DBHelper.ExecuteReaderSql(
                        "SELECT PE_SS_Subject.SubjectName SubjectName,PE_SS_Subject.SubjectId SubjectId FROM PE_SS_Subject WHERE SubjectId IN " +
                        "(SELECT SubjectId FROM PE_SS_TeacherSubject WHERE TeacherId = @TeacherId)"
                        , pars))
            {
                while (rdr.Read())
                {
                    // Keys are SubjectId; Dictionary.Add throws ArgumentException if the same
                    // SubjectId is read twice.
                    result.Add(rdr.GetInt32("SubjectId"), rdr.GetString("SubjectName"));
                }
            }
            return result;
        }

        /// <summary>
        /// Lists the teachers linked to the school and subject who have no PE_SS_Schedule row for
        /// the given weekday and partid; the schedule check looks at those two columns only.
        /// </summary>
        public Dictionary<int, string> GetTeacherDic(int subjectId, int schoolId,string weekday,int partid)
        {
            var result = new Dictionary<int, string>();
            Parameters pars = new Parameters();
            pars.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            pars.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            pars.AddInParameter("@Weekday", DbType.String, weekday);
            pars.AddInParameter("@Partid", DbType.Int32, partid);

            // This overload joins the link table directly, so a teacher linked twice to the same
            // school and subject yields two rows and the second Add throws; the overload below
            // uses IN and returns each teacher once.
            string sql = "SELECT T.TeacherId, T.TeacherName FROM PE_SS_Teacher T INNER JOIN PE_SS_TeacherSubject TS ON T.TeacherId=TS.TeacherId\r\n" +
                         "                        WHERE TS.SchoolId = @SchoolId AND TS.SubjectId = @SubjectId AND T.TeacherId NOT IN\r\n" +
                         "                        (SELECT TeacherId FROM PE_SS_Schedule WHERE WEEKDAY= @Weekday AND PARTID= @Partid)";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, pars))
            {
                while (rdr.Read())
                {
                    result.Add(rdr.GetInt32("TeacherId"), rdr.GetString("TeacherName"));
                }
            }
            return result;
        }

        /// <summary>
        /// Lists every teacher linked to the school and subject, keyed by TeacherId, with no
        /// schedule check.
        /// </summary>
        public Dictionary<int, string> GetTeacherDic(int subjectId, int schoolId)
        {
            var result = new Dictionary<int, string>();
            Parameters pars = new Parameters();
            pars.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            pars.AddInParameter("@SchoolId", DbType.Int32, schoolId);

            string sql = @"SELECT TeacherId, TeacherName FROM PE_SS_Teacher WHERE TeacherId IN (SELECT TeacherId FROM PE_SS_TeacherSubject WHERE SchoolId = @SchoolId AND SubjectId = @SubjectId)";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, pars))
            {
                while (rdr.Read())
                {
                    result.Add(rdr.GetInt32("TeacherId"), rdr.GetString("TeacherName"));
                }
            }
            return result;
        }

        public bool IsTeacherSubjectBy(int schoolId)
        {
            Parameters pars = new Parameters();
            pars.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // Tells whether the school has any teacher-subject link, as DBHelper.ExistsSql judges
            // the count query.
            return DBHelper.ExistsSql(@"SELECT COUNT(*) FROM PE_SS_TeacherSubject WHERE SchoolId = @SchoolId", pars);
        }
    }
}
