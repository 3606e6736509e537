using System;
using System.Collections.Generic;
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.Analytics;
using DradeZo.SiteFactory.Model.Analytics;

namespace DradeZo.SiteFactory.SqlServerDal.Analytics
{
    /// <summary>
    /// 数据访问类:Counter（在线访问者与访问量）
    /// </summary>
    public class Counter : ICounter
    {
        #region ICounter 成员

        /// <summary>
        /// 记录一次访问：清除过期的在线者，更新或加入此 IP 的在线记录，访问量加一（跨日时今日访问量从一重新计）
        /// </summary>
        public void StatOnlineAdd(StatOnlineInfo info, DateTime expireTime)
        {
            DateTime now = DateTime.Now;
            DBHelper.ExecuteSql("DELETE FROM PE_StatOnline WHERE LastTime < @ExpireTime", new Parameters("@ExpireTime", DbType.DateTime, expireTime));

            var parms = new Parameters();
            parms.AddInParameter("@UserIP", DbType.String, info.UserIP);
            parms.AddInParameter("@UserAgent", DbType.String, info.UserAgent);
            parms.AddInParameter("@UserPage", DbType.String, info.UserPage);
            parms.AddInParameter("@Now", DbType.DateTime, now);
            if (DBHelper.ExecuteNonQuerySql("UPDATE PE_StatOnline SET UserAgent=@UserAgent,UserPage=@UserPage,LastTime=@Now WHERE UserIP=@UserIP", parms) == 0)
            {
                DBHelper.ExecuteSql("INSERT INTO PE_StatOnline (UserIP,UserAgent,UserPage,OnTime,LastTime) VALUES (@UserIP,@UserAgent,@UserPage,@Now,@Now)", parms);
            }

            DBHelper.ExecuteSql("UPDATE PE_StatInfoList SET TotalView=TotalView+1,DayNum=CASE WHEN DATEDIFF(dd,LastTime,@Now)=0 THEN DayNum+1 ELSE 1 END,LastTime=@Now",
                new Parameters("@Now", DbType.DateTime, now));
        }

        /// <summary>
        /// 分页取得在线访问者，按最后访问时间倒序
        /// </summary>
        public IList<StatOnlineInfo> GetOnlineList(int startRowIndexId, int maxNumberRows, DateTime expireTime)
        {
            var list = new List<StatOnlineInfo>();
            const string strSql = "SELECT * FROM PE_StatOnline WHERE LastTime >= @ExpireTime ORDER BY LastTime DESC, UserIP";
            using (NullableDataReader rdr = DBHelper.ExecuteReaderSql(strSql, new Parameters("@ExpireTime", DbType.DateTime, expireTime)))
            {
                for (int i = 0; rdr.Read() && i < startRowIndexId + maxNumberRows; i++)
                {
                    if (i >= startRowIndexId)
                    {
                        list.Add(new StatOnlineInfo
                        {
                            UserIP = rdr.GetString("UserIP"),
                            UserAgent = rdr.GetString("UserAgent"),
                            UserPage = rdr.GetString("UserPage"),
                            OnTime = rdr.GetDateTime("OnTime"),
                            LastTime = rdr.GetDateTime("LastTime")
                        });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// 在线访问者人数
        /// </summary>
        public int GetTotalOfOnline(DateTime expireTime)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT COUNT(*) FROM PE_StatOnline WHERE LastTime >= @ExpireTime",
                new Parameters("@ExpireTime", DbType.DateTime, expireTime)));
        }

        /// <summary>
        /// 总访问量
        /// </summary>
        public int GetTotalView()
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT TotalView FROM PE_StatInfoList"));
        }

        /// <summary>
        /// 今日访问量：最后一次访问不在今天时为 0
        /// </summary>
        public int GetTodayView()
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql("SELECT CASE WHEN DATEDIFF(dd,LastTime,@Now)=0 THEN DayNum ELSE 0 END FROM PE_StatInfoList",
                new Parameters("@Now", DbType.DateTime, DateTime.Now)));
        }

        #endregion
    }
}
