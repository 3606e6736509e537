/*
 * Attaches tooltip text to a property, at most once per property; the constructor stores the text
 * as given, null included.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 字段的提示文字
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ToolTipAttribute : Attribute
    {
        public ToolTipAttribute(string text)
        {
            Text = text;
        }

        /// <summary>
        /// 提示文字
        /// </summary>
        public string Text { get; set; }
    }
}
