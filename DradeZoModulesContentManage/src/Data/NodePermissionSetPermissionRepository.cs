/*
 * Repository typed to the NodePermission entity, so through the inherited cached base it works on
 * the same entity type as NodePermissionRepository.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data;

public class NodePermissionSetPermissionRepository: GenericCachedRepository<NodePermission, ContentManageDbContext>
{
    public NodePermissionSetPermissionRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
    {
    }
}
