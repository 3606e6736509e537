using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.KingbaseMigrations {

    [DbContext(typeof(ContentManageKingbaseDbContext))]
    [Migration("20210803071450_InitialCreate")]
    public partial class InitialCreate : Migration {
    }
}
