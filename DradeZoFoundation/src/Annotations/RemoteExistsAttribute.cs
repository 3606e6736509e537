using System;

namespace DradeZo.Foundation.Annotations
{
    /// <summary>
    /// 保存前远程检查值是否已存在
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class RemoteExistsAttribute : Attribute
    {
        public RemoteExistsAttribute()
        {
        }

        /// <param name="action">检查的操作，空时为控制器的 Exists</param>
        public RemoteExistsAttribute(string action)
        {
            Action = action;
        }

        /// <summary>
        /// 检查的操作
        /// </summary>
        public string Action { get; set; }
        /// <summary>
        /// 已存在时的提示
        /// </summary>
        public string ErrorMessage { get; set; }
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
