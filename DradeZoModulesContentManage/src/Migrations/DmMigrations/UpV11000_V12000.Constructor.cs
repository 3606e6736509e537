/*
 * Declares an Entity Framework Core migration for ContentManageDmDbContext, whose Migration
 * attribute identifier orders it among that context's migrations.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Migrations.Operations;
using DradeZo.EntityFrameworkCore.Migrations;
using DradeZo.EntityFrameworkCore.Migrations.Oracle;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    [DbContext(typeof(ContentManageDmDbContext))]
    [Migration("20220519055550_UpV11000_V12000")]
    public partial class UpV11000_V12000 : Migration
    {
        /// <summary>
        /// Left empty and public because EF Core instantiates migrations through a parameterless
        /// constructor.
        /// </summary>
        public UpV11000_V12000()
        {
        }
    }
}
