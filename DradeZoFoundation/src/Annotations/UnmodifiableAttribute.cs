using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 修改时不更新此字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class UnmodifiableAttribute : Attribute
    {
    }
}
