using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 标记由容器与请求共同提供的操作参数
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public class IoCParameterAttribute : Attribute
    {
    }
}
