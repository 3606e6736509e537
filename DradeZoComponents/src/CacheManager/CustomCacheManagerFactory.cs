/*
 * Locates CustomCacheManager instances by name through the Enterprise Library
 * LocatorNameTypeFactoryBase, reading their settings from the configuration source handed to the
 * public constructor; the protected parameterless constructor is left for subclasses, and the
 * static constructor calls DradeZoSecurity.Startup before first use.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.Instrumentation;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Common.Instrumentation;
using Microsoft.Practices.EnterpriseLibrary.Common.Utility;

using DradeZo.Common;
namespace DradeZo.Components.CacheManager
{
    /// <summary>
    /// 自定义CacheManager工厂
    /// </summary>
   public class CustomCacheManagerFactory : LocatorNameTypeFactoryBase<CustomCacheManager>
   {
       static CustomCacheManagerFactory()
       {
           DradeZoSecurity.Startup();
       }

      protected CustomCacheManagerFactory()
      {
      }

      public CustomCacheManagerFactory(IConfigurationSource configurationSource)
         : base(configurationSource)
      {
      }
   }
}
