/*
 * Concrete context that shares the generic content model. Its own type parameter gives it a
 * separate DbContextOptions type for registration.
 */
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.ContentManage.Data
{
    public class ContentManageOracleDbContext : GenericContentManageDbContext<ContentManageOracleDbContext>
    {
        public ContentManageOracleDbContext(Microsoft.EntityFrameworkCore.DbContextOptions<ContentManageOracleDbContext> options, IConfiguration configuration) : base(options, configuration) { }
    }
}
