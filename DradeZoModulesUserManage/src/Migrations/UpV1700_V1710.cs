using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq.Expressions;
using System.Resources;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpV1700_V1710 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpV1700_V1710));

        string IMigrationMetadata.Id
        {
            get { return "201712180000000_UpV1700_V1710"; }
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
            UserManageConfig.Instance.CreateUserViewModelHeadUploadConfig.ScaleWidth = 1000;
            UserManageConfig.Instance.CreateUserViewModelHeadUploadConfig.Precompression = true;
            UserManageConfig.Instance.Save();

        }

        public override void Down()
        {

        }
    }
}
