using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 修改数据的操作：记录操作日志
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class ModifyActionAttribute : Attribute
    {
    }
}
