/*
 * Describes a date field whose DefaultValue is stored as text. BirthDayAttribute derives from it.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 日期
    /// </summary>
    public class DateAttribute : BaseAttribute
    {
        public DateAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; }
    }
}
