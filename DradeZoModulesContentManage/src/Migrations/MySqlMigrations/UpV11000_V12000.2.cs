using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    public partial class UpV11000_V12000 : Migration
    {
    }
}
