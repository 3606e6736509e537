using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq.Expressions;
using System.Resources;
using DradeZo.Foundation.Config;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpV2000_V2100 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpV2000_V2100));

        string IMigrationMetadata.Id
        {
            get { return "201901300000000_UpV2000_V2100"; }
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
            ConfigUpHelper<UserManageConfig>.AddConfigItem<int>(x => x.ValidCodeAppearIPThreshold, 20);
            ConfigUpHelper<UserManageConfig>.AddConfigItem<int>(x => x.ValidCodeAppearDuration, 5);
        }

        public override void Down()
        {

        }
    }
}
