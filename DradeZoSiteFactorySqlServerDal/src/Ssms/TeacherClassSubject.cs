/*
 * Maintains PE_SS_TeacherClassSubject rows, each tying a teacher, a class and a subject under one
 * TeacherClassSubjectId. Add assigns the next id from the private GetMaxId and sends the
 * GetParameters set, Update sends the same set, and Delete and GetTeacherClassSubjectById work by
 * that id. GetList pages through the table, optionally for one teacher only, and leaves the
 * reported total in an instance field that TotalOfTeacherClassSubject returns. IsClass and
 * GetTeacherClassSubjectIdBy both look up rows for a class and subject pair: the first checks that
 * one exists, the second returns its id.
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
    /// 数据访问类:TeacherClassSubject
    /// </summary>
    public class TeacherClassSubject : ITeacherClassSubject
    {
        private int m_TotalOfTeacherClassSubject;

        public bool Add(TeacherClassSubjectInfo teacherClassSubjectInfo)
        {
            var parameters = new Parameters();
            // The new id is one above the current maximum, so a maximum of 20 gives 21. It is set
            // on the model so that GetParameters sends it and the caller sees it.
            int newId = GetMaxId() + 1;
            teacherClassSubjectInfo.TeacherClassSubjectId = newId;
            return DBHelper.ExecuteProc("PR_Ssms_TeacherClassSubject_Add", GetParameters(teacherClassSubjectInfo));
        }

        public bool Update(TeacherClassSubjectInfo teacherClassSubjectInfo)
        {
            // Sends the same parameter set as Add, keyed by the TeacherClassSubjectId already on
            // the model.
            return DBHelper.ExecuteProc("PR_Ssms_TeacherClassSubject_Update", GetParameters(teacherClassSubjectInfo));
        }

        public bool Delete(int teacherClassSubjectId)
        {
            // Removes only the single row with this TeacherClassSubjectId.
            return DBHelper.ExecuteSql("Delete From PE_SS_TeacherClassSubject where TeacherClassSubjectId = @ItemId",
                                       new Parameters("@ItemId", DbType.Int32, teacherClassSubjectId));
        }

        public TeacherClassSubjectInfo GetTeacherClassSubjectById(int id)
        {
            TeacherClassSubjectInfo teacherClassSubjectInfo = new TeacherClassSubjectInfo();
            // The select * result goes to SubjectFromrdr, which reads four columns by name.
            using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_TeacherClassSubject where TeacherClassSubjectId=@ItemId",
                                                       new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    teacherClassSubjectInfo = SubjectFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the method returns a separate
                    // TeacherClassSubjectInfo(true) instance rather than a reader-filled one, and
                    // never null.
                    return new TeacherClassSubjectInfo(true);
                }
            }
            return teacherClassSubjectInfo;
        }

        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <returns>分页数据</returns>
        public IList<TeacherClassSubjectInfo> GetList(int startRowIndexId, int maxNumberRows, int teacherId)
        {
            var db = DatabaseFactory.CreateDatabase();
            var list = new List<TeacherClassSubjectInfo>();
            // Pages every column of PE_SS_TeacherClassSubject, ordered by TeacherClassSubjectId
            // descending; the filter is added below according to teacherId.
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "TeacherClassSubjectId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_TeacherClassSubject");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            // A positive teacherId becomes the filter text, so 7 gives TeacherId=7. Zero or a
            // negative id sends an empty filter, and every row is paged.
            if (teacherId > 0)
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "TeacherId=" + teacherId);
            }
            else
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            }
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(SubjectFromrdr(rdr));
                }
            }
            // Read after the reader is disposed, because ADO.NET fills output parameters only once
            // the reader is closed; it is kept for TotalOfTeacherClassSubject.
            m_TotalOfTeacherClassSubject = (int) db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        private static int GetMaxId()
        {
            // Only Add calls this, to derive the next id.
            return DBHelper.GetMaxId("PE_SS_TeacherClassSubject", "TeacherClassSubjectId");
        }

        /// <summary>
        /// 返回记录总数
        /// </summary>
        public int TotalOfTeacherClassSubject()
        {
            return m_TotalOfTeacherClassSubject;
        }

        /// <summary>
        /// 设置带班实体参数
        /// </summary>
        /// <param name="teacherClassSubjectInfo">带班实体</param>
        /// <returns></returns>
        private static Parameters GetParameters(TeacherClassSubjectInfo teacherClassSubjectInfo)
        {
            // Keys must match the parameter names of the Add and Update procedures.
            var parameters = new Parameters();
            parameters.AddInParameter("@TeacherClassSubjectId", DbType.Int32, teacherClassSubjectInfo.TeacherClassSubjectId);
            parameters.AddInParameter("@ClassId", DbType.Int32, teacherClassSubjectInfo.ClassId);
            parameters.AddInParameter("@TeacherId", DbType.String, teacherClassSubjectInfo.TeacherId);
            parameters.AddInParameter("@SubjectId", DbType.Int32, teacherClassSubjectInfo.SubjectId);
            return parameters;
        }

        /// <summary>
        /// 从DataReader中读取数据
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static TeacherClassSubjectInfo SubjectFromrdr(NullableDataReader rdr)
        {
            // Reads the four columns by name, so the column order of select * does not matter.
            var teacherClassSubjectInfo = new TeacherClassSubjectInfo();
            teacherClassSubjectInfo.TeacherClassSubjectId = rdr.GetInt32("TeacherClassSubjectId");
            teacherClassSubjectInfo.ClassId = rdr.GetInt32("ClassId");
            teacherClassSubjectInfo.TeacherId = rdr.GetInt32("TeacherId");
            teacherClassSubjectInfo.SubjectId = rdr.GetInt32("SubjectId");
            return teacherClassSubjectInfo;
            
        }



        /// <summary>
        /// 判断带班教师是否已经添加了相对科目带班
        /// </summary>
        /// <param name="classId">班级ID</param>
        /// <param name="subjectId">科目ID</param>
        /// <returns></returns>
        public bool IsClass(int classId, int subjectId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            parameters.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            // Sends the COUNT(*) query to DBHelper.ExistsSql. The teacher is not part of the
            // match, so a row for this class and subject counts no matter which teacher it names.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_TeacherClassSubject WHERE ClassId = @ClassId AND SubjectId = @SubjectId", parameters);
        }


        /// <summary>
        /// 根据班级科目 得到带班ID
        /// </summary>
        /// <param name="classId"></param>
        /// <param name="subjectId"></param>
        /// <returns></returns>
        public int GetTeacherClassSubjectIdBy(int classId, int subjectId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ClassId", DbType.Int32, classId);
            parameters.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            int TeacherId = 0;
            // The value read is TeacherClassSubjectId, kept in the local named TeacherId. The
            // method returns 0 when no row matches, and the last row read when several do.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT TeacherClassSubjectId FROM PE_SS_TeacherClassSubject WHERE ClassId = @ClassId AND SubjectId = @SubjectId", parameters))
            {
                while (rdr.Read())
                {
                    TeacherId = rdr.GetInt32("TeacherClassSubjectId");
                }
            }
            return TeacherId;
        }
    }
}
