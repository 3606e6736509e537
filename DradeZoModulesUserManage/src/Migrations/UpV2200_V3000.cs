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
    public sealed class UpV2200_V3000 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpV2200_V3000));

        string IMigrationMetadata.Id
        {
            get { return "202002180000000_UpV2200_V3000"; }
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
            //请求记录。
            AddColumn("dbo.PE_UserManage_UserRequestRecord", "Operator", c => c.String(maxLength: 100));
            AddColumn("dbo.PE_UserManage_UserRequestRecord", "Source", c => c.String(maxLength: 1000));

            UpdateUserManageConfig();
        }

        public override void Down()
        {
            DropColumn("dbo.PE_UserManage_UserRequestRecord", "Source");
            DropColumn("dbo.PE_UserManage_UserRequestRecord", "Operator");
        }

        private void UpdateUserManageConfig()
        {
            try
            {
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.EmailMessageValidateTemplate, "验证码为：{$ValidateCode}，若非本人操作，请勿泄露。");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.LoginWay, Models.LoginWayType.PasswordLogin | Models.LoginWayType.PhonePasswordLogin);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.SessionUserLoginFailedUpperLimit, 10);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.IpUserLoginFailedUpperLimit, 50);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.LockingLastTime, 60);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.RegisterSessionIdThreshold, 2);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.RegisterIPThreshold, 10);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.RegisterIPLockoutDuration, 30);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.AbortedRegisterIPThreshold, 0);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.AbortedRegisterIPLockoutDuration, 0);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.AbortedRegisterSessionIdThreshold, 0);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.AbortedRegisterSessionIdLockoutDuration, 0);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.SessionSetAccountUpperLimit, 10);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.IpSetAccountUpperLimit, 50);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.SetAccountExpiredTime, 30);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.SessionRecoveryPasswordUpperLimit, 3);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.SessionMergeAccountUpperLimit, 3);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.IpMergeAccountUpperLimit, 15);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.MergeAccountExpiredTime, 30);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ValidateCodeIntervalTime, 60);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ValidateCodeUpperLimit, 10);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ValidateCodeIpUpperLimit, 100);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ValidateCodeSessionIdUpperLimit, 10);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.AccountUpperLimit, 10);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.PhoneMessageVerification, false);
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.PhoneMessageContent, "【{SiteName}】\r\n    已自动为您分配了用户名及密码，请牢记：\r\n    用户名：{UserName}    密码：{Password}\r\n    温馨提示：用户名和密码关系到您帐户、信息及其他服务的安全，请妥善保管。");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.LoginViewPath, "_Common/UserManage/Account/登录页.cshtml");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.RegisterViewPath, "_Common/UserManage/Account/注册页.cshtml");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ForgotPasswordViewPath, "_Common/UserManage/Account/找回密码页.cshtml");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.ResetPasswordViewPath, "_Common/UserManage/Account/重置密码页.cshtml");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.UserCustomPageViewPath, "_Common/ContentManage/Home/我的个性化首页.cshtml");
                ConfigUpHelper<UserManageConfig>.AddConfigItem(pi => pi.UserNodeSubscribeViewPath, "_Common/ContentManage/Home/订阅栏目管理.cshtml");

                UserManageConfig.Instance.Save();
            }
            catch (Exception ex)
            {
                Logger.AddFileLog(ex, "会员管理模块2.2.0.0至3.0.0.0数据结构迁移升级配置失败");
            }
        }
    }
}
