/*
 * Repository for NodePermissionSetAuditProcessStep records; its constructor only forwards the
 * database context and IPowerCache to the cached generic base, which supplies all behaviour.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Data;

public class NodePermissionSetAuditProcessStepRepository : GenericCachedRepository<NodePermissionSetAuditProcessStep, ContentManageDbContext>
{
    public NodePermissionSetAuditProcessStepRepository(ContentManageDbContext dbContext, IPowerCache powerCache) : base(dbContext, powerCache)
    {
    }
}
