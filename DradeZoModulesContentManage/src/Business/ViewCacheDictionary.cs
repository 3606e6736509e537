/*
 * Keeps, for each node id, the set of static cache names that depend on that node. AppendCache
 * records one name against several nodes without duplicating it. GetCacheNameByNodeIds returns the
 * merged names for the given nodes and also forgets those nodes. GetAllCacheNames merges every
 * list without removing anything, and Clear drops all entries.
 */
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business
{
    /// <summary>
    /// 视图编译自定义类 耦合程度较高
    /// </summary>
    internal class ViewCacheDictionary
    {
        /// <summary>
        /// key:nodeId 
        /// value：cacheUrl集合
        /// </summary>
        private readonly IDictionary<int, List<string>> caches;

        public ViewCacheDictionary()
        {
            caches = new Dictionary<int, List<string>>();
        }

        /// <summary>
        /// 记录节点关联静态缓存
        /// </summary>
        /// <param name="nodeIds">节点id集合</param>
        /// <param name="cacheName">静态缓存别名</param>
        public void AppendCache(IEnumerable<int> nodeIds, string cacheName)
        {
            // A node id repeated in nodeIds is harmless, because on the second pass the name is
            // already in that node's list and is not added again.
            foreach (var nodeId in nodeIds)
            {
                List<string> caches;
                //新增缓存
                if (!this.caches.ContainsKey(nodeId))
                {
                    caches = new List<string> { cacheName };
                    this.caches.Add(nodeId, caches);
                }
                else
                {
                    this.caches.TryGetValue(nodeId, out caches);
                    caches = caches ?? new List<string>();
                    if (!caches.Contains(cacheName))
                    {
                        //将不存在与当前集合的静态别名添加到集合中
                        caches.Add(cacheName);
                    }
                }
            }
        }
        /// <summary>
        /// 获取所有缓存别名
        /// </summary>
        public IEnumerable<string> GetAllCacheNames()
        {
            var names = new List<string>();
            foreach (var key in caches.Keys)
            {
                caches.TryGetValue(key, out List<string> list);
                if (list != null && list.Any())
                {
                    // Union already removes duplicates, so lists [a,b] and [b,c] give [a,b,c]. The
                    // Distinct on return changes nothing further.
                    names = names.Union(list).ToList();
                }
            }
            return names.Distinct();
        }

        public void Clear()
        {
            caches.Clear();
        }

        public List<string> GetCacheNameByNodeIds(IEnumerable<int> nodeIds)
        {
            var names = new List<string>();
            foreach (var nodeId in nodeIds)
            {
                 caches.TryGetValue(nodeId, out  List<string> list);
                if (list != null && list.Any())
                {
                    names = names.Union(list).ToList();
                }
                // Each requested node's entry is removed once it has been read. Calling again with
                // the same ids returns an empty list until AppendCache records those nodes again.
                caches.Remove(nodeId);
            }
            return names.Distinct().ToList();
        }
    }
}
