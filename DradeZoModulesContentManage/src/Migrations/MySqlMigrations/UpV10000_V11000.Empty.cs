using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    using DradeZo.Modules.ContentManage.Data;

    public partial class UpV10000_V11000 : Migration
    {
    }
}
