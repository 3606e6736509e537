using Microsoft.EntityFrameworkCore.Migrations;
using Oracle.EntityFrameworkCore.Metadata;
using DradeZo.Modules.ContentManage.Data;

namespace DradeZo.Modules.ContentManage.Migrations.OracleMigrations
{
    /// <summary>
    /// <para>Oracle数据库迁移工具</para>
    /// <para>
    /// 1.打开程序包管理器控制台 ==》 设置默认项目为 DradeZo.Web
    /// </para>
    /// <para>
    /// 2.执行命令: add-migration ModuleName_SequenceNumber_Description -Context ContentManageOracleDbContext -Project DradeZo.Modules.ContentManage -StartupProject DradeZo.Web -OutputDir Migrations/OracleMigrations
    /// </para>
    /// <para>
    /// 3.执行命令: ModuleName_SequenceNumber_Description 根据实际情况替换
    /// </para>
    /// </summary>
    public partial class UpV12100_V12200 : Migration
    {
        /// <summary>
        /// EF Core creates each migration through a public parameterless constructor, so adding
        /// parameters here would stop this upgrade step from being instantiated and applied.
        /// </summary>
        public UpV12100_V12200()
            : base()
        {
        }
    }
}
