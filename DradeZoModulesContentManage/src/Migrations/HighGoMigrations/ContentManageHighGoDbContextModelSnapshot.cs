using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    [DbContext(typeof(ContentManageHighGoDbContext))]
    partial class ContentManageHighGoDbContextModelSnapshot : ModelSnapshot
    {
    }
}
