/*
 * Gives UserRequestRecord entities the inherited BaseLogic operations over a generic repository
 * bound to UserManageDbContext.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.UserManage.Data;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    public class UserRequestRecordLogic : BaseLogic<UserRequestRecord, GenericRepository<UserRequestRecord, UserManageDbContext>>
    {
    }
}
