using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 需要会员登录
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class UserLoginAuthenticationAttribute : Attribute
    {
    }
}
