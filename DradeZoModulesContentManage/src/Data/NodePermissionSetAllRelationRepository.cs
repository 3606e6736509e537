/*
 * Repository for NodePermissionSetAllRelation entities in ContentManageDbContext; it defines
 * nothing of its own, so its querying and caching come from GenericCachedRepository.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data;

public class NodePermissionSetAllRelationRepository : GenericCachedRepository<NodePermissionSetAllRelation, ContentManageDbContext>
{
    public NodePermissionSetAllRelationRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
    {
    }
}
