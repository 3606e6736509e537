/*
 * Describes an integer field with a range, default, unit and description. MinValue and MaxValue
 * start at int.MinValue and int.MaxValue, so the field is unbounded unless the three-argument
 * constructor or named arguments narrow the range.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 整数
    /// </summary>
    public class IntegerAttribute : BaseAttribute
    {
        public IntegerAttribute()
        {
        }

        public IntegerAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// For example, ("Age", 0, 150) limits the value to the range 0 through 150.
        /// </summary>
        public IntegerAttribute(string displayName, int minValue, int maxValue) : base(displayName)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        /// <summary>
        /// 最小值
        /// </summary>
        public int MinValue { get; set; } = int.MinValue;
        /// <summary>
        /// 最大值
        /// </summary>
        public int MaxValue { get; set; } = int.MaxValue;
        /// <summary>
        /// 默认值
        /// </summary>
        public string DefaultValue { get; set; }
        /// <summary>
        /// 单位
        /// </summary>
        public string Unit { get; set; }
        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
    }
}
