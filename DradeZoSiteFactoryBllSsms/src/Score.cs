/*
 * Handles exam scores: most static methods forward to one shared IScore object, and the file adds
 * comma-list deletion and an Excel import. The import runs in two steps. GetExcelFields lists a
 * worksheet's column headers after a placeholder entry so a caller can build a mapping table.
 * BatchImport then reads the same sheet, finds each row's student by number within a class, and
 * adds or updates one score per listed subject. GetExcelFieldValue turns the mapping table into a
 * cell value for a given logical field. Messages from the last BatchImport stay in a static field
 * that MessgeOfBatchImport exposes.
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
    /// 班级系统-考试成绩
    /// </summary>
    public sealed  class Score
    {
        private Score() { }
        private static readonly IScore dal = DataAccess.CreateScore();
        /// <summary>
        /// 添加
        /// </summary>
        public static bool Add(ScoreInfo scoreInfo)
        {
            return dal.Add(scoreInfo);
        }

        /// <summary>
        /// 更新
        /// </summary>
        public static bool Update(ScoreInfo scoreInfo)
        {
            return dal.Update(scoreInfo);
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static bool Delete(int scoreId)
        {
            return dal.Delete(scoreId);
        }

        /// <summary>
        /// 删除一组数据
        /// </summary>
        public static bool Delete(string id)
        {
            // When DataValidator.IsValidId fails on the list, the whole list is rejected before
            // anything is deleted.
            if (!DataValidator.IsValidId(id))
            {
                return false;
            }
            bool allDeleted = true;
            int scoreId = 0;
            // Empty pieces are dropped, so "3,,5," yields the Ids 3 and 5.
            string[] arrId = id.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string s in arrId)
            {
                scoreId = DataConverter.CLng(s);
                ScoreInfo info = GetScoreById(scoreId);
                // This resolves to the int overload, which deletes one score; the loop stops at
                // the first failure and leaves earlier deletions in place, so false can mean a
                // partial delete.
                if (!Delete(scoreId))
                {
                    allDeleted = false;
                    break;
                }
            }
            return allDeleted;
        } 


        /// <summary>
        /// 获取对象
        /// </summary>
        public static ScoreInfo GetScoreById(int id)
        {
            return  dal.GetScoreById(id);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static IList<ScoreInfo> GetList(int startRowIndexId, int maxNumberRows, int testId)
        {
            return dal.GetList(startRowIndexId, maxNumberRows, testId);
        }

        /// <summary>
        /// 返回总数
        /// </summary>
        public static int GetTotalOfScore()
        {
            return dal.GetTotalOfScore();
        }        

        


        /// <summary>
        /// 根据考试标题及学生Id和科目Id获取成绩值
        /// </summary>
        /// <param name="testId">考试Id</param>
        /// <param name="subjectId">科目Id</param>
        /// <param name="studentId">学生Id</param>
        /// <returns>成绩值</returns>
        public static float GetScoreBStudentId(int testId, int subjectId, int studentId)
        {
            return dal.GetScoreBStudentId(testId, subjectId, studentId);
        }

        /// <summary>
        /// 根据考试标题及学生Id和科目Id获取记录是否存在
        /// </summary>
        /// <param name="testId">考试Id</param>
        /// <param name="subjectId">科目Id</param>
        /// <param name="studentId">学生Id</param>
        /// <returns>成绩值是否存在</returns>
        public static bool FindScore(int testId, int subjectId, int studentId)
        {
            return dal.FindScore(testId, subjectId, studentId);
        }

        /// <summary>
        /// 根据考试标题返回学生Id集合
        /// </summary>
        /// <param name="testId">考试Id</param>
        public static ArrayList GetStudentIdByTestId(int testId)
        {
            return dal.GetStudentIdByTestId(testId);
        }


        /// <summary>
        /// 返回学校Id
        /// </summary>
        /// <param name="studentId">Id</param>
        public static int GetSchoolIdByTestId(int studentId)
        {
            return dal.GetSchoolIdByTestId(studentId);
        }

        /// <summary>
        /// 根据考试Id、学生Id和科目Id返回成绩Id
        /// </summary>
        public static int GetScoreIddBy(int testId, int studentId, int subjectId)
        {
            return dal.GetScoreIddBy(testId, studentId, subjectId);
        }

        /// <summary>
        /// 返回最大编号
        /// </summary>
        public static int GetNewScoreId()
        {
            return dal.GetNewScoreId();
        }


        /// <summary>
        /// 获取Excel标题
        /// </summary>
        public static ArrayList GetExcelFields(string excelSource)
        {
            ArrayList listFile = new ArrayList();

            // This is the same text GetExcelFieldValue treats as "no column mapped", so mapping a
            // field to this first entry leaves that field at its default.
            listFile.Add("不导入此项");


            string cns = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + excelSource;

            // Jet 4.0 with Excel 8.0 reads .xls workbooks; HDR=Yes takes the first row as column
            // names and IMEX=1 reads mixed-type columns as text.
            cns += ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\"";

            OleDb.OleDbConnection conn = new OleDb.OleDbConnection(cns);

            string sql_F = "select * from [sheet1$]";

            OleDb.OleDbDataAdapter cmd = new OleDb.OleDbDataAdapter(sql_F, conn);

            DataSet ds = new DataSet();

            // Any OleDbException is swallowed, leaving a list that holds only the placeholder; the
            // finally block disposes the objects in both cases.
            try
            {
                // Fill opens and closes the connection itself; only the worksheet named sheet1 is
                // read.
                cmd.Fill(ds, "ss");

                //查出Excel字段情况
                for (int i = 0; i < ds.Tables[0].Columns.Count; i++)
                {
                    // For a header row Name, Math the result is the placeholder, then Name, then
                    // Math.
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
        /// 批量导入成绩
        /// </summary>
        /// <param name="dtField">字段映射表</param>
        /// <param name="filePath">上传文件的物理路径</param>
        /// <param name="schoolId">学校ID</param>
        /// <param name="gradeId">年级ID</param>
        /// <param name="classId">班级ID</param>
        /// <param name="testId">考试ID</param>
        /// <param name="fildsName">以逗号分隔的字段名称</param>
        public static int BatchImport(DataTable dtField, string filePath, int schoolId, int gradeId, int classId, int testId, string fildsName)
        {
            // One ScoreInfo is reused for every row and subject, so each field must be reassigned
            // before each Add or Update.
            bool scoreExists = false;
            ScoreInfo scoreInfo = new ScoreInfo();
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
                // The exception text is HTML-encoded inside one list item; the returned 0 looks
                // the same as a sheet with no importable rows, so only the message tells the two
                // apart.
                s_MessgeOfBatchImport = "<li>" + System.Net.WebUtility.HtmlEncode(ex.Message) + "</li>";
                ds.Dispose();
                cmd.Dispose();
                conn.Dispose();
                return 0;
            }
            System.Text.StringBuilder strMessage = new System.Text.StringBuilder();

            //所有新增数据正常导入
            importedCount = 0;
            // Rows are processed in sheet order, each on its own; a row's outcome never stops the
            // next one.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                DataRow dr = ds.Tables[0].Rows[i];

                //根据班级和学生编号查找学生ID
                scoreInfo.StudentId =Student.GetStudentIdByStudentNumClassId(GetExcelFieldValue(dr, dtField, "学号", string.Empty),classId);
                
                // A student number not found in this class yields Id 0; the row is skipped and
                // reported, and later rows continue.
                if (scoreInfo.StudentId == 0) {
                    strMessage.Append("<li>该班级找不到学号为：" + System.Net.WebUtility.HtmlEncode(GetExcelFieldValue(dr, dtField, "学号", string.Empty)) + "的学生ID，未导入！</li>");
                    continue;
                }
                scoreInfo.SchoolId = schoolId;
                scoreInfo.GradeId = gradeId;
                scoreInfo.ClassId = classId;
                scoreInfo.TestId = testId;
                // The first entry of fildsName is never treated as a subject because the loop
                // starts at index 1. With "学号,Math,English", two scores are written per row, taken
                // from the columns mapped to Math and English.
                string[] arry = fildsName.Split(',');
                bool rowFailed = false;
                for (int n = 1; n < arry.Length; n++)
                {
                    // A fresh Id is taken for every subject; when the score already exists, the
                    // stored Id replaces it below, so the new Id is only used for an Add.
                    newsID = GetNewScoreId();
                    scoreInfo.ScoreId = newsID;
                    // The subject Id comes from the subject name in fildsName, and the cell is
                    // read through the mapping entry under that same name.
                    scoreInfo.SubjectId= Subject.GetSubjectIdBySubjectsName(arry[n]);
                    scoreInfo.Score = DataConverter.CSingle(GetExcelFieldValue(dr, dtField, arry[n], string.Empty));
                    // An existing score for this test, subject and student is updated in place
                    // rather than added a second time.
                    scoreExists = FindScore(testId, scoreInfo.SubjectId, scoreInfo.StudentId);
                    if (scoreExists)
                    {
                        scoreInfo.ScoreId = GetScoreIddBy(testId,scoreInfo.StudentId, scoreInfo.SubjectId);
                        if (!Score.Update(scoreInfo))
                        {
                            // A failure is only noted here; the remaining subjects of the row are
                            // still written.
                            rowFailed = true;
                        }
                    }
                    else
                    {
                        if (!Score.Add(scoreInfo))
                        {
                            rowFailed = true;
                        }
                    }
                }
                // A row with any failed subject is reported once and not counted, even though its
                // other subjects may have been saved.
                if (rowFailed)
                {
                    strMessage.Append("<li>学号为：" + System.Net.WebUtility.HtmlEncode(GetExcelFieldValue(dr, dtField, "学号", string.Empty)) + "的成绩保存失败！</li>");
                    continue;
                }
                // The count covers rows in which every subject saved, not individual scores.
                importedCount++;
            }
            // Overwrites the static message on each run, so it holds only the most recent import's
            // notes and is shared by all callers.
            s_MessgeOfBatchImport = strMessage.ToString();
            ds.Dispose();
            cmd.Dispose();
            conn.Dispose();

            return importedCount;
        }

        //取得Excel中指定字段的导入数据
        private static string GetExcelFieldValue(DataRow rows, DataTable dtField, string fieldName, string defaultValue)
        {
            // fieldValue starts at the default and is returned whenever no column is mapped or the
            // cell is empty.
            string fieldValue = defaultValue;
            string excelFieldName = "不导入此项";

            // dtField must have a FieldName column; single quotes in the name are doubled so the
            // DataTable filter expression stays well formed.
            DataRow[] dr = dtField.Select("FieldName='" + fieldName.Replace("'", "''") + "'");
            if (dr.Length != 0)
            {
                // Column 0 of the first matching mapping row holds the sheet column name.
                excelFieldName = dr[0][0].ToString();
            }

            if (string.Compare("不导入此项", excelFieldName, StringComparison.CurrentCulture) != 0)
            {
                // A mapped name that is not a column of the sheet makes the DataRow indexer throw
                // ArgumentException, which BatchImport does not catch.
                fieldValue = rows[excelFieldName].ToString();

                // Only a field named stars, compared without regard to case, is range-checked: "3"
                // is kept, while "0" or "7" falls back to the default.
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
                // A DBNull cell converts to an empty string, so it also ends up as the default
                // here.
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
            // Read after BatchImport returns; it stays null until the first import in the process.
            get { return s_MessgeOfBatchImport; }
        }
        /// <summary>
        /// 创建数据源
        /// </summary>
        public static ICollection CreateDataSource(int testId, string key, int schoolId, string subjectstrs, string subjectstrname)
        {
            // The constant 2 is passed as the DAL's second argument; callers cannot change it
            // through this method.
            return dal.CreateDataSource(testId, 2, key, schoolId, subjectstrs, subjectstrname);
        }

        /// <summary>
        /// 创建数据源
        /// </summary>
        public static DataTable CreateDataSource2(int testId, int gradeId, int classId, string type)
        {
            return dal.CreateDataSource2(testId, gradeId, classId, type);
        }

        /// <summary>
        /// 创建数据源
        /// </summary>
        public static DataTable CreateDataSourceBySubject(int studentId, int subjectId) 
        {
            return dal.CreateDataSourceBySubject(studentId, subjectId);
        }

        /// <summary> 
        /// 成绩是否已经存在。科目Id和考试Id都相同时不能再添加对应的成绩。
        /// </summary>
        /// <param name="subjectId">科目Id</param>
        /// <param name="examinationId">考试ID</param>
        /// <returns>返回结果，存在为true，不存在为false</returns>
        public static bool IsExistsScore(int subjectId, int examinationId)
        {
            return dal.IsExistsScore(subjectId, examinationId);
        }
    }
}
