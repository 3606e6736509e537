using Microsoft.AspNet.Identity.EntityFramework;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.UserManage.Data;

namespace DradeZo.Modules.UserManage.Models
{
    /// <summary>
    /// Custom UserStore
    /// </summary>
    public class UserStore : UserStore<User, UserIdentityRole, int, UserLogin, UserRole, UserClaim>
    {
        /// <summary>
        /// UserStore constructor
        /// </summary>
        /// <param name="context"></param>
        public UserStore(UserDbContext context) : base(context) { }
    }
}
