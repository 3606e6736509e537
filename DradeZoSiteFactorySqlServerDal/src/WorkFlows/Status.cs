using System.Collections.Generic;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.WorkFlow;
using DradeZo.SiteFactory.Model.Contents;

namespace DradeZo.SiteFactory.SqlServerDal.WorkFlows
{
    /// <summary>
    /// 数据访问类:内容状态（PE_Status）
    /// </summary>
    public class Status : IStatus
    {
        #region IStatus 成员

        public IList<StatusInfo> GetStatusList()
        {
            IList<StatusInfo> list = new List<StatusInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql("SELECT * FROM PE_Status ORDER BY StatusCode"))
            {
                while (rdr.Read())
                {
                    var info = new StatusInfo();
                    info.StatusCode = rdr.GetInt32("StatusCode");
                    info.StatusName = rdr.GetString("StatusName");
                    info.StatusType = rdr.GetInt32("StatusType");
                    list.Add(info);
                }
            }
            return list;
        }

        #endregion
    }
}
