/*
 * Manages the department tree through cached tree logic over the common context. It implements
 * IInjectedService.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.DepartmentManage.Admin.BusinessLogic
{
    /// <summary>
    /// 部门（机构）树的业务逻辑
    /// </summary>
    public class GlobalDepartmentLogic : CachedTreeLogic<GlobalDepartment, GenericCachedTreeRepository<GlobalDepartment, CommonDbContext>>, IInjectedService
    {
        public GlobalDepartmentLogic(GenericCachedTreeRepository<GlobalDepartment, CommonDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 删除部门及其下级部门
        /// </summary>
        public void DeleteGlobalDepartment(int departmentId)
        {
            // Delegates entirely to the inherited tree Delete. Whether child departments are
            // removed depends on that base method.
            Delete(departmentId);
        }
    }
}
