/*
 * Concrete context for the common module: it inherits the shared sets and adds sites,
 * administrators, their site links, external sites and template references.
 */
using DradeZo.Modules.Common.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.Common.Data
{
    /// <summary>
    /// 公共模块的数据库上下文
    /// </summary>
    public class CommonDbContext : BaseCommonDbContext<CommonDbContext>
    {
        /// <summary>
        /// Options are typed to this class, as the generic constraint requires.
        /// </summary>
        public CommonDbContext(DbContextOptions<CommonDbContext> options, IConfiguration configuration) : base(options, configuration)
        {
        }

        public DbSet<Site> Sites { get; set; }

        public DbSet<Administrator> Administrators { get; set; }

        public DbSet<AdministratorSiteRelation> AdministratorSiteRelations { get; set; }

        public DbSet<ExternalSite> ExternalSites { get; set; }

        public DbSet<TemplatePartialRelation> TemplatePartialRelations { get; set; }
    }
}
