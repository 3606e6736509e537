/*
 * Unit for a service term: 0 year, 1 month, 2 day.
 */
namespace DradeZo.SiteFactory.Enumerations
{
    /// <summary>
    /// 服务期限的单位
    /// </summary>
    public enum ServiceTermUnit
    {
        Year = 0,
        Month = 1,
        Day = 2
    }
}
