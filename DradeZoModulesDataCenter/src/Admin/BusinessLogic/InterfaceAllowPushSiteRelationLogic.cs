/*
 * Gives cached access to the records linking sites with the data exchange interfaces they may push
 * to. Every operation is inherited from the cached base logic.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.DataCenter.Data;
using DradeZo.Modules.DataCenter.Models;

namespace DradeZo.Modules.DataCenter.Admin.BusinessLogic
{
    /// <summary>
    /// 站点可向数据交换接口推送的关系
    /// </summary>
    public class InterfaceAllowPushSiteRelationLogic : CachedBaseLogic<InterfaceAllowPushSiteRelation, GenericCachedRepository<InterfaceAllowPushSiteRelation, DataCenterDbContext>>
    {
        public InterfaceAllowPushSiteRelationLogic(GenericCachedRepository<InterfaceAllowPushSiteRelation, DataCenterDbContext> repository) : base(repository)
        {
        }
    }
}
