/*
 * Reads and writes the handling-history rows of government letters in PE_GV_LetterHistory. Inserts
 * and updates go through stored procedures fed by GetParameters, while deletes and single-row
 * reads use parameterised SQL through DBHelper. Every list query ends in the filter-string
 * GetList, which calls the shared PR_Common_GetList procedure, maps each row with
 * LetterHistoryFromrdr and stores the procedure's @Total output in m_TotalOfLetterHistory. The two
 * total getters only return that field, so they are meaningful only after a GetList-family call on
 * the same instance.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Government;
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 政务信件办理历史数据访问
    /// </summary>
    public class LetterHistory : ILetterHistory
    {
        //记录数集。
        private int m_TotalOfLetterHistory;

        #region 实现ILetterHistory接口

        /// <summary>
        /// 添加政务信件办理历史
        /// </summary>
        /// <param name="letterHistoryInfo">政务信件办理历史实体</param>
        /// <returns>true成功    false失败</returns>
        public bool Add(LetterHistoryInfo letterHistoryInfo)
        {
            // The new ID is one more than the value DBHelper.GetMaxId returns for the ID column.
            // It is written back into letterHistoryInfo, so the caller holds the assigned ID
            // afterwards. It must be set before GetParameters runs, because @ID is read from the
            // entity.
            letterHistoryInfo.ID = DBHelper.GetMaxId("PE_GV_LetterHistory", "ID") + 1;
            return DBHelper.ExecuteProc("PR_GV_LetterHistory_Add", GetParameters(letterHistoryInfo));
        }

        /// <summary>
        /// 更新政务信件办理历史
        /// </summary>
        /// <param name="letterHistoryInfo">政务信件办理历史实体</param>
        /// <returns>true成功    false失败</returns>
        public bool Update(LetterHistoryInfo letterHistoryInfo)
        {
            // All ten columns are sent, including ID, so the entity should be fully populated; any
            // property left unset is sent with its current default value.
            return DBHelper.ExecuteProc("PR_GV_LetterHistory_Update", GetParameters(letterHistoryInfo));
        }

        /// <summary>
        /// 根据政务信件办理历史ID删除一个政务信件办理历史
        /// </summary>
        /// <param name="id">政务信件办理历史ID</param>
        /// <returns>true成功    false失败</returns>
        public bool Delete(int id)
        {
            return DBHelper.ExecuteSql("Delete From PE_GV_LetterHistory where ID = @ID",
                                       new Parameters("@ID", DbType.Int32, id));
        }


        /// <summary>
        /// 根据政务信件办理历史ID集合删除政务信件办理历史
        /// </summary>
        /// <param name="ids">政务信件办理历史ID集合：如1,2,3</param>
        /// <returns>true成功    false失败</returns>
        public bool Delete(string ids)
        {
            // ids goes through DBHelper.ToValidId and is spliced into the IN list. For a list it
            // returns as 1,2,3, the statement becomes DELETE FROM PE_GV_LetterHistory WHERE ID
            // IN(1,2,3).
            return
                DBHelper.ExecuteSql("DELETE FROM PE_GV_LetterHistory " +
                                    " WHERE ID IN(" + DBHelper.ToValidId(ids) + ")");
        }

        /// <summary>
        /// 删除结束时间早于指定时间的办理历史
        /// </summary>
        /// <param name="tempDate">截止时间</param>
        /// <returns>true成功    false失败</returns>
        public bool TimeDelete(DateTime tempDate)
        {
            // The comparison is strict, so a row whose EndTime equals tempDate is kept.
            return DBHelper.ExecuteSql("DELETE FROM PE_GV_LetterHistory WHERE EndTime < @Date", new Parameters("@Date", DbType.DateTime, tempDate));
        }
        /// <summary>
        /// 获取一个政务信件办理历史
        /// </summary>
        /// <param name="id">政务信件办理历史ID</param>
        /// <returns>政务信件办理历史实体</returns>
        public LetterHistoryInfo GetLetterHistoryById(int id)
        {
            // This first instance is replaced on both branches below.
            LetterHistoryInfo letterHistoryInfo = new LetterHistoryInfo();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_GV_LetterHistory WHERE ID=@ID",
                                                                      new Parameters("@ID", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    letterHistoryInfo = LetterHistoryFromrdr(rdr);
                }
                else
                {
                    // When no row matches, the result comes from the LetterHistoryInfo(true)
                    // constructor instead of a mapped row, so the method never returns null.
                    letterHistoryInfo = new LetterHistoryInfo(true);
                }

            }
            return letterHistoryInfo;
        }

        /// <summary>
        /// 获取政务信件办理历史记录集 
        /// </summary>
        /// <param name="startRowIndexId">开始的行数</param>
        /// <param name="maxNumberRows">取得记录总数</param>
        /// <param name="filter">过滤条件</param>
        /// <returns>记录集</returns>
        public IList<LetterHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, string filter)
        {
            // Builds a call to the shared paging procedure: table PE_GV_LetterHistory, all
            // columns, sorted by ID descending, with filter handed over unchanged as its condition
            // text.
            Database database = DatabaseFactory.CreateDatabase();
            IList<LetterHistoryInfo> listLetterHistoryInfo = new List<LetterHistoryInfo>(); ;
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "ID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_LetterHistory");
            // The @Total output is what GetTotalOfLetterHistory later returns.
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    listLetterHistoryInfo.Add(LetterHistoryFromrdr(rdr));
                }
            }
            // Output parameters become readable only after the data reader is closed, so this line
            // must stay after the using block.
            m_TotalOfLetterHistory = (Int32)database.GetParameterValue(dbCommand, "@Total");
            return listLetterHistoryInfo;
        }

        /// <summary>
        /// 根据部门Id集合获取政务信件办理历史记录集 
        /// </summary>
        /// <param name="startRowIndexId">开始的行数</param>
        /// <param name="maxNumberRows">取得记录总数</param>
        /// <param name="departmentIdList">部门Id集合：如1,2,3</param>
        /// <returns>记录集</returns>
        public IList<LetterHistoryInfo> GetListByDepartment(int startRowIndexId, int maxNumberRows, string departmentIdList)
        {
            string strWhere = string.Empty;
            if (!string.IsNullOrEmpty(departmentIdList))
            {
                // For a list that ToValidId returns as 1,2,3, strWhere is " DepartmentId IN
                // (1,2,3)". A null or empty list leaves strWhere empty, so GetList runs with no
                // department filter.
                strWhere = string.Format(" DepartmentId IN ({0})", DBHelper.ToValidId(departmentIdList));
            }
            return GetList(startRowIndexId, maxNumberRows, strWhere);
        }

        /// <summary>
        /// 根据部门Id获取政务信件办理历史记录集 
        /// </summary>
        /// <param name="startRowIndexId">开始的行数</param>
        /// <param name="maxNumberRows">取得记录总数</param>
        /// <param name="departmentId">部门Id</param>
        /// <returns>记录集</returns>
        public IList<LetterHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, int departmentId)
        {
            // A departmentId of 5 yields the filter " DepartmentId = 5". The value is an int, so
            // it formats only to digits and an optional minus sign.
            string strWhere = string.Format(" DepartmentId = {0}", departmentId);
            return GetList(startRowIndexId, maxNumberRows, strWhere);

        }

        /// <summary>
        /// 根据信件Id获取政务信件办理历史记录集 
        /// </summary>
        /// <param name="startRowIndexId">开始的行数</param>
        /// <param name="maxNumberRows">取得记录总数</param>
        /// <param name="letterId">信件Id</param>
        /// <returns>记录集</returns>
        public IList<LetterHistoryInfo> GetListByLetterId(int startRowIndexId, int maxNumberRows, int letterId)
        {
            // A letterId of 12 yields " LetterId = 12", so the page holds only that letter's
            // history, newest ID first.
            string strWhere = string.Format(" LetterId = {0}", letterId);
            return GetList(startRowIndexId, maxNumberRows, strWhere);
        }


        /// <summary>
        /// 获取政务信件办理历史的记录总数
        /// </summary>
        /// <returns>记录总数</returns>
        public int GetTotalOfLetterHistory()
        {
            // Returns the @Total stored by the most recent GetList, GetListByDepartment or
            // GetListByLetterId call on this instance, or 0 if none has run yet.
            return m_TotalOfLetterHistory;
        }

        /// <summary>
        /// 根据信件Id获取政务信件办理历史记录总数
        /// </summary>
        /// <returns>记录总数</returns>
        public int GetTotalOfLetterHistoryByLetterId(int letterId)
        {
            // letterId takes no part in the result. The value is the same field
            // GetTotalOfLetterHistory returns, so it reflects that letter only when
            // GetListByLetterId was the last list call.
            return m_TotalOfLetterHistory;
        }
        #endregion

        //得到参数集实体
        private static Parameters GetParameters(LetterHistoryInfo letterHistoryInfo)
        {
            // The parameter names here are shared by both PR_GV_LetterHistory_Add and
            // PR_GV_LetterHistory_Update, which receive this same set.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@ID", DbType.Int32, letterHistoryInfo.ID);
            parameters.AddInParameter("@LetterId", DbType.Int32, letterHistoryInfo.LetterId);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, letterHistoryInfo.DepartmentId);
            parameters.AddInParameter("@AdminName", DbType.String, letterHistoryInfo.AdminName);
            parameters.AddInParameter("@StartTime", DbType.DateTime, letterHistoryInfo.StartTime);
            parameters.AddInParameter("@TargetDate", DbType.DateTime, letterHistoryInfo.TargetDate);
            parameters.AddInParameter("@EndTime", DbType.DateTime, letterHistoryInfo.EndTime);
            parameters.AddInParameter("@Remark", DbType.String, letterHistoryInfo.Remark);
            parameters.AddInParameter("@Status", DbType.Int32, letterHistoryInfo.Status);
            parameters.AddInParameter("@Result", DbType.String, letterHistoryInfo.Result);
            return parameters;
        }

        /// <summary>
        /// Maps the current reader row by column name. TargetDate is read with GetNullableDateTime,
        /// while StartTime and EndTime use GetDateTime, and Status is cast from its stored int to
        /// GVLetterStatus.
        /// </summary>
        private static LetterHistoryInfo LetterHistoryFromrdr(NullableDataReader rdr)
        {
            LetterHistoryInfo letterHistoryInfo = new LetterHistoryInfo();
            letterHistoryInfo.ID = rdr.GetInt32("ID");
            letterHistoryInfo.LetterId = rdr.GetInt32("LetterId");
            letterHistoryInfo.DepartmentId = rdr.GetInt32("DepartmentId");
            letterHistoryInfo.AdminName = rdr.GetString("AdminName");
            letterHistoryInfo.StartTime = rdr.GetDateTime("StartTime");
            letterHistoryInfo.TargetDate = rdr.GetNullableDateTime("TargetDate");
            letterHistoryInfo.EndTime = rdr.GetDateTime("EndTime");
            letterHistoryInfo.Remark = rdr.GetString("Remark");
            letterHistoryInfo.Status = (GVLetterStatus)rdr.GetInt32("Status");
            letterHistoryInfo.Result = rdr.GetString("Result");
            return letterHistoryInfo;
        }
    }
}
