using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 微信小程序会员授权（不要求已绑定会员）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class WeixinMiniProgramUserCommonAuthorizeAttribute : Attribute
    {
    }
}
