using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.HighGoMigrations
{
    /// <inheritdoc />
    public partial class UpV12100_V12200 : Migration
    {
    }
}
