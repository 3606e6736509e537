#nullable disable
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Pomelo.EntityFrameworkCore.MySql.Metadata;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    [DbContext(typeof(ContentManageMySqlDbContext))]
    partial class ContentManageMySqlDbContextModelSnapshot : ModelSnapshot
    {
    }
}
