using System.Data.Entity.Migrations;
using DradeZo.Modules.UserManage.Data;

namespace DradeZo.Modules.UserManage.Migrations
{
    /// <summary>
    /// 会员模块的迁移配置：UserManageDbContext 的迁移（本命名空间中的显式迁移）按 Id 的次序执行
    /// </summary>
    public sealed class Configuration : DbMigrationsConfiguration<UserManageDbContext>
    {
        public Configuration()
        {
            AutomaticMigrationsEnabled = false;
            ContextKey = "DradeZo.Modules.UserManage";
        }
    }
}
