/*
 * Manages the timetable periods stored in PE_SS_PartTime, each with a name and begin and end times
 * held as strings. Add and Update pass their values to stored procedures through GetParameters.
 * Reads map rows through SchedulePartFromrdr, and GetList pages through the shared
 * PR_Common_GetList procedure, leaving the total in m_TotalOfSchedulePart. Delete also removes the
 * PE_SS_Schedule rows that use the deleted period, so timetable entries for that period go with
 * it. The remaining methods answer single questions about period names and whether any period
 * exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Collections;
using DradeZo.SiteFactory.Enumerations;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    /// <summary>
    /// 类SchedulePart。
    /// </summary>
    public class SchedulePart : DradeZo.SiteFactory.IDal.Ssms.ISchedulePart
    {
        #region 属性
        private int m_TotalOfSchedulePart;
        #endregion 属性
        #region 添加
        /// <summary>
        /// 添加时间段信息，添加成功后返回true。
        /// </summary>
        /// <param name="schedulePartInfo">要添加的schedulePartInfo。</param>
        public bool Add(SchedulePartInfo schedulePartInfo)
        {
            Parameters _parameters = new Parameters();
            // The new PartID is the current maximum plus one. For example, a stored maximum of 6
            // gives 7. The id is stored back into schedulePartInfo for the caller.
            int maxId = GetMaxId();
            maxId = maxId + 1;
            schedulePartInfo.PartID = maxId;
            _parameters.AddInParameter("@PartID", DbType.Int32, schedulePartInfo.PartID);

            // GetParameters reads PartID from schedulePartInfo, so the id assigned above is the
            // one sent to the add procedure.
            return DBHelper.ExecuteProc("PR_Ssms_SchedulePart_Add", GetParameters(schedulePartInfo));
        }
        #endregion 添加

        #region 修改
        /// <summary>
        /// 修改时间段信息，修改成功后返回true。
        /// </summary>
        /// <param name="schedulePartInfo">要更改的schedulePartInfo。</param>
        public bool Update(SchedulePartInfo schedulePartInfo)
        {
            // Uses the same four parameters as Add. The row to change is identified by the PartID
            // already set on schedulePartInfo.
            return DBHelper.ExecuteProc("PR_Ssms_SchedulePart_Update", GetParameters(schedulePartInfo));
        }
        #endregion 修改

        #region 删除
        /// <summary>
        /// 删除编号为"partId"的数据，删除成功返回true。
        /// </summary>
        /// <param name="partId">"要删除的partId"</param>
        public bool Delete(int partId)
        {
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@PartID", DbType.Int32, partId);

            // One batch runs two statements: it deletes the period first, then every timetable
            // entry in PE_SS_Schedule that refers to it.
            return DBHelper.ExecuteSql("DELETE FROM PE_SS_PartTime WHERE PartID = @PartID;DELETE FROM PE_SS_Schedule WHERE PartId = @PartId ", _parameters);
        }
        #endregion 删除

        #region 读取
        /// <summary>
        /// 返回编号为"id"的时间段信息。
        /// </summary>
        public SchedulePartInfo GetPartById(int id)
        {
            SchedulePartInfo schedulePartInfo = new SchedulePartInfo();
            const string _sqlstr = "select * from PE_SS_PartTime where PartID=@ItemId";

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(_sqlstr, new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    schedulePartInfo = SchedulePartFromrdr(rdr);
                }
                else
                {
                    // Returns null when no period has this id, unlike the empty object that is
                    // created first.
                    schedulePartInfo = null;
                }
            }
            return schedulePartInfo;
        }
        /// <summary>
        /// 返回时间段信息列表。
        /// </summary>
        public IList<SchedulePartInfo> GetList(int startRowIndexId, int maxNumberRows)
        {

            // Requests one page of PE_SS_PartTime from the shared paging procedure, with all
            // columns sorted by PartID ascending.
            Database database = DatabaseFactory.CreateDatabase();
            IList<SchedulePartInfo> lists = new List<SchedulePartInfo>();

            DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            database.AddInParameter(dbCommand, "@SortColumn", DbType.String, "PartID");
            database.AddInParameter(dbCommand, "@StrColumn", DbType.String, "*");
            database.AddInParameter(dbCommand, "@Sorts", DbType.String, "ASC");
            database.AddInParameter(dbCommand, "@TableName", DbType.String, "PE_SS_PartTime");
            database.AddOutParameter(dbCommand, "@Total", DbType.Int32, 0);
            database.AddInParameter(dbCommand, "Filter", DbType.String, "");

            using (NullableDataReader rdr = new NullableDataReader(database.ExecuteReader(dbCommand)))
            {
                while (rdr.Read())
                {
                    lists.Add(SchedulePartFromrdr(rdr));
                }
            }
            // Read after the reader has been disposed, because ADO.NET fills output parameters
            // only once the reader is closed.
            m_TotalOfSchedulePart = (int)database.GetParameterValue(dbCommand, "@Total");
            return lists;
        }
        #endregion 读取
        #region 通用
        /// <summary>
        /// Shared by Add and Update. BeginTime and EndTime are bound as strings, which matches how
        /// SchedulePartFromrdr reads them back.
        /// </summary>
        private static Parameters GetParameters(SchedulePartInfo schedulePartInfo)
        {
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@PartID", DbType.Int32, schedulePartInfo.PartID);
            _parameters.AddInParameter("@PartName", DbType.String, schedulePartInfo.PartName);
            _parameters.AddInParameter("@BeginTime", DbType.String, schedulePartInfo.BeginTime);
            _parameters.AddInParameter("@EndTime", DbType.String, schedulePartInfo.EndTime);
            return _parameters;
        }

        /// <summary>
        /// Maps the row the reader is currently on, so the caller must already have called Read
        /// successfully.
        /// </summary>
        private static SchedulePartInfo SchedulePartFromrdr(NullableDataReader rdr)
        {
            SchedulePartInfo schedulePartInfo = new SchedulePartInfo();
            schedulePartInfo.PartID = rdr.GetInt32("PartID");
            schedulePartInfo.PartName = rdr.GetString("PartName");
            schedulePartInfo.BeginTime = rdr.GetString("BeginTime");
            schedulePartInfo.EndTime = rdr.GetString("EndTime");
            return schedulePartInfo;
        }
        #endregion 通用

        #region 扩展
        #region 获取最大的id
        public int GetMaxId()
        {
            return DBHelper.GetMaxId("PE_SS_PartTime", "PartId");
        }
        #endregion
        #region 时间段名称是否存在
        /// <summary>
        /// Checks whether any period already has exactly this name, using a COUNT(*) query
        /// evaluated by DBHelper.ExistsSql.
        /// </summary>
        public bool ExistsPartName(string PartName)
        {
            const string TSql = "SELECT COUNT(*) FROM PE_SS_PartTime WHERE PartName = @PartName";
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@PartName", DbType.String, PartName);
            return DBHelper.ExistsSql(TSql,_parameters);
        }
        #endregion
        #region 获取时间段名称
        /// <summary>
        /// Returns an empty string when no period has this id. If several rows come back, the last
        /// one read wins.
        /// </summary>
        public string GetPartNameBy(int partId)
        {
            string returnName = string.Empty;
            const string TSql = "SELECT PartName FROM PE_SS_PartTime WHERE PartID = @PartID";
            Parameters _parameters = new Parameters();
            _parameters.AddInParameter("@PartID", DbType.String, partId);
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(TSql, _parameters))
            {
                while (rdr.Read())
                {
                    returnName = rdr.GetString("PartName");
                }
            }
            return returnName;
        }
        #endregion
        #region 时间段是否存在
        /// <summary>
        /// Tells whether at least one period is defined at all, regardless of its name or times.
        /// </summary>
        public bool IsPart()
        {
            const string TSql = "SELECT COUNT(*) FROM PE_SS_PartTime";
            return DBHelper.ExistsSql(TSql);
        }
        #endregion
        #endregion 扩展
    }
}
