/*
 * Describes a drop-down that also accepts typed text. Items holds the choices as JSON text and
 * MaxLength gives the maximum length. Constructors fill these in order, and anything omitted stays
 * null or 0.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 可输入的下拉框
    /// </summary>
    public class ComboBoxAttribute : BaseAttribute
    {
        public ComboBoxAttribute(string displayName) : base(displayName)
        {
        }

        public ComboBoxAttribute(string displayName, string items) : base(displayName)
        {
            Items = items;
        }

        public ComboBoxAttribute(string displayName, string items, int maxLength) : base(displayName)
        {
            Items = items;
            MaxLength = maxLength;
        }

        /// <summary>
        /// 选项（JSON：值与文字）
        /// </summary>
        public string Items { get; set; }
        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLength { get; set; }
    }
}
