using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 表格展开列
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class GridExpandColumnAttribute : Attribute
    {
    }
}
