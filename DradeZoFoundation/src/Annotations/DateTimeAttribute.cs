/*
 * Describes a date-time field. DefaultValue is text rather than a DateTime, so it can name a value
 * such as Now. The parameterless constructor leaves DisplayName null.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 日期时间
    /// </summary>
    public class DateTimeAttribute : BaseAttribute
    {
        public DateTimeAttribute()
        {
        }

        public DateTimeAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 默认值（Now 为当前时间）
        /// </summary>
        public string DefaultValue { get; set; }
    }
}
