/*
 * Declares the empty constructor of a migration that the attributes tie to ContentManageDbContext
 * under the given migration id.
 */
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.SqlServerMigrations
{
    [DbContext(typeof(ContentManageDbContext))]
    [Migration("20210305062809_InitialCreate")]
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// EF Core tooling creates migration instances through a public parameterless constructor,
        /// so it stays empty.
        /// </summary>
        public InitialCreate()
        {
        }
    }
}
