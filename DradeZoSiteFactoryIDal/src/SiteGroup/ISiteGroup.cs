using System.Data;

namespace DradeZo.SiteFactory.IDal.SiteGroup
{
    /// <summary>
    /// 站群数据访问接口
    /// </summary>
    public interface ISiteGroup
    {
        /// <summary>
        /// 站点的汇总统计：一行，列 UsersCount、ArticleCount、TodayHitCount、TotalView
        /// </summary>
        DataSet GetSummaryStatInfo();

        /// <summary>
        /// 执行查询语句，返回第一行第一列的整数值
        /// </summary>
        int ExecuteSqlToInt(string sql);
    }
}
