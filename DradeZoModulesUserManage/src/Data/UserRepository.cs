using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;

namespace DradeZo.Modules.UserManage.Data
{
    /// <summary>
    ///     用戶表的倉儲类
    /// </summary>
    public class UserRepository : GenericRepository<User, UserDbContext>
    {
    }
}
