/*
 * Answers two install questions separately: whether configuration marks setup as complete, and
 * whether the shared database accepts a connection.
 */
using DradeZo.Foundation.Abstractions;
using DradeZo.Foundation.Data;
using Microsoft.Extensions.Configuration;

namespace DradeZo.Foundation.Config
{
    /// <summary>
    /// 安装状态：安装完成由设置 Install:Complete 表示，数据库已安装即能连接到模板引擎（各模块共用）的数据库
    /// </summary>
    public class InstallValidator : IInjectedService
    {
        private readonly IConfiguration configuration;
        private readonly TemplateEngineDbContext dbContext;

        public InstallValidator(IConfiguration configuration, TemplateEngineDbContext dbContext)
        {
            this.configuration = configuration;
            this.dbContext = dbContext;
        }

        public bool InstallComplete()
        {
            // A missing Install:Complete value reads as false.
            return configuration.GetValue("Install:Complete", false);
        }

        public bool DatabaseIsInstalled()
        {
            // Tests only that the database can be reached; it does not look at tables.
            return dbContext.Database.CanConnect();
        }
    }
}
