#nullable disable

using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    [DbContext(typeof(ContentManageKingbaseDbContext))]
    [Migration("20220714060235_UpV12100_V12200")]
    public partial class UpV12100_V12200 : Migration
    {
    }
}
