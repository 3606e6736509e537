using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 接口调用授权：请求须带有效的访问令牌
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class WebApiAuthorizeAttribute : Attribute
    {
    }
}
