/*
 * Runs data access for teachers in PE_SS_Teacher: add, update, delete, single-row lookups by id,
 * name and school, and two paged listings. Both listings go through the generic PR_Common_GetList
 * pager and store its @Total output in one shared instance field, so GetTotalOfTeacher reports the
 * count of whichever listing ran last on this instance. Filters for the pager are built as SQL
 * text by joining strings, while the single-row queries use named parameters. Deleting a teacher
 * also removes that teacher's PE_SS_TeacherClassSubject rows in the same batch.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Ssms;
using System.Collections.Generic;
using DradeZo.SiteFactory.IDal.Ssms;
using System.Data.Common;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
	/// <summary>
    /// 教师数据操作类
    /// </summary>
	
    public class Teacher : ITeacher
    {
        private int m_TotalOfTeacher;
        /// <summary>
        /// 添加教师
        /// </summary>
        /// <param name="teacherInfo">添加教师信息</param>
        /// <returns>是否添加成功</returns>
        public bool Add(TeacherInfo teacherInfo)
        {
            Parameters parms = new Parameters();

            // The new id is the current maximum TeacherId plus one, written back into teacherInfo
            // so the caller sees it after the insert.
            int nextId = GetMaxId() + 1;
            teacherInfo.TeacherId = nextId;
            parms.AddInParameter("@TeacherId", DbType.Int32, teacherInfo.TeacherId);
            parms.AddInParameter("@TeacherName", DbType.String, teacherInfo.TeacherName);

            // The procedure receives the set from GetParameters, which includes the id assigned
            // above along with the school and admin name.
            return DBHelper.ExecuteProc("PR_Ssms_Teacher_Add", GetParameters(teacherInfo));
        }


        /// <summary>
        /// 更新教师信息
        /// </summary>
        /// <param name="teacherInfo">更新教师信息</param>
        /// <returns>是否更新成功</returns>
        public bool Update(TeacherInfo teacherInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_Teacher_Update", GetParameters(teacherInfo));
        }


        /// <summary>
        /// 删除教师
        /// </summary>
        /// <param name="teacherId">教师ID</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(int teacherId)
        {
            // Both statements run as one batch: the teacher's PE_SS_TeacherClassSubject rows are
            // deleted before the teacher row, so no link row is left for a removed teacher.
            return DBHelper.ExecuteSql("Delete From PE_SS_TeacherClassSubject where TeacherId = @ItemId;Delete From PE_SS_Teacher where TeacherID = @ItemId", new Parameters("@ItemId", DbType.Int32, teacherId));
        }

        /// <summary>
        /// 通过教师ID获取指定教师信息
        /// </summary>
        /// <param name="id">教师ID</param>
        /// <returns>教师信息</returns>
        public TeacherInfo GetTeacherById(int id)
        {
            TeacherInfo model = new TeacherInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_Teacher where TeacherID=@ItemId", new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    model = TeacherFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the caller gets an instance built with the true
                    // argument instead of a default-constructed one.
                    return new TeacherInfo(true);
                }
            }

            return model;
        }

        /// <summary>
        /// 获取教师List
        /// </summary>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">一页显示记录数</param>
        /// <returns>教师列表</returns>
        public IList<TeacherInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, string keyword)
        {
            Database db = DatabaseFactory.CreateDatabase();
            IList<TeacherInfo> Teacherlist = new List<TeacherInfo>();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "TeacherID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Teacher PE_SS_School");
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // Every filter branch keeps only teachers whose school is listed in PE_SS_School with
            // Disabled = 1.
            string commonFilter = "SchoolId in (select SchoolId from PE_SS_School where Disabled = 1)";
            // The keyword is applied only when a positive schoolId is given; with schoolId 0 or
            // below, the common filter alone is used and the keyword is ignored.
            if (schoolId > 0)
            {
                if (string.IsNullOrEmpty(keyword))
                {
                    db.AddInParameter(dbCommand, "@Filter", DbType.String, commonFilter + " and SchoolId = " + schoolId);
                }
                else
                {
                    // The keyword is placed directly into the filter text after passing through
                    // DBHelper.FilterBadChar, because the pager receives its filter as a SQL
                    // string rather than as a parameter.
                    db.AddInParameter(dbCommand, "@Filter", DbType.String, "TeacherName LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'and " + commonFilter + " and SchoolId = " + schoolId);
                }
            }
            else
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, commonFilter);
            }

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    Teacherlist.Add(TeacherFromrdr(rdr));
                }
            }

            // The total is read after the reader is disposed, because ADO.NET fills output
            // parameters only once the result set is closed.
            m_TotalOfTeacher = (int)db.GetParameterValue(dbCommand, "@Total");
            return Teacherlist;
        }

        /// <summary>
        /// Returns a DataTable of teacher id, teacher name, school id and school name, sorted by
        /// teacher id ascending; type "school" filters by school, and any other type joins
        /// PE_SS_TEACHERSUBJECT and filters by subject.
        /// </summary>
        public DataTable GetList2(int startRowIndexId, int maxNumberRows, int ID,string type)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "T.TEACHERID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, " T.TEACHERID,T.TEACHERNAME,S.SCHOOLID,S.SCHOOLNAME  ");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            if (type == "school")
            {
                db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_TEACHER T INNER JOIN PE_SS_SCHOOL S ON T.SCHOOLID=S.SCHOOLID");
                // With a positive ID the rows are limited to that school; with -10, to teachers
                // without any PE_SS_TEACHERSUBJECT row; any other value applies no filter.
                if (ID > 0)
                {
                    db.AddInParameter(dbCommand, "@Filter", DbType.String, " S.SCHOOLID =" + ID.ToString());
                }
                else if (ID == -10)
                {
                    db.AddInParameter(dbCommand, "@Filter", DbType.String, " T.TEACHERID NOT IN(SELECT DISTINCT TEACHERID FROM PE_SS_TEACHERSUBJECT) ");
                }
                else
                {
                    db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
                }
                
            }
            else
            {
                // The subject join repeats a teacher once for each matching PE_SS_TEACHERSUBJECT
                // row when no subject filter narrows it.
                db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_TEACHER T INNER JOIN PE_SS_SCHOOL S ON T.SCHOOLID=S.SCHOOLID \r\n                                                                             INNER JOIN PE_SS_TEACHERSUBJECT TS ON TS.TEACHERID =T.TEACHERID ");
                if (ID > 0)
                {
                    db.AddInParameter(dbCommand, "@Filter", DbType.String, "TS.SUBJECTID="+ID.ToString());
                }
                else
                {
                    db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
                }
            }
             
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            // ExecuteDataSet reads the whole result before the output parameter is read; only the
            // first table of the set is returned.
            DataSet Teacherlist = db.ExecuteDataSet(dbCommand);
            DataTable teacherTable = Teacherlist.Tables[0];
            // This overwrites the total set by GetList, since both methods share the field.
            m_TotalOfTeacher = (int)db.GetParameterValue(dbCommand, "@Total");
            return teacherTable;
        }
        /// <summary>
        /// 获取总数量
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfTeacher()
        {
            return m_TotalOfTeacher;
        }

        /// <summary>
        /// Builds the parameter set used by both Add and Update.
        /// </summary>
        private static Parameters GetParameters(TeacherInfo teacherInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TeacherId", DbType.Int32, teacherInfo.TeacherId);                    //老师主键
            parms.AddInParameter("@TeacherName", DbType.String, teacherInfo.TeacherName);               //老师名称
            parms.AddInParameter("@SchoolId", DbType.Int32, teacherInfo.SchoolId);                      //校区主键
            parms.AddInParameter("@AdminName", DbType.String, teacherInfo.AdminName);                   //用户名
            return parms;
        }

        /// <summary>
        /// Maps the current reader row; the row must contain TeacherId, TeacherName, SchoolId and
        /// AdminName, as a select * over PE_SS_Teacher provides.
        /// </summary>
        private static TeacherInfo TeacherFromrdr(NullableDataReader rdr)
        {
            TeacherInfo model = new TeacherInfo();

            model.TeacherId = rdr.GetInt32("TeacherId");                    //老师主键
            model.TeacherName = rdr.GetString("TeacherName");               //老师名称
            model.SchoolId = rdr.GetInt32("SchoolId");                      //校区主键
            model.AdminName = rdr.GetString("AdminName");                   //用户名

            return model;
        }

        private static int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SS_Teacher", "TeacherId");
        }

        /// <summary>
        /// 根据教师ID查询教师姓名
        /// </summary>
        /// <param name="teacherId"></param>
        /// <returns></returns>
        public string GetTeacherNameByTeacherId(int teacherId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TeacherId", DbType.Int32, teacherId);

            string query = "SELECT TeacherName FROM PE_SS_Teacher WHERE TeacherId = @TeacherId";

            // An empty string is returned when the id has no row.
            string TeacherName = "";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(query, parms))
            {
                while (rdr.Read())
                {
                    TeacherName = rdr.GetString("TeacherName");
                }
            }
            return TeacherName;
        }

        public bool IsTeacherBySchoolId(int schoolId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            string query = "SELECT COUNT(*) FROM PE_SS_Teacher WHERE SchoolId = @SchoolId";

            // DBHelper.ExistsSql receives a COUNT(*) query here, whereas FindTargeScore passes it
            // a plain row select.
            return DBHelper.ExistsSql(query, parms);
        }

        public bool IsExistTeacherName(int schoolId, string TeacherName)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            parms.AddInParameter("@TeacherName", DbType.String, TeacherName);

            // Teacher names are matched exactly within a single school, so the same name may exist
            // in different schools.
            string query = "SELECT COUNT(*) FROM PE_SS_Teacher WHERE SchoolId = @SchoolId AND TeacherName = @TeacherName";

            return DBHelper.ExistsSql(query, parms);
        }
        public int GetTeacherIdBy(int schoolId, string teacherName)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            parms.AddInParameter("@TeacherName", DbType.String, teacherName);

            string query = "SELECT TeacherId FROM PE_SS_Teacher WHERE TeacherName = @TeacherName AND SchoolId = @SchoolId";

            // Returns 0 when no teacher matches; if several teachers in the school share the name,
            // the id from the last row read is returned.
            int TeacherId = 0;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(query, parms))
            {
                while (rdr.Read())
                {
                    TeacherId = rdr.GetInt32("TeacherId");
                }
            }
            return TeacherId;
        }

    }
}
