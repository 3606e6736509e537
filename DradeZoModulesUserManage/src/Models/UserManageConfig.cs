/*
 * Gives the front end read-only access to four user-management settings. Each property reads the
 * Configurations-namespace UserManageConfig singleton through the Config alias on every access, so
 * it always returns that object's current value.
 */
using Microsoft.AspNet.Identity;
using DradeZo.Foundation.FrontConfig;
using DradeZo.Modules.UserManage.Configurations;
using Config = DradeZo.Foundation.Config.BaseConfig<DradeZo.Modules.UserManage.Configurations.UserManageConfig>;

namespace DradeZo.Modules.UserManage.Models
{
    /// <summary>
    /// 会员管理前台配置
    /// </summary>
    public class UserManageConfig : BaseFrontConfig<UserManageConfig>
    {

        public string Notice => Config.Instance.Notice;

        public bool EnableEmailVerification => Config.Instance.EnableEmailVerification;

        /// <summary>
        /// Migration UpV2200_V3000 seeds this setting as PasswordLogin | PhonePasswordLogin, so one
        /// value can hold several combined login ways.
        /// </summary>
        public LoginWayType LoginWay => Config.Instance.LoginWay;

        public bool EnablePhoneMessageValidate => Config.Instance.EnablePhoneMessageValidate;
    }
}
