/*
 * Concrete module context that hands its options and configuration straight to
 * GenericContentManageDbContext, closing the generic parameter over itself.
 */
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.ContentManage.Data
{
    public class ContentManageDbContext : GenericContentManageDbContext<ContentManageDbContext>
    {
        public ContentManageDbContext(Microsoft.EntityFrameworkCore.DbContextOptions<ContentManageDbContext> options, IConfiguration configuration) : base(options, configuration) { }
    }
}
