/*
 * Manages the PE_SS_ExaminationSubject rows that link an exam to a subject together with its
 * FullScore, ExcellenceScore, WellSorce and PassSorce values. Writes follow one pattern: Add gives
 * the row an id one above GetMaxId and sends the GetParameters set, and Update sends the same set.
 * Reads take one of three forms: TestSubjectFromrdr maps whole rows, TestSubjectFromrdr2 maps the
 * view joined with the exam table, and single-column reads build id lists and maps keyed by exam
 * or by subject. GetList keeps the paging total in an instance field, and GetTotalOfTestSubject
 * returns that total afterwards.
 */
using System;
using System.Collections;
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
    /// 数据访问类:examinationSubject
    /// </summary>
    public class ExaminationSubject : IExaminationSubject
    {
        private int m_TotalOfExaminationSubject;

        #region IExaminationSubject 成员

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="testSubjectInfo">统一考试科目</param>
        /// <returns></returns>
        public bool Add(ExaminationSubjectInfo testSubjectInfo)
        {
            var parameters = new Parameters();
            // Next id is the current maximum plus one, so a maximum of 9 gives 10. It is stored on
            // testSubjectInfo so that GetParameters sends it and the caller sees it.
            int newId = GetMaxId() + 1;
            testSubjectInfo.ExaminationSubjectId = newId;
            parameters.AddInParameter("@TestSubjectId", DbType.Int32, testSubjectInfo.ExaminationSubjectId);
            // GetParameters carries the assigned ExaminationSubjectId, plus the exam id, subject
            // id and the four score values.
            return DBHelper.ExecuteProc("PR_Ssms_ExaminationSubject_Add", GetParameters(testSubjectInfo));
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="testSubjectInfo">统一考试科目</param>
        /// <returns></returns>
        public bool Update(ExaminationSubjectInfo testSubjectInfo)
        {
            // Sends the same parameter set as Add, using the ExaminationSubjectId already on
            // testSubjectInfo.
            return DBHelper.ExecuteProc("PR_Ssms_ExaminationSubject_Update", GetParameters(testSubjectInfo));
        }

        /// <summary>
        /// 删除某个统一考试的全部科目
        /// </summary>
        /// <returns></returns>
        public bool Delete(int testId)
        {
            // The match is on ExaminationId, not on ExaminationSubjectId, so one call removes
            // every subject row of the exam whose id is passed in testId.
            return DBHelper.ExecuteSql("Delete From PE_SS_ExaminationSubject where ExaminationId = @ItemId",
                                       new Parameters("@ItemId", DbType.Int32, testId));
        }

        /// <summary>
        /// 根据ID获取对象
        /// </summary>
        /// <returns>对象</returns>
        public ExaminationSubjectInfo GetTestSubjectById(int id)
        {
            ExaminationSubjectInfo testSubjectInfo = new ExaminationSubjectInfo();
            // The select * result is mapped by TestSubjectFromrdr, which needs all seven of its
            // columns.
            using (var rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_ExaminationSubject where ExaminationSubjectId=@ItemId",
                                                       new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    testSubjectInfo = TestSubjectFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the method returns a separate
                    // ExaminationSubjectInfo(true) instance rather than a reader-filled one, and
                    // never null.
                    return new ExaminationSubjectInfo(true);
                }
            }
            return testSubjectInfo;
        }

        #endregion

        #region 获取数据列表

        /// <summary>
        /// 获取分页数据
        /// </summary>
        /// <returns>分页数据</returns>
        public IList<ExaminationSubjectInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            var db = DatabaseFactory.CreateDatabase();
            var list = new List<ExaminationSubjectInfo>();
            // Asks the paging procedure for every column of PE_SS_ExaminationSubject, ordered by
            // ExaminationSubjectID descending, with an empty filter.
            DbCommand dbCommand = db.GetStoredProcCommand("PE_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ExaminationSubjectID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_ExaminationSubject");
            // The output @Total is read only after the reader is disposed, because ADO.NET fills
            // output parameters when the reader closes.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    list.Add(TestSubjectFromrdr(rdr));
                }
            }
            // Kept for GetTotalOfTestSubject and replaced by the next GetList call.
            m_TotalOfExaminationSubject = (int)db.GetParameterValue(dbCommand, "@Total");
            return list;
        }

        /// <summary>
        /// Joins every subject row to its exam row on ExaminationId and returns one view entry per
        /// subject row; exams with no subject rows do not appear. With select * both tables supply
        /// an ExaminationId column, and the join makes them equal, so reading it by name gives the
        /// same value either way.
        /// </summary>
        public IList<ExaminationviewInfo> GetJionList()
        {
            Database db = DatabaseFactory.CreateDatabase();
            var list = new List<ExaminationviewInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("select * from PE_SS_ExaminationSubject,PE_SS_Examination where PE_SS_ExaminationSubject.ExaminationId = PE_SS_Examination.ExaminationId "))
            {
                while (rdr.Read())
                {
                    list.Add(TestSubjectFromrdr2(rdr));
                }
            }
            return list;
        }

        /// <summary>
        /// 根据统一考试ID获取科目ID集合
        /// </summary>
        /// <param name="testId"></param>
        /// <returns></returns>
        public ArrayList GetSubjectIdByTestId(int testId)
        {
            var parameters = new Parameters();
            ArrayList arrayList = new ArrayList();
            parameters.AddInParameter("@ExaminationId", DbType.Int32, testId);
            // The query has no ORDER BY, so ids come back in whatever order the server returns.
            // Each id is boxed into the ArrayList, and callers cast it back to int.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT SubjectId FROM PE_SS_ExaminationSubject WHERE ExaminationId = @ExaminationId", parameters))
            {
                while (rdr.Read())
                {
                    arrayList.Add(rdr.GetInt32("SubjectId"));
                }
            }
            return arrayList;
        }

        /// <summary>
        /// 根据统一考试ID获取统一考试对应的科目Dictionary
        /// </summary>
        /// <param name="examinationId"></param>
        /// <returns></returns>
        public Dictionary<int, string> GetSubjectDicByExamination(int examinationId)
        {
            var dic = new Dictionary<int, string>();
            var parameters = new Parameters();
            parameters.AddInParameter("@ExaminationId", DbType.Int32, examinationId);
            // The aliases id and name are the column names read below; the join with PE_SS_Subject
            // supplies the subject name. Dictionary.Add throws if one subject is linked to the
            // same exam twice.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT E.SubjectId id, S.SubjectName name FROM PE_SS_ExaminationSubject E,PE_SS_Subject S WHERE E.ExaminationId = @ExaminationId and S.SubjectId = E.SubjectId", parameters))
            {
                while (rdr.Read())
                {
                    dic.Add(rdr.GetInt32("id"), rdr.GetString("name"));
                }
            }
            return dic;
        }


        /// <summary>
        /// 根据科目ID获取统一考试ID集合
        /// </summary>
        /// <param name="subjectId"></param>
        /// <returns></returns>
        public ArrayList GetTestIdIdBySubjectId(int subjectId)
        {
            var parameters = new Parameters();
            ArrayList arrayList = new ArrayList();
            parameters.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            // The inverse of GetSubjectIdByTestId: it collects the exam ids of every row that uses
            // this subject, as boxed ints.
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT ExaminationId FROM PE_SS_ExaminationSubject WHERE SubjectId = @SubjectId", parameters))
            {
                while (rdr.Read())
                {
                    arrayList.Add(rdr.GetInt32("ExaminationId"));
                }
            }
            return arrayList;
        }


        /// <summary>
        /// 查看统一考试科目
        /// </summary>
        /// <returns></returns>
        public ArrayList get(int testId)
        {
            // Forwards to GetSubjectIdByTestId and returns the same list of subject ids for the
            // exam.
            return GetSubjectIdByTestId(testId);
        }
        

        /// <summary>
        /// 返回记录总数
        /// </summary>
        public int GetTotalOfTestSubject()
        {
            return m_TotalOfExaminationSubject;
        }

        #endregion

        #region 私有过程和方法

        /// <summary>
        /// 设置统一考试科目实体参数
        /// </summary>
        /// <param name="testSubjectInfo">统一考试科目实体</param>
        /// <returns></returns>
        private static Parameters GetParameters(ExaminationSubjectInfo testSubjectInfo)
        {
            // Keys must match the parameter names of the Add and Update procedures; all seven
            // values go as Int32.
            var parameters = new Parameters();
            parameters.AddInParameter("@ExaminationSubjectId", DbType.Int32, testSubjectInfo.ExaminationSubjectId);
            parameters.AddInParameter("@ExaminationId", DbType.Int32, testSubjectInfo.ExaminationId);
            parameters.AddInParameter("@SubjectId", DbType.Int32, testSubjectInfo.SubjectId);
            parameters.AddInParameter("@FullScore", DbType.Int32, testSubjectInfo.FullScore);
            parameters.AddInParameter("@ExcellenceScore", DbType.Int32, testSubjectInfo.ExcellenceScore);
            parameters.AddInParameter("@WellSorce", DbType.Int32, testSubjectInfo.WellSorce);
            parameters.AddInParameter("@PassSorce", DbType.Int32, testSubjectInfo.PassSorce);
            return parameters;
        }

        /// <summary>
        /// 从DataReader中读取数据
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static ExaminationSubjectInfo TestSubjectFromrdr(NullableDataReader rdr)
        {
            // Reads all seven columns by name, so any query passed in must return each of them.
            var testSubjectInfo = new ExaminationSubjectInfo();
            testSubjectInfo.ExaminationSubjectId = rdr.GetInt32("ExaminationSubjectId");
            testSubjectInfo.ExaminationId = rdr.GetInt32("ExaminationId");
            testSubjectInfo.SubjectId = rdr.GetInt32("SubjectId");
            testSubjectInfo.FullScore = rdr.GetInt32("FullScore");
            testSubjectInfo.ExcellenceScore = rdr.GetInt32("ExcellenceScore");
            testSubjectInfo.WellSorce = rdr.GetInt32("WellSorce");
            testSubjectInfo.PassSorce = rdr.GetInt32("PassSorce");
            return testSubjectInfo;

        }
        /// <summary>
        /// Maps a row of the joined view and reads only ExaminationId, ExaminationName, Locked and
        /// SubjectId, ignoring the score columns.
        /// </summary>
        private static ExaminationviewInfo TestSubjectFromrdr2(NullableDataReader rdr)
        {
            var testSubjectInfo = new ExaminationviewInfo();
            testSubjectInfo.ExaminationId = rdr.GetInt32("ExaminationId");
            testSubjectInfo.ExaminationName = rdr.GetString("ExaminationName");
            testSubjectInfo.Locked = rdr.GetBoolean("Locked");
            testSubjectInfo.SubjectId = rdr.GetInt32("SubjectId");
            return testSubjectInfo;
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // Delegates to DBHelper for the highest ExaminationSubjectId; Add adds one to it.
            return DBHelper.GetMaxId("PE_SS_ExaminationSubject", "ExaminationSubjectId");
        }


        /// <summary>
        /// Returns the FullScore of the row that matches both the subject and the exam, or 100 when
        /// none does. For example, no row gives 100, a row holding 150 gives 150, and with several
        /// matching rows the last one read wins.
        /// </summary>
        public int GetFullScore(int subjectId, int examinationId)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@SubjectId", DbType.Int32, subjectId);
            parameters.AddInParameter("@ExaminationId", DbType.Int32, examinationId);
            int fullScore = 100;
            using (var rdr = DBHelper.ExecuteReaderSql("SELECT FullScore FROM PE_SS_ExaminationSubject WHERE SubjectId = @SubjectId AND ExaminationId=@ExaminationId", parameters))
            {
                while (rdr.Read())
                {
                    fullScore = rdr.GetInt32("FullScore");
                }
            }
            return fullScore;
        }



        #endregion
    }
}
