/*
 * Stores and reads score records for questions in the PE_SC_QuestionGrade table through the shared
 * DBHelper. Writes go through GetParameters, which turns one QuestionGradeInfo into named
 * parameters. Reads come back through GetInfoFromReader, which builds one QuestionGradeInfo per
 * row. Nothing here assigns GradeID, so the id has to be in the object before Add is called;
 * GetMaxId passes the table and id column to DBHelper.GetMaxId.
 */
using System.Collections.Generic;
using System.Data;
using DradeZo.SiteFactory.IDal.ServiceCenter;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
    /// <summary>
    /// 问题评分
    /// </summary>
    public class QuestionGrade : IQuestionGrade
    {
        /// <summary>
        /// 新增问题评分
        /// </summary>
        public bool Add(QuestionGradeInfo info)
        {
            // The placeholders match the names GetParameters adds, one for each of the six
            // columns, and GradeId is written exactly as the object holds it.
            const string strSql = @"INSERT INTO [PE_SC_QuestionGrade](GradeID,QuestionID,AdminName,CreateTime,Score,Opinion) VALUES(@GradeID,@QuestionID,@AdminName,@CreateTime,@Score,@Opinion)";

            return DBHelper.ExecuteSql(strSql, GetParameters(info));
        }

        /// <summary>
        /// 按问题id删除
        /// </summary>
        public void DeleteByQuestion(int questionId)
        {
            // Removes every grade row of the question in one statement; the helper's result is
            // dropped, so callers get no count or success flag.
            DBHelper.ExecuteSql(
                "DELETE FROM PE_SC_QuestionGrade WHERE QuestionID=@QuestionID"
                , new Parameters("@QuestionID", DbType.Int32, questionId));
        }

        /// <summary>
        /// 获取问题评分集合
        /// </summary>
        public IList<QuestionGradeInfo> GetListByQuestionId(int questionId)
        {
            IList<QuestionGradeInfo> infoCollection = new List<QuestionGradeInfo>();

            // The query has no ORDER BY, so rows arrive in the order the server returns them; a
            // question with no grades yields an empty list, not null.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_SC_QuestionGrade WHERE QuestionID=@QuestionID"
                , new Parameters("@QuestionID", DbType.Int32, questionId)))
            {
                while (rdr.Read())
                {
                    infoCollection.Add(GetInfoFromReader(rdr));
                }
            }
            return infoCollection;
        }

        /// <summary>
        /// 获取表的最大id
        /// </summary>
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SC_QuestionGrade", "GradeID");
        }

        /// <summary>
        /// 根据DataReader获取对象
        /// </summary>
        private static QuestionGradeInfo GetInfoFromReader(NullableDataReader rdr)
        {
            QuestionGradeInfo info = new QuestionGradeInfo();
            // Columns are read by name, so the column order of SELECT * does not matter, but each
            // name here has to exist in the table.
            info.GradeId = rdr.GetInt32("GradeID");
            info.AdminName = rdr.GetString("AdminName");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.Opinion = rdr.GetString("Opinion");
            info.QuestionId = rdr.GetInt32("QuestionID");
            info.Score = rdr.GetInt32("Score");
            return info;
        }

        /// <summary>
        /// 根据对象获取参数集
        /// </summary>
        private static Parameters GetParameters(QuestionGradeInfo info)
        {
            Parameters parms = new Parameters();
            // Each name has to match a placeholder in the INSERT statement in Add.
            parms.AddInParameter("@GradeID", DbType.Int32, info.GradeId);
            parms.AddInParameter("@QuestionID", DbType.Int32, info.QuestionId);
            parms.AddInParameter("@AdminName", DbType.String, info.AdminName);
            parms.AddInParameter("@CreateTime", DbType.DateTime, info.CreateTime);
            parms.AddInParameter("@Score", DbType.Int32, info.Score);
            parms.AddInParameter("@Opinion", DbType.String,info.Opinion);
            return parms;
        }

    }
}
