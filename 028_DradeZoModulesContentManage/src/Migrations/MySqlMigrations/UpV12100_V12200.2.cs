using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    /// <inheritdoc />
    [DbContext(typeof(ContentManageMySqlDbContext))]
    [Migration("20220714060244_UpV12100_V12200")]
    public partial class UpV12100_V12200 : Migration
    {
    }
}
