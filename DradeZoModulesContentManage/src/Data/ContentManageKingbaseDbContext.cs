/*
 * Concrete context that shares the generic content model. Its own type parameter gives it a
 * separate DbContextOptions type, so it is registered apart.
 */
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.ContentManage.Data
{
    public class ContentManageKingbaseDbContext : GenericContentManageDbContext<ContentManageKingbaseDbContext>
    {
        public ContentManageKingbaseDbContext(Microsoft.EntityFrameworkCore.DbContextOptions<ContentManageKingbaseDbContext> options, IConfiguration configuration) : base(options, configuration) { }
    }
}
