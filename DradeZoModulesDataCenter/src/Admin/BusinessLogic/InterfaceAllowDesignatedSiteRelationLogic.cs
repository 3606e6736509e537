/*
 * Gives cached access to the designated sites or nodes that a data exchange interface may push to.
 * It adds a batch-insert entry point on top of the inherited operations.
 */
using System.Collections.Generic;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 数据交换接口允许推送的指定站点（节点）
    /// </summary>
    public class InterfaceAllowDesignatedSiteRelationLogic : CachedBaseLogic<InterfaceAllowDesignatedSiteRelation, GenericCachedRepository<InterfaceAllowDesignatedSiteRelation, DataCenterDbContext>>
    {
        public InterfaceAllowDesignatedSiteRelationLogic(GenericCachedRepository<InterfaceAllowDesignatedSiteRelation, DataCenterDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 一次添加多条
        /// </summary>
        public void BatchCreate(List<InterfaceAllowDesignatedSiteRelation> relations)
        {
            // Hands the whole list to the inherited BatchAdd in one call, instead of adding the
            // relations one at a time.
            BatchAdd(relations);
        }
    }
}
