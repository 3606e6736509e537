/*
 * Builds dropdown items for administrator groups by reading them through the repository inherited
 * from BaseService over UserManageDbContext.
 */
using System.Collections.Generic;
using System.Web.Mvc;
using DradeZo.Foundation.AppFactory;
using DradeZo.Foundation.Data;
using DradeZo.Foundation.Mvc;
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Data;

namespace DradeZo.Modules.UserManage.Services
{
    public class AdministratorGroupService : BaseService<AdministratorGroup, GenericRepository<AdministratorGroup, UserManageDbContext>>
    {
        public IEnumerable<SelectListItem> GetSelectListItems(int selectedId)
        {
            // Reads every group and hands BuildList the group name for the text, the group Id for
            // the value and a check against selectedId for selection.
            return Repository.GetAll().BuildList(m => m.AdministratorGroupName, m => m.AdministratorGroupId, m => m.AdministratorGroupId == selectedId); ;
        }

    }
}
