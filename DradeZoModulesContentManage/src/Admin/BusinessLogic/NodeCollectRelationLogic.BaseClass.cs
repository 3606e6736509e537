using Microsoft.EntityFrameworkCore;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public partial class NodeCollectRelationLogic :
        CachedBaseLogic<NodeCollectRelation, GenericCachedRepository<NodeCollectRelation, ContentManageDbContext>>
    {
    }
}
