using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [DbContext(typeof(ContentManageDmDbContext))]
    partial class ContentManageDmDbContextModelSnapshot : ModelSnapshot
    {
    }
}
