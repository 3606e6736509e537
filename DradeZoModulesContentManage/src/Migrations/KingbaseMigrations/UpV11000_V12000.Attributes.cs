using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    [DbContext(typeof(ContentManageKingbaseDbContext))]
    [Migration("20220519072159_UpV11000_V12000")]
    public partial class UpV11000_V12000 : Migration
    {
    }
}
