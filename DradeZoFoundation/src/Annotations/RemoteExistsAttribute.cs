using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 保存前远程检查值是否已存在
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RemoteExistsAttribute : Attribute
    {
        /// <summary>
        /// 同时提交检查的字段
        /// </summary>
        public string OtherProperty { get; set; }
        /// <summary>
        /// 只读时是否检查
        /// </summary>
        public bool IsValidOnReadonly { get; set; }
    }
}
