/*
 * Turns a range keyword into a local-time span that ends now.
 */
using System;

namespace DradeZo.Foundation.WebGrid
{
    /// <summary>
    /// 时间范围等筛选字符串的解析
    /// </summary>
    public class PowerStringHelper
    {
        /// <summary>
        /// 由 month 得到本月一日零点至现在的时间范围；其他值为今天零点至现在
        /// </summary>
        public TimeRange GetTimeRange(string range)
        {
            var now = DateTime.Now;
            var today = now.Date;
            // Only "month", in any case, starts at the first of the month at midnight; null or any
            // other text starts at midnight today.
            var begin = string.Equals(range, "month", StringComparison.OrdinalIgnoreCase) ? new DateTime(today.Year, today.Month, 1) : today;
            return new TimeRange { BeginTime = begin, EndTime = now };
        }
    }
}
