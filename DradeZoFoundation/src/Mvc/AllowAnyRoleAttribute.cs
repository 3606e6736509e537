using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 任何已登录的管理员都可执行，不检查操作权限
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AllowAnyRoleAttribute : Attribute
    {
    }
}
