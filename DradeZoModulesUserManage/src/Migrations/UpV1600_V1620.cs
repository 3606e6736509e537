using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq.Expressions;
using System.Resources;
using DradeZo.Foundation.Config;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UpV1600_V1620 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpV1600_V1620));

        string IMigrationMetadata.Id
        {
            get { return "201709060000000_UpV1600_V1620"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ResetUserLockoutDuration, 30);
            ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.UserLockoutThreshold, 5);
            ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.UserLockoutDuration, 30);
            ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ValidCodeAppearThreshold, 3);
        }

        public override void Down()
        {
        }

    }
}
