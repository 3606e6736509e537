using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.UserManage;
using DradeZo.SiteFactory.Model.UserManage;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 会员点券记录（PE_UserPointLog）的数据访问
    /// </summary>
    public class UserPointLog : IUserPointLog
    {
        #region IUserPointLog 成员

        /// <summary>
        /// 增加一条记录
        /// </summary>
        public bool Add(UserPointLogInfo info)
        {
            Parameters parameters = new Parameters("@LogID", DbType.Int32, DBHelper.GetMaxId("PE_UserPointLog", "LogID") + 1);
            parameters.AddInParameter("@UserName", DbType.String, info.UserName);
            parameters.AddInParameter("@Point", DbType.Int32, info.Point);
            parameters.AddInParameter("@IncomePayOut", DbType.Int32, info.IncomePayOut);
            parameters.AddInParameter("@LogTime", DbType.DateTime, info.LogTime);
            parameters.AddInParameter("@Remark", DbType.String, info.Remark);
            parameters.AddInParameter("@IP", DbType.String, info.IP);
            parameters.AddInParameter("@Inputer", DbType.String, info.Inputer);
            parameters.AddInParameter("@Memo", DbType.String, info.Memo);
            return DBHelper.ExecuteSql("INSERT INTO PE_UserPointLog (LogID, UserName, Point, IncomePayOut, LogTime, Remark, IP, Inputer, Memo) VALUES (@LogID, @UserName, @Point, @IncomePayOut, @LogTime, @Remark, @IP, @Inputer, @Memo)", parameters);
        }

        /// <summary>
        /// 按条件获取日志列表
        /// </summary>
        public IList<UserPointLogInfo> GetList(int searchType, int field, string keyword, int incomePayOut)
        {
            Parameters parameters = new Parameters();
            string sql = "SELECT * FROM PE_UserPointLog WHERE " + UserLogFilter.Build(searchType, field, keyword, incomePayOut, parameters) + " ORDER BY LogID DESC";
            List<UserPointLogInfo> list = new List<UserPointLogInfo>();
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(sql, parameters))
            {
                while (rdr.Read())
                {
                    UserPointLogInfo info = new UserPointLogInfo();
                    info.LogId = rdr.GetInt32("LogID");
                    info.UserName = rdr.GetString("UserName");
                    info.Point = rdr.GetInt32("Point");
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

        #endregion
    }
}
