/*
 * Marks a field filled with the current time; it only carries a display name.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 当前时间（保存时自动取值）
    /// </summary>
    public class CurrentDateTimeAttribute : BaseAttribute
    {
        public CurrentDateTimeAttribute(string displayName) : base(displayName)
        {
        }
    }
}
