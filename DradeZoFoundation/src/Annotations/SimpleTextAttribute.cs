/*
 * Marks a simple text field; it inherits MaxLength and ColumnMaxLength from StringAttribute
 * unchanged.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 简单文本
    /// </summary>
    public class SimpleTextAttribute : StringAttribute
    {
        public SimpleTextAttribute(string displayName) : base(displayName)
        {
        }
    }
}
