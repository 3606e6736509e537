using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    [DbContext(typeof(ContentManageDbContext))]
    partial class ContentManageDbContextModelSnapshot : ModelSnapshot
    {
    }
}
