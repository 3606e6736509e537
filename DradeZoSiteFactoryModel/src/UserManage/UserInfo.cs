using System;
using DradeZo.Framework.Components.Enumerations;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员（PE_Users）
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        /// <summary>
        /// 初始化 UserInfo 类的新实例。
        /// </summary>
        public UserInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public UserInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此会员）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_UserId;
        /// <summary>
        /// 会员ID
        /// </summary>
        public int UserId
        {
            get { return m_UserId; }
            set { m_UserId = value; }
        }

        private int m_GroupId;
        /// <summary>
        /// 所属会员组ID
        /// </summary>
        public int GroupId
        {
            get { return m_GroupId; }
            set { m_GroupId = value; }
        }

        private string m_GroupName;
        /// <summary>
        /// 会员组名称（Users.GetUserById 取得）
        /// </summary>
        public string GroupName
        {
            get { return m_GroupName; }
            set { m_GroupName = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_LastPassword;
        /// <summary>
        /// 登录凭证中保存的密码，密码修改后与凭证中的不同
        /// </summary>
        public string LastPassword
        {
            get { return m_LastPassword; }
            set { m_LastPassword = value; }
        }

        private int m_UserExp;
        /// <summary>
        /// 会员的积分
        /// </summary>
        public int UserExp
        {
            get { return m_UserExp; }
            set { m_UserExp = value; }
        }

        private bool m_IsInheritGroupRole;
        /// <summary>
        /// 是否继承会员组的权限
        /// </summary>
        public bool IsInheritGroupRole
        {
            get { return m_IsInheritGroupRole; }
            set { m_IsInheritGroupRole = value; }
        }

        private string m_UserSetting;
        /// <summary>
        /// 会员自己的权限设置（UserPurviewInfo 的 XML 序列化），不继承会员组权限时使用
        /// </summary>
        public string UserSetting
        {
            get { return m_UserSetting; }
            set { m_UserSetting = value; }
        }

        private UserPurviewInfo m_UserPurview;
        /// <summary>
        /// 会员的权限：继承会员组权限或没有自己的设置时为会员组的设置，否则为会员自己的设置
        /// </summary>
        public UserPurviewInfo UserPurview
        {
            get { return m_UserPurview; }
            set { m_UserPurview = value; }
        }

        private int m_QAPoint;
        /// <summary>
        /// 问答积分
        /// </summary>
        public int QAPoint
        {
            get { return m_QAPoint; }
            set { m_QAPoint = value; }
        }

        private string m_GetPasswordSid;
        /// <summary>
        /// 找回密码时发出的安全码（MD5）
        /// </summary>
        public string GetPasswordSid
        {
            get { return m_GetPasswordSid; }
            set { m_GetPasswordSid = value; }
        }

        private DateTime? m_GetPasswordTime;
        /// <summary>
        /// 找回密码的安全码发出的时间
        /// </summary>
        public DateTime? GetPasswordTime
        {
            get { return m_GetPasswordTime; }
            set { m_GetPasswordTime = value; }
        }


        private string m_UserPassword;
        /// <summary>
        /// 登录密码（MD5）
        /// </summary>
        public string UserPassword
        {
            get { return m_UserPassword; }
            set { m_UserPassword = value; }
        }

        private string m_PayPassword;
        /// <summary>
        /// 支付密码（MD5）
        /// </summary>
        public string PayPassword
        {
            get { return m_PayPassword; }
            set { m_PayPassword = value; }
        }

        private string m_Email;
        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
        }

        private string m_Question;
        /// <summary>
        /// 找回密码的提示问题
        /// </summary>
        public string Question
        {
            get { return m_Question; }
            set { m_Question = value; }
        }

        private string m_Answer;
        /// <summary>
        /// 提示问题的答案（MD5）
        /// </summary>
        public string Answer
        {
            get { return m_Answer; }
            set { m_Answer = value; }
        }

        private UserStatus m_Status;
        /// <summary>
        /// 会员状态
        /// </summary>
        public UserStatus Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        private string m_CheckNum;
        /// <summary>
        /// 注册时邮件验证的验证码
        /// </summary>
        public string CheckNum
        {
            get { return m_CheckNum; }
            set { m_CheckNum = value; }
        }

        private DateTime m_RegTime;
        /// <summary>
        /// 注册时间
        /// </summary>
        public DateTime RegTime
        {
            get { return m_RegTime; }
            set { m_RegTime = value; }
        }

        private DateTime m_JoinTime;
        /// <summary>
        /// 加入会员组的时间
        /// </summary>
        public DateTime JoinTime
        {
            get { return m_JoinTime; }
            set { m_JoinTime = value; }
        }

        private DateTime? m_EndTime;
        /// <summary>
        /// 有效期截止时间
        /// </summary>
        public DateTime? EndTime
        {
            get { return m_EndTime; }
            set { m_EndTime = value; }
        }

        /// <summary>
        /// 有效期还剩的天数（今天截止为 0，已过期为负数）；没有截止时间时为 int.MaxValue
        /// </summary>
        public int EndDays
        {
            get { return m_EndTime.HasValue ? (m_EndTime.Value.Date - DateTime.Today).Days : int.MaxValue; }
        }

        private int m_UserPoint;
        /// <summary>
        /// 点券
        /// </summary>
        public int UserPoint
        {
            get { return m_UserPoint; }
            set { m_UserPoint = value; }
        }

        private decimal m_Balance;
        /// <summary>
        /// 资金余额
        /// </summary>
        public decimal Balance
        {
            get { return m_Balance; }
            set { m_Balance = value; }
        }

        private decimal m_ConsumeMoney;
        /// <summary>
        /// 累计消费金额
        /// </summary>
        public decimal ConsumeMoney
        {
            get { return m_ConsumeMoney; }
            set { m_ConsumeMoney = value; }
        }

        private int m_PostItems;
        /// <summary>
        /// 发表的信息数
        /// </summary>
        public int PostItems
        {
            get { return m_PostItems; }
            set { m_PostItems = value; }
        }

        private int m_PassedItems;
        /// <summary>
        /// 已通过审核的信息数
        /// </summary>
        public int PassedItems
        {
            get { return m_PassedItems; }
            set { m_PassedItems = value; }
        }

        private int m_ClientId;
        /// <summary>
        /// 会员所属的客户ID（PE_Client），0 为不是客户
        /// </summary>
        public int ClientId
        {
            get { return m_ClientId; }
            set { m_ClientId = value; }
        }

        private string m_UserFace;
        /// <summary>
        /// 头像地址
        /// </summary>
        public string UserFace
        {
            get { return m_UserFace; }
            set { m_UserFace = value; }
        }

        private int m_FaceWidth;
        /// <summary>
        /// 头像宽度
        /// </summary>
        public int FaceWidth
        {
            get { return m_FaceWidth; }
            set { m_FaceWidth = value; }
        }

        private int m_FaceHeight;
        /// <summary>
        /// 头像高度
        /// </summary>
        public int FaceHeight
        {
            get { return m_FaceHeight; }
            set { m_FaceHeight = value; }
        }

        private string m_Sign;
        /// <summary>
        /// 签名
        /// </summary>
        public string Sign
        {
            get { return m_Sign; }
            set { m_Sign = value; }
        }

        private int m_PrivacySetting;
        /// <summary>
        /// 隐私设定
        /// </summary>
        public int PrivacySetting
        {
            get { return m_PrivacySetting; }
            set { m_PrivacySetting = value; }
        }

        private string m_UserCultureName;
        /// <summary>
        /// 会员选用的语言（区域名称，如 zh-CN）；不保存在会员表中，为空时用站点的语言
        /// </summary>
        public string UserCultureName
        {
            get { return m_UserCultureName; }
            set { m_UserCultureName = value; }
        }
        #endregion
    }
}
