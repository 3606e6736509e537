/*
 * Gives front-end code uncached, read-oriented access to departments through the base service.
 */
using System.Linq;
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.DepartmentManage.Services
{
    /// <summary>
    /// 前台使用的部门服务
    /// </summary>
    public class GlobalDepartmentService : BaseService<GlobalDepartment, GenericRepository<GlobalDepartment, CommonDbContext>>, IInjectedService
    {
        public GlobalDepartmentService(GenericRepository<GlobalDepartment, CommonDbContext> repository) : base(repository)
        {
        }

        /// <summary>
        /// 站点的第一个部门（左值最小的启用部门），没有时为 null
        /// </summary>
        public GlobalDepartment GetSiteFirstDepartment(int siteId)
        {
            // Departments are filtered by site and Enabled, then sorted ascending by Left.
            // FirstOrDefault yields null when the site has no enabled department.
            return GetMany(d => d.SiteId == siteId && d.Enabled).OrderBy(d => d.Left).FirstOrDefault();
        }
    }
}
