/*
 * Exposes node mold records through the cached base service; the constructor only passes the
 * cached repository and cache to the base class.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Services
{
    public class NodeMoldService : CachedBaseService<NodeMold, ContentManageDbContext>
    {
        public NodeMoldService(GenericCachedRepository<NodeMold, ContentManageDbContext> repository, IPowerCache powerCache)
            : base(repository, powerCache)
        {
        }
    }
}
