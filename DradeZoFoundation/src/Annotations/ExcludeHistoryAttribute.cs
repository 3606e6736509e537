using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 不记入历史版本比较
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExcludeHistoryAttribute : Attribute
    {
    }
}
