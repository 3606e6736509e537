using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [DbContext(typeof(ContentManageDmDbContext))]
    [Migration("20220714060219_UpV12100_V12200")]
    public partial class UpV12100_V12200 : Migration
    {
    }
}
