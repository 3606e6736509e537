// Stand-in for the expiration contract of Microsoft.Practices.EnterpriseLibrary.Caching
// (Enterprise Library Caching, not served by NuGet): the members that DradeZoComponents and DradeZoCacheFactory implement and
// call.
namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    /// <summary>
    /// A rule that decides when a cached item has expired.
    /// </summary>
    public interface ICacheItemExpiration
    {
        bool HasExpired();

        void Initialize(CacheItem owningCacheItem);

        void Notify();
    }

    /// <summary>
    /// A cached item, handed to its expirations.
    /// </summary>
    public class CacheItem
    {
    }
}
