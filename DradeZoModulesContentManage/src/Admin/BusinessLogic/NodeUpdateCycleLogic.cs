/*
 * Exposes NodeUpdateCycle entities through a cached generic repository and adds no members beyond
 * what it inherits from CachedBaseLogic.
 */
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.ContentManage.Data;
using DradeZo.Modules.ContentManage.Models;


namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{

    public class NodeUpdateCycleLogic : CachedBaseLogic<NodeUpdateCycle, GenericCachedRepository<NodeUpdateCycle, ContentManageDbContext>>
    {
        /// <summary>
        /// Passes the repository to the base constructor unchanged, because this class declares no
        /// fields of its own.
        /// </summary>
        public NodeUpdateCycleLogic(GenericCachedRepository<NodeUpdateCycle, ContentManageDbContext> repository)
            : base(repository)
        { }
    }

}
