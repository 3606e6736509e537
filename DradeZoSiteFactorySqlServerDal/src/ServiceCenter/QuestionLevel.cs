/*
 * Manages service-center question levels in PE_SC_QuestionLevel: paged listing, lookup by ID,
 * insert, update and delete. GetList runs the shared paging procedure PR_Common_GetList and keeps
 * its @Total output in m_TotalOfQuestionLevel, which GetTotalOfQuestionLevel returns. That total
 * is therefore only current after a GetList call on the same instance. Add sets the key itself as
 * the current maximum LevelId plus one, and both Add and Edit build their parameters through
 * GetParameters, with Edit adding the order value. Rows become objects through
 * GetQuestionLevelInfoFromrdr.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;
using System.Data.Common;
using DradeZo.SiteFactory.IDal.ServiceCenter;
using DradeZo.SiteFactory.Model.ServiceCenter;
using DradeZo.Framework.Database;
using DradeZo.Framework.Common;

namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
    /// <summary>
    /// 问题级别
    /// </summary>
    public class QuestionLevel : IQuestionLevel
    {
        /// <summary>
        /// Row count from the most recent GetList call on this instance; it stays 0 until GetList
        /// has run.
        /// </summary>
        private int m_TotalOfQuestionLevel;

        #region IQuestionLevel 成员

        /// <summary>
        /// 获取问题级别对象集合
        /// </summary>
        /// <param name="startRowIndexId"></param>
        /// <param name="maxNumberRows"></param>
        /// <returns></returns>
        public IList<QuestionLevelInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            Database db = DatabaseFactory.CreateDatabase();
            DbCommand dbCommand = db.GetStoredProcCommand("PR_Common_GetList");
            db.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            db.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Rows come back sorted ascending by OrderID, with every column requested.
            db.AddInParameter(dbCommand, "@SortColumn", DbType.String, "OrderID");
            db.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            db.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            db.AddInParameter(dbCommand, "@Filter", DbType.String, "");
            db.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SC_QuestionLevel");
            // Output parameter that the procedure fills with the total row count, as opposed to
            // the size of the returned page.
            db.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);

            IList<QuestionLevelInfo> QuestionLevelList = new List<QuestionLevelInfo>();
            QuestionLevelInfo questionLevel;
            using (NullableDataReader rdr = new NullableDataReader(db.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    questionLevel = GetQuestionLevelInfoFromrdr(rdr);
                    QuestionLevelList.Add(questionLevel);
                }
            }

            // This is read after the using block has disposed the reader, because ADO.NET only
            // makes output parameters available once the reader is closed. Moved inside the block,
            // it would not yet hold the total.
            m_TotalOfQuestionLevel = (int)db.GetParameterValue(dbCommand, "@Total");

            return QuestionLevelList;
        }

        /// <summary>
        /// 从reader读取信息，填充到question对象
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private QuestionLevelInfo GetQuestionLevelInfoFromrdr(NullableDataReader rdr)
        {
            QuestionLevelInfo questionLevel = new QuestionLevelInfo();
            questionLevel.LevelId = rdr.GetInt32("LevelId");
            questionLevel.LevelName = rdr.GetString("LevelName");
            questionLevel.Value = rdr.GetInt32("Value");
            questionLevel.OrderId = rdr.GetInt32("OrderId");
            return questionLevel;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="questionLevel"></param>
        /// <returns></returns>
        public bool Add(QuestionLevelInfo questionLevel)
        {
            // The key is computed here rather than by the database and is written back onto the
            // caller's object, so questionLevel carries its new LevelId once Add returns.
            questionLevel.LevelId = GetNextId();
            Parameters sqlParams = GetParameters(questionLevel);
            return DBHelper.ExecuteProc("PR_SC_QuestionLevel_Add", sqlParams);
        }

        /// <summary>
        /// 获取将要添加的对象的ID
        /// </summary>
        /// <returns></returns>
        private static int GetNextId()
        {
            // For example, if the largest existing LevelId is 7, this returns 8.
            int orgId = DBHelper.GetMaxId("PE_SC_QuestionLevel", "LevelId");
            return orgId + 1;
        }

        private Parameters GetParameters(QuestionLevelInfo questionLevel)
        {
            Parameters sqlParams = new Parameters();
            sqlParams.AddInParameter("@LevelId", DbType.Int32, questionLevel.LevelId);
            // LevelName passes through DataSecurity.FilterBadChar first, so the stored name can
            // differ from the one on the object. OrderId is not added here: Add sends no order
            // value, and Edit appends it itself.
            sqlParams.AddInParameter("@LevelName", DbType.String, DataSecurity.FilterBadChar(questionLevel.LevelName));
            sqlParams.AddInParameter("@Value", DbType.Int32, questionLevel.Value);
            return sqlParams;
        }

        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="questionLevel"></param>
        /// <returns></returns>
        public bool Edit(QuestionLevelInfo questionLevel)
        {
            Parameters sqlParams = GetParameters(questionLevel);
            sqlParams.AddInParameter("@orderId", DbType.Int32, questionLevel.OrderId);
            return DBHelper.ExecuteProc("PR_SC_QuestionLevel_Update", sqlParams);
        }

         /// <summary>
         /// 删除
         /// </summary>
         /// <param name="strLevelID"></param>
         /// <returns></returns>
        public bool Delete(string strLevelID)
        {
            // strLevelID may hold several IDs. After DBHelper.ToValidId it goes inside the IN
            // clause, so one call can delete several levels.
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_QuestionLevel WHERE LevelId IN (" + DBHelper.ToValidId(strLevelID) + ")");
        }

        /// <summary>
        /// 根据问题级别ID得到问题级别信息对象
        /// </summary>
        /// <param name="levelID"></param>
        /// <returns></returns>
        public QuestionLevelInfo GetQuestionLevelByID(int levelID)
        {
            QuestionLevelInfo questionLevel;
            string sqlString = "SELECT * FROM PE_SC_QuestionLevel WHERE LevelId = @LevelId";
            // Only the first matching row is read. When none matches, the method returns an object
            // built with QuestionLevelInfo(true) instead of null, so callers must check that
            // object rather than test for null.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sqlString, new Parameters("@LevelId", DbType.Int32, levelID)))
            {
                if (rdr.Read())
                {
                    questionLevel = GetQuestionLevelInfoFromrdr(rdr);
                }
                else
                {
                    questionLevel = new QuestionLevelInfo(true);
                }
            }

            return questionLevel;
        }

        /// <summary>
        /// 返回问题级别总数量
        /// </summary>
        /// <returns></returns>
        public int GetTotalOfQuestionLevel()
        {
            return m_TotalOfQuestionLevel;
        }


        #endregion
    }
}
