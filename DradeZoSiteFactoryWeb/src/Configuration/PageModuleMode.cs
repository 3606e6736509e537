using System.Web.Caching;
using System.Configuration;
using DradeZo.Framework.Components;
using DradeZo.Framework.Components.Enumerations;

namespace DradeZo.SiteFactory.Web.Configuration
{
    /// <summary>
    /// 页面模块模式
    /// </summary>
    public enum PageModuleMode
    {
        /// <summary>
        /// 包含(允许页面有权限访问)
        /// </summary>
        Include,
        /// <summary>
        /// 排除(禁止页面有权限访问)
        /// </summary>
        Exclude
    }
}
