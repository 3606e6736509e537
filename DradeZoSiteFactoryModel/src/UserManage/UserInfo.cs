using System;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员（PE_Users）
    /// </summary>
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

        private string m_UserName;
        /// <summary>
        /// 会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private string m_Email;
        /// <summary>
        /// 电子邮件
        /// </summary>
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; }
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

        #endregion
    }
}
