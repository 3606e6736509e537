using System;
using System.IO;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Logging;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Modules.UserManage.Services;
using Xunit;

namespace DradeZo.UserManage.Tests
{
    /// <summary>
    /// The rules the sign-up and the settings rest on, in this process, with the module's settings in a folder of
    /// their own.
    /// </summary>
    public class UserManageRulesTests : IDisposable
    {
        readonly string m_Folder = Path.Combine(Path.GetTempPath(), "dradezo-usermanage-config-" + Guid.NewGuid().ToString("N"));

        public UserManageRulesTests()
        {
            Directory.CreateDirectory(m_Folder);
            ConfigStore.Directory = m_Folder;
            BaseConfig<UserManageConfig>.Reload();
        }

        [Fact]
        public void AForbiddenNameBlocksItselfAndUpToThreeMoreCharacters_IgnoringCaseAndSpaces()
        {
            Settings("{\"ForbidUserName\": \" admin \\r\\nroot\"}");
            var account = new AccountService();
            Assert.True(account.CheckForbidUserName("Admin"));
            Assert.True(account.CheckForbidUserName("admin123"));
            Assert.False(account.CheckForbidUserName("admin1234"));
            Assert.True(account.CheckForbidUserName("ROOT"));
            Assert.False(account.CheckForbidUserName("myadmin"));
        }

        [Fact]
        public void AListWithABlankLineForbidsNoName()
        {
            Settings("{\"ForbidUserName\": \"admin\\r\\n\\r\\nroot\"}");
            Assert.False(new AccountService().CheckForbidUserName("admin"));
        }

        [Fact]
        public void AStrongPasswordHasEightCharactersOfThreeKinds()
        {
            var account = new AccountService();
            string message = null;
            Assert.True(account.IsStrongPassword("Abcdefg1", ref message));
            Assert.True(account.IsStrongPassword(" abcdef1! ", ref message));
            Assert.False(account.IsStrongPassword("Abcdef1", ref message));
            Assert.False(account.IsStrongPassword("abcdefg1", ref message));
            Assert.NotEmpty(message);
        }

        [Fact]
        public void AMigrationFillsASettingThatIsMissing_AndKeepsOneThatIsSet()
        {
            Settings("{\"EmailMessageValidateTemplate\": \"mine {$ValidateCode}\"}");
            ConfigUpHelper<UserManageConfig>.AddConfigItem(c => c.EmailMessageValidateTemplate, "theirs {$ValidateCode}");
            ConfigUpHelper<UserManageConfig>.AddConfigItem(c => c.ValidateCodeIntervalTime, 60);
            BaseConfig<UserManageConfig>.Reload();
            Assert.Equal("mine {$ValidateCode}", BaseConfig<UserManageConfig>.Instance.EmailMessageValidateTemplate);
            Assert.Equal(60, BaseConfig<UserManageConfig>.Instance.ValidateCodeIntervalTime);
        }

        [Fact]
        public void ALockStopsOnlyItsOwnRequestType()
        {
            LockRecord record = Logger.CreateLockRecord(RequestType.RegisterUser);
            record.LockType = LockType.Ip;
            record.UnLockTime = DateTime.Now.AddMinutes(5);
            Logger.AddLockRecord(record);
            try
            {
                Assert.Equal(record.Title, Logger.CheckLockState(RequestType.Reg));
                Assert.Null(Logger.CheckLockState(RequestType.UserLogin));
            }
            finally
            {
                Logger.ClearLockRecords();
            }
        }

        void Settings(string json)
        {
            File.WriteAllText(Path.Combine(m_Folder, "UserManageConfig.json"), json);
            BaseConfig<UserManageConfig>.Reload();
        }

        public void Dispose()
        {
            BaseConfig<UserManageConfig>.Reload();
            Directory.Delete(m_Folder, true);
        }
    }
}
