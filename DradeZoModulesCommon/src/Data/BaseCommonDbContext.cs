/*
 * Generic EF Core context base that exposes the shared tables (administrator groups, departments,
 * users, exchange interfaces, designated-site relations and member groups), so any context
 * deriving from it can query them. The self-referencing TContext parameter lets BaseDbContext type
 * its options to the concrete context.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.Common.Data
{
    /// <summary>
    /// 含公共模块数据（站点、管理员、部门、会员）的数据库上下文基类
    /// </summary>
    public abstract class BaseCommonDbContext<TContext> : BaseDbContext<TContext> where TContext : BaseDbContext<TContext>
    {
        /// <summary>
        /// Passes options and configuration straight to BaseDbContext; no model setup is added
        /// here.
        /// </summary>
        protected BaseCommonDbContext(DbContextOptions<TContext> options, IConfiguration configuration) : base(options, configuration)
        {
        }

        public DbSet<AdministratorGroup> AdministratorGroups { get; set; }

        public DbSet<GlobalDepartment> GlobalDepartments { get; set; }

        public DbSet<GlobalDepartmentCategory> GlobalDepartmentCategories { get; set; }

        public DbSet<GlobalDepartmentRelation> GlobalDepartmentRelations { get; set; }

        public DbSet<GlobalDepartmentMold> GlobalDepartmentMolds { get; set; }

        public DbSet<GlobalDepartmentExtendField> GlobalDepartmentExtendFields { get; set; }

        public DbSet<User> Users { get; set; }

        public DbSet<DataExchangeInterface> DataExchangeInterfaces { get; set; }

        public DbSet<SiteAllowDesignatedSiteRelation> SiteAllowDesignatedSiteRelations { get; set; }

        public DbSet<UserGroup> UserGroups { get; set; }
    }
}
