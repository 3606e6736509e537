// Stand-in for the background expiration types of Microsoft.Practices.EnterpriseLibrary.Caching
// (Enterprise Library Caching, not served by NuGet) that DradeZoComponents's cache manager names: the
// constructor that DradeZoComponents calls, and the types that its fields hold.
using Microsoft.Practices.EnterpriseLibrary.Caching.Instrumentation;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    /// <summary>
    /// The operations an expiration pass performs on a cache.
    /// </summary>
    public interface ICacheOperations
    {
    }

    /// <summary>
    /// An expiration pass over the given cache operations.
    /// </summary>
    public class ExpirationTask
    {
        private readonly ICacheOperations m_CacheOperations;
        private readonly CachingInstrumentationProvider m_InstrumentationProvider;

        public ExpirationTask(ICacheOperations cacheOperations, CachingInstrumentationProvider instrumentationProvider)
        {
            m_CacheOperations = cacheOperations;
            m_InstrumentationProvider = instrumentationProvider;
        }
    }

    /// <summary>
    /// Runs a cache manager's expiration passes in the background.
    /// </summary>
    public class BackgroundScheduler
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    /// <summary>
    /// The timer that starts the expiration passes.
    /// </summary>
    public class ExpirationPollTimer
    {
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Instrumentation
{
    /// <summary>
    /// Receives the cache's instrumentation events.
    /// </summary>
    public class CachingInstrumentationProvider
    {
    }
}
