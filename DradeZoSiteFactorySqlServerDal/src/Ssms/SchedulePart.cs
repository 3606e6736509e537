/*
 * Reads and writes time-period rows in PE_SS_PartTime for SQL Server, behind the ISchedulePart
 * interface. Add and Update send one shared parameter set, built by GetParameters, to stored
 * procedures. Single-row lookups and existence checks run inline parameterized SQL through
 * DBHelper, and every full row is mapped by SchedulePartFromrdr. Add takes the current maximum id
 * plus one as the new id before it writes. GetList pages through the shared PR_Common_GetList
 * procedure and keeps the reported total in an instance field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Ssms;
using DradeZo.SiteFactory.Model.Ssms;

namespace DradeZo.SiteFactory.SqlServerDal.Ssms
{
    public class SchedulePart : ISchedulePart
    {
        private int m_TotalOfSchedulePart;

        #region ISchedulePart 成员

        /// <summary>
        /// The new id is the current maximum plus one, and it is written back onto the caller's
        /// object. For example, a maximum of 7 gives PartID 8.
        /// </summary>
        public bool Add(SchedulePartInfo schedulePartInfo)
        {
            Parameters parameters = new Parameters();
            int maxId = GetMaxId() + 1;
            // PartID has to be set before GetParameters runs, because that method reads it from
            // the object.
            schedulePartInfo.PartID = maxId;
            parameters.AddInParameter("@PartID", DbType.Int32, schedulePartInfo.PartID);
            return DBHelper.ExecuteProc("PR_Ssms_SchedulePart_Add", GetParameters(schedulePartInfo));
        }

        /// <summary>
        /// PartID picks the row to change. The other three values overwrite that row's fields.
        /// </summary>
        public bool Update(SchedulePartInfo schedulePartInfo)
        {
            return DBHelper.ExecuteProc("PR_Ssms_SchedulePart_Update", GetParameters(schedulePartInfo));
        }

        /// <summary>
        /// Removes the period row and then the schedule rows that refer to it, in one batch with
        /// one parameter.
        /// </summary>
        public bool Delete(int partId)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PartID", DbType.Int32, partId);
            return DBHelper.ExecuteSql("DELETE FROM PE_SS_PartTime WHERE PartID = @PartID;DELETE FROM PE_SS_Schedule WHERE PartId = @PartId ", parameters);
        }

        /// <summary>
        /// When no row matches, this returns an object built with the true-flag constructor instead
        /// of null.
        /// </summary>
        public SchedulePartInfo GetPartById(int id)
        {
            SchedulePartInfo schedulePartInfo = new SchedulePartInfo();
            string sql = "select * from PE_SS_PartTime where PartID=@ItemId";
            // The using block disposes the reader even on the early return inside it.
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, new Parameters("@ItemId", DbType.Int32, id)))
            {
                if (rdr.Read())
                {
                    schedulePartInfo = SchedulePartFromrdr(rdr);
                }
                else
                {
                    return new SchedulePartInfo(true);
                }
            }
            return schedulePartInfo;
        }

        /// <summary>
        /// 获取时段列表
        /// </summary>
        /// <param name="startRowIndexId"></param>
        /// <param name="maxNumberRows"></param>
        /// <returns></returns>
        public System.Collections.Generic.IList<SchedulePartInfo> GetList(int startRowIndexId, int maxNumberRows)
        {
            // Passes the table name, column list, sort column and direction to a general paging
            // procedure instead of querying the table directly. Rows are read first and the @Total
            // output second.
            Database database = DatabaseFactory.CreateDatabase();
            IList<SchedulePartInfo> schedulePartInfoList = new List<SchedulePartInfo>();
            System.Data.Common.DbCommand dbCommand = database.GetStoredProcCommand("PR_Common_GetList");
            database.AddInParameter(dbCommand, "@StartRows", DbType.Int32, startRowIndexId);
            database.AddInParameter(dbCommand, "@PageSize", DbType.Int32, maxNumberRows);
            // Pages are ordered by PartID ascending, so row offsets stay stable between calls.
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
                    schedulePartInfoList.Add(SchedulePartFromrdr(rdr));
                }
            }
            // Read only after the using block has closed the reader, because ADO.NET fills output
            // parameters only once the reader is closed.
            m_TotalOfSchedulePart = (int)database.GetParameterValue(dbCommand, "@Total");
            return schedulePartInfoList;
        }

        /// <summary>
        /// 获取参数组
        /// </summary>
        /// <param name="schedulePartInfo"></param>
        /// <returns></returns>
        private static Parameters GetParameters(SchedulePartInfo schedulePartInfo)
        {
            // The add and update procedures both receive this same set of four values.
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PartID", DbType.Int32, schedulePartInfo.PartID);
            parameters.AddInParameter("@PartName", DbType.String, schedulePartInfo.PartName);
            parameters.AddInParameter("@BeginTime", DbType.String, schedulePartInfo.BeginTime);
            parameters.AddInParameter("@EndTime", DbType.String, schedulePartInfo.EndTime);
            return parameters;
        }

        /// <summary>
        /// 创建一个SchedulePartInfo 对象。
        /// </summary>
        /// <param name="rdr"></param>
        /// <returns></returns>
        private static SchedulePartInfo SchedulePartFromrdr(NullableDataReader rdr)
        {
            // Maps columns by name, so the SELECT * queries in the callers must return all four
            // columns.
            SchedulePartInfo schedulePartInfo = new SchedulePartInfo();
            schedulePartInfo.PartID = rdr.GetInt32("PartID");
            schedulePartInfo.PartName = rdr.GetString("PartName");
            schedulePartInfo.BeginTime = rdr.GetString("BeginTime");
            schedulePartInfo.EndTime = rdr.GetString("EndTime");
            return schedulePartInfo;
        }

        /// <summary>
        /// 获取最大ID
        /// </summary>
        /// <returns></returns>
        public int GetMaxId()
        {
             // Add adds one to this value to get the next PartID.
             return DBHelper.GetMaxId("PE_SS_PartTime", "PartId");
        }

        /// <summary>
        /// 检查时段名称是否已经存在
        /// </summary>
        /// <param name="PartName">时段名称</param>
        /// <returns></returns>
        public bool ExistsPartName(string PartName)
        {
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PartName", DbType.String, PartName);
            // Checks for an exact match of the name in the WHERE clause and passes the count query
            // to ExistsSql.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_PartTime WHERE PartName = @PartName", parameters);            
        }        

        /// <summary>
        /// 通过时段ID获取时段名称
        /// </summary>
        /// <param name="partId"></param>
        /// <returns></returns>
        public string GetPartNameBy(int partId)
        {
            // Stays empty when the id matches no row. If several rows matched, the loop would keep
            // the last name.
            string sTemp = string.Empty;
            Parameters parameters = new Parameters();
            parameters.AddInParameter("@PartID", DbType.String, partId);

            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT PartName FROM PE_SS_PartTime WHERE PartID = @PartID", parameters))
            {
                while (rdr.Read())
                {                                        
                   sTemp = rdr.GetString("PartName");
                }
            }
            return sTemp;
        }

        /// <summary>
        /// 判断是否设置时段
        /// </summary>
        /// <returns></returns>
        public bool IsPart()
        {
            // Counts every row in the table with no filter and answers through ExistsSql.
            return DBHelper.ExistsSql("SELECT COUNT(*) FROM PE_SS_PartTime");
        }

        #endregion
    }
}
