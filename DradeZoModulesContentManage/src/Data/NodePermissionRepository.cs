/*
 * Gives NodePermission rows a repository over ContentManageDbContext; it adds no members, so every
 * operation comes from the cached generic base.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data;

public class NodePermissionRepository: GenericCachedRepository<NodePermission, ContentManageDbContext>
{
    public NodePermissionRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
    {
    }
}
