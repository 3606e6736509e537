/*
 * Persists ASP.NET Identity users with int keys: MemberStore runs a UserStore over its own
 * UserDbContext, and that context maps each Identity entity, plus UserType, to a table named by
 * GetTableName.
 */
using System.Data.Entity;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.AspNet.Identity.EntityFramework;

namespace DradeZo.Modules.UserManage.Data
{
    /// <summary>
    ///     用戶表默認是 AspNetUser
    /// </summary>
    public class MemberStore : UserStore<User, UserIdentityRole, int, UserLogin, UserRole, UserClaim>
    {
        /// <summary>
        /// Every MemberStore creates a new UserDbContext, so two stores never share tracked
        /// entities.
        /// </summary>
        public MemberStore() : base(new UserDbContext())
        {
        }
    }

    /// <summary>
    ///     用于aspnetuser的自定义dbcontext
    /// </summary>
    public class UserDbContext : IdentityDbContext<User, UserIdentityRole, int, UserLogin, UserRole, UserClaim>
    {
        public static UserDbContext Create()
        {
            return new UserDbContext();
        }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The base mapping must run first, since the ToTable calls below then replace its
            // default table names.
            base.OnModelCreating(modelBuilder);
            //用戶表默認是AspNetUser
            modelBuilder.Entity<User>().ToTable(this.GetTableName(typeof(User)));
            //用戶角色中間表
            modelBuilder.Entity<UserRole>().ToTable(this.GetTableName(typeof(UserRole)));
            //用戶登錄信息表
            modelBuilder.Entity<UserLogin>().ToTable(this.GetTableName(typeof(UserLogin)));
            //用戶聲名表
            modelBuilder.Entity<UserClaim>().ToTable(this.GetTableName(typeof(UserClaim)));
            //角色表
            modelBuilder.Entity<UserIdentityRole>().ToTable(this.GetTableName(typeof(UserIdentityRole)));
            // UserType is not among the Identity type arguments, so this line adds it to the model
            // and names its table.
            modelBuilder.Entity<UserType>().ToTable(this.GetTableName(typeof(UserType)));
        }
    }
}
