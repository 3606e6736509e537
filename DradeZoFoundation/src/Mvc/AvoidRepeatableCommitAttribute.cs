using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 防止重复提交
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class AvoidRepeatableCommitAttribute : Attribute
    {
    }
}
