using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations;

/// <inheritdoc />
public partial class UpV12100_V12200 : Migration
{
}
