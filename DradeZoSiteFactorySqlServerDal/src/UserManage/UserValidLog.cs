using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 会员有效期记录（PE_UserValidLog）的数据访问
    /// </summary>
    public class UserValidLog : IUserValidLog
    {
        #region IUserValidLog 成员

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Add(UserValidLogInfo info)
        {
            Parameters parameters = new Parameters("@LogID", DbType.Int32, DBHelper.GetMaxId("PE_UserValidLog", "LogID") + 1);
            parameters.AddInParameter("@UserName", DbType.String, info.UserName);
            parameters.AddInParameter("@ValidNum", DbType.Int32, info.ValidNum);
            parameters.AddInParameter("@IncomePayOut", DbType.Int32, info.IncomePayOut);
            parameters.AddInParameter("@LogTime", DbType.DateTime, info.LogTime);
            parameters.AddInParameter("@Remark", DbType.String, info.Remark);
            parameters.AddInParameter("@IP", DbType.String, info.IP);
            parameters.AddInParameter("@Inputer", DbType.String, info.Inputer);
            parameters.AddInParameter("@Memo", DbType.String, info.Memo);
            return DBHelper.ExecuteSql("INSERT INTO PE_UserValidLog (LogID, UserName, ValidNum, IncomePayOut, LogTime, Remark, IP, Inputer, Memo) VALUES (@LogID, @UserName, @ValidNum, @IncomePayOut, @LogTime, @Remark, @IP, @Inputer, @Memo)", parameters);
        }

        /// <summary>
        /// 按条件获取日志列表
        /// </summary>
        public IList<UserValidLogInfo> GetList(int searchType, int field, string keyword, int incomePayOut)
        {
            Parameters parameters = new Parameters();
            string sql = "SELECT * FROM PE_UserValidLog WHERE " + UserLogFilter.Build(searchType, field, keyword, incomePayOut, parameters) + " ORDER BY LogID DESC";
            List<UserValidLogInfo> list = new List<UserValidLogInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (rdr.Read())
                {
                    UserValidLogInfo info = new UserValidLogInfo();
                    info.LogId = rdr.GetInt32("LogID");
                    info.UserName = rdr.GetString("UserName");
                    info.ValidNum = rdr.GetInt32("ValidNum");
                    info.IncomePayOut = rdr.GetInt32("IncomePayOut");
                    info.LogTime = rdr.GetDateTime("LogTime");
                    info.Remark = rdr.GetString("Remark");
                    info.IP = rdr.GetString("IP");
                    info.Inputer = rdr.GetString("Inputer");
                    info.Memo = rdr.GetString("Memo");
                    list.Add(info);
                }
            }
            return list;
        }

        /// <summary>
        /// 删除某时间之前的日志
        /// </summary>
        public bool Delete(DateTime beforeTime)
        {
            return DBHelper.ExecuteSql("DELETE FROM PE_UserValidLog WHERE LogTime < @LogTime", new Parameters("@LogTime", DbType.DateTime, beforeTime));
        }

        #endregion
    }
}
