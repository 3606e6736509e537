/*
 * Returns the administrators of the current site by asking the site provider for that site's admin
 * ids, then resolving those ids to administrator objects through the manager provider.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Principal;
using DradeZo.Foundation.Web;
using System.Collections.Generic;
using System.Linq;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class ManagerExtension:IInjectedService
    {
        private readonly IManagerProvider managerProvider;
        private readonly ISiteProvider siteProvider;
        public ManagerExtension(IManagerProvider managerProvider, ISiteProvider siteProvider)
        {
            this.managerProvider = managerProvider;
            this.siteProvider = siteProvider;
        }
        /// <summary>
        /// 获取当前站点的管理员
        /// </summary>
        /// <returns></returns>
        public IEnumerable<IAdministrator> GetCurrentSiteAdministrators()
        {
            // Relies on SiteContext.Current, so an active site context is required; the id
            // sequence is materialized before it is passed on as an array.
            int siteId = SiteContext.Current.SiteId;
            var adminIdList = siteProvider.GetAdminIds(siteId).ToList();
            return managerProvider.GetAdministratorByAdminIds(adminIdList.ToArray());
        }
    }
}
