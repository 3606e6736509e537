/*
 * Cached read service for Site entities, built on CachedBaseService over CommonDbContext.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Services
{
    /// <summary>
    /// 站点（前台）
    /// </summary>
    public class SiteService : CachedBaseService<Site, CommonDbContext>
    {
        public SiteService(GenericCachedRepository<Site, CommonDbContext> repository, IPowerCache powerCache) : base(repository, powerCache)
        {
        }

        /// <summary>
        /// 启用的站点，按排序
        /// </summary>
        public List<Site> GetSiteList()
        {
            // Disabled sites are filtered out before sorting by Order.
            return GetMany(s => s.Enable).OrderBy(s => s.Order).ToList();
        }

        /// <summary>
        /// 默认站点（Id 为 1 的站点，没有时为 Id 最小的站点）
        /// </summary>
        public Site GetSiteByDefaultSiteId()
        {
            // Tries Id 1 first, then the lowest SiteId among all sites with no Enable filter; the
            // result is null only when no site is found.
            return GetEntity(1) ?? GetAll().OrderBy(s => s.SiteId).FirstOrDefault();
        }
    }
}
