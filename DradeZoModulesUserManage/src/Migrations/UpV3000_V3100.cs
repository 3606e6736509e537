using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Linq.Expressions;
using System.Resources;
using System.Reflection;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.Config;
using DradeZo.Modules.UserManage.Configurations;

namespace DradeZo.Modules.UserManage.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class UpV3000_V3100 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpV3000_V3100));

        string IMigrationMetadata.Id
        {
            get { return "202005260000000_UpV3000_V3100"; }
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
            Logger.AddFileLogByAsync($"正在执行迁移文件{MethodBase.GetCurrentMethod().DeclaringType?.FullName}。");
            Sql(@"
              -- 重新排序部门分类。
              update dbo.PE_Common_GlobalDepartmentCategory set [Order] = rowno from 
              (select ROW_NUMBER() over ( order by [Order]) as rowno ,CategoryId  from dbo.PE_Common_GlobalDepartmentCategory ) as categoryTable
              where categoryTable.CategoryId =PE_Common_GlobalDepartmentCategory.CategoryId
                    ");

            UpdateUserManageConfig();
        }

        public override void Down()
        {
        }

        private void UpdateUserManageConfig()
        {
            try
            {
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.EnableEmailVerification, false);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ForbidUserName, "admin\r\nadministrator\r\nsystem\r\noperator\r\nsupport\r\nroot\r\npostmaster\r\nwebmaster\r\nsecurity\r\n系统\r\n系统管理员\r\n系统超管\r\n管理员\r\n平台管理员\r\n平台超管");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ForbidUserNickName, "admin\r\nadministrator\r\nsystem\r\noperator\r\nsupport\r\nroot\r\npostmaster\r\nwebmaster\r\nsecurity\r\n系统\r\n系统管理员\r\n系统超管\r\n管理员\r\n平台管理员\r\n平台超管");
            }
            catch (Exception ex)
            {
                Logger.AddFileLog(ex, "会员管理模块3.0.0.0至3.1.0.0数据结构迁移升级配置失败");
            }
        }
    }
}
