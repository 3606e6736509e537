using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 不导出
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExcludeExportAttribute : Attribute
    {
    }
}
