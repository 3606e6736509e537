/*
 * Concrete context that shares the generic content model and has its own options type. The model
 * snapshot in DmMigrations is bound to this class.
 */
using Microsoft.Extensions.Configuration;

namespace DradeZo.Modules.ContentManage.Data
{
    public class ContentManageDmDbContext : GenericContentManageDbContext<ContentManageDmDbContext>
    {
        public ContentManageDmDbContext(Microsoft.EntityFrameworkCore.DbContextOptions<ContentManageDmDbContext> options, IConfiguration configuration) : base(options, configuration) { }
    }
}
