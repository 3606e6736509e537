using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    [DbContext(typeof(ContentManageHighGoDbContext))]
    [Migration("20220118030042_UpV10000_V11000")]
    public partial class UpV10000_V11000 : Migration
    {
    }
}
