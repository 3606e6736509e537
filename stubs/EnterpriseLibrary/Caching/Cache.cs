// Stand-in for the cache store of Microsoft.Practices.EnterpriseLibrary.Caching (Enterprise Library
// Caching, not served by NuGet): the members that DradeZoComponents's CustomCacheManager calls, over
// System.Runtime.Caching.
using System.Linq;
using System.Runtime.Caching;

namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    /// <summary>
    /// The items of one cache manager, kept in a MemoryCache of its own.
    /// </summary>
    public class Cache
    {
        private MemoryCache m_Items = new MemoryCache("EnterpriseLibraryCache");

        public int Count
        {
            get { return (int)m_Items.GetCount(); }
        }

        public bool Contains(string key)
        {
            return m_Items.Contains(key);
        }

        /// <summary>
        /// The item under key, or null when it is absent or has expired.
        /// </summary>
        public object GetData(string key)
        {
            return m_Items.Get(key);
        }

        public void Remove(string key)
        {
            m_Items.Remove(key);
        }

        public void Flush()
        {
            foreach (string key in m_Items.Select(item => item.Key).ToList())
            {
                m_Items.Remove(key);
            }
        }
    }
}
