/*
 * Expires cached front-end page output at several scopes: everything, a site, a node, a single
 * content item, or one page level within a site or node.
 */
using DradeZo.Foundation.Utilities;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 前台页面输出缓存的过期
    /// </summary>
    public interface IDataBaseOutputCacheProvider
    {
        /// <summary>
        /// 全部过期
        /// </summary>
        void AllCacheExpiration();

        void CacheExpirationBySiteId(int siteId);

        void CacheExpirationByNodeId(int nodeId);

        void CacheExpirationByNodeIdAndContentId(int nodeId, int contentId);

        /// <summary>
        /// Takes the site id as well as the node and content ids, unlike the two-id overload above.
        /// </summary>
        void CacheExpirationBySiteIdAndNodeIdAndContentId(int siteId, int nodeId, int contentId);

        /// <summary>
        /// 站点中某级页面的缓存过期
        /// </summary>
        void CacheExpirationByPageLevelAndSiteId(PageLevel pageLevel, int siteId);

        /// <summary>
        /// 节点中某级页面的缓存过期
        /// </summary>
        void CacheExpirationByPageLevelAndNodeId(PageLevel pageLevel, int nodeId);
    }
}
