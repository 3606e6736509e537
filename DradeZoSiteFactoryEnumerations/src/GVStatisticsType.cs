/*
 * Time unit for government statistics: ByYear is 0 and ByMonth is 1.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 政务统计的时间单位
    /// </summary>
    public enum GVStatisticsType
    {
        ByYear = 0,
        ByMonth = 1
    }
}
