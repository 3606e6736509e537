using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 扩展字段值的对象：编辑与查看时按模型的扩展字段显示
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class ExtendContentAttribute : Attribute
    {
    }
}
