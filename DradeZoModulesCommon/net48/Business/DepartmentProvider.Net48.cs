/*
 * Reads the departments of one site, or of every site, for callers that go through
 * IDepartmentProvider, using a short-lived EF6 context.
 */
using System.Collections.Generic;
using System.Linq;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.Common.Business
{
    /// <summary>
    /// 部门的来源（.NET Framework 版）：PE_Common_GlobalDepartment
    /// </summary>
    public class DepartmentProvider : IDepartmentProvider
    {
        public IEnumerable<GlobalDepartment> GetDepartments(int? siteId)
        {
            using (var context = new CommonDbContext())
            {
                // A null siteId matches every row, so all departments are returned. ToList runs
                // the query before the context is disposed, and AsNoTracking means the returned
                // entities are not attached to that context.
                return context.GlobalDepartments.AsNoTracking().Where(d => siteId == null || d.SiteId == siteId).ToList();
            }
        }
    }
}
