using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 检查参数所指的数据是否属于当前站点
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public class SiteConstraintDataPurviewAttribute : Attribute
    {
    }
}
