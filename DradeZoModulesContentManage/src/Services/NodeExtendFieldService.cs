/*
 * Exposes node extend field records through the cached base service; the constructor only hands
 * the generic cached repository and the cache to the base class.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class NodeExtendFieldService : CachedBaseService<NodeExtendField, ContentManageDbContext>
    {
        public NodeExtendFieldService(GenericCachedRepository<NodeExtendField, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        { }
    }
}
