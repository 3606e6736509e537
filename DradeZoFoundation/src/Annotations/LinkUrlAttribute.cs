/*
 * Describes a link field. Constructors set the display name, a maximum length, or a named link
 * picker with its parameters. Anything not passed keeps its default: MaxLength 0, and PickerName
 * and PickerParameters null.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 链接地址
    /// </summary>
    public class LinkUrlAttribute : BaseAttribute
    {
        public LinkUrlAttribute()
        {
        }

        public LinkUrlAttribute(string displayName) : base(displayName)
        {
        }
        public LinkUrlAttribute(string displayName, int maxLength) : base(displayName)
        {
            MaxLength = maxLength;
        }
        /// <summary>
        /// pickerName 为链接选择器的名称，pickerParameters 为其参数
        /// </summary>
        public LinkUrlAttribute(string displayName, string pickerName, string pickerParameters = "", int maxLength = 0) : base(displayName)
        {
            // A string second argument picks this constructor, as in ("Link", "picker"), while an
            // int such as 200 picks the MaxLength-only one.
            PickerName = pickerName;
            // Here an omitted value becomes an empty string, not the null that the other
            // constructors leave.
            PickerParameters = pickerParameters;
            MaxLength = maxLength;
        }
        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLength { get; set; }
        /// <summary>
        /// 链接选择器的名称
        /// </summary>
        public string PickerName { get; set; }
        /// <summary>
        /// 链接选择器的参数
        /// </summary>
        public string PickerParameters { get; set; }
    }
}
