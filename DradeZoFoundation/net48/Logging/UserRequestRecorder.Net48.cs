/*
 * Defines the request categories and passes request recording and lock decisions to whatever
 * IUserRequestRecordProvider the provider factory returns. Every static method tolerates a missing
 * provider. In that case recording does nothing, no lock title is returned, the login-failure
 * check is false and the lock settings are all zero.
 */
using System;
using DradeZo.Foundation.AppFactory;
using DradeZo.Foundation.IPLimit;

namespace DradeZo.Foundation.Logging
{
    /// <summary>
    /// 请求的类别：记录请求（见 <see cref="UserRequestRecorder"/>）与锁定检查（CheckLock）所用。同一类请求的几个名称为别名
    /// </summary>
    public enum RequestType
    {
        PageAccess = 0,
        Get = 1,
        Post = 2,
        PostData = 3,
        AjaxContext = 4,
        AjaxRequest = 5,
        AdminLogin = 6,
        UserLogin = 7,
        /// <summary>
        /// Aliases share numeric values, so Login and UserLogin are equal and cannot be told apart
        /// at run time. ToString on such a value may give either name.
        /// </summary>
        Login = UserLogin,
        RegisterUser = 8,
        Reg = RegisterUser,
        Register = RegisterUser,
        UserRegister = RegisterUser,
        UserRegisterFailed = 9,
        SetAccount = 10,
        CheckExist = SetAccount,
        MergeAccount = 11,
        RecoveryPassword = 12,
        ForgotPassword = RecoveryPassword
    }

    /// <summary>
    /// 一次请求的记录
    /// </summary>
    public interface IUserRequestRecord
    {
        string Ip { get; set; }

        string SessionId { get; set; }

        string Operator { get; set; }

        string Source { get; set; }

        DateTime RequestTime { get; set; }

        RequestType Type { get; set; }
    }

    /// <summary>
    /// 请求记录与锁定（会员模块提供）
    /// </summary>
    public interface IUserRequestRecordProvider
    {
        IUserRequestRecord CreateLockActionHistory(RequestType lockCounterType);

        void AddLockActionHistory(RequestType lockCounterType);

        string AddLockActionHistory(IUserRequestRecord lockActionHistory, LockSettingViewModel setting);

        bool IsExcessByAbortedLoginIP();

        LockSettingViewModel GetLockSetting(RequestType lockCounterType);
    }

    /// <summary>
    /// 记录请求：终端或 IP 的同类请求在一段时间内达到上限时锁定它们（经 <see cref="IUserRequestRecordProvider"/>）
    /// </summary>
    public static class UserRequestRecorder
    {
        /// <summary>
        /// The provider is looked up on every access rather than cached, so a provider registered
        /// later is still used.
        /// </summary>
        private static IUserRequestRecordProvider Provider => ProviderFactory.Get<IUserRequestRecordProvider>();

        public static void AddLockActionHistory(RequestType lockCounterType)
        {
            Provider?.AddLockActionHistory(lockCounterType);
        }

        /// <summary>
        /// 保存记录并判断是否锁定；锁定时为锁定的标题，否则为 null
        /// </summary>
        public static string AddLockActionHistory(IUserRequestRecord lockActionHistory, LockSettingViewModel setting)
        {
            return Provider?.AddLockActionHistory(lockActionHistory, setting);
        }

        /// <summary>
        /// 本 IP 的登录失败是否多到要输入验证码
        /// </summary>
        public static bool IsExcessByAbortedLoginIP()
        {
            // The && skips the provider call when the lookup gives null. The lookup itself still
            // runs twice.
            return Provider != null && Provider.IsExcessByAbortedLoginIP();
        }

        public static LockSettingViewModel GetLockSetting(RequestType lockCounterType)
        {
            return Provider?.GetLockSetting(lockCounterType) ?? new LockSettingViewModel();
        }
    }
}
