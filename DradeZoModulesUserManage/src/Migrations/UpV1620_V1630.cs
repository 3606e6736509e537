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
    public sealed class UpV1620_V1630 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpV1620_V1630));

        string IMigrationMetadata.Id
        {
            get { return "201710250000000_UpV1620_V1630"; }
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
            ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.EnableRegister, true);
        }

        public override void Down()
        {
        }
    }
}
