/*
 * Reads and writes student records in the PE_SS_Student table on SQL Server, implementing
 * IStudent. Most methods fill a Parameters collection and hand it, with inline SQL or a stored
 * procedure name, to DBHelper, then map rows back through StudentFromrdr or read single columns.
 * Insert and update share GetParameters, which maps every StudentInfo field to a procedure
 * parameter. GetList pages through a generic paging procedure via Enterprise Library's Database
 * and keeps the procedure's output total in an instance field. GetTotalOfStudent therefore reports
 * a real count only after GetList has run on the same instance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// Instances carry state between calls (the last paging total), so the object used for GetList
    /// must be the one asked for GetTotalOfStudent.
    /// </summary>
    public class Student : IStudent
    {
        /// <summary>
        /// Total row count written by the most recent GetList on this instance; stays zero until
        /// GetList has run.
        /// </summary>
        private int m_TotalOfStudent;

        /// <summary>
        /// 添加
        /// </summary>
        public bool Add(StudentInfo studentInfo)
        {

            Parameters parameters = new Parameters();
            // The new ID is the table's current maximum studentId plus one, so a table whose
            // highest ID is 41 gives 42.
            int studentId = GetMaxId() + 1;
            // The assigned ID is written back onto the caller's object, so after Add the caller
            // can read the new StudentId from it.
            studentInfo.StudentId = studentId;
            parameters.AddInParameter("@StudentId", DbType.Int32, studentInfo.StudentId);
            // The procedure receives the collection built by GetParameters, which reads StudentId
            // from the property set just above.
            return DBHelper.ExecuteProc("PR_Ssms_Student_Add", GetParameters(studentInfo));
        }

        /// <summary>
        /// 更新
        /// </summary>
        public bool Update(StudentInfo studentInfo)
        {
            // All eighteen fields from GetParameters are sent, so a partly filled StudentInfo
            // sends its default values for the fields left unset.
            return DBHelper.ExecuteProc("PR_Ssms_Student_Update", GetParameters(studentInfo));
        }

        /// <summary>
        /// 删除
        /// </summary>
        public bool Delete(int studentId)
        {
            // The row is chosen only by StudentID; the return value is whatever
            // DBHelper.ExecuteSql reports for the statement.
            return DBHelper.ExecuteSql("Delete From PE_SS_Student where StudentID = @ItemId", new Parameters("@ItemId", DbType.Int32, studentId));
        }

        /// <summary>
        /// 通过学生ID得到学生信息
        /// </summary>
        public StudentInfo GetStudentById(int id)
        {
            StudentInfo studentInfo = new StudentInfo();
            // The reader sits in a using block, so it is disposed on both paths, including the
            // early return below.
            using (var reader = DBHelper.ExecuteReaderSql("select * from PE_SS_Student where StudentId=@ItemId", new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (reader.Read())
                {
                    // The first matching row is mapped; any further rows are not read.
                    studentInfo = StudentFromrdr(reader);
                }
                else
                {
                    // When no row matches, the result comes from the StudentInfo(true) constructor
                    // instead of from reader data.
                    return new StudentInfo(true);
                }
            }
            return studentInfo;
        }

        /// <summary>
        /// 获取学生列表页
        /// </summary>
        /// <param name="startRowIndexId">开始行序号</param>
        /// <param name="maxNumberRows">每页最大行数</param>
        public IList<StudentInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, int gradeId, int classId, int type, string keyword)
        {
            // Uses the default database from Enterprise Library configuration rather than
            // DBHelper, because the paging procedure's output parameter must be read back through
            // the same command object.
            Database db = DatabaseFactory.CreateDatabase();
            IList<StudentInfo> lt = new List<StudentInfo>();
            var dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            // startRowIndexId and maxNumberRows go straight to the procedure as @StartRows and
            // @PageSize; how they map to a page is decided inside the procedure.
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Rows are sorted by StudentID descending with all columns selected, so newer IDs come
            // first within the paging.
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "StudentID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");  //默认自增列属性倒序
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Student");
            // @Total is an output parameter that the procedure fills with the filtered row count;
            // it is read after the reader is closed.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            string filter = string.Empty;
            // The keyword goes through FilterBadChar once here before it is concatenated into any
            // LIKE pattern below.
            keyword = DBHelper.FilterBadChar(keyword);
            // The scope uses the most specific positive ID: class beats grade, and grade beats
            // school. For example classId 0, gradeId 3, schoolId 1 gives "GradeId=3".
            if (classId > 0)
            {
                filter = "ClassId=" + classId;
                if (!string.IsNullOrEmpty(keyword))
                {
                    // type picks the searched column: 1 name, 2 student number, 3 StudentId, 4
                    // Sex. An empty keyword or any other type keeps the scope-only filter. For
                    // example classId 5, type 1, keyword "Li" gives "ClassId=5 AND StudentName
                    // LIKE '%Li%'".
                    switch (type)
                    {
                        case 1:
                            filter = "ClassId=" + classId + " AND StudentName LIKE '%" + keyword + "%'";
                            break;
                        case 2:
                            filter = "ClassId=" + classId + " AND StudentNumber LIKE '%" + keyword + "%'";
                            break;
                        case 3:
                            filter = "ClassId=" + classId + " AND StudentId LIKE '%" + keyword + "%'";
                            break;
                        case 4:
                            filter = "ClassId=" + classId + " AND Sex LIKE '%" + keyword + "%'";
                            break;
                    }
                }
            }
            else if (gradeId > 0)
            {
                filter = "GradeId=" + gradeId;
                if (!string.IsNullOrEmpty(keyword))
                {
                    switch (type)
                    {
                        case 1:
                            filter = "GradeId=" + gradeId + " AND StudentName LIKE '%" + keyword + "%'";
                            break;
                        case 2:
                            filter = "GradeId=" + gradeId + " AND StudentNumber LIKE '%" + keyword + "%'";
                            break;
                        case 3:
                            filter = "GradeId=" + gradeId + " AND StudentId LIKE '%" + keyword + "%'";
                            break;
                        case 4:
                            filter = "GradeId=" + gradeId + " AND Sex LIKE '%" + keyword + "%'";
                            break;
                    }
                }
            }
            else
            {
                // This branch does not check schoolId, so a schoolId of 0 with no class or grade
                // gives the filter "SchoolId=0".
                filter = "SchoolId=" + schoolId;
                if (!string.IsNullOrEmpty(keyword))
                {
                    switch (type)
                    {
                        case 1:
                            filter = "SchoolId=" + schoolId + " AND StudentName LIKE '%" + keyword + "%'";
                            break;
                        case 2:
                            filter = "SchoolId=" + schoolId + " AND StudentNumber LIKE '%" + keyword + "%'";
                            break;
                        case 3:
                            filter = "SchoolId=" + schoolId + " AND StudentId LIKE '%" + keyword + "%'";
                            break;
                        case 4:
                            filter = "SchoolId=" + schoolId + " AND Sex LIKE '%" + keyword + "%'";
                            break;
                    }
                }
            }
            // The finished filter is passed to the procedure as a string, not as separate
            // parameters.
            db.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            // The raw reader is wrapped in NullableDataReader so StudentFromrdr can read columns
            // by name.
            using (var rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    lt.Add(StudentFromrdr(rdr));
                }
            }
            // Output parameters are only available once the reader is disposed, which is why this
            // read follows the using block. It overwrites any total left by an earlier GetList
            // call.
            this.m_TotalOfStudent = (int)db.GetParameterValue(dbCommand, "@Total");
            return lt;
        }

        /// <summary>
        /// 获取总记录数
        /// </summary>
        public int GetTotalOfStudent()
        {
            // Returns the total stored by the last GetList call on this instance, or zero if
            // GetList has not been called.
            return m_TotalOfStudent;
        }

        /// <summary>
        /// Builds one parameter per StudentInfo field, eighteen in all, named after the same
        /// columns StudentFromrdr reads back. Add and Update both rely on this exact set matching
        /// their procedures' parameter lists.
        /// </summary>
        private static Parameters GetParameters(StudentInfo studentInfo)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@StudentId", DbType.Int32, studentInfo.StudentId);
            parameters.AddInParameter("@NodeId", DbType.Int32, studentInfo.NodeId);
            parameters.AddInParameter("@SchoolId", DbType.Int32, studentInfo.SchoolId);
            parameters.AddInParameter("@GradeId", DbType.Int32, studentInfo.GradeId);
            parameters.AddInParameter("@ClassId", DbType.Int32, studentInfo.ClassId);
            parameters.AddInParameter("@StudentName", DbType.String, studentInfo.StudentName);
            parameters.AddInParameter("@StudentNumber", DbType.String, studentInfo.StudentNumber);
            parameters.AddInParameter("@Sex", DbType.String, studentInfo.Sex);
            parameters.AddInParameter("@Folk", DbType.String, studentInfo.Folk);
            parameters.AddInParameter("@Place", DbType.String, studentInfo.Place);
            parameters.AddInParameter("@Birthday", DbType.DateTime, studentInfo.Birthday);
            parameters.AddInParameter("@Housemaster", DbType.String, studentInfo.Housemaster);
            parameters.AddInParameter("@HouseAddress", DbType.String, studentInfo.HouseAddress);
            parameters.AddInParameter("@Politics", DbType.String, studentInfo.Politics);
            parameters.AddInParameter("@TelNum", DbType.String, studentInfo.TelNum);
            parameters.AddInParameter("@Enrollment", DbType.DateTime, studentInfo.Enrollment);
            parameters.AddInParameter("@Remark", DbType.String, studentInfo.Remark);
            parameters.AddInParameter("@UserName", DbType.String, studentInfo.UserName);
            return parameters;
        }
        /// <summary>
        /// 从datareader中读取数据
        /// </summary>
        private static StudentInfo StudentFromrdr(NullableDataReader rdr)
        {
            StudentInfo studentInfo = new StudentInfo();
            studentInfo.StudentId = rdr.GetInt32("StudentId");
            studentInfo.NodeId = rdr.GetInt32("NodeId");
            studentInfo.SchoolId = rdr.GetInt32("SchoolId");
            studentInfo.GradeId = rdr.GetInt32("GradeId");
            studentInfo.ClassId = rdr.GetInt32("ClassId");
            studentInfo.StudentName = rdr.GetString("StudentName");
            studentInfo.StudentNumber = rdr.GetString("StudentNumber");
            studentInfo.Sex = rdr.GetString("Sex");
            studentInfo.Folk = rdr.GetString("Folk");
            studentInfo.Place = rdr.GetString("Place");
            studentInfo.Birthday = rdr.GetDateTime("Birthday");
            studentInfo.Housemaster = rdr.GetString("Housemaster");
            studentInfo.HouseAddress = rdr.GetString("HouseAddress");
            studentInfo.Politics = rdr.GetString("Politics");
            studentInfo.TelNum = rdr.GetString("TelNum");
            studentInfo.Enrollment = rdr.GetDateTime("Enrollment");
            studentInfo.Remark = rdr.GetString("Remark");
            studentInfo.UserName = rdr.GetString("UserName");
            return studentInfo;
        }

        /// <summary>
        /// 得到最大Id
        /// </summary>
        private static int GetMaxId()
        {
            // Used only by Add to derive the next ID; returns the current maximum of the studentId
            // column.
            return DBHelper.GetMaxId("PE_SS_Student", "studentId");
        }

        /// <summary>
        /// 获取新的学生编号
        /// </summary>
        public int GetNewStudentId()
        {
            // Gives the same value Add would compute at this moment, but Add reads the maximum
            // again itself, so an insert between the two calls makes them differ.
            return DBHelper.GetMaxId("PE_SS_Student", "studentId") + 1;
        }

        /// <summary>
        /// 通过学生Id获取学生姓名
        /// </summary>
        public string GetStudentNameByStudentId(int studentId)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@StudentId", DbType.Int32, studentId);
            string studentName = "";
            // The loop keeps the value from the last row read; with no match the result stays the
            // empty string.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT StudentName FROM PE_SS_Student WHERE StudentId = @StudentId", p))
            {
                while (rdr.Read())
                {
                    studentName = rdr.GetString("StudentName");
                }
            }
            return studentName;
        }

        /// <summary>
        /// 通过班级Id获取学生集合
        /// </summary>
        public Dictionary<int, string> GetStudentListByClassId(int classId)
        {
            Dictionary<int, string> dic = new Dictionary<int, string>();
            Parameters p = new Parameters();
            p.AddInParameter("@ClassId", DbType.Int32, classId);
            // Only three columns are selected, so rows are read field by field rather than through
            // StudentFromrdr.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT StudentId,StudentName,StudentNumber FROM PE_SS_Student WHERE ClassId = @ClassId", p))
            {
                while (rdr.Read())
                {
                    // The key is StudentId and the value is "number | name", e.g. "S01 | name".
                    // Dictionary.Add throws ArgumentException if the same StudentId is read twice.
                    dic.Add(rdr.GetInt32("StudentId"), rdr.GetString("StudentNumber") + " | " + rdr.GetString("StudentName"));
                }
            }
            return dic;
        }

        /// <summary>
        /// 通过班级Id获取学生Id集合
        /// </summary>
        public ArrayList GetStudentIdByClassId(int classId)
        {
            Parameters p = new Parameters();
            ArrayList arrayList = new ArrayList();
            p.AddInParameter("@ClassId", DbType.Int32, classId);
            // Values are boxed ints in the order the query returns them; there is no ORDER BY.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT StudentId FROM PE_SS_Student WHERE ClassId = @ClassId", p))
            {
                while (rdr.Read())
                {
                    arrayList.Add(rdr.GetInt32("StudentId"));
                }
            }
            return arrayList;
        }

        /// <summary>
        /// 通过班级Id获取学生编号集合
        /// </summary>
        public ArrayList GetStudentNumberByClassId(int classId)
        {
            Parameters p = new Parameters();
            ArrayList arrayList = new ArrayList();
            p.AddInParameter("@ClassId", DbType.Int32, classId);
            // Collects StudentNumber strings for the class; the list is empty when the class has
            // no students.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT StudentNumber FROM PE_SS_Student WHERE ClassId = @ClassId", p))
            {
                while (rdr.Read())
                {
                    arrayList.Add(rdr.GetString("StudentNumber"));
                }
            }
            return arrayList;
        }

        /// <summary>
        /// 通过学生Id获取学生 账号
        /// </summary>
        public string GetStudentNumberByStudentId(int studentId)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@StudentId", DbType.Int32, studentId);
            string studentNumber = "";
            // As with the name lookup, the last row read wins and a missing student yields the
            // empty string.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT StudentNumber FROM PE_SS_Student WHERE StudentId = @StudentId", p))
            {
                while (rdr.Read())
                {
                    studentNumber = rdr.GetString("StudentNumber");
                }
            }
            return studentNumber;
        }

        /// <summary>
        /// 检测学生学号
        /// </summary>
        /// <param name="studentNumber">学号</param>
        /// <returns>状态</returns>
        public bool CheckStudentNumber(string studentNumber)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@StudentNumber", DbType.String, studentNumber);
            // The query has no class or school condition, so this checks the student number
            // against the whole table.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_Student WHERE StudentNumber = @StudentNumber", p);
        }

        /// <summary>
        /// 通过班级Id获取最大学生编号
        /// </summary>
        public string GetMaxStudentNum(int classId)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@ClassId", DbType.Int32, classId);
            string maxNum = "";
            // The "maximum" number is taken from the row with the highest StudentId in the class,
            // not from the largest StudentNumber. TOP 1 means the loop runs at most once, and an
            // empty class returns the empty string.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT TOP 1 * FROM PE_SS_Student WHERE ClassId=@ClassId ORDER BY StudentId desc ", p))
            {
                while (rdr.Read())
                {
                    maxNum = rdr.GetString("StudentNumber");
                }
            }
            return maxNum;
        }

        /// <summary>
        /// 通过搜索关键词得到学生集合
        /// </summary>
        public Dictionary<int, string> GetStudentListByKeyword(string keyword, int schoolId, int type)
        {
            Dictionary<int, string> dic = new Dictionary<int, string>();
            string sql = string.Empty;
            Parameters p = new Parameters();
            p.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // Only types 1 (name) and 2 (student number) build a query; for any other type sql
            // stays the empty string. SchoolId is bound as a parameter, while the keyword is
            // filtered and concatenated.
            switch (type)
            {
                case 1:
                    sql = "SELECT StudentId,StudentName,StudentNumber FROM PE_SS_Student WHERE SchoolId = @SchoolId AND StudentName LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'";
                    break;
                case 2:
                    sql = "SELECT StudentId,StudentName,StudentNumber FROM PE_SS_Student WHERE SchoolId = @SchoolId AND StudentNumber LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'";
                    break;
            }

            using (var rdr = DBHelper.ExecuteReaderSql(sql, p))
            {
                while (rdr.Read())
                {
                    // Same "number | name" format and duplicate-key rule as
                    // GetStudentListByClassId.
                    dic.Add(rdr.GetInt32("StudentId"), rdr.GetString("StudentNumber") + " | " + rdr.GetString("StudentName"));
                }
            }
            return dic;
        }

        /// <summary>
        /// 通过搜索关键词得到学生Id集合
        /// </summary>
        public ArrayList GetStudentIdByKeyword(string keyword, int schoolId)
        {
            Parameters p = new Parameters();
            ArrayList arrayList = new ArrayList();
            p.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // The keyword is matched against StudentNumber only, within the given school.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT StudentId FROM PE_SS_Student WHERE SchoolId = @SchoolId AND StudentNumber LIKE '%" + DBHelper.FilterBadChar(keyword) + "%'", p))
            {
                while (rdr.Read())
                {
                    arrayList.Add(rdr.GetInt32("StudentId"));
                }
            }
            return arrayList;
        }

        /// <summary>
        /// 通过StudentNumber和ClassId获取学生Id
        /// </summary>
        public int GetStudentIdByStudentNumClassId(string studentNumber, int classId)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@StudentNumber", DbType.String, studentNumber);
            // @ClassId is added in both cases but only the second query references it.
            p.AddInParameter("@ClassId", DbType.Int32, classId);

            string sql = string.Empty;
            int studentId = 0;
            // classId 0 means "any class": the number is matched across the whole table.
            if (classId == 0)
            {
                sql = "SELECT StudentId FROM PE_SS_Student WHERE StudentNumber = @StudentNumber";
            }
            else
            {
                sql = "SELECT StudentId FROM PE_SS_Student WHERE StudentNumber = @StudentNumber AND ClassId = @ClassId";
            }
            using (var rdr = DBHelper.ExecuteReaderSql(sql, p))
            {
                while (rdr.Read())
                {
                    // The result is 0 when nothing matches; if several rows match, the last one
                    // read is returned.
                    studentId = rdr.GetInt32("StudentId");
                }
            }
            return studentId;
        }

        /// <summary>
        /// 根据studentNumber,studentName,birthday检测是否有该学生
        /// </summary>
        public bool IsStudentByNumNameBirthday(string studentNum, string studentName, DateTime birthday)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@StudentName", DbType.String, studentName);
            p.AddInParameter("@StudentNumber", DbType.String, studentNum);
            p.AddInParameter("@Birthday", DbType.DateTime, birthday);
            // All three values must match exactly. Birthday is compared as a full DateTime, so a
            // differing time part makes the check fail.
            return DBHelper.ExistsSql("SELECT * FROM PE_SS_Student WHERE StudentNumber = @StudentNumber AND StudentName = @StudentName AND Birthday = @Birthday", p);
        }

        /// <summary>
        /// 更改所属班级
        /// </summary>
        public bool ChangeClass(int studentId, int schoolId, int gradeId, int classId)
        {
            Parameters p = new Parameters();
            p.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            p.AddInParameter("@GradeId", DbType.Int32, gradeId);
            p.AddInParameter("@ClassId", DbType.Int32, classId);
            p.AddInParameter("@StudentId", DbType.Int32, studentId);
            // School, grade and class are written together as given. Consistency between the three
            // IDs is up to the caller.
            return DBHelper.ExecuteSql("UPDATE PE_SS_Student SET SchoolId=@SchoolId,GradeId=@GradeId,ClassId=@ClassId WHERE StudentId=@StudentId", p);
        }

    }
}
