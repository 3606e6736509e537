using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    [DbContext(typeof(ContentManageMySqlDbContext))]
    [Migration("20220621094911_UpV12000_V12100")]
    public partial class UpV12000_V12100 : Migration
    {
    }
}
