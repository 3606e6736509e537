using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 受字段权限控制
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PermissionFieldAttribute : Attribute
    {
    }
}
