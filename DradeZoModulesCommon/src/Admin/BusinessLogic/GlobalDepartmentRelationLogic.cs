/*
 * Gives cached, repository-backed access to GlobalDepartmentRelation rows, and registers itself
 * for injection through IInjectedService.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Admin.BusinessLogic
{
    /// <summary>
    /// 管理员所属部门的业务逻辑
    /// </summary>
    public class GlobalDepartmentRelationLogic : CachedBaseLogic<GlobalDepartmentRelation, GenericCachedRepository<GlobalDepartmentRelation, CommonDbContext>>, IInjectedService
    {
        /// <summary>
        /// Adds nothing to the base class; all behaviour comes from CachedBaseLogic.
        /// </summary>
        public GlobalDepartmentRelationLogic(GenericCachedRepository<GlobalDepartmentRelation, CommonDbContext> repository) : base(repository)
        {
        }
    }
}
