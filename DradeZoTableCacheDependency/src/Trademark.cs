/*
 * Follows the same pattern for "Trademark": the factory creates the dependency by that name, and
 * Dependency() yields the AggregateCacheDependency returned to callers.
 */
using System.Web.Caching;
using DradeZo.Components.CacheDependency;
using DradeZo.IDal;
namespace DradeZo.TableCacheDependency
{
    public class Trademark:IItemCacheDependency
    {
        public System.Web.Caching.AggregateCacheDependency GetDependency()
        {
            return CacheDependencyFactory.CreateDependency("Trademark").Dependency();
        }
    }

}
