using DradeZo.Modules.ContentManage.Data;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Infrastructure;

namespace DradeZo.Modules.ContentManage.Migrations.OracleMigrations
{
    public partial class InitialCreate : Migration
    {
    }
}
