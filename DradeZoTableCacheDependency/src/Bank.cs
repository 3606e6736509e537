/*
 * Builds the cache dependency for the "Bank" key through CacheDependencyFactory and hands it back
 * as an AggregateCacheDependency.
 */
using System.Web;
using System.Web.Caching;
using DradeZo.Components.CacheDependency;
using DradeZo.IDal;
namespace DradeZo.TableCacheDependency
{
   public class Bank : IItemCacheDependency
   {
       public AggregateCacheDependency GetDependency()
       {
           return CacheDependencyFactory.CreateDependency("Bank").Dependency();
       }
   }
}
