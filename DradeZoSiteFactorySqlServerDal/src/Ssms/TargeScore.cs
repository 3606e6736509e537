/*
 * Reads and writes per-student, per-subject target scores in the PE_SS_TargetScore table and
 * builds an export grid from them. Single rows are added, updated, deleted and looked up by key or
 * by student and subject, while GetList pages the whole table through the shared PR_Common_GetList
 * procedure. GetList stores the procedure's total row count in an instance field, so
 * GetTotalOfTargeScore only reports a meaningful figure after GetList has run on the same
 * instance. CreateDataSource reads flat student/subject/score rows and pivots them into one row
 * per student with one column per requested subject.
 */
using System;
using System.Text;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Ssms;
using System.Collections.Generic;
using System.Collections;
using DradeZo.SiteFactory.IDal.Ssms;
using System.Data.Common;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{

    /// <summary>
    /// 目标分数数据收集类
    /// </summary>
	
    public  class TargeScore : ITargeScore
    {

        private int m_TotalOfTargeScore;

        /// <summary>
        /// 添加目标分数
        /// </summary>
        /// <param name="TargeScoreInfo">添加目标分数信息</param>
        /// <returns>是否创建成功</returns>
        public bool Add(TargeScoreInfo TargeScoreInfo)
        {
            Parameters parms = new Parameters();

            // The new key is the table's current maximum id plus one, and it is written back into
            // the passed object so the caller can read the id of the row it just added.
            int nextId = GetMaxId() + 1;
            TargeScoreInfo.TargeScoreId = nextId;
            parms.AddInParameter("@TargetScoreId", DbType.Int32, TargeScoreInfo.TargeScoreId);

            // The parameters sent to the procedure come from GetParameters, which reads
            // TargeScoreId from the object and so carries the id assigned above.
            return DBHelper.ExecuteProc("PR_Ssms_TargetScore_Add", GetParameters(TargeScoreInfo));
        }


        /// <summary>
        /// 更新目标分数信息
        /// </summary>
        /// <param name="TargeScoreInfo">更新目标分数信息</param>
        /// <returns>是否更新成功</returns>
        public bool Update(TargeScoreInfo TargeScoreInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_TargetScore_Update", GetParameters(TargeScoreInfo));
        }
		
		/// <summary>
        /// 删除目标分数
        /// </summary>
        /// <param name="TargeScoreId">目标分数ID</param>
        /// <returns>是否删除成功</returns>
        public bool Delete(int TargeScoreId)
        {
            // Deletes by primary key only, with no cascade to other tables.
            return DBHelper.ExecuteSql("Delete From PE_SS_TargetScore where TargetScoreID = @ItemId", new Parameters("@ItemId", DbType.Int32, TargeScoreId));
        }

        /// <summary>
        /// 通过目标分数ID获取指定目标分数信息
        /// </summary>
        /// <param name="id">目标分数ID</param>
        /// <returns>目标分数信息</returns>
        public TargeScoreInfo GetTargeScoreById(int id)
        {
            TargeScoreInfo model = new TargeScoreInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_TargetScore where TargetScoreID=@ItemId", new Parameters("@ItemId", DbType.Int32, id)))
            {
                // Only the first matching row is mapped; the key is expected to be unique.
                if (rdr.Read())
                {
                    model = TargeScoreFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the caller gets an instance built with the true
                    // argument instead of a default-constructed one.
                    return new TargeScoreInfo(true);
                }
            }

            return model;
        }

        /// <summary>
        /// 获取目标分数List
        /// </summary>
        /// <param name="startRowIndexId">起始行号</param>
        /// <param name="maxNumberRows">一页显示记录数</param>
        /// <param name="testId">期考Id</param>
        /// <returns>目标分数列表</returns>
        public IList<TargeScoreInfo> GetList(int startRowIndexId, int maxNumberRows, int testId)
        {
            Database db = DatabaseFactory.CreateDatabase();
            IList<TargeScoreInfo> TargeScorelist = new List<TargeScoreInfo>();
            // PR_Common_GetList is a generic pager: the table name, selected columns, sort column
            // and direction are all passed as parameters.
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");

            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "TargetScoreID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_TargetScore");
            // The procedure fills @Total with the row count across all pages, not just the count
            // of rows returned on this page.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            // An empty filter makes the procedure page over every row of the table.
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    TargeScorelist.Add(TargeScoreFromrdr(rdr));
                }
            }

            // The output parameter is read only after the reader has been disposed, because
            // ADO.NET fills output parameters once the result set is closed.
            m_TotalOfTargeScore = (int)db.GetParameterValue(dbCommand, "@Total");
            return TargeScorelist;
        }



        /// <summary>
        /// 获取总数量
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfTargeScore()
        {
            return m_TotalOfTargeScore;
        }

        /// <summary>
        /// Builds the parameter set shared by Add and Update; the score is sent as Single to match
        /// the float property.
        /// </summary>
        private static Parameters GetParameters(TargeScoreInfo TargeScoreInfo)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@TargetScoreId", DbType.Int32, TargeScoreInfo.TargeScoreId);
            parms.AddInParameter("@StudentId", DbType.Int32, TargeScoreInfo.StudentId);             //学生主键
            parms.AddInParameter("@SubjectId", DbType.Int32, TargeScoreInfo.SubjectId);                 //考试科目主键
            parms.AddInParameter("@TargetScore", DbType.Single, TargeScoreInfo.TargeScore);             //目标分数

            return parms;
        }

        /// <summary>
        /// Maps the current reader row to a model; the reader must already be positioned on a row
        /// by Read().
        /// </summary>
        private static TargeScoreInfo TargeScoreFromrdr(NullableDataReader rdr)
        {
            TargeScoreInfo model = new TargeScoreInfo();

            model.TargeScoreId = rdr.GetInt32("TargetScoreId");
            model.StudentId = rdr.GetInt32("StudentId");                        //学生主键
            model.SubjectId = rdr.GetInt32("SubjectId");                            //考试科目主键
            model.TargeScore = rdr.GetSingle("TargetScore");                        //目标分数
            return model;
        }

        /// <summary>
        /// Reads the largest existing TargetScoreId through DBHelper; Add relies on it to pick the
        /// next key.
        /// </summary>
        private static int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SS_TargetScore", "TargetScoreId");
        }

        public bool FindTargeScore(int subjectId, int studentId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            parms.AddInParameter("@StudentId", DbType.Int32, studentId);

            string query = "SELECT * FROM PE_SS_TargetScore WHERE SubjectId = @SubjectId AND StudentId = @StudentId";

            // Returns whether the student already has a target score for this subject.
            return DBHelper.ExistsSql(query, parms);
        }

        public float GetTargetScore(int subjectId, int studentId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            parms.AddInParameter("@StudentId", DbType.Int32, studentId);

            string query = "SELECT TargetScore FROM PE_SS_TargetScore WHERE SubjectId = @SubjectId AND StudentId = @StudentId";

            // Stays 0 when no row matches, so a missing score and a stored score of 0 look the
            // same to the caller.
            float TargeScore = 0;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(query, parms))
            {
                // If several rows match, each one overwrites the previous value and the last row
                // read wins.
                while (rdr.Read())
                {
                    TargeScore = rdr.GetSingle("TargetScore");
                }
            }
            return TargeScore;
        }

        public int GetTargetScoreIddBy(int studentId, int subjectId)
        {
            Parameters parms = new Parameters();
            parms.AddInParameter("@StudentId", DbType.Int32, studentId);
            parms.AddInParameter("@SubjectId", DbType.Int32, subjectId);

            string query = "SELECT TargetScoreId FROM PE_SS_TargetScore WHERE StudentId = @StudentId AND SubjectId = @SubjectId";

            // Returns 0 when the student has no row for the subject; with several matches the last
            // row read wins.
            int TargetScoreId = 0;
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(query, parms))
            {
                while (rdr.Read())
                {
                    TargetScoreId = rdr.GetInt32("TargetScoreId");
                }
            }
            return TargetScoreId;
        }

        /// <summary>
        /// 导出目标分数
        /// </summary>
        /// <returns></returns>
        public ICollection CreateDataSource(string key,int type,int classId, string subjectstrs, string subjectstrname)
        {
            // Subject ids and subject display names are two comma-separated lists matched by
            // position, for example "3,5" with "Math,English"; empty entries such as those from a
            // trailing comma are dropped.
            string[] subject = subjectstrs.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            string[] subjectname = subjectstrname.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            // Holds the flat query result, one row per student and subject, before it is pivoted.
            DataTable dtTmp = new DataTable();
            dtTmp.Columns.Add("学号", typeof(string));
            dtTmp.Columns.Add("科目", typeof(int));
            dtTmp.Columns.Add("分数", typeof(float));
            dtTmp.Columns.Add("姓名", typeof(string));

            Parameters parms = new Parameters();
            parms.AddInParameter("@ClassId", DbType.Int32, classId);

            string query = string.Empty;
            // The key "none" means no keyword search: every target score of students in the class
            // is returned.
            if (key == "none")
            {
                query = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Student.StudentName as StudentName,PE_SS_TargetScore.SubjectId as SubjectId, PE_SS_TargetScore.TargetScore as TargetScore FROM PE_SS_TargetScore Join PE_SS_Student on PE_SS_TargetScore.studentId = PE_SS_Student.studentId where PE_SS_Student.ClassId = @ClassId ORDER BY StudentNumber";
            }
            else
            {
                // Type 1 searches by student name and type 2 by student number, both as substring
                // matches through a LIKE pattern built around the @Key parameter.
                switch (type)
                {
                    case 1:
                        parms.AddInParameter("@Key", DbType.String, key);
                        query = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Student.StudentName as StudentName,PE_SS_TargetScore.SubjectId as SubjectId, PE_SS_TargetScore.TargetScore as TargetScore FROM PE_SS_TargetScore Join PE_SS_Student on PE_SS_TargetScore.studentId = PE_SS_Student.studentId where PE_SS_Student.SchoolId = @ClassId AND PE_SS_Student.StudentName LIKE '%' + @Key + '%' ORDER BY StudentNumber";
                        break;
                    case 2:
                        parms.AddInParameter("@Key", DbType.String, key);
                        query = "SELECT PE_SS_Student.StudentNumber as StudentNumber,PE_SS_Student.StudentName as StudentName,PE_SS_TargetScore.SubjectId as SubjectId, PE_SS_TargetScore.TargetScore as TargetScore FROM PE_SS_TargetScore Join PE_SS_Student on PE_SS_TargetScore.studentId = PE_SS_Student.studentId where PE_SS_Student.SchoolId = @ClassId AND PE_SS_Student.StudentNumber LIKE '%' + @Key + '%' ORDER BY StudentNumber";
                        break;
                    default:
                        break;
                }
            }
            
            // Results are ordered by StudentNumber, and the pivot below depends on each student's
            // rows being next to each other.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(query, parms))
            {
                while (rdr.Read())
                {
                    DataRow dr = dtTmp.NewRow();
                    dr[0] = rdr.GetString("StudentNumber");
                    dr[1] = rdr.GetInt32("SubjectId");
                    dr[2] = rdr.GetSingle("TargetScore");
                    dr[3] = rdr.GetString("StudentName");
                    dtTmp.Rows.Add(dr);
                }
            }
            // Output grid: student number, student name, then one string column per subject name,
            // in the order of the names list.
            DataTable dt = new DataTable();
            dt.Columns.Add("学号", typeof(string));
            dt.Columns.Add("姓名", typeof(string));
            for (int i = 0; i < subjectname.Length; i++)
            {
                dt.Columns.Add(subjectname[i], typeof(string));
            }
            // firstRow is the 1-based index of the current student's first row in dtTmp, and
            // studentCount grows by one each time a new student is found, which keeps the outer
            // loop running.
            int firstRow = 1;
            int studentCount = 1;
            if (dtTmp.Rows.Count > 0)
            {
                // Worked example with subjects "1,2" and rows (A,1,80), (A,2,90), (B,1,70): the
                // first pass fills A with 80 and 90, sees B at index 2, and sets studentCount to 2
                // and firstRow to 3; the second pass starts at index 2 and fills B with 70 for
                // subject 1 and 0 for subject 2.
                for (int j = 0; j < studentCount; j++)
                {
                    DataRow dr = dt.NewRow();
                    dr[0] = dtTmp.Rows[firstRow - 1][0];
                    dr[1] = dtTmp.Rows[firstRow - 1][3];
                    // A subject the student has no target score for stays 0.
                    for (int p = 0; p < subject.Length; p++)
                    {
                        dr[p + 2] = 0;
                    }
                    for (int i = firstRow - 1; i < dtTmp.Rows.Count; i++)
                    {
                        for (int ij = 0; ij < subject.Length; ij++)
                        {
                            // The subject id is compared as text with the entry from subjectstrs,
                            // so "3" matches 3, while an entry with extra spaces, such as " 3",
                            // does not.
                            if (dtTmp.Rows[i][1].ToString() == subject[ij])
                            {
                                dr[ij + 2] = dtTmp.Rows[i][2];
                            }
                        }
                        // The last row has no next row to compare with, so it only fills its own
                        // subject and the loop then ends.
                        if (i < dtTmp.Rows.Count - 1)
                        {
                            // When the next row belongs to the same student, both rows' scores are
                            // written into this student's output row.
                            if (dtTmp.Rows[i][0].ToString() == dtTmp.Rows[i + 1][0].ToString())
                            {
                                for (int k2 = 0; k2 < subject.Length; k2++)
                                {
                                    if (dtTmp.Rows[i][1].ToString() == subject[k2])
                                    {
                                        dr[k2 + 2] = dtTmp.Rows[i][2];
                                    }
                                    if (dtTmp.Rows[i + 1][1].ToString() == subject[k2])
                                    {
                                        dr[k2 + 2] = dtTmp.Rows[i + 1][2];
                                    }
                                }
                            }
                            else
                            {
                                // When the next row belongs to a different student, one more outer
                                // pass is scheduled, firstRow moves to that row's 1-based index (i
                                // + 2), and setting i to the row count ends the inner loop.
                                studentCount++;
                                firstRow = i + 2;
                                i = dtTmp.Rows.Count;
                            }
                        }

                    }
                    dt.Rows.Add(dr);
                }
            }
            // The grid is returned as a DataView, which satisfies the ICollection return type.
            return new DataView(dt);
        }
    }
}
