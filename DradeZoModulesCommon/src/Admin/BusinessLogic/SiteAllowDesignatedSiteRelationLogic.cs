/*
 * Gives cached access to SiteAllowDesignatedSiteRelation rows and adds a method for inserting many
 * of them at once.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 站点允许推送的指定站点（接口）
    /// </summary>
    public class SiteAllowDesignatedSiteRelationLogic : CachedBaseLogic<SiteAllowDesignatedSiteRelation, GenericCachedRepository<SiteAllowDesignatedSiteRelation, CommonDbContext>>
    {
        /// <summary>
        /// Requires the cached generic repository bound to CommonDbContext.
        /// </summary>
        public SiteAllowDesignatedSiteRelationLogic(GenericCachedRepository<SiteAllowDesignatedSiteRelation, CommonDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 一次添加多条
        /// </summary>
        public void BatchCreate(List<SiteAllowDesignatedSiteRelation> relations)
        {
            // The list is handed unchanged to the inherited BatchAdd.
            BatchAdd(relations);
        }
    }
}
