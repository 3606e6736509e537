/*
 * Entity Framework Core context for the data center. It exposes one DbSet for each of the eight
 * entity types that the data center logic classes query. Options and configuration are passed
 * straight to the common base context, and all setup beyond these sets happens there.
 */
using DradeZo.Foundation.Data;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using DradeZo.Modules.DataCenter.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.DataCenter.Data
{
    /// <summary>
    /// 数据中心的数据库上下文
    /// </summary>
    public class DataCenterDbContext : BaseCommonDbContext<DataCenterDbContext>
    {
        public DataCenterDbContext(DbContextOptions<DataCenterDbContext> options, IConfiguration configuration) : base(options, configuration)
        {
        }

        public DbSet<ExternalSite> ExternalSites { get; set; }

        public DbSet<Category> Categories { get; set; }

        public DbSet<CategorySite> CategorySites { get; set; }

        public DbSet<CategoryRelation> CategoryRelations { get; set; }

        /// <summary>
        /// The set is named SharedDataSet, not a plural of SharedData; code that uses the context
        /// refers to it by this name.
        /// </summary>
        public DbSet<SharedData> SharedDataSet { get; set; }

        public DbSet<ExternalCategoryRelation> ExternalCategoryRelations { get; set; }

        public DbSet<InterfaceAllowDesignatedSiteRelation> InterfaceAllowDesignatedSiteRelations { get; set; }

        public DbSet<InterfaceAllowPushSiteRelation> InterfaceAllowPushSiteRelations { get; set; }
    }
}
