using System.Data.Entity;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Data
{
    /// <summary>
    /// Works through CommonDbContext, which maps the user groups, as UserGroupLogic does.
    /// </summary>
    public class UserGroupRepository : GenericRepository<UserGroup, CommonDbContext>
    {
    }
}
