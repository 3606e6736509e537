using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 不导入
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExcludeImportAttribute : Attribute
    {
    }
}
