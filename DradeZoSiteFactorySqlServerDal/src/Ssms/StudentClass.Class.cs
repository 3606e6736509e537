/*
 * Reads and writes class records in PE_SS_StudentClass through stored procedures and inline SQL
 * run by DBHelper, and on delete also clears the rows in other tables that point at a class. Add
 * sets ClassId to one above the current maximum before calling the add procedure. Add and Update
 * share GetParameters, and every row read goes through StudentClassFromrdr. GetList pages through
 * the shared PR_Common_GetList procedure and stores its @Total output in m_TotalOfStudentClass.
 * GetTotalOfStudentClass returns that field, so the count only reflects a GetList call already
 * made on the same instance.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 班级(基础数据)
    /// </summary>
    public class StudentClass:IStudentClass
    {
        private int m_TotalOfStudentClass;

        /// <summary>
        /// 添加班级(基础数据)
        /// </summary>
        public bool Add(StudentClassInfo studentClassInfo)
        {
            const string cmdText = "PR_Ssms_StudentClass_Add";

            // The new id is one above whatever GetMaxId reports for PE_SS_StudentClass. For
            // example, if it returns 12, the new class gets 13.
            int _maxNumeratorId = GetMaxId() + 1;

            // The id is stored on the caller's object. After the call, studentClassInfo.ClassId
            // holds the value that was sent as @ClassId.
            studentClassInfo.ClassId = _maxNumeratorId;

            return DBHelper.ExecuteProc(cmdText, GetParameters(studentClassInfo));
        }

        /// <summary>
        /// 更新班级(基础数据)
        /// </summary>
        public bool Update(StudentClassInfo studentClassInfo)
        {
            var cmdText = "PR_Ssms_StudentClass_Update";
            // Sends the same seven parameters as Add, so the existing ClassId must already be set
            // on the object.
            return DBHelper.ExecuteProc(cmdText, GetParameters(studentClassInfo));
        }

        /// <summary>
        /// 删除班级(基础数据)
        /// </summary>
        public bool Delete(int ClassId)
        {
            // All statements run as one batch with a single @ClassId value, and dependent rows go
            // first. Target scores are found through a subquery on PE_SS_Student, so they have to
            // be deleted before the student rows. If the students were removed first, the subquery
            // would match nothing and those target scores would remain. Purview rows are matched
            // by idtype 3 on ssmsid. The class row itself is deleted last.
            var cmdText = "Delete from PE_SS_Purview where idtype=3 and ssmsid = @ClassId;" +
                "Delete From PE_SS_TargetScore where studentId in (select studentId from pe_ss_student where classid = @ClassId);" +
                "Delete From PE_SS_Score where ClassID = @ClassId;" +
                "Delete From PE_SS_Student where ClassID=@ClassID;" +
                "Delete From PE_SS_TeacherClassSubject where ClassId = @ClassId;" +
                "Delete from PE_SS_Schedule where classId =@ClassId;" +
                "Delete from PE_SS_TemporarySchedule where classId = @ClassId;" +
                "Delete From PE_SS_StudentClass where ClassID = @ClassId";
            return DBHelper.ExecuteSql(cmdText, new Parameters("@ClassId", DbType.Int32, ClassId));
        }

        /// <summary>
        /// 批量删除班级(基础数据)
        /// </summary>
        public bool Delete(string ClassIds)
        {
            // Every id in ClassIds is passed through DBHelper.ToValidId and placed in each IN
            // list. Purview entries, target scores (before students), scores, students, teacher
            // assignments and schedules go before the class rows.
            string cmdText = String.Format("Delete from PE_SS_Purview where idtype=3 and ssmsid IN( {0});Delete From PE_SS_TargetScore where studentId in (select studentId from pe_ss_student where classid IN( {0}));Delete From PE_SS_Score where ClassID IN( {0});Delete From PE_SS_Student where ClassID IN( {0});Delete From PE_SS_TeacherClassSubject where ClassId IN( {0});Delete from PE_SS_Schedule where classId IN( {0});Delete from PE_SS_TemporarySchedule where classId IN( {0});Delete From PE_SS_StudentClass where ClassID IN( {0})", DBHelper.ToValidId(ClassIds));
            return DBHelper.ExecuteSql(cmdText);
        }

        /// <summary>
        /// 获取StudentClassInfo实体类
        /// </summary>
        public StudentClassInfo GetStudentClassById(int id)
        {
            StudentClassInfo _studentClassInfo = new StudentClassInfo();
            var paras = new Parameters("@ItemId", DbType.Int32, id);
            using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_StudentClass where ClassID=@ItemId", paras))
            {
                // Only the first row is mapped; any further rows with the same ClassID are
                // ignored.
                if (rdr.Read())
                {
                    _studentClassInfo = StudentClassFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the caller gets an object built with the true
                    // constructor argument instead of null, so a result is returned in both cases.
                    return new StudentClassInfo(true);
                }
            }
            return _studentClassInfo;
        }

        /// <summary>
        /// 获取StudentClassInfo实体类列表
        /// </summary>
        public System.Collections.Generic.IList<StudentClassInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, int gradeId, int status)
        {
            // The command is built through the library's default database rather than DBHelper, so
            // that the @Total output value can be read back from this same command afterwards.
            Database db = DatabaseFactory.CreateDatabase();

            System.Collections.Generic.IList<StudentClassInfo> studentClassList = new System.Collections.Generic.List<StudentClassInfo>();

            var cmdText = "PR_Common_GetList";

            DbCommand dbCommand = db.GetStoredProcCommand(cmdText);
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Rows come back ordered by OrderId ascending, the value that SetOrderId changes.
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "OrderId");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "asc");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_StudentClass PE_SS_School");

            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // Filter precedence: a positive gradeId wins over schoolId, then a positive schoolId,
            // otherwise no id is used. For example, gradeId 5 with schoolId 2 ignores the school.
            // It keeps classes of grade 5 when that grade has the given status and its school has
            // Disabled = 1.
            if (gradeId > 0)
            {
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "GradeId in (select GradeId from PE_SS_Grade where Status = " + status + " and SchoolId in (select SchoolId from PE_SS_School where Disabled = 1)) and GradeId = " + gradeId );
            }
            else if (schoolId > 0)
            {
                
                // With only a schoolId, classes of that school's grades with the given status are
                // kept. This branch does not check the school's Disabled column.
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "GradeId in (select GradeId from PE_SS_Grade where Status = " + status + " and SchoolId = " + schoolId + ")");
            }
            else
            {
                // With neither id positive, classes are taken from every grade with the given
                // status whose school has Disabled = 1.
                db.AddInParameter(dbCommand, "@Filter", DbType.String, "GradeId in (select GradeId from PE_SS_Grade where Status = " + status + " and SchoolId in (select SchoolId from PE_SS_School where Disabled = 1))");
            }

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    studentClassList.Add(StudentClassFromrdr(rdr));
                }
            }
            // Read after the using block has closed the reader, then cast straight to int.
            m_TotalOfStudentClass = (int)db.GetParameterValue(dbCommand, "@Total");
            return studentClassList;
        }

        /// <summary>
        /// 获取班级(基础数据)的记录总数
        /// </summary>
        public int GetTotalOfStudentClass()
        {
            return m_TotalOfStudentClass;
        }

        /// <summary>
        /// Shared by Add and Update, so both procedures receive the same seven values from the
        /// object, ClassId included.
        /// </summary>
        private static Parameters GetParameters(StudentClassInfo studentClassInfo)
        {
            var _param = new Parameters();
            _param.AddInParameter("@ClassId", DbType.Int32, studentClassInfo.ClassId);
            _param.AddInParameter("@GradeId", DbType.Int32, studentClassInfo.GradeId);
            _param.AddInParameter("@ClassName", DbType.String, studentClassInfo.ClassName);
            _param.AddInParameter("@ClassCode", DbType.String, studentClassInfo.ClassCode);
            _param.AddInParameter("@Classnumberprefix", DbType.String, studentClassInfo.Classnumberprefix);
            _param.AddInParameter("@MasterTeacherId", DbType.Int32, studentClassInfo.MasterTeacherId);
            _param.AddInParameter("@OrderId", DbType.Int32, studentClassInfo.OrderId);
            return _param;
        }

        /// <summary>
        /// Reads seven columns by name, so any query feeding it must return ClassId, GradeId,
        /// ClassName, ClassCode, Classnumberprefix, MasterTeacherId and OrderId. Every caller here
        /// selects * for this reason.
        /// </summary>
        private static StudentClassInfo StudentClassFromrdr(NullableDataReader rdr)
        {
             StudentClassInfo studentClassInfo = new StudentClassInfo();
             studentClassInfo.ClassId = rdr.GetInt32("ClassId");
             studentClassInfo.GradeId = rdr.GetInt32("GradeId");
             studentClassInfo.ClassName = rdr.GetString("ClassName");
             studentClassInfo.ClassCode = rdr.GetString("ClassCode");
             studentClassInfo.Classnumberprefix = rdr.GetString("Classnumberprefix");
             studentClassInfo.MasterTeacherId = rdr.GetInt32("MasterTeacherId");
             studentClassInfo.OrderId = rdr.GetInt32("OrderId");      
             return studentClassInfo;
        }

        /// <summary>
        /// 设置排序
        /// </summary>
        /// <param name="classId">班级ID</param>
        /// <param name="orderId">OrderId</param>
        public bool SetOrderId(int classId, int orderId)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@ClassId", DbType.Int32, classId);
            _param.AddInParameter("@OrderId", DbType.Int32, orderId);
            string cmdText = "PR_Ssms_Class_SetOrderId";

            // Only ClassId and OrderId are sent. The new position becomes visible through GetList,
            // which sorts by OrderId.
            return DBHelper.ExecuteProc(cmdText, _param);

        }

        /// <summary>
        /// 取最大班级Id
        /// </summary>
        /// <returns>System.Int32.</returns>
        private static int GetMaxId()
        {
            // Add adds one to this value to get the next ClassId.
            return DBHelper.GetMaxId("PE_SS_StudentClass", "ClassId");
        }


        /// <summary>
        /// 根据班级Id获取班级名称
        /// </summary>
        /// <param name="classId">班级Id</param>
        public string GetClassNameByClassId(int classId)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@ClassId", DbType.Int32, classId);
            var sql = "SELECT ClassName FROM PE_SS_StudentClass WHERE ClassId = @ClassId";

            // Stays empty when no class has this id. If several rows matched, the last one read
            // would be returned.
            string className = "";
            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    className = rdr.GetString("ClassName");
                }
            }
            return className;
        }

        /// <summary>
        /// 根据年级Id获取班级名称
        /// </summary>
        /// <param name="gradeId">年级Id</param>
        public System.Collections.Generic.IList<StudentClassInfo> GetClassNameByGradeId(int gradeId)
        {
            System.Collections.Generic.IList<StudentClassInfo> _studentClassList = new System.Collections.Generic.List<StudentClassInfo>();
            Parameters _param = new Parameters();
            _param.AddInParameter("@GradeId", DbType.Int32, gradeId);
            // Returns whole class objects, not just names. No ORDER BY is given, so the order is
            // whatever the server yields. An unknown gradeId gives an empty list.
            var sql = "SELECT * FROM PE_SS_StudentClass WHERE GradeId = @GradeId";

            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    _studentClassList.Add(StudentClassFromrdr(rdr));
                }
            }
            return _studentClassList;
        }

        /// <summary>
        /// 根据年级Id获取班级Id
        /// </summary>
        public System.Collections.Generic.IList<int> GetClassIdByGradeId(int gradeId)
        {
            System.Collections.Generic.IList<int> _classIdList = new System.Collections.Generic.List<int>();
            Parameters _param = new Parameters();
            _param.AddInParameter("@GradeId", DbType.Int32, gradeId);
            var sql = "SELECT ClassID FROM PE_SS_StudentClass WHERE GradeId = @GradeId";

            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    // The list is empty when the grade has no classes.
                    _classIdList.Add(rdr.GetInt32("ClassID"));
                }
            }
            return _classIdList;
        }

        /// <summary>
        /// 根据班级Id获取班级编号
        /// </summary>
        /// <param name="classId">班级Id</param>
        public string GetClassCodeByClassId(int classId)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@ClassId", DbType.Int32, classId);
            var sql = "SELECT ClassCode FROM PE_SS_StudentClass WHERE ClassId = @ClassId";

            // Stays empty when no class has this id.
            string classCode = "";
            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    classCode = rdr.GetString("ClassCode");
                }
            }
            return classCode;
        }

        /// <summary>
        /// 根据班级ID获取年级ID
        /// </summary>
        /// <param name="classId">班级Id</param>
        public int GetGradeIdByClassId(int classId)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@ClassId", DbType.Int32, classId);
            var sql = "SELECT GradeId FROM PE_SS_StudentClass WHERE ClassId = @ClassId";

            // Stays 0 when no class has this id.
            int gradeID = 0;
            using (var rdr = DBHelper.ExecuteReaderSql(sql, _param))
            {
                while (rdr.Read())
                {
                    gradeID = rdr.GetInt32("GradeId");
                }
            }
            return gradeID;
        }

        /// <summary>
        /// 检查某年级下的班级名称是否存在
        /// </summary>
        /// <param name="className">班级名称</param>
        /// <param name="gradeId">年级Id</param>
        public bool CheckClassName(string className, int gradeId)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@ClassName", DbType.String, className);
            _param.AddInParameter("@GradeId",DbType.Int32,gradeId);
            // The COUNT(*) query is handed to DBHelper.ExistsSql to produce the bool. Because the
            // match is on grade and name together, the same name may exist in other grades.
            String sql = @"SELECT COUNT(*) FROM PE_SS_StudentClass WHERE GradeId = @GradeId AND ClassName = @ClassName";

            return DBHelper.ExistsSql(sql, _param);
        }

        /// <summary>
        /// 检查某年级下是否还绑定了班级
        /// </summary>
        /// <param name="gradeId">年级Id</param>
        public bool IsClassByGradeId(int gradeId)
        {
            Parameters _param = new Parameters();
            _param.AddInParameter("@GradeId", DbType.Int32, gradeId);
            // Any class row carrying this GradeId counts, whatever its other fields hold.
            String sql = @"SELECT COUNT(*) FROM PE_SS_StudentClass WHERE GradeId = @GradeId";

            return DBHelper.ExistsSql(sql, _param);
        }

        /// <summary>
        ///  创建了班级之后的url
        /// </summary>
        public string GetOneClassUrl()
        {
            string url = string.Empty;
            // The class is joined to its grade to obtain the school. Without ORDER BY, TOP 1 takes
            // whichever matching row the server returns first, so the loop below runs at most
            // once.
            var sql = "SELECT TOP 1 PE_SS_StudentClass.ClassID AS ClassID,PE_SS_StudentClass.GradeID AS GradeID,PE_SS_Grade.SchoolID AS SchoolID FROM PE_SS_StudentClass,PE_SS_Grade WHERE PE_SS_StudentClass.GradeID=PE_SS_Grade.GradeID";
            using (var rdr = DBHelper.ExecuteReaderSql(sql))
            {
                while (rdr.Read())
                {
                    // Builds a query-string fragment such as SchoolId=1&GradeId=4&ClassId=9. The
                    // result stays empty when no class has a matching grade row.
                    url = "SchoolId=" + rdr.GetInt32("SchoolID") + "&GradeId=" + rdr.GetInt32("GradeId") + "&ClassId=" + rdr.GetInt32("ClassID");
                }
            }
            return url;
        }

        /// <summary>
        ///  根据班级ID获取该班级下的总学生人数
        /// </summary>
        public object GetStudentNum(int classId)
        {
            // Counts the students of the class. The count comes back as the object from
            // ExecuteScalarSql, so callers must convert it themselves.
            string sql = "select count(studentid) from pe_ss_student where Classid=" + classId.ToString();
            return DBHelper.ExecuteScalarSql(sql);
        }
    }
}
