/*
 * Describes multi-line text on top of StringAttribute; the second constructor sets the inherited
 * MaxLength. Height stays 0 and ConvertFullwidth stays false unless they are given as named
 * arguments.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 多行文本
    /// </summary>
    public class MultilineTextAttribute : StringAttribute
    {
        public MultilineTextAttribute(string displayName) : base(displayName)
        {
        }

        public MultilineTextAttribute(string displayName, int maxLength) : base(displayName)
        {
            MaxLength = maxLength;
        }
        /// <summary>
        /// 高度
        /// </summary>
        public int Height { get; set; }
        /// <summary>
        /// 是否把全角字符转为半角
        /// </summary>
        public bool ConvertFullwidth { get; set; }
    }
}
