using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [DbContext(typeof(ContentManageDmDbContext))]
    [Migration("20220621084022_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
    }
}
