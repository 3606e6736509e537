/*
 * Lists the chart kinds, each with a fixed numeric value.
 */
namespace DradeZo.Foundation.WebChart
{
    /// <summary>
    /// 图表类型
    /// </summary>
    public enum ChartType
    {
        Line = 0,
        Bar = 1,
        HorizontalBar = 2,
        MultiBar = 3,
        Pie = 4
    }
}
