/*
 * Extension that finds an administrator's dispatch department. It resolves the logic services from
 * the current request's service provider, looks up the administrator-to-department relation by
 * administrator id, and then loads the department by the relation's DepartmentId. It returns null
 * when no relation exists.
 */
using DradeZo.Foundation.Compatible;
using DradeZo.Modules.Common.Models;
using Microsoft.Extensions.DependencyInjection;

namespace DradeZo.Modules.ContentManage.Admin.BusinessLogic
{
    public static class ContentManagerExtension
    {
        /// <summary>
        /// 查询管理员所属部门,
        /// </summary>
        /// <param name="administrator"></param>
        /// <returns>可能返回Null</returns>
        public static GlobalDepartment GetDispatchDepartment(this Administrator administrator)
        {
            return DispatchDepartment(administrator.AdministratorId);
        }
        
        /// <summary>
        /// 查找管理员的档案库权限任意满足的部门
        /// </summary>
        /// <param name="administratorId">档案库管理员id</param>
        /// <returns></returns>
        static GlobalDepartment DispatchDepartment(int administratorId)
        {
            // This is a static class with no constructor injection, so services come from the
            // current request. A request context must be present when this is called.
            var serviceProvider = HttpContextTemp.Current.RequestServices;
            var dispatchDepartmentAdministratorLogic = serviceProvider.GetService<DispatchDepartmentAdministratorLogic>();
            var relation = dispatchDepartmentAdministratorLogic.GetEntity(x => x.AdministratorId == administratorId);
            // A missing relation returns null at once, without querying the department logic.
            return relation == null ? null : serviceProvider.GetService<DispatchDepartmentLogic>().GetEntity(relation.DepartmentId);
        }
    }
}
