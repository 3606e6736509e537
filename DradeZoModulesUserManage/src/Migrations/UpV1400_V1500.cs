using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;
using DradeZo.Foundation.Config;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class UpV1400_V1500 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpV1400_V1500));

        string IMigrationMetadata.Id
        {
            get { return "201705110000000_UpV1400_V1500"; }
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
            ConfigUpHelper<UserManageConfig>.UpdateUploadConfig();
        }

        public override void Down()
        {

        }
    }
}
