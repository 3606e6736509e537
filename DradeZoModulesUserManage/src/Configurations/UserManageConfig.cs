/*
 * Holds the member module's settings: login and registration switches, verification-code rules,
 * lockout and freeze thresholds with their reset times, message templates, avatar upload settings
 * and front-end view paths. It derives from BaseConfig<UserManageConfig>, whose static Instance is
 * what other code reads, such as the avatar upload provider. The attributes describe the admin
 * edit form: labels, units, Min/Max ranges, Legend groups, tooltips and hidden fields. CompareWith
 * ties value pairs from both sides: ValidCodeAppearThreshold must not exceed UserLockoutThreshold,
 * and ResetUserLockoutDuration must not exceed UserLockoutDuration.
 */
using DradeZo.Foundation.Annotations;
using DradeZo.Foundation.Config;
using DradeZo.Foundation.Upload;
using DradeZo.Foundation.Upload.Config;
using DradeZo.Modules.UserManage.Business;
using DradeZo.Modules.UserManage.Models;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DradeZo.Modules.UserManage.Configurations
{
    /// <summary>
    /// 会员模块配置文件
    /// </summary>
    [EditLayOut(LabelColumns = 3)]
    [DisplayName("会员配置")]
    public class UserManageConfig : BaseConfig<UserManageConfig>, IUserManageConfig
    {
        /// <summary>
        /// 应用程序标识
        /// </summary>
        [Text("应用程序标识",Hidden =true)]
        public string AppId { get; set; }

        /// <summary>
        /// 应用程序密钥
        /// </summary>
        [Text("应用程序密钥",Hidden = true)]
        public string AppSecret { get; set; }

        /// <summary>
        /// 是否允许QQ登录
        /// </summary>
        [ToolTip("修改此选项需要重启IIS")]
        [Boolean("是否允许QQ登录",Hidden =true)]
        public bool EnableQQLogin { get; set; }

        /// <summary>
        /// 是否允许新浪微博登录
        /// </summary>
        [ToolTip("修改此选项需要重启IIS")]
        [Boolean("是否允许新浪微博登录",Hidden = true)]
        public bool EnableSinaWeiboLogin { get; set; }

        /// <summary>
        /// 是否允许注册
        /// </summary>
        [Legend("会员注册配置", IsOpen = true)]
        [Boolean("是否允许注册", DefaultValue = true)]
        public bool EnableRegister { get; set; }


        /// <summary>
        /// 注册须知
        /// </summary>
        [UEditor("注册须知", ToolBar = ToolBar.Default, Height = 200, Hidden = true)]
        public string Notice { get; set; }

        /// <summary>
        /// 是否开启短信验证
        /// </summary>
        [Required]
        [Boolean("是否开启手机短信验证", UIType = BooleanUIType.OnOrOff, DefaultValue = false)]
        public bool EnablePhoneMessageValidate { get; set; }

        /// <summary>
        /// 是否开启邮箱验证
        /// </summary>
        [Required]
        [Boolean("是否开启邮箱验证", UIType = BooleanUIType.OnOrOff, DefaultValue = false)]
        public bool EnableEmailVerification { get; set; }

        /// <summary>
        /// 验证码位数
        /// </summary>
        [Required]
        [Integer("验证码位数", Unit = "位", MinValue = 4, MaxValue = 8)]
        [ToolTip("验证码位数，最少4位，最多8位。")]
        public int ValidateCodeLength { get; set; }

        /// <summary>
        /// 验证码失效时间
        /// </summary>
        [Integer("验证码失效时间", Unit = "分钟", MinValue = 1, MaxValue = 30)]
        [ToolTip("配置验证码的失效时间，最低1分钟，最高30分钟。")]
        public int ValidateCodeExpiredTime { get; set; }

        /// <summary>
        /// 短信验证手机号码内容模板
        /// </summary>
        [MultilineText("手机短信验证内容发送模板")]
        [ToolTip("模板内容是发送到用户手机的信息内容，为空时，用户将会获取短信失败。<br/>模板内容中可用标签说明如下：<br/>{$ValidateCode}：验证码")]
        public string PhoneMessageValidateTemplate { get; set; }

        /// <summary>
        /// 邮箱验证发送到的内容模板
        /// </summary>
        [MultilineText("邮箱验证内容发送模板")]
        [ToolTip("模板内容是发送到用户邮箱的信息内容，为空时，用户将会获取邮件失败。<br/>模板内容中可用标签说明如下：<br/>{$ValidateCode}：验证码")]
        public string EmailMessageValidateTemplate { get; set; }

        /// <summary>
        /// 禁止注册的用户名
        /// </summary>
        [MultilineText("禁止注册的会员用户名")]
        [ToolTip("此配置用来防止攻击者恶意注册并冒充系统用户或管理员对其他用户进行欺骗。<br/>每个被禁止的用户名为一行。<br/>对于每个被禁止的用户名，系统还会同时禁止注册“以此用户名开头 + 3个以内的其他字符”的相关用户名。")]
        public string ForbidUserName { get; set; }

        /// <summary>
        /// 禁止注册的昵称
        /// </summary>
        [MultilineText("禁止注册的会员昵称")]
        [ToolTip("此配置用来防止攻击者恶意注册并冒充系统用户或管理员对其他用户进行欺骗。<br/>每个被禁止的昵称为一行。<br/>对于每个被禁止的昵称，系统还会同时禁止注册“以此昵称开头 + 3个以内的其他字符”的相关昵称。")]
        public string ForbidUserNickName { get; set; }

        /// <summary>
        /// 会员登录方式
        /// </summary>
        [Legend("会员登录配置", IsOpen = true)]
        [ToolTip("手机免密登录需要开启手机短信验证。")]
        [EnumFlags("会员登录方式", MultipleSelectUIType.CheckBoxes)]
        public LoginWayType LoginWay { get; set; }

        /// <summary>
        /// 验证码开启阈值
        /// </summary>
        [Legend("会员登录安全策略")]
        [Integer("验证码开启阈值", Unit = "次无效登录", MinValue = 1, MaxValue = 9, Description = "少于或等于帐户锁定阈值")]
        [ToolTip("导致登录时要输入验证码的登录失败的次数。可以将登录失败次数设置为介于 1 和 9 之间的值。验证码开启阈值必须小于帐户自动锁定阈值。一般建议设置为 3 次。")]
        public int ValidCodeAppearIPThreshold { get; set; }

        /// <summary>
        /// 验证码开启阈值
        /// </summary>
        [Integer("验证码开启阈值（session）", Unit = "次无效登录", MinValue = 0, MaxValue = 9, Description = "少于或等于会员锁定阈值", ShowForDisplay = false, ShowForEdit = false)]
        [ToolTip("导致登录时要输入验证码的登录失败的次数。可以将登录失败次数设置为介于 1 和 9 之间的值。验证码开启阈值必须小于帐户自动锁定阈值。一般建议设置为 3 次。")]
        [CompareWith("UserLockoutThreshold", ValidationCompareOperator.LessThanOrEqual, ValidationDataType.Integer, ErrorMessage = "少于或等于会员锁定阈值。")]
        public int ValidCodeAppearThreshold { get; set; }

        /// <summary>
        /// 验证码开启阈时
        /// </summary>
        [Integer("验证码开启阈时（session/IP）", Unit = "分钟", MinValue = 0, MaxValue = 999, ShowForDisplay = false, ShowForEdit = false)]
        [ToolTip("确定会员因登录频繁开启验证码的时间范围。如果将值设置为 0，则永远不会开启验证码。")]
        public int ValidCodeAppearDuration { get; set; }

        /// <summary>
        /// 帐户锁定阈值
        /// </summary>
        [Integer("帐户锁定阈值", Unit = "次无效登录", MinValue = 5, MaxValue = 99)]
        [ToolTip("导致管理员帐户被锁定的登录失败的次数。帐户被锁定后，在管理员解除锁定此帐户或此帐户锁定时间期满之前，无法使用该锁定帐户进行任何操作（包含登录），因此可有效提高帐户安全性。可以将登录失败次数设置为介于 5 和 99 之间的值。会员登录成功后，会重置登录失败计数器。一般建议设置为 10 次。")]
        [CompareWith("ValidCodeAppearThreshold", ValidationCompareOperator.GreaterThanOrEqual, ValidationDataType.Integer, ErrorMessage = "大于或等于验证码开启阈值。")]
        public int UserLockoutThreshold { get; set; }

        /// <summary>
        /// 帐户锁定时间
        /// </summary>
        [Integer("帐户锁定时间", Unit = "分钟", MinValue = 10, MaxValue = 99999)]
        [ToolTip("帐户被锁定后在自动解锁之前保持锁定的分钟数。可用范围从 10 到 99,999 分钟。帐户锁定时间必须大于或等于重置登录失败计数器时间。一般建议设置为 60 分钟。")]
        [CompareWith("ResetUserLockoutDuration", ValidationCompareOperator.GreaterThanOrEqual, ValidationDataType.Integer, ErrorMessage = "大于或等于重置时间。")]
        public int UserLockoutDuration { get; set; }

        /// <summary>
        /// 终端冻结登录阈值
        /// </summary>
        [Integer("终端冻结登录阈值", Unit = "次", MinValue = 5, MaxValue = 99)]
        [ToolTip("导致终端被冻结的登录失败的次数（按终端计算）。终端被冻结后，在冻结时间期满之前，使用终端访问将不能再登录任何帐户，因此可有效提高系统安全性。可以将登录失败次数设置为介于 5 和 99 之间的值。一般建议设置成与帐户锁定阈值相同。")]
        public int SessionUserLoginFailedUpperLimit { get; set; }

        /// <summary>
        /// IP冻结登录阈值
        /// </summary>
        [Integer("IP冻结登录阈值", Unit = "次", MinValue = 10, MaxValue = 99)]
        [ToolTip("导致IP被冻结的登录失败的次数（按IP计算）。IP被冻结后，在冻结时间期满之前，使用此IP访问将不能再登录任何帐户，因此可有效提高系统安全性。可以将登录失败次数设置为介于 10 和 99 之间的值。一般建议设置为终端冻结登录阈值的 5 倍。")]
        public int IpUserLoginFailedUpperLimit { get; set; }

        /// <summary>
        /// 重置登录失败计数器
        /// </summary>
        [Integer("重置登录失败计数器", Unit = "分钟之后", MinValue = 1, MaxValue = 99)]
        [ToolTip("在某次登录失败之后将登录失败计数器重置为 0 之前需要的时间。可用范围是 1 到 99 分钟。此重置时间必须小于或等于帐户锁定时间。一般建议设置为 30 分钟。")]
        [CompareWith("UserLockoutDuration", ValidationCompareOperator.LessThanOrEqual, ValidationDataType.Integer, ErrorMessage = @"此安全设置确定在某次登录尝试失败之后将登录尝试失败计数器重置为 0 次错误登录尝试之前需要的时间。可用范围是 1 到 99 分钟。如果定义了会员锁定阈值，重置会员锁定计数器必须小于或等于会员锁定时间。")]
        public int ResetUserLockoutDuration { get; set; }

        /// <summary>
        /// 终端冻结、IP冻结时间
        /// </summary>
        [Legend("通用安全策略")]
        [Integer("IP和终端被冻结时长", Unit = "分钟", MinValue = 10, MaxValue = 99999)]
        [ToolTip("IP和终端被冻结后在自动解冻之前保持冻结的分钟数。可用范围从 10 到 99,999 分钟。一般建议设置为 60 分钟。")]
        public int LockingLastTime { get; set; }


        #region 注册配置

        /// <summary>
        /// 终端冻结注册阈值
        /// </summary>
        [Legend("会员注册安全策略")]
        [Integer("终端冻结注册阈值", Unit = "个账号", MinValue = 1, MaxValue = 9)]
        [ToolTip("导致终端被冻结的注册成功的帐户数。终端被冻结后，冻结时间期满之前，使用此终端访问将不能再注册任何帐户，不能进行登录、找回密码等操作，直接返回“操作过于频繁，请稍后再试！”，从而可防止攻击者恶意注册大量会员。可以将注册成功帐户数设置为介于 1 和 9 之间的值。一般建议设置为 2 个。")]
        public int RegisterSessionIdThreshold { get; set; }

        /// <summary>
        /// IP冻结注册阈值
        /// </summary>
        [Integer("IP冻结注册阈值", Unit = "个账号", MinValue = 3, MaxValue = 99)]
        [ToolTip("导致IP被冻结的注册成功的帐户数。IP被冻结后，冻结时间期满之前，使用此IP访问将不能再注册任何帐户，不能进行登录、找回密码等操作，直接返回“操作过于频繁，请稍后再试！”，从而可防止攻击者恶意注册大量会员。可以将注册成功帐户数设置为介于 3 和 99 之间的值。一般建议设置为终端冻结注册阈值的 5 倍。")]
        public int RegisterIPThreshold { get; set; }

        /// <summary>
        /// 重置注册成功计数器
        /// </summary>
        [Integer("重置注册成功计数器", Unit = "分钟之后", MinValue = 1, MaxValue = 99999)]
        [ToolTip("在某次注册成功之后将注册成功计数器重置为 0 之前需要的时间。可用范围是 1 到 99,999 分钟。此重置时间必须小于或等于IP和终端被冻结时长。一般建议设置为 30 分钟。")]
        public int RegisterIPLockoutDuration { get; set; }

        /// <summary>
        /// IP无效注册次数阈值
        /// </summary>
        [Integer("会员注册错误阈值（IP）", Unit = "次无效注册", MinValue = 0, MaxValue = 999, ShowForDisplay = false, ShowForEdit = false)]
        [ToolTip("确定会员因注册错误频繁被锁定的会员注册错误次数。在会员注册错误阈时（IP）期间，禁止会员注册。可以将注册会员的次数设置为介于 0 和 999 之间的值。如果将值设置为 0，则永远不会禁止会员注册。")]
        public int AbortedRegisterIPThreshold { get; set; }

        /// <summary>
        /// 注册错误频率阈时
        /// </summary>
        [Integer("会员注册错误阈时（IP）", Unit = "分钟", MinValue = 0, MaxValue = 999, ShowForDisplay = false, ShowForEdit = false)]
        [ToolTip("确定会员因注册错误频繁被禁止注册的时间范围。")]
        public int AbortedRegisterIPLockoutDuration { get; set; }

        /// <summary>
        /// 会员无效注册次数阈值
        /// </summary>
        [Integer("会员注册错误阈值（session）", Unit = "次无效注册", MinValue = 0, MaxValue = 999, ShowForDisplay = false, ShowForEdit = false)]
        [ToolTip("确定会员因注册错误频繁被锁定的会员注册错误次数。在会员注册错误阈时（session）期间，禁止会员注册。可以将注册会员的次数设置为介于 0 和 999 之间的值。如果将值设置为 0，则永远不会禁止会员注册。")]
        public int AbortedRegisterSessionIdThreshold { get; set; }

        /// <summary>
        /// 会员注册错误频率阈时
        /// </summary>
        [Integer("会员注册错误阈时（session）", Unit = "分钟", MinValue = 0, MaxValue = 999, ShowForDisplay = false, ShowForEdit = false)]
        [ToolTip("确定会员因注册错误频繁被禁止注册的时间范围。")]
        public int AbortedRegisterSessionIdLockoutDuration { get; set; }

        #endregion

        #region 验证帐号配置  终端冻结验证帐号阈值/IP冻结验证帐号阈值

        /// <summary>
        /// 终端验证帐号次数设置超限制
        /// </summary>
        [Legend("帐号占用验证安全策略")]
        [Integer("终端冻结帐号验证阈值", Unit = "次", MinValue = 1, MaxValue = 99)]
        [ToolTip("导致终端被冻结的验证帐号（含用户名、昵称、邮箱、手机号码）是否存在的次数。终端被冻结后，在冻结时间期满前，使用此终端访问将不能再验证任何帐户是否已经注册，验证任何帐户都将会直接返回“操作过于频繁，请稍后再试！”，从而可有效防止攻击者恶意注册大量会员帐号。可以将验证帐号次数设置为介于 1 和 99 之间的值。一般建设设置为 10 次。")]
        public int SessionSetAccountUpperLimit { get; set; }

        /// <summary>
        /// IP验证帐号次数设置超限制
        /// </summary>
        [Integer("IP冻结帐号验证阈值", Unit = "次", MinValue = 5, MaxValue = 999)]
        [ToolTip("导致IP被冻结的验证帐号（含用户名、昵称、邮箱、手机号码）是否存在的次数。IP被冻结后，在冻结时间期满前，使用此IP或终端访问将不能再验证任何帐户是否已经注册，验证任何帐户都将会直接返回“操作过于频繁，请稍后再试！”，从而可有效防止攻击者恶意注册大量会员帐号。可以将验证帐号次数设置为介于 5 和 999 之间的值。一般建议设置为终端冻结帐号验证阈值的 5 倍。")]
        public int IpSetAccountUpperLimit { get; set; }

        /// <summary>
        /// 设置帐号计数器过期时间
        /// </summary>
        [Integer("重置帐号验证计数器", Unit = "分钟之后", MinValue = 1, MaxValue = 99999)]
        [ToolTip("在某次帐号验证之后将帐号验证计数器重置为 0 之前需要的时间。可用范围是 1 到 99,999 分钟。此重置时间必须小于或等于IP和终端被冻结时间。一般建议设置为 30 分钟。")]
        public int SetAccountExpiredTime { get; set; }

        #endregion

        #region 找回密码配置  终端冻结找回密码最大次数/IP冻结找回密码最大次数

        /// <summary>
        /// 终端找回密码次数设置超限制
        /// </summary>
        [Legend("找回密码安全策略")]
        [Integer("终端冻结找回密码阈值", Unit = "次", MinValue = 1, MaxValue = 9)]
        [ToolTip("导致终端被冻结的找回密码（成功或失败都算）的次数。终端被冻结后，在冻结时间期满之前，使用此终端访问将不能再对任何帐户找回密码，不能登录和注册，因此可有效提高系统安全性。可以将找回密码次数设置为介于 1 和 9 之间的值。一般建议设置为 3 次。")]
        public int SessionRecoveryPasswordUpperLimit { get; set; }

        /// <summary>
        /// IP找回密码次数设置超限制
        /// </summary>
        [Integer("IP冻结找回密码阈值", Unit = "次", MinValue = 1, MaxValue = 9)]
        [ToolTip("导致IP被冻结的找回密码（成功或失败都算）的次数。IP被冻结后，在冻结时间期满之前，使用此IP访问将不能再对任何帐户找回密码，不能登录和注册，因此可有效提高系统安全性。可以将找回密码次数设置为介于 1 和 9 之间的值。一般建议设置成与终端冻结找回密码阈值相同。")]
        public int RecoveryPasswordIPThreshold { get; set; }

        /// <summary>
        /// 设置计数器过期时间
        /// </summary>
        [Integer("重置冻结找回密码计数器", Unit = "分钟之后", MinValue = 1, MaxValue = 99999)]
        [ToolTip("在某次找回密码之后将找回密码计数器重置为 0 之前需要的时间。可用范围是 1 到 99,999 分钟。如果定义了冻结找回密码阈值，此重置时间必须小于或等于IP和终端冻结时长。一般建议设置为 30 分钟。")]
        public int RecoveryPasswordIPLockoutDuration { get; set; }

        #endregion

        #region 合并帐号配置

        /// <summary>
        /// 终端冻结帐号合并阈值
        /// </summary>
        [Legend("帐号合并安全策略")]
        [Integer("终端冻结帐号合并阈值", Unit = "次", MinValue = 1, MaxValue = 9)]
        [ToolTip("导致终端被冻结的帐号合并（成功或失败都算）的次数。终端被冻结后，在冻结时间期满之前，使用此终端访问时不能再合并帐户，不能登录、注册和找回密码，因此可有效提高系统安全性。可以将帐号合并次数设置为介于 1 和 9 之间的值。一般建议设置为 3 次。")]
        public int SessionMergeAccountUpperLimit { get; set; }

        /// <summary>
        /// IP冻结帐号合并阈值
        /// </summary>
        [Integer("IP冻结帐号合并阈值", Unit = "次", MinValue = 5, MaxValue = 99)]
        [ToolTip("导致IP被冻结的帐号合并（成功或失败都算）的次数。IP被冻结后，在冻结时间期满之前，使用此IP访问将不能再合并帐户，不能登录、注册和找回密码，因此可有效提高系统安全性。可以将帐号合并次数设置为介于5 和 99 之间的值。一般建议设置为终端冻结帐号合并阈值的 5 倍。")]
        public int IpMergeAccountUpperLimit { get; set; }

        /// <summary>
        /// 设置帐号计数器过期时间
        /// </summary>
        [Integer("重置账号合并计数器", Unit = "分钟之后", MinValue = 1, MaxValue = 99999)]
        [ToolTip("在某次账号合并之后将账号合并计数器重置为 0 之前需要的时间。可用范围是 1 到 99,999 分钟。如果定义了冻结帐号合并阈值，此重置时间必须小于或等于IP和终端冻结时长。一般建议设置为 30 分钟。")]
        public int MergeAccountExpiredTime { get; set; }

        #endregion

        #region 验证码发送配置

        /// <summary>
        /// 验证码发送间隔时间
        /// </summary>
        [Legend("验证码安全策略")]
        [Integer("验证码发送间隔时间", Unit = "秒", MinValue = 10, MaxValue = 99999)]
        [ToolTip("请求发送短信验证码或邮件验证码后，距离下次允许发送验证码的间隔时间。一般建议设置为 60 秒。")]
        public int ValidateCodeIntervalTime { get; set; }

        /// <summary>
        /// 按手机号码/邮箱地址发送验证码上限
        /// </summary>
        [Integer("验证码数量上限（按手机号码/邮箱地址）", Unit = "条", MinValue = 1, MaxValue = 999)]
        [ToolTip("同一手机号码/邮箱地址在24小时内可请求发送的验证码的最大数量。一般建议设置为 10 条。")]
        public int ValidateCodeUpperLimit { get; set; }

        /// <summary>
        /// 按IP发送验证码上限
        /// </summary>
        [Integer("验证码数量上限（按IP地址）", Unit = "条", MinValue = 1, MaxValue = 999)]
        [ToolTip("同一IP在24小时内可请求发送的验证码的最大数量（短信验证码和邮件验证码合并计算）。一般建议设置为 100 条。")]
        public int ValidateCodeIpUpperLimit { get; set; }

        /// <summary>
        /// 单终端验证码发送上限
        /// </summary>
        [Integer("验证码数量上限（按终端）", Unit = "条", MinValue = 1, MaxValue = 999)]
        [ToolTip("同一终端在 30 分钟内可请求发送的验证码的最大数量（短信验证码和邮件验证码合并计算）。一般建议设置为 10 条。")]
        public int ValidateCodeSessionIdUpperLimit { get; set; }

        /// <summary>
        /// 帐号数量上限，按IP统计帐号数
        /// </summary>
        [Integer("手机号码/邮箱地址数量上限（按IP地址）", Unit = "个", MinValue = 1, MaxValue = 99)]
        [ToolTip("同一IP在 30 分钟内可请求发送的验证码的不同手机号码和邮箱地址的最大数量（手机号码和邮箱地址合并计算）。一般建议设置为 10 个。")]
        public int AccountUpperLimit { get; set; }

        #endregion

        #region 注册邮件模板配置

        /// <summary>
        /// 注册信息邮件内容
        /// </summary>
        [Legend("注册邮件模板配置")]
        [Required]
        [ToolTip("邮件内容支持HTML，邮件内容中可用标签说明如下：<br/>{$UserName}：会员名<br/>{$PassWord}：密码")]
        [UEditor("注册信息邮件内容", ToolBar = ToolBar.Default, Height = 200)]
        public string EmailContent { get; set; }

        #endregion

        #region 注册短信模板配置

        /// <summary>
        /// 新会员注册是否需要短信验证
        /// </summary>
        [Legend("注册短信模板配置")]
        [Required]
        [Boolean("新会员注册是否需要短信验证", Hidden = true)]
        public bool PhoneMessageVerification { get; set; }

        /// <summary>
        /// 注册信息短信内容模板
        /// </summary>
        [Required]
        [ToolTip("短信内容中可用标签说明如下：<br/>{$SiteName}：站点名称<br/>{$UserName}：用户名<br/>{$PassWord}：密码")]
        [MultilineText("注册信息短信内容")]
        public string PhoneMessageContent { get; set; }

        #endregion

        /// <summary>
        /// 创建账户头像上传参数
        /// </summary>
        [Legend("头像上传配置", true)]
        [UploadImageConfig]
        public UploadImageConfig CreateUserViewModelHeadUploadConfig { get; set; }

        #region 模板路径设置

        /// <summary>
        /// 登录页模板
        /// </summary>
        [Legend("前台模板配置")]
        [ViewPath("登录页模板", ViewPathType = ViewPathType.File)]
        public string LoginViewPath { get; set; }

        /// <summary>
        /// 注册页模板
        /// </summary>
        [ViewPath("注册页模板", ViewPathType = ViewPathType.File)]
        public string RegisterViewPath { get; set; }

        /// <summary>
        /// 找回密码页模板
        /// </summary>
        [ViewPath("找回密码页模板", ViewPathType = ViewPathType.File)]

        public string ForgotPasswordViewPath { get; set; }

        /// <summary>
        /// 重置密码页模板
        /// </summary>
        [ViewPath("重置密码页模板", ViewPathType = ViewPathType.File)]
        public string ResetPasswordViewPath { get; set; }

        /// <summary>
        /// 我的个性化首页模板
        /// </summary>
        [ViewPath("我的个性化首页模板", ViewPathType = ViewPathType.File)]

        public string UserCustomPageViewPath { get; set; }

        /// <summary>
        /// 订阅栏目管理模板
        /// </summary>
        [ViewPath("订阅栏目管理模板", ViewPathType = ViewPathType.File)]

        public string UserNodeSubscribeViewPath { get; set; }

        /// <summary>
        /// Read-only flag recomputed from LoginWay on every read. It is true when the WxLogin flag
        /// is among the selected login ways, so LoginWay set to WxLogin combined with any other
        /// flag still gives true. Having no setter, it cannot differ from LoginWay, and the Boolean
        /// attribute keeps it hidden in the edit form.
        /// </summary>
        [Boolean(Hidden = true)]
        public bool WeixinQrCodeLoginEnable => LoginWay.HasFlag(LoginWayType.WxLogin);

        #endregion
    }



}
