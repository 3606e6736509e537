using System;

namespace DradeZo.Foundation.Mvc
{
    /// <summary>
    /// 不检查数据是否属于当前站点（ICustomSiteConstraint）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class NotSiteConstraintDataPurviewAttribute : Attribute
    {
    }
}
