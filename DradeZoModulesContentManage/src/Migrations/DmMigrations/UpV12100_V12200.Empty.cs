using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

namespace DradeZo.Modules.ContentManage.Migrations.DmMigrations
{
    public partial class UpV12100_V12200 : Migration
    {
    }
}
