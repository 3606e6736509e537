/*
 * Binds the shared cached base logic to NodeExistsPendingAuditComment entities stored through
 * ContentManageDbContext, adding no members beyond a constructor.
 */
using Microsoft.Extensions.Logging;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public class NodeExistsPendingAuditCommentLogic :
        CachedBaseLogic<NodeExistsPendingAuditComment, GenericCachedRepository<NodeExistsPendingAuditComment, ContentManageDbContext>>
    {
        /// <summary>
        /// Hands the injected repository straight to the base class, which is the only work done
        /// here.
        /// </summary>
        public NodeExistsPendingAuditCommentLogic(GenericCachedRepository<NodeExistsPendingAuditComment, ContentManageDbContext> repository) : base(repository)
        {
        }
    }
}
