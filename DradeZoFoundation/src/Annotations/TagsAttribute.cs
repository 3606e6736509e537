/*
 * Marks a tags field; only the display name passes to BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 标签
    /// </summary>
    public class TagsAttribute : BaseAttribute
    {
        public TagsAttribute(string displayName) : base(displayName)
        {
        }
    }
}
