/*
 * Binds the shared cached base logic to NodeExistsPendingAudit entities stored through
 * ContentManageDbContext, adding nothing beyond a constructor.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class NodeExistsPendingAuditLogic :
        CachedBaseLogic<NodeExistsPendingAudit, GenericCachedRepository<NodeExistsPendingAudit, ContentManageDbContext>>
    {

        /// <summary>
        /// Passes the injected repository unchanged to the base class.
        /// </summary>
        public NodeExistsPendingAuditLogic(GenericCachedRepository<NodeExistsPendingAudit, ContentManageDbContext> repository) : base(repository)
        {
        }
    }
}
