using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    [DbContext(typeof(ContentManageHighGoDbContext))]
    [Migration("20210802034230_InitialCreate")]
    public partial class InitialCreate : Migration
    {
    }
} 
