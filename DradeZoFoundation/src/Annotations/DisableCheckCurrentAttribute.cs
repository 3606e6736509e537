using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 不检查当前值
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class DisableCheckCurrentAttribute : Attribute
    {
    }
}
