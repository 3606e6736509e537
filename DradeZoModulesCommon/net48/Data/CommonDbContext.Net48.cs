/*
 * Provides the EF6 context for the common module and extends the Identity context with int keys
 * and the module's own user, role, login and claim types. OnModelCreating gives every entity,
 * including the Identity types, a table name taken from GetTableName.
 */
using System.Data.Entity;
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.AspNet.Identity.EntityFramework;

namespace DradeZo.Modules.Common.Data
{
    /// <summary>
    /// 公共模块的数据上下文（.NET Framework 版，EF6）：站点、管理员、部门、会员及其会员组、类型、站点关系与外部登录。
    /// 会员是 ASP.NET Identity 的用户，所以它是 IdentityDbContext；表名为 PE_Common_{实体}。
    /// </summary>
    public class CommonDbContext : IdentityDbContext<User, UserIdentityRole, int, UserLogin, UserRole, UserClaim>
    {
        /// <summary>
        /// Every instance opens the connection named by DbContextExtensions.ConnectionName.
        /// </summary>
        public CommonDbContext() : base(DbContextExtensions.ConnectionName)
        {
        }

        public DbSet<Site> Sites { get; set; }

        public DbSet<Administrator> Administrators { get; set; }

        public DbSet<AdministratorGroup> AdministratorGroups { get; set; }

        public DbSet<GlobalDepartment> GlobalDepartments { get; set; }

        public DbSet<GlobalDepartmentCategory> GlobalDepartmentCategories { get; set; }

        public DbSet<UserGroup> UserGroups { get; set; }

        public DbSet<UserType> UserTypes { get; set; }

        public DbSet<UserSiteRelation> UserSiteRelations { get; set; }

        public DbSet<SiteUserConfig> SiteUserConfigs { get; set; }

        public DbSet<UserLogin> UserLogins { get; set; }

        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The base mapping must run first, because the ToTable calls below have to override
            // the table names it assigns.
            base.OnModelCreating(modelBuilder);
            // This convention applies GetTableName to every entity type in the model, not just to
            // the DbSets listed above.
            modelBuilder.Types().Configure(c => c.ToTable(this.GetTableName(c.ClrType)));
            // IdentityDbContext names its tables AspNet*; the module's names replace them.
            modelBuilder.Entity<User>().ToTable(this.GetTableName(typeof(User)));
            // Each Identity entity is remapped explicitly; the convention alone does not replace
            // the names the base mapping has already set.
            modelBuilder.Entity<UserRole>().ToTable(this.GetTableName(typeof(UserRole)));
            modelBuilder.Entity<UserLogin>().ToTable(this.GetTableName(typeof(UserLogin)));
            modelBuilder.Entity<UserClaim>().ToTable(this.GetTableName(typeof(UserClaim)));
            modelBuilder.Entity<UserIdentityRole>().ToTable(this.GetTableName(typeof(UserIdentityRole)));
        }
    }
}
