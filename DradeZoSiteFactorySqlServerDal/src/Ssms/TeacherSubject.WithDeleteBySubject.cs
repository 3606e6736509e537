/*
 * Reads and writes PE_SS_TeacherSubject rows, which link a teacher, a school and a subject. Add
 * and Update call stored procedures with the parameter set built by GetParameters, and single-row
 * and paged reads map rows through SubjectFromrdr. GetList runs the shared PR_Common_GetList
 * paging procedure and stores its @Total output in m_TotalOfTeacherSubject; TotalOfTeacherSubject
 * returns that value, so it is meaningful only after GetList on the same instance. The name
 * lookups query PE_SS_Teacher or PE_SS_Subject through a subquery on this table and return the
 * names as a space-joined string or a dictionary.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using System;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 教师-科目数据访问类。
    /// </summary>
    public class TeacherSubject : ITeacherSubject
    {
        /// <summary>
        /// Total row count reported by the most recent GetList call; it stays 0 until GetList has
        /// run on this instance.
        /// </summary>
        private int m_TotalOfTeacherSubject;

        /// <summary>
        /// 添加一条教师-科目资料。
        /// </summary>
        public bool Add(TeacherSubjectInfo teacherSubjectInfo)
        {
            Parameters parms = new Parameters();
            // The new id is the current highest TeacherSubjectId plus one, e.g. 41 when the
            // highest is 40. It is written back onto the passed object, so the caller sees the id
            // that was inserted.
            int id = GetMaxId() + 1;
            teacherSubjectInfo.TeacherSubjectId = id;
            // GetParameters reads the id that was just assigned, so it must run after the
            // assignment above.
            return DBHelper.ExecuteProc("PR_Ssms_TeacherSubject_Add", GetParameters(teacherSubjectInfo));
        }

        /// <summary>
        /// 修改一条教师-科目资料。
        /// </summary>
        public bool Update(TeacherSubjectInfo teacherSubjectInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_TeacherSubject_Update", GetParameters(teacherSubjectInfo));
        }

        /// <summary>
        /// 删除一条教师-科目资料。
        /// </summary>
        public bool Delete(int schoolId, int subjectId)
        {
            // Removes every row for the school and subject pair, whatever teacher each row names.
            // The result is whatever DBHelper.ExecuteSql reports.
            Parameters parms = new Parameters();
            parms.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            return DBHelper.ExecuteSql("Delete From PE_SS_TeacherSubject where SchoolId = @SchoolId and SubjectId = @SubjectId", parms);
        }

        /// <summary>
        /// 根据Id获取教师-科目资料。
        /// </summary>
        public TeacherSubjectInfo GetTeacherSubjectById(int id)
        {
            // Returns null, not an empty object, when no row has the given id.
            TeacherSubjectInfo teacherSubjectInfo = new TeacherSubjectInfo();
            var parms = new Parameters("@ItemId", DbType.Int32, id);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_TeacherSubject where TeacherSubjectId=@ItemId", parms))
            {
                if (rdr.Read())
                {
                    teacherSubjectInfo = SubjectFromrdr(rdr);
                }
                else
                {
                    teacherSubjectInfo = null;
                }
            }
            return teacherSubjectInfo;
        }

        /// <summary>
        /// 获取教师-科目分页数据列表。
        /// </summary>
        /// <param name="startRowIndexId">开始索引。</param>
        /// <param name="maxNumberRows">读取行数。</param>
        /// <param name="teacherId">教师Id，0为读取全部。</param>
        /// <returns>具有TeacherSubjectInfo对象的IList泛型集合。</returns>
        public IList<TeacherSubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int teacherId)
        {
            var db = DatabaseFactory.CreateDatabase();
            IList<TeacherSubjectInfo> list = new List<TeacherSubjectInfo>();

            // The command is built directly, not through DBHelper, because the @Total output
            // parameter has to be read back after execution.
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "TeacherSubjectId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_TeacherSubject");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // A teacherId of 0 or below gives an empty filter and so the unfiltered list;
            // teacherId 7 gives the filter text "TeacherId=7".
            if (teacherId > 0)
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "TeacherId=" + teacherId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            }
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(SubjectFromrdr(rdr));
                }
            }

            // Read after the reader is disposed, because an output parameter of a command that
            // returns a reader is only filled in once the reader is closed.
            m_TotalOfTeacherSubject = (int)db.GetParameterValue(dbCommand, "@Total");

            return list;
        }

        private static int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SS_TeacherSubject", "TeacherSubjectId");
        }

        public int TotalOfTeacherSubject()
        {
            return m_TotalOfTeacherSubject;
        }

        /// <summary>
        /// Add and Update both use this same set of four parameters, so both procedures receive the
        /// id, school, teacher and subject.
        /// </summary>
        private static Parameters GetParameters(TeacherSubjectInfo teacherSubjectInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TeacherSubjectId", DbType.Int32, teacherSubjectInfo.TeacherSubjectId);
            parms.AddInParameter("@SchoolId", DbType.Int32, teacherSubjectInfo.SchoolId);
            parms.AddInParameter("@TeacherId", DbType.String, teacherSubjectInfo.TeacherId);
            parms.AddInParameter("@SubjectId", DbType.Int32, teacherSubjectInfo.SubjectId);
            return parms;
        }

        /// <summary>
        /// The reader must already be positioned on a row; the four id columns are copied without
        /// any other checks.
        /// </summary>
        private static TeacherSubjectInfo SubjectFromrdr(NullableDataReader rdr)
        {
            TeacherSubjectInfo subjectInfo = new TeacherSubjectInfo();
            subjectInfo.TeacherSubjectId = rdr.GetInt32("TeacherSubjectId");
            subjectInfo.SchoolId = rdr.GetInt32("SchoolId");
            subjectInfo.TeacherId = rdr.GetInt32("TeacherId");
            subjectInfo.SubjectId = rdr.GetInt32("SubjectId");
            return subjectInfo;
        }

        /// <summary>
        /// 获取指定科目的教师姓名
        /// </summary>
        public string GetTeacherNameById(int schoolId, int subjectId)
        {
            var parms = new Parameters();
            parms.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);

            // Names are joined with a trailing space after each one, which is cut off below. For
            // example, teachers A and B give "A B " and then "A B". No matching teacher gives an
            // empty string.
            string teacherNameStr = string.Empty;
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT TeacherName FROM PE_SS_Teacher WHERE TeacherId IN (SELECT TeacherId FROM PE_SS_TeacherSubject WHERE SchoolId = @SchoolId AND SubjectId = @SubjectId)", parms))
            {
                while (reader.Read())
                {
                    teacherNameStr = teacherNameStr + reader.GetString("TeacherName") + " ";
                }
            }
            if (!string.IsNullOrEmpty(teacherNameStr))
            {
                // Drops only the final space added by the loop; the string is never empty here, so
                // the length is at least 1.
                teacherNameStr = teacherNameStr.Substring(0, teacherNameStr.Length - 1);
            }
            return teacherNameStr;
        }

        /// <summary>
        /// 获取指定教师的科目
        /// </summary>
        public string GetSubjectNameBy(int teacherId)
        {
            var parms = new Parameters();
            parms.AddInParameter("@TeacherId", DbType.Int32, teacherId);
            string subjectNameStr = string.Empty;
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT SubjectName FROM PE_SS_Subject WHERE SubjectId IN (SELECT SubjectId FROM PE_SS_TeacherSubject WHERE TeacherId = @TeacherId)", parms))
            {
                while (reader.Read())
                {
                    // Same joining as GetTeacherNameById: each subject name is followed by a
                    // space, and the last space is removed after the loop.
                    subjectNameStr = subjectNameStr + reader.GetString("SubjectName") + " ";
                }
            }
            if (!string.IsNullOrEmpty(subjectNameStr))
            {
                subjectNameStr = subjectNameStr.Substring(0, subjectNameStr.Length - 1);
            }
            return subjectNameStr;
        }

        /// <summary>
        /// 获取教师编号对应姓名的字典集合
        /// </summary>
        public System.Collections.Generic.Dictionary<int, string> GetTeacherDic(int subjectId, int schoolId)
        {
            // Keys are TeacherIds and values are names. An empty dictionary is returned when the
            // school and subject pair has no teachers.
            System.Collections.Generic.Dictionary<int, string> dic = new System.Collections.Generic.Dictionary<int, string>();

            var parms = new Parameters();
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            parms.AddInParameter("@SchoolId", DbType.Int32, schoolId);

            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT TeacherId, TeacherName FROM PE_SS_Teacher WHERE TeacherId IN " +
                "(SELECT TeacherId FROM PE_SS_TeacherSubject WHERE SchoolId = @SchoolId AND SubjectId = @SubjectId)", parms))
            {
                while (reader.Read())
                {
                    // Dictionary.Add throws if the same TeacherId comes back twice from
                    // PE_SS_Teacher.
                    dic.Add(reader.GetInt32("TeacherId"), reader.GetString("TeacherName"));
                }
            }

            return dic;
        }

        /// <summary>
        /// 指定的学部是否已经设置了教师-科目
        /// </summary>
        public bool IsTeacherSubjectBy(int schoolId)
        {
            var parms = new Parameters();
            parms.AddInParameter("@SchoolId", DbType.Int32, schoolId);

            // The answer comes from DBHelper.ExistsSql applied to the COUNT(*) of rows for this
            // school.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_TeacherSubject WHERE SchoolId = @SchoolId", parms);
        }
    }
}
