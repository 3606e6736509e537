/*
 * Gives this partial Entity Framework Core migration class an explicit, empty public parameterless
 * constructor.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    public partial class UpV12000_V12100 : Migration
    {
        public UpV12000_V12100()
        {
        }
    }
}
