/*
 * Stores and reads grading records for service-center questions in the PE_SC_QuestionGrade table
 * through DBHelper. Add sends a record through GetParameters, whose named parameters fill the
 * INSERT placeholders. GetListByQuestionId turns each returned row back into an object with
 * GetInfoFromReader. DeleteByQuestion and GetListByQuestionId both select grades by QuestionID,
 * and GetMaxId reports the highest GradeID present.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.ServiceCenter;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
    public class QuestionGrade : IQuestionGrade
    {
        #region "公有函数"

        /// <summary>
        /// 构造函数
        /// </summary>
        public QuestionGrade()
        {
        }


        /// <summary>
        /// 添加一个评级
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public bool Add(QuestionGradeInfo info)
        {
            // GradeID is inserted exactly as it is set on info, and Add does not generate it, so
            // the caller must assign it first. The returned bool is whatever DBHelper.ExecuteSql
            // reports.
            const string sqlString = "INSERT INTO [PE_SC_QuestionGrade](GradeID,QuestionID,AdminName,CreateTime,Score,Opinion) "
                + " VALUES(@GradeID,@QuestionID,@AdminName,@CreateTime,@Score,@Opinion)";
            return DBHelper.ExecuteSql(sqlString, GetParameters(info));
        }

        /// <summary>
        /// 删除问题相关的评级
        /// </summary>
        /// <param name="questionId"></param>
        public void DeleteByQuestion(int questionId)
        {
            // Removes every grade whose QuestionID matches, so zero, one or many rows may go.
            const string strSql = "DELETE FROM PE_SC_QuestionGrade WHERE QuestionID=@QuestionID";

            Parameters cmdParms = new Parameters();
            cmdParms.AddInParameter("@QuestionID", DbType.Int32, questionId);
            DBHelper.ExecuteSql(strSql, cmdParms);
        }

        /// <summary>
        /// 获取指定问题的评级列表
        /// </summary>
        /// <param name="questionId"></param>
        public IList<QuestionGradeInfo> GetListByQuestionId(int questionId)
        {
            // The list is created before the query runs, so a question with no grades gives an
            // empty list rather than null.
            IList<QuestionGradeInfo> gradeList = new List<QuestionGradeInfo>();
            const string sqlString = "SELECT * FROM PE_SC_QuestionGrade WHERE QuestionID=@QuestionID";
            Parameters cmdParms = new Parameters();
            cmdParms.AddInParameter("@QuestionID", DbType.Int32, questionId);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlString, cmdParms))
            {
                while (rdr.Read())
                {
                    gradeList.Add(GetInfoFromReader(rdr));
                }
            }
            return gradeList;
        }

        /// <summary>
        /// 获取最大的一个ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
            // The largest GradeID in the table, as worked out by DBHelper.GetMaxId.
            return DBHelper.GetMaxId("PE_SC_QuestionGrade", "GradeID");
        }

        #endregion

        #region "相关函数"


        /// <summary>
        /// 从Reader中实体化一个对象。
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static QuestionGradeInfo GetInfoFromReader(NullableDataReader rdr)
        {
            // Columns are read by name, so the column order from SELECT * does not matter, but
            // each named column must exist in the row.
            QuestionGradeInfo info = new QuestionGradeInfo();
            info.GradeId = rdr.GetInt32("GradeID");
            info.AdminName = rdr.GetString("AdminName");
            info.CreateTime = rdr.GetDateTime("CreateTime");
            info.Opinion = rdr.GetString("Opinion");
            info.QuestionId = rdr.GetInt32("QuestionID");
            info.Score = rdr.GetInt32("Score");
            return info;
        }

        /// <summary>
        /// 将相关参数赋值给Parameters
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        private static Parameters GetParameters(QuestionGradeInfo info)
        {
            // Each parameter name matches a placeholder in the INSERT in Add, so renaming one here
            // means changing that SQL too.
            Parameters sqlParams = new Parameters();
            sqlParams.AddInParameter("@GradeID", DbType.Int32, info.GradeId);
            sqlParams.AddInParameter("@QuestionID", DbType.Int32, info.QuestionId);
            sqlParams.AddInParameter("@AdminName", DbType.String, info.AdminName);
            sqlParams.AddInParameter("@CreateTime", DbType.DateTime, info.CreateTime);
            sqlParams.AddInParameter("@Score", DbType.Int32, info.Score);
            sqlParams.AddInParameter("@Opinion", DbType.String, info.Opinion);
            return sqlParams;
        }
        #endregion
    }
}
