/*
 * Exposes the UserRequestRecords set through a context based on BaseDbContext, which takes this
 * class itself as its type argument.
 */
using System.Data.Entity;
using DradeZo.Foundation.Data;
using DradeZo.Modules.UserManage.Models;

namespace DradeZo.Modules.UserManage.Data
{
    /// <summary>
    ///     用户互動DbContext
    /// </summary>
    public class UserManageDbContext : BaseDbContext<UserManageDbContext>
    {
        /// <summary>
        ///     投訴表
        /// </summary>
        public DbSet<UserRequestRecord> UserRequestRecords {
            get;
            set;
        }
    }
}
