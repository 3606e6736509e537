/*
 * Builds the Enterprise Library ExpirationTask for the given cache operations and instrumentation
 * provider; the method is virtual so a subclass can return another task.
 */
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Microsoft.Practices.EnterpriseLibrary.Caching.Instrumentation;
namespace DradeZo.Components.CacheManager
{
   internal class CacheManagerFactoryHelper
   {
       static CacheManagerFactoryHelper()
       {
           DradeZoSecurity.Startup();
       }

      protected internal virtual ExpirationTask CreateExpirationTask(ICacheOperations cacheOperations
         , CachingInstrumentationProvider instrumentationProvider)
      {
         return new ExpirationTask(cacheOperations, instrumentationProvider);
      }
   }
}
