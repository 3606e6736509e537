/*
 * Stores and pages the review history entries kept in PE_GV_ApplicationFormHistory, each tied to
 * an application form by ApplyId. Writes go through stored procedures fed by GetParameters, and
 * reads rebuild entities with ApplicationFormHistoryFromrdr. Every paged query passes through
 * GetList with a text filter; GetList calls the shared paging procedure and keeps the reported
 * total in an instance field. Both total getters return that field, so they reflect whichever list
 * call ran last on the same instance.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Enumerations;
using DradeZo.SiteFactory.IDal.Government;
using DradeZo.SiteFactory.Model.Government;
using System.Data.Common;
using System.Collections.Generic;

namespace DradeZo.SiteFactory.SqlServerDal.Government
{
    /// <summary>
    /// 数据访问类
    /// </summary>
    public class ApplicationFormHistory : IApplicationFormHistory
    {
        /// <summary>
        /// Total matching rows from the last GetList run. The filtered overloads all pass through
        /// GetList, so they update it too.
        /// </summary>
        private int m_TotalOfApplicationFormHistory;

        /// <summary>
        /// 获取记录ID最大值
        /// </summary>
        private int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_GV_ApplicationFormHistory", "Id");
        }

        #region 增、删、改方法

        ///<summary>
        ///增加一个审核记录
        ///</summary>
        ///<param name="applicationFormHistoryInfo">审核记录实体</param>
        public bool Add(ApplicationFormHistoryInfo applicationFormHistoryInfo)
        {
            // The new Id is the current highest Id plus one (41 becomes 42), and it is written
            // back onto the passed entity before the add procedure runs.
            applicationFormHistoryInfo.Id = GetMaxId() + 1;
            return DBHelper.ExecuteProc("PR_GV_ApplicationFormHistory_Add",
                GetParameters(applicationFormHistoryInfo));
        }

        ///<summary>
        ///更新一个审核记录
        ///</summary>
        ///<param name="applicationFormHistoryInfo">审核记录实体</param>
        ///<returns>更新成功返回true,反之返回false</returns>
        public bool Update(ApplicationFormHistoryInfo applicationFormHistoryInfo)
        {
            // Uses the same parameter set as Add, including the Id already on the entity.
            return DBHelper.ExecuteProc("PR_GV_ApplicationFormHistory_Update",
                GetParameters(applicationFormHistoryInfo));
        }

        ///<summary>
        ///删除审核记录
        ///</summary>
        ///<param name="id">审核记录ID</param>
        ///<returns>删除成功返回true,反之返回false</returns>
        public bool Delete(int id)
        {
            var parameters = new Parameters("@Id", DbType.Int32, id);
            string strSql = "DELETE FROM PE_GV_ApplicationFormHistory WHERE Id = @Id";
            return DBHelper.ExecuteSql(strSql, parameters);
        }

        /// <summary>
        ///批量删除审核记录
        /// </summary>
        /// <param name="ids">审核记录ID</param>
        ///<returns>删除成功返回true,反之返回false</returns>
        public bool Delete(string ids)
        {
            // The output of ToValidId is written into the IN clause, because a list of values
            // cannot be bound as one parameter.
            var validIds = DBHelper.ToValidId(ids);
            var sql = "DELETE FROM PE_GV_ApplicationFormHistory  WHERE ID IN(" + validIds + ")";
            return DBHelper.ExecuteSql(sql);
        }

        /// <summary>
        /// 根据时间批量删除审核记录
        /// </summary>
        /// <param name="tempDate">截止时间</param>
        ///<returns>删除成功返回true,反之返回false</returns>
        public bool TimeDelete(DateTime tempDate)
        {
            // Removes entries whose EndTime is before the given moment. In SQL a NULL EndTime
            // never satisfies the comparison, so entries without an end time are kept.
            string strSql = "DELETE FROM PE_GV_ApplicationFormHistory WHERE EndTime < @Date";
            var queryParams = new Parameters("@Date", DbType.DateTime, tempDate);
            return DBHelper.ExecuteSql(strSql, queryParams);
        }

        #endregion

        #region 获取实体方法

        ///<summary>
        ///根据ID获取审核记录实体
        ///</summary>
        ///<param name="id">审核记录ID</param>
        ///<returns>返回审核记录实体</returns>
        public ApplicationFormHistoryInfo GetApplicationFormHistoryById(int id)
        {
            ApplicationFormHistoryInfo modelApplicationFormHistory = new ApplicationFormHistoryInfo();
            var parameters = new Parameters("@Id", DbType.Int32, id);
            const string queryString = "SELECT * FROM PE_GV_ApplicationFormHistory WHERE Id=@Id";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(queryString, parameters))
            {
                // With no matching row, a new ApplicationFormHistoryInfo(true) is returned, so the
                // method never returns null. The instance created at the start is replaced only
                // when a row exists.
                if (rdr.Read())
                {
                    modelApplicationFormHistory = ApplicationFormHistoryFromrdr(rdr);
                }
                else
                {
                    return new ApplicationFormHistoryInfo(true);
                }
            }
            return modelApplicationFormHistory;
        }

        /// <summary>
        ///根据申请单ID获取最后一条审核记录实体
        /// </summary>
        /// <param name="applyId">申请单ID</param>
        public ApplicationFormHistoryInfo GetLateApplyHistoryById(int applyId)
        {
            var parameters = new Parameters();
            parameters.AddInParameter("@ApplyId", DbType.Int32, applyId);
            ApplicationFormHistoryInfo modelApplicationFormHistory = new ApplicationFormHistoryInfo();
            // Sorting by Id descending and taking TOP 1 picks the most recently added entry for
            // the form, because Add gives each new entry the next Id.
            const string queryString = @"SELECT TOP 1 * FROM PE_GV_ApplicationFormHistory WHERE ApplyId=@ApplyId ORDER BY Id DESC";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(queryString, parameters))
            {
                // A form with no history yields ApplicationFormHistoryInfo(true) rather than null.
                if (rdr.Read())
                {
                    modelApplicationFormHistory = ApplicationFormHistoryFromrdr(rdr);
                }
                else
                {
                    return new ApplicationFormHistoryInfo(true);
                }
            }
            return modelApplicationFormHistory;
        }

        /// <summary>
        /// Runs the shared paging procedure over the history table, highest Id first, using the
        /// given filter text as the condition. It stores the output total for the total getters.
        /// </summary>
        public IList<ApplicationFormHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, string filter)
        {
            Database database = DatabaseFactory.CreateDatabase();
            IList<ApplicationFormHistoryInfo> applicationFormHistoryList = new List<ApplicationFormHistoryInfo>();
            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "Id");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "DESC");
            database.AddInParameter(dbCommand, "@Filter", DbType.String, filter);
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_GV_ApplicationFormHistory");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, maxNumberRows);
            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    applicationFormHistoryList.Add(ApplicationFormHistoryFromrdr(rdr));
                }
            }
            // The total is read after the reader is disposed, because the output parameter is
            // filled only once the reader closes.
            m_TotalOfApplicationFormHistory = (int) database.GetParameterValue(dbCommand, "@Total");
            return applicationFormHistoryList;
        }

        public IList<ApplicationFormHistoryInfo> GetListByDepartment(int startRowIndexId, int maxNumberRows,
            string departmentIdList)
        {
            string filter = string.Empty;
            if (!string.IsNullOrEmpty(departmentIdList))
            {
                // With no department list, the filter stays empty and is passed on unchanged.
                // Otherwise the list goes through ToValidId into an IN clause.
                filter = string.Format( " DepartmentId IN ({0})", DBHelper.ToValidId(departmentIdList));
            }
            return GetList(startRowIndexId, maxNumberRows, filter);
        }

        public IList<ApplicationFormHistoryInfo> GetList(int startRowIndexId, int maxNumberRows, int departmentId)
        {
            // The department Id is an int written into the filter text, e.g. 7 gives DepartmentId
            // = 7.
            string filter =    string.Format(" DepartmentId = {0}", departmentId);
            return GetList(startRowIndexId, maxNumberRows, filter);
        }

        public IList<ApplicationFormHistoryInfo> GetListByApplyId(int startRowIndexId, int maxNumberRows, int applyId)
        {
            // For example, applyId 12 gives the filter ApplyId = 12, so the pages list only that
            // form's history.
            string filter = string.Format(" ApplyId = {0}", applyId);
            return GetList(startRowIndexId, maxNumberRows, filter);
        }

        /// <summary>
        /// 获取历史记录总数
        /// </summary>
        public int GetTotalOfApplicationFormHistory()
        {
            return m_TotalOfApplicationFormHistory;
        }

        /// <summary>
        /// 根据申请单ID获取历史记录总数
        /// </summary>
        public int GetTotalOfApplicationFormHistoryByApplyId(int applyId)
        {
            // applyId is not used. The value is the total saved by the last GetList call, so
            // GetListByApplyId must run first with the same Id for the number to describe that
            // form.
            return m_TotalOfApplicationFormHistory;
        }

        #endregion 获取实体方法

        #region 由实体得到存储过程参数

        /// <summary>
        /// 由实体得到存储过程参数
        /// </summary>
        /// <param name="applicationFormHistoryInfo">ApplicationFormHistoryInfo</param>
        private static Parameters GetParameters(ApplicationFormHistoryInfo applicationFormHistoryInfo)
        {
            // Parameter set shared by the add and update procedures. Status goes out as Int32, and
            // EndTime is passed as the entity holds it.
            var parameters = new Parameters();
            parameters.AddInParameter("@Id", DbType.Int32, applicationFormHistoryInfo.Id);
            parameters.AddInParameter("@ApplyId", DbType.Int32, applicationFormHistoryInfo.ApplyId);
            parameters.AddInParameter("@DepartmentId", DbType.Int32, applicationFormHistoryInfo.DepartmentId);
            parameters.AddInParameter("@Status", DbType.Int32, applicationFormHistoryInfo.Status);
            parameters.AddInParameter("@AdminName", DbType.String, applicationFormHistoryInfo.AdminName);
            parameters.AddInParameter("@StartTime", DbType.DateTime, applicationFormHistoryInfo.StartTime);
            parameters.AddInParameter("@EndTime", DbType.DateTime, applicationFormHistoryInfo.EndTime);
            parameters.AddInParameter("@Remark", DbType.String, applicationFormHistoryInfo.Remark);
            return parameters;
        }

        #endregion 由实体得到存储过程参数

        #region 由rdr得到实体

        /// <summary>
        /// 读取审核记录
        /// </summary>
        private static ApplicationFormHistoryInfo ApplicationFormHistoryFromrdr(NullableDataReader rdr)
        {
            // Rebuilds an entry by column name. Status is cast from its integer column, and
            // EndTime is read as nullable.
            var modelApplicationFormHistory = new ApplicationFormHistoryInfo();
            modelApplicationFormHistory.Id = rdr.GetInt32("Id");
            modelApplicationFormHistory.ApplyId = rdr.GetInt32("ApplyId");
            modelApplicationFormHistory.DepartmentId = rdr.GetInt32("DepartmentId");
            modelApplicationFormHistory.Status = (GVApplicationFormStatus) rdr.GetInt32("Status");
            modelApplicationFormHistory.AdminName = rdr.GetString("AdminName");
            modelApplicationFormHistory.StartTime = rdr.GetDateTime("StartTime");
            modelApplicationFormHistory.EndTime = rdr.GetNullableDateTime("EndTime");
            modelApplicationFormHistory.Remark = rdr.GetString("Remark");
            return modelApplicationFormHistory;
        }

        #endregion 由rdr得到实体
    }
}
