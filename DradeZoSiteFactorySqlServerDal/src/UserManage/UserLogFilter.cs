using System;
using System.Data;
using DradeZo.Framework.Common;
using DradeZo.Framework.Database;

namespace DradeZo.SiteFactory.SqlServerDal.UserManage
{
    /// <summary>
    /// 会员点券记录和有效期记录的查询条件
    /// </summary>
    internal static class UserLogFilter
    {
        /// <summary>
        /// searchType 为 10 时按 field 搜索 keyword：1 会员名，2 记录日期（keyword 为日期）；
        /// incomePayOut 为 1 或 2 时只取增加（收入）或扣除（支出）的记录。返回 WHERE 之后的条件，参数加入 parameters
        /// </summary>
        public static string Build(int searchType, int field, string keyword, int incomePayOut, Parameters parameters)
        {
            string where = "1 = 1";
            if (searchType == 10 && field == 1)
            {
                where += " AND UserName = @UserName";
                parameters.AddInParameter("@UserName", DbType.String, keyword);
            }
            else if (searchType == 10 && field == 2)
            {
                DateTime day = DataConverter.CDate(keyword).Date;
                where += " AND LogTime >= @Day AND LogTime < @NextDay";
                parameters.AddInParameter("@Day", DbType.DateTime, day);
                parameters.AddInParameter("@NextDay", DbType.DateTime, day.AddDays(1));
            }
            if (incomePayOut == 1 || incomePayOut == 2)
            {
                where += " AND IncomePayOut = @IncomePayOut";
                parameters.AddInParameter("@IncomePayOut", DbType.Int32, incomePayOut);
            }
            return where;
        }
    }
}
