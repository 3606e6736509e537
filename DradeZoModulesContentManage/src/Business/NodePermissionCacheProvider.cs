/*
 * Rebuilds node permission caches for every site. Init loads all sites through SiteService and
 * calls NodeLogic.SetNodePermissionCaches once per site id.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Modules.Common.Services;
using DradeZo.Modules.ContentManage.Admin.BusinessLogic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Business
{
    public class NodePermissionCacheProvider : IInjectedService
    {
        private readonly SiteService siteService;
        private readonly NodeLogic nodeLogic;

        public NodePermissionCacheProvider(
            SiteService siteService,
            NodeLogic nodeLogic)
        {
            this.siteService = siteService;
            this.nodeLogic = nodeLogic;

        }

        /// <summary>
        /// 初始化
        /// </summary>
        public void Init()
        {
            var sites = siteService.GetAll();

            // A null or empty site list makes Init a no-op.
            if (sites?.Any() == true)
            {
                foreach (var item in sites)
                {
                    nodeLogic.SetNodePermissionCaches(item.SiteId);
                }
            }
        }
    }
}
