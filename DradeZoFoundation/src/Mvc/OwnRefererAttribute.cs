using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 只接受来自本站页面（Referer 与请求同域）的请求
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class OwnRefererAttribute : Attribute
    {
    }
}
