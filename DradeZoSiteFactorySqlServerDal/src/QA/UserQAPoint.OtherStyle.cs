/*
 * Adds a signed integer amount to the QAPoint column of PE_Users rows whose Status is 0, choosing
 * rows by a user id list, a registration-time range, a group id list, or no further filter. The
 * two list methods splice the output of DBHelper.ToValidId into an IN clause, while the amount and
 * the dates go in as parameters. Three methods hand their SQL to the shared AddQAPoint helper; the
 * date method builds its own parameter set. Every method returns true once the update call
 * returns, whatever number of rows it changed.
 */
using System;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;

using DradeZo.SiteFactory.IDal.QA;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    /// <summary>
    /// 用户积分信息数据访问类。
    /// </summary>
    public class UserQAPoint : IUserQAPoint
    {
        /// <summary>
        /// 用户积分信息数据访问类构造函数。
        /// </summary>
        public UserQAPoint()
        {
        }

        /// <summary>
        /// 为指定用户加积分。
        /// </summary>
        public bool AddQAPointForUsers(string toUserIdList, int userQAPoint)
        {
            // isnull turns a NULL balance into 0 before adding, so a user with no points and an
            // amount of 5 ends with 5 rather than NULL.
            string strSql =
                string.Format("UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0 AND UserId IN ({0})", DBHelper.ToValidId(toUserIdList));
            return AddQAPoint(strSql, userQAPoint);
        }

        /// <summary>
        /// 为指定注册时间内的用户加积分。
        /// </summary>
        public bool AddQAPointForRegDate(DateTime startDate, DateTime endDate, int userQAPoint)
        {
            // Both bounds are inclusive, so a user registered exactly at endDate is included.
            string strSql =
                "UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0 AND RegTime >= @StartDate AND RegTime <= @EndDate";
            var parms = new Parameters("@QAPoint", DbType.Int32, userQAPoint);
            parms.AddInParameter("@StartDate", DbType.DateTime, startDate);
            parms.AddInParameter("@EndDate", DbType.DateTime, endDate);
            DBHelper.ExecuteNonQuerySql(strSql, parms);
            return true;
        }

        /// <summary>
        /// 为指定用户组内的用户加积分。
        /// </summary>
        public bool AddQAPointForGroups(string groupListId, int userQAPoint)
        {
            string strSql =
                string.Format("UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0 AND GroupId IN ({0})", DBHelper.ToValidId(groupListId));
            return AddQAPoint(strSql, userQAPoint);
        }

        /// <summary>
        /// 为全部用户加积分。
        /// </summary>
        public bool AddQAPointForAll(int userQAPoint)
        {
            string strSql =
                "UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0";
            return AddQAPoint(strSql, userQAPoint);
        }

        private static bool AddQAPoint(string strSql, int userQAPoint)
        {
            var parms = new Parameters("@QAPoint", DbType.Int32, userQAPoint);
            DBHelper.ExecuteNonQuerySql(strSql, parms);
            return true;
        }
    }
}
