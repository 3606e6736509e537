/*
 * Manages question levels in PE_SC_QuestionLevel, using the Enterprise Library Database for paged
 * listing and DBHelper for everything else. GetList runs the shared paging procedure and, as a
 * side effect, stores the total row count in an instance field that GetTotalOfQuestionLevel
 * returns. That count therefore means something only after GetList has run on the same object. Add
 * and Edit call stored procedures with parameters from GetParameters, and Add first assigns the
 * next id from the table's maximum. A lookup by id returns a placeholder object instead of null
 * when no row matches.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Common;
using DradeZo.SiteFactory.IDal.ServiceCenter;
using DradeZo.SiteFactory.Model.ServiceCenter;

namespace DradeZo.SiteFactory.SqlServerDal.ServiceCenter
{
    ///<summary>
    /// QuestionLevelInfo数据访问类
    ///</summary>
    public class QuestionLevel : IQuestionLevel
    {

        private int m_TotalOfQuestionLevel ;

        /// <summary>
        /// 获取一页问题级别表数据集
        /// </summary>
        /// <param name="startRowIndexId">开始行索引id</param>
        /// <param name="maxNumberRows">最大行数</param>
        public IList<QuestionLevelInfo> GetList(int startRowIndexId, int maxNumberRows)
        {

            Database dbServices = DatabaseFactory.CreateDatabase();
            // The generic procedure receives the table name, column list, sort column and
            // direction, an empty filter and the page window as parameters. It reports the overall
            // total through @Total.
            DbCommand dbCmd = dbServices.GetStoredProcCommand("PR_Common_GetList");

            // startRowIndexId and maxNumberRows pass through unchanged as @StartRows and
            // @PageSize, and the rows are sorted by OrderID ascending.
            dbServices.AddInParameter(dbCmd, "@StartRows", DbType.Int32, startRowIndexId);
            dbServices.AddInParameter(dbCmd, "@PageSize", DbType.Int32, maxNumberRows);
            dbServices.AddInParameter(dbCmd, "@SortColumn", DbType.String, "OrderID");
            dbServices.AddInParameter(dbCmd, "@StrColumn", DbType.String, "*");
            dbServices.AddInParameter(dbCmd, "@Sorts", DbType.String, "ASC");
            dbServices.AddInParameter(dbCmd, "@Filter", DbType.String, "");
            dbServices.AddInParameter(dbCmd, "@TableName", DbType.String, "PE_SC_QuestionLevel");
            dbServices.AddOutParameter(dbCmd, "@Total", DbType.Int32, 0);

            IList<QuestionLevelInfo> songCollection = new List<QuestionLevelInfo>();

            // The raw reader is wrapped in NullableDataReader so that GetQuestionLevelInfoFromrdr
            // can read typed values by column name.
            using (NullableDataReader rdr = new NullableDataReader(dbServices.ExecuteReader(dbCmd)))
            {
                while (rdr.Read())
                    songCollection.Add(GetQuestionLevelInfoFromrdr(rdr));
            }

            // This is read after the using block has disposed the reader, because ADO.NET fills
            // output parameters only once the reader is closed.
            m_TotalOfQuestionLevel = (int)dbServices.GetParameterValue(dbCmd, "@Total");
            return songCollection;
        }

        private QuestionLevelInfo GetQuestionLevelInfoFromrdr(NullableDataReader rdr)
        {

            QuestionLevelInfo info = new QuestionLevelInfo();

            // The reader looks columns up by name, here spelled LevelId and OrderId.
            info.LevelId = rdr.GetInt32("LevelId");
            info.LevelName = rdr.GetString("LevelName");
            info.Value = rdr.GetInt32("Value");
            info.OrderId = rdr.GetInt32("OrderId");
            
            return info;

        }


        /// <summary>
        /// 新增问题级别表记录
        /// </summary>
        /// <param name="questionLevel">问题问题级别表对象</param>
        public bool Add(QuestionLevelInfo questionLevel)
        {

            // This overwrites the caller's LevelId, so the passed object carries the new id after
            // Add. For example, if the helper reports a maximum of 7, the new level gets id 8.
            questionLevel.LevelId = GetNextId();
            Parameters parms = GetParameters(questionLevel);
            return DBHelper.ExecuteProc("PR_SC_QuestionLevel_Add", parms);

        }

        /// <summary>
        /// 获取问题级别表下一个ID
        /// </summary>
        private static int GetNextId()
        {
            int maxId = DBHelper.GetMaxId("PE_SC_QuestionLevel", "LevelId");
            return maxId + 1;
        }

        private Parameters GetParameters(QuestionLevelInfo questionLevel)
        {

            Parameters parms = new Parameters(); 
            parms.AddInParameter("@LevelId", DbType.Int32, questionLevel.LevelId);
            // LevelName is passed through DataSecurity.FilterBadChar before it is sent. OrderId is
            // not part of this set, so Add sends no order value and Edit appends it on its own.
            parms.AddInParameter("@LevelName", DbType.String, DataSecurity.FilterBadChar(questionLevel.LevelName));
            parms.AddInParameter("@Value", DbType.Int32, questionLevel.Value);
            return parms;
        }

        /// <summary>
        /// 修改问题级别表记录
        /// </summary>
        /// <param name="questionLevel">问题级别表对象</param>
        public bool Edit(QuestionLevelInfo questionLevel)
        {
            Parameters parms = GetParameters(questionLevel);
            // Only the update procedure receives @orderId, which is added on top of the shared set
            // from GetParameters.
            parms.AddInParameter("@orderId", DbType.Int32, questionLevel.OrderId);
            return DBHelper.ExecuteProc("PR_SC_QuestionLevel_Update", parms);
        }

        /// <summary>
        /// 删除问题级别表记录
        /// </summary>
        /// <param name="strLevelID">数据编号</param>
        /// <returns>是否成功</returns>
        public bool Delete(string strLevelID)
        {
            // The id string goes through DBHelper.ToValidId and is placed inside IN (...), so one
            // call can delete several levels; the result is the helper's success flag.
            return DBHelper.ExecuteSql("DELETE FROM PE_SC_QuestionLevel WHERE LevelId IN (" + DBHelper.ToValidId(strLevelID) + ")");

        }

        /// <summary>
        /// 根据id获取问题级别信息
        /// </summary>
        /// <param name="levelID">id</param>
        /// <returns>信息</returns>
        public QuestionLevelInfo GetQuestionLevelByID(int levelID)
        {
            QuestionLevelInfo info;

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(
                "SELECT * FROM PE_SC_QuestionLevel WHERE LevelId = @LevelId"
                , new Parameters("@LevelId", DbType.Int32, levelID)))
            {
                if (rdr.Read())
                {
                    info = GetQuestionLevelInfoFromrdr(rdr);
                }
                else
                {
                    // When no row matches, a QuestionLevelInfo built with true is returned rather
                    // than null, so callers always get an object back.
                    info = new QuestionLevelInfo(true);
                }
            }
            return info;
        }

        /// <summary>
        /// 获取问题级别表记录总数
        /// </summary>
        public int GetTotalOfQuestionLevel()
        {
            // Returns the count stored by the last GetList call on this instance, not the result
            // of a fresh query.
            return m_TotalOfQuestionLevel;
        }
    }
}
