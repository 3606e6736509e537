using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.OracleMigrations
{
    [DbContext(typeof(ContentManageOracleDbContext))]
    partial class ContentManageOracleDbContextModelSnapshot : ModelSnapshot
    {
    }
}
