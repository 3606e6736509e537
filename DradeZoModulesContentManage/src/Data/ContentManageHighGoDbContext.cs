/*
 * Concrete context that shares the generic content model. Its own type parameter gives it a
 * separate DbContextOptions type for registration.
 */
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.ContentManage.Data
{
    public class ContentManageHighGoDbContext : GenericContentManageDbContext<ContentManageHighGoDbContext>
    {
        public ContentManageHighGoDbContext(Microsoft.EntityFrameworkCore.DbContextOptions<ContentManageHighGoDbContext> options, IConfiguration configuration) : base(options, configuration) { }
    }
}
