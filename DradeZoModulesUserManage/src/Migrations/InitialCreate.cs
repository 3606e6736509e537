using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace DradeZo.Modules.UserManage.Migrations
{
    /// <summary>
    /// 会员模块 1.4 的表：用户请求记录（2.2 起另有操作人和来源两列，见 UpV2200_V3000）
    /// </summary>
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class InitialCreate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialCreate));

        string IMigrationMetadata.Id
        {
            get { return "201705100000000_InitialCreate"; }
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
            CreateTable(
                "dbo.PE_UserManage_UserRequestRecord",
                c => new
                {
                    Id = c.Int(nullable: false, identity: true),
                    Ip = c.String(),
                    SessionId = c.String(),
                    RequestTime = c.DateTime(nullable: false),
                    Type = c.Int(nullable: false),
                })
                .PrimaryKey(t => t.Id)
                .Index(t => t.RequestTime);
        }

        public override void Down()
        {
            DropIndex("dbo.PE_UserManage_UserRequestRecord", new[] { "RequestTime" });
            DropTable("dbo.PE_UserManage_UserRequestRecord");
        }
    }
}
