/*
 * Records rate-limited requests such as logins, registrations and password recovery, and decides
 * when a session or IP is locked. AddLockActionHistory(type) builds a record with
 * CreateLockActionHistory, gets limits from UserRequestRecorder.GetLockSetting, and passes both to
 * UserRequestRecorder.AddLockActionHistory. The two-argument overload here stores the record and
 * counts same-type records inside the expiry window per session and per IP. On reaching a limit it
 * writes a lock record and a log entry and returns the lock title. GetLockSetting draws limits
 * from UserManageConfig and AdministrationConfig, and IsExcessByAbortedLoginIP checks recent
 * member logins from the client IP against a separate threshold.
 */
using System;
using System.Linq;
using DradeZo.Modules.UserManage.Admin.BusinessLogic;
using DradeZo.Modules.UserManage.Models;
using DradeZo.Modules.UserManage.Configurations;
using DradeZo.Foundation.Web;
using System.Web;
using System.Data.Entity;
using DradeZo.Foundation.Config;
using Newtonsoft.Json;
using DradeZo.Foundation.Logging;
using DradeZo.Foundation.IPLimit;
using DradeZo.Modules.Common.Models;
using AutoMapper;


namespace DradeZo.Modules.UserManage.Business
{
    public class UserRequestRecordProvider : DradeZo.Foundation.Logging.IUserRequestRecordProvider
    {
        public IUserRequestRecord CreateLockActionHistory(RequestType lockCounterType)
        {
            // RequestTime is local time, and the DiffMinutes windows below measure against it.
            UserRequestRecord lockActionHistory = new UserRequestRecord() { RequestTime = DateTime.Now };

            // For AdminLogin the Operator is the current administrator's name; for other types it
            // is the current member's user name. When there is no site context, admin or user, it
            // is left unset.
            if (lockCounterType == RequestType.AdminLogin)
            {
                if (SiteContext.Current != null)
                {
                    if (SiteContext.Current.Admin != null)
                    {
                        lockActionHistory.Operator = SiteContext.Current.Admin?.AdministratorName;
                    }
                }
            }
            else
            {
                // A failure reading the current user is swallowed and Operator becomes an empty
                // string, so recording still goes ahead.
                try
                {
                    var user = Foundation.Web.UserManage.GetCurrentUser();
                    if (user != null)
                    {
                        lockActionHistory.Operator = user.UserName;
                    }
                }
                catch
                {
                    lockActionHistory.Operator = string.Empty;
                }
            }
            var requestContext = HttpContext.Current;
            // Outside an HTTP request, Ip, SessionId and Source stay unset.
            if (requestContext != null)
            {
                lockActionHistory.Ip = IPHelper.GetClientIP();
                lockActionHistory.SessionId = requestContext.Session.SessionID;
                lockActionHistory.Source = requestContext.Request.RawUrl;
            }
            lockActionHistory.Type = lockCounterType;

            return lockActionHistory;
        }

        public void AddLockActionHistory(RequestType lockCounterType)
        {

            var lockActionHistory = CreateLockActionHistory(lockCounterType);

            var setting = UserRequestRecorder.GetLockSetting(lockCounterType);

            UserRequestRecorder.AddLockActionHistory(lockActionHistory, setting);
        }

        public string AddLockActionHistory(IUserRequestRecord lockActionHistory, LockSettingViewModel setting)
        {

            var lockActionHistoryLogic = new UserRequestRecordLogic();


            // The record is saved before counting, so the current request counts toward its own
            // limit; with SessionUpperLimit 5 and four earlier records in the window, the count is
            // 5 and the session locks.
            lockActionHistoryLogic.Add((UserRequestRecord)lockActionHistory);


            var nowTime = DateTime.Now;


            // DiffMinutes runs in the database, so only rows of the same Type whose age is at most
            // ExpiredMinutes are counted; with ExpiredMinutes 30, a row from 31 minutes ago is
            // ignored.
            var sessionLockCount = lockActionHistoryLogic.Count(n => n.SessionId == lockActionHistory.SessionId && n.Type == lockActionHistory.Type && DbFunctions.DiffMinutes(n.RequestTime, nowTime) <= setting.ExpiredMinutes);

            var ipLockCount = lockActionHistoryLogic.Count(n => n.Ip == lockActionHistory.Ip && n.Type == lockActionHistory.Type && DbFunctions.DiffMinutes(n.RequestTime, nowTime) <= setting.ExpiredMinutes);

            // Returns null when both counts are still under their limits, so a null result means
            // no lock. Reaching either limit (>=) locks, with the session checked first; a limit of
            // 0 is no limit.
            bool sessionLocked = setting.SessionUpperLimit > 0 && sessionLockCount >= setting.SessionUpperLimit;
            if (!sessionLocked && (setting.IpUpperLimit <= 0 || ipLockCount < setting.IpUpperLimit)) return null;




            var lockRecordInfo = Logger.CreateLockRecord(lockActionHistory.Type);

            var log = Logger.CreateUserLog();
            // When both limits are reached, the session lock wins and the IP lock is not recorded.
            if (sessionLocked)
            {
                lockRecordInfo.LockType = LockType.Session;
                lockRecordInfo.Title += string.Format("终端锁定{0}分钟！", setting.LockMinutes);
            }
            else
            {
                lockRecordInfo.LockType = LockType.Ip;
                lockRecordInfo.Title += string.Format("Ip锁定{0}分钟！", setting.LockMinutes);
            }
            // The unlock time is LockTime plus LockMinutes; for example, a lock at 10:00 with
            // LockMinutes 15 unlocks at 10:15.
            lockRecordInfo.UnLockTime = lockRecordInfo.LockTime.AddMinutes(setting.LockMinutes);
            Logger.AddLockRecord(lockRecordInfo);


            // The log entry repeats the lock title and stores the whole lock record, serialized as
            // JSON, in Details.
            log.LogType = LogType.LockRecord;
            log.Title = lockRecordInfo.Title;
            log.Details = JsonConvert.SerializeObject(lockRecordInfo);
            Logger.AddLog(log);

            // A non-null title tells the caller a lock was applied.
            return lockRecordInfo.Title;
        }

        public bool IsExcessByAbortedLoginIP()
        {

            var ip = IPHelper.GetClientIP();
            var nowTime = DateTime.Now;
            var setting = UserManageConfig.Instance;

            var entity = new UserRequestRecordLogic();
            // Returns true when UserLogin records from this IP within ResetUserLockoutDuration
            // minutes reach ValidCodeAppearIPThreshold; with threshold 3 and three such records it
            // returns true. Rows stamped later than now are excluded, and unlike the lock path
            // this check adds no record.
            return entity.Count(x => x.Ip == ip && x.RequestTime <= DateTime.Now && x.Type == RequestType.UserLogin && DbFunctions.DiffMinutes(x.RequestTime, nowTime) <= setting.ResetUserLockoutDuration) >= setting.ValidCodeAppearIPThreshold;

        }

        /// <summary>
        /// Maps a request type to its limits. LockMinutes defaults to LockingLastTime and is
        /// overridden only for AdminLogin and UserLogin. Types not listed keep zero limits, which
        /// never lock.
        /// </summary>
        public LockSettingViewModel GetLockSetting(RequestType lockCounterType)
        {
            var viewModel = new LockSettingViewModel();

            var userManageConfig = UserManageConfig.Instance;
            var administrationConfig = AdministrationConfig.Instance;
            viewModel.LockMinutes = userManageConfig.LockingLastTime;
            switch (lockCounterType)
            {
                case RequestType.AdminLogin://后台登录
                    // Only AdminLogin takes its limits, window and lock length from
                    // AdministrationConfig instead of UserManageConfig.
                    viewModel.IpUpperLimit = administrationConfig.IpAdminLoginFailedUpperLimit;
                    viewModel.SessionUpperLimit = administrationConfig.SessionAdminLoginFailedUpperLimit;
                    viewModel.ExpiredMinutes = administrationConfig.ResetAdministratorLockoutDuration;
                    viewModel.LockMinutes = administrationConfig.LockingLastTime;
                    break;
                case RequestType.UserLogin://会员登录锁定
                    viewModel.IpUpperLimit = userManageConfig.IpUserLoginFailedUpperLimit;
                    viewModel.SessionUpperLimit = userManageConfig.SessionUserLoginFailedUpperLimit;
                    viewModel.ExpiredMinutes = userManageConfig.ResetUserLockoutDuration;
                    viewModel.LockMinutes = userManageConfig.UserLockoutDuration;
                    break;
                // This case and the ones after it keep the default LockMinutes set above.
                case RequestType.SetAccount://设置会员账户信息
                    viewModel.IpUpperLimit = userManageConfig.IpSetAccountUpperLimit;
                    viewModel.SessionUpperLimit = userManageConfig.SessionSetAccountUpperLimit;
                    viewModel.ExpiredMinutes = userManageConfig.SetAccountExpiredTime;
                    break;
                case RequestType.MergeAccount://合并会员账户信息
                    viewModel.IpUpperLimit = userManageConfig.IpMergeAccountUpperLimit;
                    viewModel.SessionUpperLimit = userManageConfig.SessionMergeAccountUpperLimit;
                    viewModel.ExpiredMinutes = userManageConfig.MergeAccountExpiredTime;
                    break;
                case RequestType.RegisterUser://会员注册
                    viewModel.IpUpperLimit = userManageConfig.RegisterIPThreshold;
                    viewModel.SessionUpperLimit = userManageConfig.RegisterSessionIdThreshold;
                    // Registration reuses ResetUserLockoutDuration as its window, the same value
                    // used for member login.
                    viewModel.ExpiredMinutes = userManageConfig.ResetUserLockoutDuration;
                    break;
                case RequestType.UserRegisterFailed://会员注册错误
                    viewModel.IpUpperLimit = userManageConfig.AbortedRegisterIPThreshold;
                    viewModel.SessionUpperLimit = userManageConfig.AbortedRegisterSessionIdThreshold;
                    viewModel.ExpiredMinutes = userManageConfig.AbortedRegisterIPLockoutDuration;
                    break;

                case RequestType.RecoveryPassword://找回密码
                    viewModel.IpUpperLimit = userManageConfig.RecoveryPasswordIPThreshold;
                    viewModel.SessionUpperLimit = userManageConfig.SessionRecoveryPasswordUpperLimit;
                    viewModel.ExpiredMinutes = userManageConfig.RecoveryPasswordIPLockoutDuration;
                    break;
            }


            return viewModel;

        }


    }
}
