using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 微信小程序会员授权
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class WeixinMiniProgramUserAuthorizeAttribute : Attribute
    {
    }
}
