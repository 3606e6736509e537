/*
 * Marks the key property. Both constructors set ShowForEdit to false, overriding BaseAttribute's
 * true, so the key is not shown when editing.
 */
using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 主键字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class IdAttribute : BaseAttribute
    {
        public IdAttribute()
        {
            ShowForEdit = false;
        }

        public IdAttribute(string displayName) : base(displayName)
        {
            ShowForEdit = false;
        }
    }
}
