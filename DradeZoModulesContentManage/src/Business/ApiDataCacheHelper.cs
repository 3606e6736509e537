/*
 * Holds the prefix used by API cache keys, such as ApiContentCacheAttribute's.
 */
namespace DradeZo.Modules.ContentManage.Business
{
    public class ApiDataCacheHelper
    {
        public const string CacheKey = "PowerCache::Api::";
    }
}
