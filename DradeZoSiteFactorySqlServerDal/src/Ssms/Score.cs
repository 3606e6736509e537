/*
 * Reads and writes student exam scores in the PE_SS_Score table through DBHelper calls and stored
 * procedures, and builds tables for score grids and statistics. Add and Update both send the full
 * ScoreInfo column set built by GetParameters. ScoreFromrdr maps a result row back to a ScoreInfo
 * for GetScoreById and GetList. GetList pages through PR_Common_GetList and stores that
 * procedure's total row count in an instance field, so GetTotalOfScore is only meaningful after
 * GetList has run on the same instance. The remaining methods run single-purpose queries keyed by
 * test, subject, student, school, grade or class. Several of them return the last matching row's
 * value, or 0 when nothing matches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Components;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.Model;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    public class Score : IScore
    {
        /// <summary>
        /// Total row count reported by the last GetList call on this instance. It stays 0 until
        /// GetList runs and is overwritten by each call.
        /// </summary>
        int m_TotalOfScore;//set in GetList
        /// <summary>
        /// 添加成绩
        /// </summary>
        /// <param name="scoreInfo"></param>
        /// <returns></returns>
        public bool Add(ScoreInfo scoreInfo)
        {
            Parameters parms = new Parameters();
            // A new id is the current maximum scoreId plus one, so a table whose highest ScoreId
            // is 41 gives 42. The id is written back into scoreInfo so the caller can see it.
            int scoreId = GetMaxId() + 1;
            scoreInfo.ScoreId = scoreId;
            // TargetScore starts at 0 and changes only if PE_SS_TargetScore holds a target for
            // this subject and student.
            scoreInfo.TargetScore = 0;
            parms.AddInParameter("@ScoreId", DbType.Int32, scoreInfo.ScoreId);
            parms.AddInParameter("@SubjectId", DbType.Int32, scoreInfo.SubjectId);
            parms.AddInParameter("@StudentId", DbType.Int32, scoreInfo.StudentId);
            // This lookup filters only on subject and student. If several target rows match, the
            // loop keeps the last one read.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT TargetScore FROM PE_SS_TargetScore WHERE SubjectId = @SubjectId AND StudentId = @StudentId", parms))
            {
                while (reader.Read())
                {
                    // The column is read as a single-precision float and converted with
                    // DataConverter.CLng before it is stored.
                    scoreInfo.TargetScore = DataConverter.CLng(reader.GetSingle("TargetScore"));
                }
            }
            parms.AddInParameter("@TargetScore", DbType.Int32, scoreInfo.TargetScore);
            // The insert takes its parameters from GetParameters, so the ScoreId and TargetScore
            // set above reach the procedure through scoreInfo.
            return DBHelper.ExecuteProc("PR_Ssms_Score_Add", GetParameters(scoreInfo));
        }

        public bool Update(ScoreInfo scoreInfo)
        {
            // Sends the same full column set as Add, so scoreInfo must already carry its ScoreId
            // and TargetScore. The procedure receives whatever values the object holds.
            return DBHelper.ExecuteProc("PR_Ssms_Score_Update", GetParameters(scoreInfo));
        }

        public bool Delete(int scoreId)
        {
            // Removes the row keyed by ScoreID, with the id bound as a parameter.
            return DBHelper.ExecuteSql("Delete From PE_SS_Score where ScoreID = @ItemId", new Parameters("@ItemId", DbType.Int32, scoreId));
        }

        public ScoreInfo GetScoreById(int id)
        {
            ScoreInfo scoreInfo = new ScoreInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_Score where ScoreID=@ItemId", new Parameters("@ItemId", DbType.Int32, id)))
            {
                // Only the first matching row is mapped.
                if (rdr.Read())
                {
                    scoreInfo = ScoreFromrdr(rdr);
                }
                else
                {
                    // With no matching row, the caller gets a ScoreInfo built by the constructor
                    // that takes true, not the default instance created above.
                    return new ScoreInfo(true);
                }
            }
            return scoreInfo;
        }

        public IList<ScoreInfo> GetList(int startRowIndexId, int maxNumberRows, int testId)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<ScoreInfo> list = new List<ScoreInfo>();
            // PR_Common_GetList is a generic pager. It receives the table, column list, sort
            // column and direction as strings, and it reports the total row count through @Total.
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ScoreID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_Score");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // A testId of 0 or less adds no @Filter, so all scores are paged. A positive id is
            // concatenated into the filter text; for example, 7 gives "TestId =7".
            if (testId > 0)
            {
                database.AddInParameter(dbCommand, "@Filter", DbType.String, "TestId =" + testId);
            }
            // Rows come back with the highest ScoreID first because of the DESC sort.
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(ScoreFromrdr(rdr));
                }
            }
            // The output parameter is read only after the reader's using block ends, because
            // ADO.NET fills output parameters once the data reader is closed.
            m_TotalOfScore = (int)database.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        public int GetTotalOfScore()
        {
            // Returns the total from the most recent GetList call on this instance, so GetList
            // must be called first.
            return m_TotalOfScore;
        }

        #region private method
        /// <summary>
        /// Both stored procedures get the full column set; the update keeps the stored TargetScore,
        /// which Add copied from PE_SS_TargetScore.
        /// </summary>
        private static Parameters GetParameters(ScoreInfo scoreInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@ScoreId", DbType.Int32, scoreInfo.ScoreId);
            parms.AddInParameter("@NodeId", DbType.Int32, scoreInfo.NodeId);
            parms.AddInParameter("@SchoolId", DbType.Int32, scoreInfo.SchoolId);
            parms.AddInParameter("@GradeId", DbType.Int32, scoreInfo.GradeId);
            parms.AddInParameter("@ClassId", DbType.Int32, scoreInfo.ClassId);
            parms.AddInParameter("@StudentId", DbType.Int32, scoreInfo.StudentId);
            parms.AddInParameter("@TestId", DbType.Int32, scoreInfo.TestId);
            parms.AddInParameter("@SubjectId", DbType.Int32, scoreInfo.SubjectId);
            // Score is sent as Double, while ScoreFromrdr reads it back with GetSingle.
            parms.AddInParameter("@Score", DbType.Double, scoreInfo.Score);
            parms.AddInParameter("@ScoreStatus", DbType.Int32, scoreInfo.ScoreStatus);
            parms.AddInParameter("@TargetScore", DbType.Int32, scoreInfo.TargetScore);
            parms.AddInParameter("@TargetScoreStatus", DbType.Int32, scoreInfo.TargetScoreStatus);
            return parms;
        }

        private static ScoreInfo ScoreFromrdr(NullableDataReader rdr)
        {
            ScoreInfo userProInfo = new ScoreInfo();
            // Columns are read by name, so the query may return them in any order. Every column
            // listed here must be present in the result, and callers therefore select *.
            userProInfo.ScoreId = rdr.GetInt32("ScoreId");
            userProInfo.NodeId = rdr.GetInt32("NodeId");
            userProInfo.SchoolId = rdr.GetInt32("SchoolId");
            userProInfo.GradeId = rdr.GetInt32("GradeId");
            userProInfo.ClassId = rdr.GetInt32("ClassId");
            userProInfo.StudentId = rdr.GetInt32("StudentId");
            userProInfo.TestId = rdr.GetInt32("TestId");
            userProInfo.SubjectId = rdr.GetInt32("SubjectId");
            userProInfo.Score = rdr.GetSingle("Score");
            userProInfo.ScoreStatus = rdr.GetInt32("ScoreStatus");
            // TargetScore is read as an Int32, unlike Score, which is read as a float.
            userProInfo.TargetScore = rdr.GetInt32("TargetScore");
            userProInfo.TargetScoreStatus = rdr.GetInt32("TargetScoreStatus");

            return userProInfo;
        }

        /// <summary>
        /// 得到最大的ID，为添加操作服务
        /// </summary>
        private static int GetMaxId()
        {
            // Reads the largest scoreId in PE_SS_Score. Add adds one to this value to get the next
            // id.
            return DBHelper.GetMaxId("PE_SS_Score", "scoreId");
        }

        #endregion
        /// <summary>
        /// 获取某个学生某考试某科目的成绩
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="studentId"></param>
        /// <returns></returns>
        public float GetScoreBStudentId(int testId, int subjectId, int studentId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TestId", DbType.Int32, testId);
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            parms.AddInParameter("@StudentId", DbType.Int32, studentId);
            // The result stays 0 when no score matches, so 0 does not distinguish a missing score
            // from a real zero.
            float result = 0f;
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT Score FROM PE_SS_Score WHERE TestId = @TestId AND SubjectId = @SubjectId AND StudentId = @StudentId", parms))
            {
                // If several rows match, the last one read wins.
                while (reader.Read())
                {
                    result = reader.GetSingle("Score");
                }
            }
            return result;
        }
        /// <summary>
        /// 查看某个考试,某个科目,是否存在成绩
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="subjectId"></param>
        /// <returns></returns>
        public bool FindScore(int testId, int subjectId, int studentId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TestId", DbType.Int32, testId);
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            parms.AddInParameter("@StudentId", DbType.Int32, studentId);
            // True when at least one row exists for this test, subject and student.
            return DBHelper.ExistsSql("SELECT * FROM PE_SS_Score WHERE TestId = @TestId AND SubjectId = @SubjectId AND StudentId = @StudentId", parms);
        }
        /// <summary>
        /// 根据考试Id，取出ArrayList学生Id(分去平均值的)
        /// </summary>
        /// <param name="testId"></param>
        /// <returns></returns>
        public ArrayList GetStudentIdByTestId(int testId)
        {
            Parameters parms = new Parameters();
            ArrayList result = new ArrayList();
            parms.AddInParameter("@TestId", DbType.Int32, testId);
            // DISTINCT returns each student once per test, however many subjects they have scores
            // in. The ids are stored in the ArrayList as boxed ints.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT distinct(StudentId) FROM PE_SS_Score WHERE TestId = @TestId", parms))
            {
                while (reader.Read())
                {
                    result.Add(reader.GetInt32("StudentId"));
                }
            }
            return result;
        }
        /// <summary>
        /// 根据考试,学生Id查询学校编号
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="studentId"></param>
        /// <returns></returns>
        public int GetSchoolIdByTestId(int studentId)
        {
            Parameters parms = new Parameters();
            int result = 0;
            parms.AddInParameter("@StudentId", DbType.Int32, studentId);
            // Only the student id filters this query, across all tests. The result is the SchoolId
            // of the last row read, or 0 when the student has no scores.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT SchoolId FROM PE_SS_Score WHERE StudentId = @StudentId", parms))
            {
                while (reader.Read())
                {
                    result = reader.GetInt32("SchoolId");
                }
            }
            return result;
        }
        /// <summary>
        /// 根据考试Id,学生Id,科目Id查询scoreId
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="studentId"></param>
        /// <param name="subjectId"></param>
        /// <returns></returns>
        public int GetScoreIddBy(int testId, int studentId, int subjectId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TestId", DbType.Int32, testId);
            parms.AddInParameter("@StudentId", DbType.Int32, studentId);
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            int result = 0;
            // Returns the last matching ScoreId, or 0 when the test, student and subject have no
            // score row.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql("SELECT ScoreId FROM PE_SS_Score WHERE TestId = @TestId AND StudentId = @StudentId AND SubjectId = @SubjectId", parms))
            {
                while (reader.Read())
                {
                    result = reader.GetInt32("ScoreId");
                }
            }
            return result;
        }
        /// <summary>
        /// 取出最大的scoreId
        /// </summary>
        /// <returns></returns>
        public int GetNewScoreId()
        {
            // Computes the same value that Add assigns, without inserting anything.
            return DBHelper.GetMaxId("PE_SS_Score", "ScoreId") + 1;
        }
        /// <summary>
        /// 为成绩GridView创造数据源
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public ICollection CreateDataSource(int testId, int type, string key, int schoolId, string subjectstrs, string subjectstrname)
        {
            // The two comma-separated lists must have the same length and the same order, because
            // positions in subjectIds index the pivot columns created from subjectNames. Entries
            // are compared as raw strings after Split, so spaces are not trimmed.
            string[] subjectIds = subjectstrs.Split(',');
            string[] subjectNames = subjectstrname.Split(',');
            DataTable scoreTable = new DataTable();
            scoreTable.Columns.Add("学号", typeof(string));
            scoreTable.Columns.Add("科目", typeof(int));
            scoreTable.Columns.Add("分数", typeof(float));
            scoreTable.Columns.Add("姓名", typeof(string));
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TestId", DbType.Int32, testId);
            parameters.AddInParameter("@SchoolId", DbType.Int32, schoolId);
            // The key passes through DBHelper.FilterBadChar and is then bound as a parameter
            // inside the LIKE pattern.
            parameters.AddInParameter("@Key", DbType.String, DBHelper.FilterBadChar(key));
            string sql = string.Empty;
            // Type 1 searches by student name and type 2 by student number. Any other value builds
            // no query. The key "none" lists the class whose id is passed as schoolId.
            switch (key == "none" ? -1 : type)
            {
                case -1:
                    // In this branch the schoolId argument is compared with PE_SS_Student.ClassId,
                    // not with a school column.
                    sql = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Score.SubjectId as SubjectId, PE_SS_Student.StudentName as StudentName, PE_SS_Score.Score as Score FROM PE_SS_Score Join PE_SS_Student on PE_SS_Score.studentId = PE_SS_Student.studentId where PE_SS_Score.TestId = @TestId AND PE_SS_Student.ClassId = @SchoolId ORDER BY StudentNumber";
                    break;
                case 1:
                    // Matches any student in the given school whose name contains the key.
                    sql = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Score.SubjectId as SubjectId, PE_SS_Student.StudentName as StudentName, PE_SS_Score.Score as Score FROM PE_SS_Score Join PE_SS_Student on PE_SS_Score.studentId = PE_SS_Student.studentId where PE_SS_Score.TestId = @TestId AND PE_SS_Student.SchoolId = @SchoolId AND PE_SS_Student.StudentName LIKE '%' + @Key + '%' ORDER BY StudentNumber";
                    break;
                case 2:
                    // Same as the name search, except that the key is matched inside the student
                    // number.
                    sql = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Score.SubjectId as SubjectId, PE_SS_Student.StudentName as StudentName, PE_SS_Score.Score as Score FROM PE_SS_Score Join PE_SS_Student on PE_SS_Score.studentId = PE_SS_Student.studentId where PE_SS_Score.TestId = @TestId AND PE_SS_Student.SchoolId = @SchoolId AND PE_SS_Student.StudentNumber LIKE '%' + @Key + '%' ORDER BY StudentNumber";
                    break;
            }
            // All three queries sort by StudentNumber so that each student's rows are contiguous,
            // and the pivot loop below relies on that.
            using (NullableDataReader dataReader = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (dataReader.Read())
                {
                    // scoreTable columns are: 0 student number, 1 subject id, 2 score, 3 student
                    // name.
                    DataRow scoreRow = scoreTable.NewRow();
                    scoreRow[0] = dataReader.GetString("StudentNumber");
                    scoreRow[1] = dataReader.GetInt32("SubjectId");
                    scoreRow[2] = dataReader.GetSingle("Score");
                    scoreRow[3] = dataReader.GetString("StudentName");
                    scoreTable.Rows.Add(scoreRow);
                }
            }
            DataTable pivotTable = new DataTable();
            pivotTable.Columns.Add("学号", typeof(string));
            pivotTable.Columns.Add("姓名", typeof(string));
            // The pivot holds the number, the name, then one string column per subject name, in
            // list order.
            for (int i = 0; i < subjectNames.Length; i++)
            {
                pivotTable.Columns.Add(subjectNames[i], typeof(string));
            }
            // firstRow is the 1-based index of the current student's first row. studentCount counts the
            // students found so far and grows while the loop runs, so the outer loop goes on until
            // every student has a row. Example: rows (S01, subject 3, 80), (S01, subject 5, 90)
            // and (S02, subject 3, 70) with subjectstrs "3,5" give S01 | 80 | 90 and S02 | 70 | 0.
            int firstRow = 1;
            int studentCount = 1;
            // With no score rows, the pivot keeps its columns and has no rows.
            if (scoreTable.Rows.Count > 0)
            {
                // Trace for the example above: j=0 starts at row 1 (S01) and fills 80 then 90. It
                // then sees S02 next, so studentCount becomes 2 and firstRow becomes 3. j=1 starts
                // at S02 and fills 70 from the last row. The scan then ends without an increment,
                // so two pivot rows are written.
                for (int j = 0; j < studentCount; j++)
                {
                    DataRow studentRow = pivotTable.NewRow();
                    studentRow[0] = scoreTable.Rows[firstRow - 1][0];
                    studentRow[1] = scoreTable.Rows[firstRow - 1][3];
                    for (int k = 0; k < subjectIds.Length; k++)
                    {
                        // Each subject cell starts at 0, stored as text because the pivot columns
                        // are strings, so a subject without a score shows 0.
                        studentRow[k + 2] = 0;
                    }
                    for (int l = firstRow - 1; l < scoreTable.Rows.Count; l++)
                    {
                        for (int m = 0; m < subjectIds.Length; m++)
                        {
                            // Subject ids are compared as strings. A subject id not in subjectstrs
                            // is skipped, and for a repeated subject the later row wins.
                            if (scoreTable.Rows[l][1].ToString() == subjectIds[m])
                            {
                                studentRow[m + 2] = scoreTable.Rows[l][2];
                            }
                        }
                        // On the last row there is no next row to compare, so the scan ends and
                        // studentCount is not increased, which ends the outer loop.
                        if (l < scoreTable.Rows.Count - 1)
                        {
                            // Students are told apart only by StudentNumber, so two students who
                            // share a number merge into one pivot row.
                            if (scoreTable.Rows[l][0].ToString() == scoreTable.Rows[l + 1][0].ToString())
                            {
                                for (int n = 0; n < subjectIds.Length; n++)
                                {
                                    if (scoreTable.Rows[l][1].ToString() == subjectIds[n])
                                    {
                                        studentRow[n + 2] = scoreTable.Rows[l][2];
                                    }
                                    if (scoreTable.Rows[l + 1][1].ToString() == subjectIds[n])
                                    {
                                        studentRow[n + 2] = scoreTable.Rows[l + 1][2];
                                    }
                                }
                            }
                            else
                            {
                                // The next row starts another student: count that student, point
                                // firstRow at the row and leave the inner loop.
                                studentCount++;
                                firstRow = l + 2;
                                l = scoreTable.Rows.Count;
                            }
                        }
                    }
                    pivotTable.Rows.Add(studentRow);
                }
            }
            // The DataView over the pivot table is returned as an ICollection for binding.
            return new DataView(pivotTable);
        }
        /// <summary>
        /// 学生成绩统计
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataTable CreateDataSource2(int testId, int gradeId, int classId, string type)
        {
            #region Old
            // Produces one flat row per score rather than a pivot. The columns are number, name,
            // subject id, score, class id and target score.
            DataTable dataTable = new DataTable();
            dataTable.Columns.Add("学号", typeof(string));
            dataTable.Columns.Add("姓名", typeof(string));
            dataTable.Columns.Add("科目", typeof(int));
            dataTable.Columns.Add("分数", typeof(float));
            dataTable.Columns.Add("班级ID", typeof(int));
            dataTable.Columns.Add("目标分", typeof(float));
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@TestId", DbType.Int32, testId);
            parameters.AddInParameter("@GradeId", DbType.Int32, gradeId);
                              
            string str = string.Empty;
            // The type text 年级 filters by PE_SS_Score.GradeId; any other value filters by
            // PE_SS_Score.ClassId.
            if (type == "年级")
            {
                parameters.AddInParameter("@ClassId", DbType.Int32, classId);
                // The two queries list their columns in different orders, which does not matter
                // because the reader reads them by name.
                str = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Score.SubjectId as SubjectId, PE_SS_Score.Score as Score, PE_SS_Score.ClassId as ClassId, PE_SS_Student.StudentName as StudentName, PE_SS_Score.TargetScore as TargetScore FROM PE_SS_Score Join PE_SS_Student on PE_SS_Score.studentId = PE_SS_Student.studentId  where PE_SS_Score.TestId = @TestId AND PE_SS_Score.GradeId = @GradeId ORDER BY StudentNumber";
            }
            else
            {
                parameters.AddInParameter("@ClassId", DbType.Int32, classId);
                str = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Score.SubjectId as SubjectId, PE_SS_Score.Score as Score, PE_SS_Student.StudentName as StudentName, PE_SS_Score.TargetScore as TargetScore ,PE_SS_Score.ClassId as ClassId FROM PE_SS_Score Join PE_SS_Student on PE_SS_Score.studentId = PE_SS_Student.studentId where PE_SS_Score.TestId = @TestId AND PE_SS_Score.ClassId = @ClassId ORDER BY StudentNumber";
            }
            // Rows are ordered by StudentNumber, so one student's scores are adjacent in the
            // returned table.
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(str, parameters))
            {
                while (reader.Read())
                {
                    DataRow dataRow = dataTable.NewRow();
                    dataRow[0] = reader.GetString("StudentNumber");
                    dataRow[1] = reader.GetString("StudentName");
                    dataRow[2] = reader.GetInt32("SubjectId");
                    dataRow[3] = reader.GetSingle("Score");
                    dataRow[4] = reader.GetInt32("ClassId");
                    // TargetScore is read as an Int32 and stored in a float column.
                    dataRow[5] = reader.GetInt32("TargetScore");
                    dataTable.Rows.Add(dataRow);
                }
            }
            return dataTable;
            #endregion 
        }

        /// <summary>
        /// 获取班级的考试分数统计情况。
        /// </summary>
        /// <param name="testId">考试Id</param>
        /// <param name="classid">班级ids，多个以逗号隔开</param>
        /// <param name="subjectID">学科ids,多个以逗号隔开</param>
        /// <returns></returns>
        public DataSet getscoreOfClass(int testId, string classid, string subjectID)
        {
            // testId is an int concatenated into the text. The two id lists go through
            // DBHelper.ToValidId before they are placed in the IN clauses. Each result row is one
            // class and subject with the average Score and the average TargetScore, ordered by
            // class name and then by subject name.
            string sql = @"SELECT sb.subjectid,sc.classid, sb.subjectname,avg(sc.Score) score, st.classname,avg(sc.TargetScore)TargetScore
                        FROM PE_SS_Score sc inner join pe_ss_subject sb on sb.subjectid= sc.subjectid inner join pe_ss_studentclass st on st.classid=sc.classid
                        where sc.TestId = " + testId + " AND sc.classid in( " + DBHelper.ToValidId(classid) + ") and sb.subjectid in(" + DBHelper.ToValidId(subjectID) + ") group by sc.classID ,sb.subjectid,sb.subjectname,st.classname order by st.classname,sb.subjectname";
            return DBHelper.ExecuteDataSetSql(sql);
        }

        /// <summary>
        /// 单个学生成绩统计
        /// </summary>
        /// <param name="testId"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public DataTable CreateDataSourceBySubject(int studentId, int subjectId)
        {
            DataTable dataStudent = new DataTable();
            dataStudent.Columns.Add("学号", typeof(string));
            dataStudent.Columns.Add("姓名", typeof(string));
            dataStudent.Columns.Add("考试", typeof(int));
            dataStudent.Columns.Add("科目分数", typeof(float));
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@StudentId", DbType.Int32, studentId);
            parameters.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            // Returns one row per test that has a score for this student and subject. Every row
            // belongs to the same student, so ORDER BY StudentNumber leaves the order of tests to
            // the database.
            string sql = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Student.StudentName as StudentName,PE_SS_Score.TestId as TestId,PE_SS_Score.Score FROM PE_SS_Score JOIN PE_SS_Student ON PE_SS_Score.StudentId = PE_SS_Student.StudentId WHERE PE_SS_Score.SubjectId = @SubjectId AND PE_SS_Score.StudentId = @StudentId ORDER BY StudentNumber";
            using (NullableDataReader reader = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (reader.Read())
                {
                    DataRow dataRow = dataStudent.NewRow();
                    dataRow[0] = reader.GetString("StudentNumber");
                    dataRow[1] = reader.GetString("StudentName");
                    dataRow[2] = reader.GetInt32("TestId");
                    dataRow[3] = reader.GetSingle("Score");
                    dataStudent.Rows.Add(dataRow);
                }
            }
            return dataStudent;
        }
        /// <summary>
        /// 是否存在成绩
        /// </summary>
        /// <param name="subjectId"></param>
        /// <param name="examinationId"></param>
        /// <returns></returns>
        public bool IsExistsScore(int subjectId, int examinationId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            parameters.AddInParameter("@ExaminationId", DbType.Int32, examinationId);
            string sql = string.Empty;
            // A query is built only when exactly one id is nonzero. A subject id alone checks for
            // any score in that subject; an examination id alone is matched against
            // PE_SS_Score.TestId.
            if (subjectId != 0 && examinationId == 0)
            {
                sql = "SELECT * FROM PE_SS_Score WHERE SubjectId = @SubjectId";
            }
            if (subjectId == 0 && examinationId != 0)
            {
                sql = "SELECT * FROM PE_SS_Score WHERE TestId = @ExaminationId";
            }
            return DBHelper.ExistsSql(sql, parameters);
        }

       /// <summary>
       /// 班级成绩分段统计
       /// </summary>
       /// <param name="testid"></param>
       /// <param name="beginScore"></param>
       /// <param name="endScore"></param>
       /// <param name="classid"></param>
       /// <param name="subjectid"></param>
       /// <returns></returns>
        public object getSurveyOfClass(int testid,float beginScore,float endScore,int classid,int subjectid)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@testid", DbType.Int32, testid);
            parameters.AddInParameter("@beginScore", DbType.Double, beginScore);
            parameters.AddInParameter("@endScore", DbType.Double, endScore);
            parameters.AddInParameter("@classid", DbType.Int32, classid);
            parameters.AddInParameter("@subjectid", DbType.Int32, subjectid);
            // Counts scores in the half-open range [beginScore, endScore) for one test, class and
            // subject. For example, with 60 and 70 it counts 60 and 69.5 but not 70. The grouped
            // query yields one row per subject name and class.
            string sql = "select count(*) as num ,sb.subjectname,sc.classid" +
                                        " from pe_ss_score sc inner join pe_ss_subject sb on sb.subjectid= sc.subjectid" +
                                        " where sc.testid=@testid and sc.classid=@classid  and sc.score>=@beginScore and sc.score< @endScore and sb.subjectid=@subjectid group by sb.subjectname,sc.classid";


            // ExecuteScalarSql returns only the first column of the first row, which is the num
            // count. When no score falls in the range, the grouped query produces no row.
            return  DBHelper.ExecuteScalarSql(sql, parameters);
            
        }


        /// <summary>
        /// 绑定班级
        /// </summary>
        /// <param name="testid"></param>
        /// <param name="schoolid"></param>
        /// <param name="gradeid"></param>
        /// <returns></returns>
        public DataTable BindClass(int testid, int schoolid, int gradeid)
        {
            string sql="";
            // A negative schoolId lists every class in the test, labelled school + grade + class
            // name. A positive schoolId restricts the list to that school with grade + class
            // labels. A positive gradeid then narrows it further to that grade, labelled with the
            // class name alone.
            if (schoolid<0)
            {
                // DISTINCT collapses the many score rows of a class into a single classid and
                // label pair.
                sql = @"select distinct sc.classid ,sch.schoolname+gr.gradename+ cl.classname as classname from 
                        pe_ss_score sc inner join pe_ss_studentclass cl on sc.classid=cl.classid
                        inner join pe_ss_Grade gr on gr.gradeid=sc.gradeid
                        inner join pe_ss_School sch on sch.schoolid=sc.schoolid
                        where sc.testid=" + testid.ToString();
            }
            else if (schoolid > 0)
            {
                sql = @"select distinct sc.classid ,gr.gradename+ cl.classname as classname from 
                        pe_ss_score sc inner join pe_ss_studentclass cl on sc.classid=cl.classid
                        inner join pe_ss_Grade gr on gr.gradeid=sc.gradeid
                        where sc.testid=" + testid.ToString() + " and sc.schoolid=" + schoolid.ToString();

                if (gradeid > 0)
                {
                    sql = @"select distinct sc.classid ,cl.classname as classname from 
                        pe_ss_score sc inner join pe_ss_studentclass cl on sc.classid=cl.classid
                        where sc.testid=" + testid.ToString() + " and sc.schoolid=" + schoolid.ToString() + " and sc.gradeid=" + gradeid;
                }
            }
            
            // Only the first table of the result set is returned.
            return DBHelper.ExecuteDataSetSql(sql).Tables[0];
        }
    }
}
