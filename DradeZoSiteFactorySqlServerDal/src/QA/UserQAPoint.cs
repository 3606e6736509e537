/*
 * Adds a signed point delta to the QAPoint column of PE_Users rows with Status 0. Rows are chosen
 * by a comma-separated user ID list, a registration-date range, a group ID list, or no filter at
 * all. Each public method builds its UPDATE text and passes it to AddQAPoint, which binds @QAPoint
 * and runs the statement through DBHelper. The date-range method first fills its own Parameters
 * with the range bounds.
 */
using System;
using DradeZo.SiteFactory.IDal.QA;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.QA
{
    public class UserQAPoint : IUserQAPoint
    {
        /// <summary>
        /// 增减指定会员的QA积分(可以指定一个或多个会员,多个会员用逗号隔开)
        /// </summary>
        /// <param name="toUserIdList">会员ID列表</param>
        /// <param name="userQAPoint">积分数(正为加 负为减)</param>
        /// <returns>布尔值</returns>
        public Boolean AddQAPointForUsers(String toUserIdList, Int32 userQAPoint)
        {
            // The ID list goes through DBHelper.ToValidId and is then formatted into the IN
            // clause, while the delta stays a bound parameter. isnull treats a NULL balance as 0,
            // so adding 5 to a NULL QAPoint stores 5, and adding -3 to 10 stores 7.
            var strSql =
                String.Format(
                    "UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0 AND UserId IN ({0})",
                    DBHelper.ToValidId(toUserIdList));
            return AddQAPoint(strSql, userQAPoint);
        }

        /// <summary>
        /// 增减指定起始--结束注册日期的会员的QA积分
        /// </summary>
        /// <param name="startDate">起始注册日期</param>
        /// <param name="endDate">结束注册日期</param>
        /// <param name="userQAPoint">积分数(正为加 负为减)</param>
        /// <returns>布尔值</returns>
        public Boolean AddQAPointForRegDate(DateTime startDate, DateTime endDate, Int32 userQAPoint)
        {
            // Both bounds are inclusive and compared as full DateTime values, so an endDate at
            // midnight leaves out users registered later that same day.
            var strSql =
                "UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0 AND RegTime >= @StartDate AND RegTime <= @EndDate";
            var parameters = new Parameters();
            parameters.AddInParameter("@StartDate", System.Data.DbType.DateTime, startDate);
            parameters.AddInParameter("@EndDate", System.Data.DbType.DateTime, endDate);
            return AddQAPoint(strSql, userQAPoint, parameters);
        }

        /// <summary>
        /// 增减指定会员组中的会员的QA积分
        /// </summary>
        /// <param name="groupListId">会员组列表</param>
        /// <param name="userQAPoint">积分数(正为加 负为减)</param>
        /// <returns>布尔值</returns>
        public Boolean AddQAPointForGroups(String groupListId, Int32 userQAPoint)
        {
            // This is the same pattern as the user ID variant, but it filters on GroupId instead
            // of UserId.
            var strSql =
                String.Format(
                    "UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0 AND GroupId IN ({0})",
                    DBHelper.ToValidId(groupListId));
            return AddQAPoint(strSql, userQAPoint);
        }

        /// <summary>
        /// 增减所有会员的QA积分
        /// </summary>
        /// <param name="userQAPoint">积分数(正为加 负为减)</param>
        /// <returns>布尔值</returns>
        public Boolean AddQAPointForAll(Int32 userQAPoint)
        {
            var strSql = "UPDATE PE_Users SET QAPoint = isnull(QAPoint,0) + @QAPoint WHERE Status = 0";
            return AddQAPoint(strSql, userQAPoint);
        }

        /// <summary>
        /// 会员数据库层方法
        /// </summary>
        /// <param name="strSql">数据库可执行语句</param>
        /// <param name="userQAPoint">QA积分数</param>
        /// <returns></returns>
        private static Boolean AddQAPoint(String strSql, Int32 userQAPoint)
        {
            // Passes an empty Parameters so that @QAPoint is the only bound value.
            return AddQAPoint(strSql, userQAPoint, new Parameters());
        }

        private static Boolean AddQAPoint(String strSql, Int32 userQAPoint, Parameters parameters)
        {
            // @QAPoint is appended after any caller-supplied parameters, such as the date bounds.
            // The execute result is discarded, so true is returned whenever no exception
            // propagates, even when no row matched.
            parameters.AddInParameter("@QAPoint", System.Data.DbType.Int32, userQAPoint);
            DBHelper.ExecuteNonQuerySql(strSql, parameters);
            return true;
        }
    }
}
