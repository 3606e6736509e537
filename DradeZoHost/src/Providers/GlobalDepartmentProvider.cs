/*
 * Answers department lookups from CommonDbContext. It finds one department by id, and it lists the
 * ids of departments tied to a site, either through their own SiteId or through a department–site
 * relation row.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Principal;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Host.Providers
{
    /// <summary>
    /// 部门信息：部门表与部门—站点关系表
    /// </summary>
    public class GlobalDepartmentProvider : IGlobalDepartmentProvider
    {
        private readonly CommonDbContext dbContext;

        public GlobalDepartmentProvider(CommonDbContext dbContext)
        {
            this.dbContext = dbContext;
        }

        public GlobalDepartment GetGlobalDepartmentById(int departmentId)
        {
            // Returns null when no department has this id.
            return dbContext.GlobalDepartments.FirstOrDefault(d => d.DepartmentId == departmentId);
        }

        /// <summary>
        /// 站点的部门：属于站点的和与站点有关系的
        /// </summary>
        public IEnumerable<int> GetDepartmentIdsBySiteId(int siteId)
        {
            // Union removes duplicates, so a department that both belongs to the site and has a
            // relation row appears once. ToList runs the query here rather than when the caller
            // enumerates.
            return dbContext.GlobalDepartments.Where(d => d.SiteId == siteId).Select(d => d.DepartmentId)
                .Union(dbContext.GlobalDepartmentRelations.Where(r => r.SiteId == siteId).Select(r => r.DepartmentId))
                .ToList();
        }
    }
}
