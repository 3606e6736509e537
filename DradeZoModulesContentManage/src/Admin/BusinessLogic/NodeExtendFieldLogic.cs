/*
 * Binds the shared extend-field base logic to NodeExtendField entities, the NodeMold type and
 * ContentManageDbContext, adding nothing beyond a constructor.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Infrastructure.ExtendMold;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class NodeExtendFieldLogic :
        CachedBaseExtendFieldLogic<NodeExtendField, NodeMold, ContentManageDbContext, GenericCachedRepository<NodeExtendField, ContentManageDbContext>>
    {
        /// <summary>
        /// Passes the injected repository unchanged to the base class, which holds all behaviour.
        /// </summary>
        public NodeExtendFieldLogic(GenericCachedRepository<NodeExtendField, ContentManageDbContext> genericCached) : base(genericCached)
        {
        }
    }
}
