using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 扩展内容字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExtendContentFieldAttribute : Attribute
    {
    }
}
