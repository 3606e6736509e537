using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 不记录操作日志
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ExcludeActionLogAttribute : Attribute
    {
    }
}
