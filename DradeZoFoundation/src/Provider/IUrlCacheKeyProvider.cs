using System.Collections.Generic;

namespace DradeZo.Foundation.Provider
{
    /// <summary>
    /// 前台页面的文件缓存
    /// </summary>
    public interface IUrlCacheKeyProvider
    {
        /// <summary>
        /// 清除地址的页面缓存（siteId 为 0 时为当前站点）
        /// </summary>
        void ClearFileCache(string url, int siteId = 0);

        /// <summary>
        /// 清除多个地址的页面缓存（siteId 为 0 时为当前站点）
        /// </summary>
        void ClearFileCache(List<string> urls, int siteId = 0);

        /// <summary>
        /// 站点的缓存目录换名（其中的缓存随之失效）
        /// </summary>
        void RenameSiteFolder(int siteId);

        void RenameAllSiteFolder();
    }
}
