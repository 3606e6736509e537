#nullable disable

using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations
{
    public partial class UpV12100_V12200 : Migration
    {
    }
}
