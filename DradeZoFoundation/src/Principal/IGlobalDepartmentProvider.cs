/*
 * Looks up departments: a single department by id, and the department ids that belong to a site.
 */
using System.Collections.Generic;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Foundation.Principal
{
    /// <summary>
    /// 部门信息
    /// </summary>
    public interface IGlobalDepartmentProvider
    {
        GlobalDepartment GetGlobalDepartmentById(int departmentId);

        IEnumerable<int> GetDepartmentIdsBySiteId(int siteId);
    }
}
