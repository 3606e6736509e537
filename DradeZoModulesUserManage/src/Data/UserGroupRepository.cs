using System.Data.Entity;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Data
{
    /// <summary>
    /// Works through UserManageDbContext rather than UserDbContext, so group changes are saved
    /// separately from changes made through UserRepository.
    /// </summary>
    public class UserGroupRepository : GenericRepository<UserGroup, UserManageDbContext>
    {
    }
}
