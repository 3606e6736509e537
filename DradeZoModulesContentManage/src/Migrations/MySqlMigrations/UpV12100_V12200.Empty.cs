using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    /// <inheritdoc />
    public partial class UpV12100_V12200 : Migration
    {
    }
}
