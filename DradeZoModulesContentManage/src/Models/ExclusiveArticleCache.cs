/*
 * A request-filtering cache entry that ties a cached item to one content record and its node,
 * through ContentId and NodeId.
 */
using DradeZo.Foundation.RequestFiltering;

namespace DradeZo.Modules.ContentManage.Models
{
    public class ExclusiveArticleCache : RequestFilteringCacheModel
    {

        public int ContentId { get; set; }

        public int NodeId { get; set; }
    }
}
