/*
 * Marks a property as the caller module name; it adds nothing beyond BaseAttribute's settings.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 调用模块名称
    /// </summary>
    public class CallerModuleNameAttribute : BaseAttribute
    {
        public CallerModuleNameAttribute(string displayName) : base(displayName)
        {
        }
    }
}
