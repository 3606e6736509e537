/*
 * Configures EF6 automatic migrations for CommonDbContext. Seed adds a default site and a super
 * administrator only when their tables are empty, then gives each site that has no SiteUserConfig
 * row a default user group.
 */
using System;
using System.Data.Entity.Migrations;
using System.Linq;
using DradeZo.Modules.Common.Data;
using DradeZo.Modules.Common.Models;
using Microsoft.AspNet.Identity;

namespace DradeZo.Modules.Common.Migrations
{
    /// <summary>
    /// 公共模块的迁移（.NET Framework 版，EF6）：表由自动迁移按模型建立；种子数据为默认站点（及其默认会员组，经会员模块）
    /// 和超级管理员 admin（初始密码 admin）
    /// </summary>
    public sealed class Configuration : DbMigrationsConfiguration<CommonDbContext>
    {
        /// <summary>
        /// 超级管理员的名称与初始密码
        /// </summary>
        public const string AdministratorName = "admin";

        public Configuration()
        {
            AutomaticMigrationsEnabled = true;
            // The context key separates this module's rows in the migration history table from
            // those of other contexts that share the database.
            ContextKey = "DradeZo.Modules.Common";
        }

        protected override void Seed(CommonDbContext context)
        {
            // Seeding only happens when the table has no rows at all, so running it again adds
            // nothing.
            if (!context.Sites.Any())
            {
                context.Sites.Add(new Site { SiteName = "默认站点", SiteTitle = "默认站点", Identifier = "default", Enable = true, FrontEnable = true, Order = 1 });
            }
            if (!context.Administrators.Any())
            {
                context.Administrators.Add(new Administrator
                {
                    AdministratorName = AdministratorName,
                    NickName = "超级管理员",
                    Password = new PasswordHasher().HashPassword(AdministratorName),
                    IsSuperAdmin = true,
                    Enable = true,
                    CreateTime = DateTime.Now
                });
            }
            // This save must come before the loop, so that a newly added site already has its
            // generated SiteId.
            context.SaveChanges();
            // ToList loads the ids first; the Where then runs in memory and issues one Any query
            // per site. Only sites without a config row are passed on.
            foreach (int siteId in context.Sites.Select(s => s.SiteId).ToList().Where(id => !context.SiteUserConfigs.Any(c => c.SiteId == id)))
            {
                DradeZo.Foundation.Web.UserManage.AddDefaultUserGroup(siteId);
            }
        }
    }
}
