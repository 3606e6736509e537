/*
 * Runs site-wide queries: one returns a one-row DataSet of counts and PE_StatInfoList figures, and
 * the other runs given SQL and converts its scalar to an int.
 */
using System.Data;
using DradeZo.Framework.Database;
using DradeZo.SiteFactory.IDal.SiteGroup;

namespace DradeZo.SiteFactory.SqlServerDal.SiteGroup
{
    public class SiteGroup : ISiteGroup
    {
        public DataSet GetSummaryStatInfo()
        {
            // Each PE_StatInfoList subquery must yield at most one row, or SQL Server raises an
            // error.
            string sql = "select UsersCount=(select count(*) from pe_users),ArticleCount=(select count(*) from PE_CommonModel),TodayHitCount=(select DayNum from PE_StatInfoList),TotalView=(select TotalView from PE_StatInfoList)";
            return
                DBHelper.ExecuteDataSet(CommandType.Text, sql, null);
        }

        public int ExecuteSqlToInt(string sql)
        {
            return DBHelper.ObjectToInt32(DBHelper.ExecuteScalarSql(sql));
        }
    }
}
