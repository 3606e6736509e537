/*
 * Manages student records: most static methods forward to one shared IStudent object, and the file
 * adds comma-list deletion and an Excel import. GetExcelFields lists a worksheet's headers after a
 * placeholder so a caller can build the mapping table that BatchImport later reads. BatchImport
 * adds one student per usable row into the given school, grade and class. It skips rows without a
 * name or number and rows whose number already exists. GetExcelFieldValue resolves each logical
 * field through that table. Notes from the last import are kept in a static field exposed by
 * MessgeOfBatchImport, and Score's import finds students through GetStudentIdByStudentNumClassId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using OleDb = System.Data.OleDb;

using DradeZo.Framework.Common;
using DradeZo.SiteFactory.DalFactory;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.Bll.Ssms
{
    /// <summary>
    /// 班级系统-学生
    /// </summary>
    public sealed class Student
    {
        private Student() { }
        /// <summary>
        /// Shared by every caller and built on first use of Student; a failing CreateStudent makes
        /// each later call throw TypeInitializationException.
        /// </summary>
        private static readonly IStudent dal = DataAccess.CreateStudent();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(StudentInfo studentInfo)
        {
            return dal.Add(studentInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(StudentInfo studentInfo)
        {
            return dal.Update(studentInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(string id)
        {
            // An Id list that fails DataValidator.IsValidId is rejected before any student is
            // deleted.
            if (!DataValidator.IsValidId(id))
            {
                return false;
            }
            bool allDeleted = true;
            int studentId = 0;
            // Splitting drops empty pieces, so "7,,9" deletes 7 and then 9.
            string[] arrId = id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in arrId)
            {
                studentId = DataConverter.CLng(s);
                StudentInfo info = GetStudentById(studentId);
                // Calls the int overload; at the first failure the loop stops, students deleted
                // earlier stay deleted, and false is returned.
                if (!Delete(studentId))
                {
                    allDeleted = false;
                    break;
                }
            }
            return allDeleted;
        }


        /// <summary>
        /// 删除学生
        /// </summary>
        public static bool Delete(int studentId)
        {
            return dal.Delete(studentId);
        }

        /// <summary>
        /// 获取对象
        /// </summary>
        public static StudentInfo GetStudentById(int id)
        {
            return dal.GetStudentById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<StudentInfo> GetList(int startRowIndexId, int maxNumberRows, int schoolId, int gradeId, int classId, int type, string keyword)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, schoolId, gradeId, classId, type, keyword);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfStudent()
        {
            return dal.GetTotalOfStudent();
        }


        /// <summary>
        /// 根据StudentId返回学生姓名
        /// </summary>
        public static string GetStudentNameByStudentId(int studentId)
        {
            return dal.GetStudentNameByStudentId(studentId);
        }

        /// <summary>
        /// 根据班级Id返回班级内的学生集合Dictionary
        /// </summary>
        public static Dictionary<int, string> GetStudentListByClassId(int classId)
        {
            return dal.GetStudentListByClassId(classId);
        }

        /// <summary>
        /// 根据学生Id返回学生编号
        /// </summary>
        public static string GetStudentNumberByStudentId(int studentId)
        {
            return dal.GetStudentNumberByStudentId(studentId);
        }

        /// <summary>
        /// 检查学生编号是否重复
        /// </summary>
        public static bool CheckStudentNumber(string studentNumber)
        {
            return dal.CheckStudentNumber(studentNumber);
        }

        /// <summary>
        /// 返回当前班级最大学生学号
        /// </summary>
        public static string GetMaxStudentNum(int classId)
        {
            return dal.GetMaxStudentNum(classId);
        }


        /// <summary>
        /// 返回最大编号
        /// </summary>
        public static int GetNewStudentId()
        {
            return dal.GetNewStudentId();
        }


        /// <summary>
        /// 获取Excel标题
        /// </summary>
        public static ArrayList GetExcelFields(string excelSource)
        {
            ArrayList listFile = new ArrayList();

            // This first entry is the text GetExcelFieldValue reads as "not mapped", so choosing
            // it for a field leaves that field at its default.
            listFile.Add("不导入此项");


            string cns = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelSource;

            // HDR=Yes makes the first worksheet row the column names; IMEX=1 reads mixed-type
            // columns as text.
            cns += ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\"";

            OleDb.OleDbConnection conn = new OleDb.OleDbConnection(cns);

            string sql_F = "select * from [sheet1$]";

            OleDb.OleDbDataAdapter cmd = new OleDb.OleDbDataAdapter(sql_F, conn);

            DataSet ds = new DataSet();

            // Any OleDbException is swallowed, leaving a list that holds only the placeholder; the
            // finally block disposes the objects in both cases.
            try
            {
                // Fill opens and closes the connection on its own, reading only the worksheet
                // named sheet1.
                cmd.Fill(ds, "ss");

                //查出Excel字段情况
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    listFile.Add(ds.Tables[0].Columns[i].ColumnName);
                }
            }
            catch (OleDb.OleDbException)
            {


            }
            finally
            {
                ds.Dispose();

                cmd.Dispose();

                conn.Dispose();
            }

            return listFile;
        }

        /// <summary>
        /// 批量导入学生
        /// </summary>
        /// <param name="dtField">字段映射表</param>
        /// <param name="filePath">上传文件的物理路径</param>
        /// <param name="schoolId">学校ID</param>
        /// <param name="gradeId">年级ID</param>
        /// <param name="classId">班级ID</param>
        public static int BatchImport(DataTable dtField, string filePath, int schoolId, int gradeId, int classId)
        {
            // One StudentInfo is reused across rows; every field assigned below is set again on
            // each row that reaches Add.
            StudentInfo studentInfo = new StudentInfo();
            int newsID;
            int importedCount = 0;

            string cns = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + filePath;
            cns += ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\"";

            OleDb.OleDbConnection conn = new OleDb.OleDbConnection(cns);

            string sql = "select * from [sheet1$]";

            OleDb.OleDbDataAdapter cmd = new OleDb.OleDbDataAdapter(sql, conn);

            DataSet ds = new DataSet();

            try
            {
                // A read failure is reported through the message and nothing is imported.
                cmd.Fill(ds, "ss");
            }
            catch (OleDb.OleDbException ex)
            {
                // The encoded exception text becomes the only message and 0 is returned, which a
                // caller can only tell apart from an empty sheet through MessgeOfBatchImport.
                s_MessgeOfBatchImport = "<li>" + System.Net.WebUtility.HtmlEncode(ex.Message) + "</li>";
                ds.Dispose();
                cmd.Dispose();
                conn.Dispose();
                return 0;
            }
            System.Text.StringBuilder strMessage = new System.Text.StringBuilder();

            //所有新增数据正常导入
            importedCount = 0;
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                // A new Id is drawn before any skip check, so one is requested even for rows that
                // are then skipped.
                newsID = GetNewStudentId();
                studentInfo.StudentId = newsID;
                DataRow dr = ds.Tables[0].Rows[i];
                studentInfo.StudentName = GetExcelFieldValue(dr, dtField, "StudentName", string.Empty);
                // Rows with no mapped or empty StudentName are skipped without a message; the same
                // holds below for a missing StudentNumber.
                if (string.IsNullOrEmpty(studentInfo.StudentName)) continue;
                studentInfo.StudentNumber = GetExcelFieldValue(dr, dtField, "StudentNumber", string.Empty);

                if (string.IsNullOrEmpty(studentInfo.StudentNumber)) continue;
                //判读学号是否已存在
                if (Student.CheckStudentNumber(studentInfo.StudentNumber))
                {
                    // Duplicate numbers are the only skipped rows that get reported, each as one
                    // HTML-encoded list item.
                    strMessage.Append("<li>学生：" + System.Net.WebUtility.HtmlEncode(studentInfo.StudentNumber) + "的学号已存在，未导入！</li>");
                    continue;
                }

                // School, grade and class come from the arguments, not the sheet, so one import
                // fills a single class.
                studentInfo.SchoolId = schoolId;
                studentInfo.GradeId = gradeId;
                studentInfo.ClassId = classId;

                studentInfo.Sex = GetExcelFieldValue(dr, dtField, "Sex", string.Empty);
                studentInfo.Folk = GetExcelFieldValue(dr, dtField, "Folk", string.Empty);
                studentInfo.Place = GetExcelFieldValue(dr, dtField, "Place", string.Empty);
                studentInfo.Politics = GetExcelFieldValue(dr, dtField, "Politics", string.Empty);
                // Dates go through DataConverter.CDate; an unmapped Birthday or Enrollment hands
                // it an empty string.
                studentInfo.Birthday = DataConverter.CDate(GetExcelFieldValue(dr, dtField, "Birthday", string.Empty));
                studentInfo.Enrollment = DataConverter.CDate(GetExcelFieldValue(dr, dtField, "Enrollment", string.Empty));

                studentInfo.Housemaster = GetExcelFieldValue(dr, dtField, "Housemaster", string.Empty);
                studentInfo.HouseAddress = GetExcelFieldValue(dr, dtField, "HouseAddress", string.Empty);
                studentInfo.TelNum = GetExcelFieldValue(dr, dtField, "TelNum", string.Empty);
                studentInfo.Remark = GetExcelFieldValue(dr, dtField, "Remark", string.Empty);

                // A failed insert is not counted toward the returned total.
                if (Student.Add(studentInfo))
                {
                    importedCount++;
                }
            }
            // Replaces the message of any earlier import; the static field is shared by all
            // callers.
            s_MessgeOfBatchImport = strMessage.ToString();
            ds.Dispose();
            cmd.Dispose();
            conn.Dispose();

            return importedCount;
        }

        //取得Excel中指定字段的导入数据
        private static string GetExcelFieldValue(DataRow rows, DataTable dtField, string fieldName, string defaultValue)
        {
            // Starts as the default and is returned when the field is unmapped, mapped to the
            // placeholder, or read as empty.
            string fieldValue = defaultValue;
            string excelFieldName = "不导入此项";

            // Finds the mapping row by logical name in dtField's FieldName column, doubling single
            // quotes so the filter expression parses; column 0 of the first match holds the sheet
            // column.
            DataRow[] dr = dtField.Select("FieldName='" + fieldName.Replace("'", "''") + "'");
            if (dr.Length != 0)
            {
                excelFieldName = dr[0][0].ToString();
            }

            if (string.Compare("不导入此项", excelFieldName, StringComparison.CurrentCulture) != 0)
            {
                // An Excel column name the sheet lacks makes the DataRow indexer throw
                // ArgumentException; a DBNull cell becomes an empty string.
                fieldValue = rows[excelFieldName].ToString();

                if (string.Compare(fieldName, "stars", true) == 0)
                {
                    int stars = DataConverter.CLng(fieldValue);
                    if (stars < 1 || stars > 5)
                    {
                        fieldValue = defaultValue;
                    }
                }
            }

            //如果为NULL、DBNull，则将value设为Default，以便插入默认值
            if (string.IsNullOrEmpty(fieldValue))
            {
                fieldValue = defaultValue;
            }

            return fieldValue;
        }

        //批量导入内容信息
        private static string s_MessgeOfBatchImport;


        /// <summary>
        /// 批量导入的错误信息
        /// </summary>
        public static string MessgeOfBatchImport
        {
            // Null until the first BatchImport in the process; afterwards it holds that import's
            // notes.
            get { return s_MessgeOfBatchImport; }
        }

        /// <summary>
        /// 按班级Id返回本班的学生的ID列表
        /// </summary>
        public static ArrayList GetStudentIdByClassId(int classId)
        {
            return dal.GetStudentIdByClassId(classId);
        }


        /// <summary>
        ///  按关键词返回学生，学生姓名或学生编码
        /// </summary>
        /// <param name="keyword">学生姓名或学生编码包括学生家的Tagname</param>
        public static Dictionary<int, string> GetStudentListByKeyword(string keyword, int schoolId)
        {
            // Passes a fixed 2 as the DAL's third argument, which callers cannot change here.
            return dal.GetStudentListByKeyword(keyword, schoolId, 2);
        }

        /// <summary>
        /// 按关键词返回学生ID列表
        /// </summary>
        /// <param name="keyword">学生姓名或学生编码以及学生家的Tagname</param>
        public static ArrayList GetStudentIdByKeyword(string keyword, int schoolId)
        {
            return dal.GetStudentIdByKeyword(keyword, schoolId);
        }


        /// <summary>
        /// 根据学生编号和班级Id查找学生ID
        /// </summary>
        public static int GetStudentIdByStudentNumClassId(string studentNumber, int classId)
        {
            // Score's BatchImport resolves each sheet row's student through this call and treats 0
            // as not found.
            return dal.GetStudentIdByStudentNumClassId(studentNumber, classId);
        }

        /// <summary>
        /// 根据学生编号查找学生ID
        /// </summary>
        public static int GetStudentIdByStudentNumber(string studentNumber)
        {
            // Delegates with class Id 0; what 0 selects is left to the DAL.
            return GetStudentIdByStudentNumClassId(studentNumber, 0);
        }


        /// <summary> 
        /// 根据班级Id返回该班的所有学生编号
        /// </summary>
        public static ArrayList GetStudentNumberByClassId(int classId)
        {
            return dal.GetStudentNumberByClassId(classId);
        }

        /// <summary>
        /// 根据学号、姓名和生日判断学生是否存在
        /// </summary>
        public static bool IsStudentByNumNameBirthday(string studentNum, string studentName, DateTime birthday)
        {
            return dal.IsStudentByNumNameBirthday(studentNum, studentName, birthday);
        }
    }

}
