/*
 * Holds a begin and end time, as returned by GetTimeRange.
 */
using System;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 时间范围
    /// </summary>
    public class TimeRange
    {
        public DateTime BeginTime { get; set; }

        public DateTime EndTime { get; set; }
    }
}
