/*
 * Gives UserType entities the inherited BaseLogic operations over a generic repository bound to
 * CommonDbContext.
 */
using DradeZo.Foundation.Web;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Foundation.Data;

namespace DradeZo.Modules.UserManage.Admin.BusinessLogic
{
    public class UserTypeLogic : BaseLogic<UserType, GenericRepository<UserType, CommonDbContext>>
    {

    }

}
