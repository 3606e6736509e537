/*
 * Marks a color field; it adds no settings beyond BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 颜色
    /// </summary>
    public class ColorAttribute : BaseAttribute
    {
        public ColorAttribute(string displayName) : base(displayName)
        {
        }
    }
}
