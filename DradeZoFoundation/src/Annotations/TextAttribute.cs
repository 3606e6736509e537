/*
 * Single-line text field built on StringAttribute; the constructor overloads set the display name
 * plus either MaxLength or MultiLines, never both.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 单行文本
    /// </summary>
    public class TextAttribute : StringAttribute
    {
        public TextAttribute()
        {
        }

        public TextAttribute(string displayName) : base(displayName)
        {
        }

        /// <summary>
        /// With [Text("名称", 50)], MaxLength is 50 and ColumnMaxLength also reads 50 unless it is
        /// set separately.
        /// </summary>
        public TextAttribute(string displayName, int maxLength) : base(displayName)
        {
            MaxLength = maxLength;
        }

        public TextAttribute(string displayName, bool multiLines) : base(displayName)
        {
            MultiLines = multiLines;
        }
        /// <summary>
        /// 是否多行
        /// </summary>
        public bool MultiLines { get; set; }
        /// <summary>
        /// 是否把全角字符转为半角
        /// </summary>
        public bool ConvertFullwidth { get; set; }
    }
}
