/*
 * Marks a complex-type property; it adds no settings beyond BaseAttribute.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 复杂类型
    /// </summary>
    public class ComplexAttribute : BaseAttribute
    {
        public ComplexAttribute(string displayName) : base(displayName)
        {
        }
    }
}
