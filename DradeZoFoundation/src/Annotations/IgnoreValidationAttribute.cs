using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 保存时不验证
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class IgnoreValidationAttribute : Attribute
    {
    }
}
