using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    [DbContext(typeof(ContentManageHighGoDbContext))]
    [Migration("20220621084857_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
    }
}
