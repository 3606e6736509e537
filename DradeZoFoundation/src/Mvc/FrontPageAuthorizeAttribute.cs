using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 前台页面的访问授权（按站点的前台访问方式）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class FrontPageAuthorizeAttribute : Attribute
    {
    }
}
