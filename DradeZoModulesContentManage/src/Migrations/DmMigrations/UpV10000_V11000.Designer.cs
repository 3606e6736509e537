using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations;

[DbContext(typeof(ContentManageDmDbContext))]
[Migration("20220117014151_UpV10000_V11000")]
public partial class UpV10000_V11000 : Migration
{
}
