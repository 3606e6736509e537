using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 是否验证提交的内容中的危险字符（HTML）
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ValidateInputAttribute : Attribute
    {
        public ValidateInputAttribute(bool enableValidation)
        {
            EnableValidation = enableValidation;
        }

        public bool EnableValidation { get; set; }
    }
}
