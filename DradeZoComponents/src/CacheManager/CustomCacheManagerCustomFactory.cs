/*
 * Factory type named by the CustomFactory attribute on CustomCacheManager, which the Enterprise
 * Library object builder looks up to build that manager; its static constructor calls
 * DradeZoSecurity.Startup.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Instrumentation;
using DradeZo.Common;

namespace DradeZo.Components.CacheManager
{
    /// <summary>
    /// 创建自定义CacheManager工厂
    /// </summary>
    public class CustomCacheManagerCustomFactory : ICustomFactory
    {
        static CustomCacheManagerCustomFactory()
        {
            DradeZoSecurity.Startup();
        }

        public CustomCacheManagerCustomFactory()
        {
        }
    }
}
