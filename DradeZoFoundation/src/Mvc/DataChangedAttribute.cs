using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 操作修改了数据：执行后调用控制器的 OnDataChangedActionExecuted
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class DataChangedAttribute : Attribute
    {
    }
}
