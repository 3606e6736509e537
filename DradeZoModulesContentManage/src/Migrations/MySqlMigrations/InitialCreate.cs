using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.MySqlMigrations
{
    /// <summary>
    /// Defines the <see cref="InitialCreate" />
    /// </summary>
    public partial class InitialCreate : Migration
    {
    }
}
