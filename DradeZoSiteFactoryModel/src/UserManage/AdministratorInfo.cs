/*
 * Holds one administrator record as a plain mutable object, with each value in a private backing
 * field behind a property; nothing here validates, hashes or compares values. IsNull has no
 * setter, so the bool constructor is the only way to get a true value. The parameterless
 * constructor leaves IsNull false and every other field at its default. Callers should test IsNull
 * before trusting the other properties, because a null-record instance carries zero, null and
 * false values that look like a real but empty administrator.
 */
using System;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 管理员（PE_Admin）
    /// </summary>
    public class AdministratorInfo
    {
        /// <summary>
        /// 初始化 AdministratorInfo 类的新实例。
        /// </summary>
        public AdministratorInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public AdministratorInfo(bool isNull)
        {
            // Only the flag is set. AdminId stays 0 and every string stays null, so such an
            // instance is told apart from a real record by IsNull alone, not by its key.
            m_IsNull = isNull;
        }

        #region 属性

        /// <summary>
        /// Has no setter, so an instance's null state is fixed at construction and cannot be
        /// flipped by later assignments.
        /// </summary>
        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（没有此管理员）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_AdminId;
        /// <summary>
        /// 管理员ID
        /// </summary>
        public int AdminId
        {
            get { return m_AdminId; }
            set { m_AdminId = value; }
        }

        private string m_AdminName;
        /// <summary>
        /// 管理员名
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        /// <summary>
        /// Stored exactly as assigned; this class does no hashing or format check, so the caller
        /// must supply the already hashed text.
        /// </summary>
        private string m_AdminPassword;
        /// <summary>
        /// 密码（MD5，32 位小写十六进制）
        /// </summary>
        public string AdminPassword
        {
            get { return m_AdminPassword; }
            set { m_AdminPassword = value; }
        }

        private string m_UserName;
        /// <summary>
        /// 对应的前台会员名
        /// </summary>
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; }
        }

        private bool m_EnableMultiLogOn;
        /// <summary>
        /// 是否允许多人同时使用此帐号登录
        /// </summary>
        public bool EnableMultiLogOn
        {
            get { return m_EnableMultiLogOn; }
            set { m_EnableMultiLogOn = value; }
        }

        /// <summary>
        /// Only a stored string here; no matching against a login credential happens in this class.
        /// </summary>
        private string m_RndPassword;
        /// <summary>
        /// 每次登录时生成的随机密码，登录凭证中保存同一值
        /// </summary>
        public string RndPassword
        {
            get { return m_RndPassword; }
            set { m_RndPassword = value; }
        }

        private int m_LoginTimes;
        /// <summary>
        /// 登录次数
        /// </summary>
        public int LoginTimes
        {
            get { return m_LoginTimes; }
            set { m_LoginTimes = value; }
        }

        private string m_LastLogOnIP;
        /// <summary>
        /// 最后登录IP
        /// </summary>
        public string LastLogOnIP
        {
            get { return m_LastLogOnIP; }
            set { m_LastLogOnIP = value; }
        }

        /// <summary>
        /// Nullable, so a record can hold no time at all (HasValue false), which is distinct from
        /// any real timestamp such as DateTime.MinValue.
        /// </summary>
        private DateTime? m_LastLogOnTime;
        /// <summary>
        /// 最后登录时间
        /// </summary>
        public DateTime? LastLogOnTime
        {
            get { return m_LastLogOnTime; }
            set { m_LastLogOnTime = value; }
        }

        private bool m_IsLock;
        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool IsLock
        {
            get { return m_IsLock; }
            set { m_IsLock = value; }
        }

        private bool m_EnableModifyPassword;
        /// <summary>
        /// 是否允许修改自己的密码
        /// </summary>
        public bool EnableModifyPassword
        {
            get { return m_EnableModifyPassword; }
            set { m_EnableModifyPassword = value; }
        }

        private DateTime? m_LastLogOffTime;
        /// <summary>
        /// 最后退出时间
        /// </summary>
        public DateTime? LastLogOffTime
        {
            get { return m_LastLogOffTime; }
            set { m_LastLogOffTime = value; }
        }

        private string m_Hash;
        /// <summary>
        /// 密码校验值，见 Administrators.GetAuthenticatePassHash
        /// </summary>
        public string Hash
        {
            get { return m_Hash; }
            set { m_Hash = value; }
        }

        /// <summary>
        /// Plain comma-separated text; nothing here splits it, trims it or removes duplicates, so
        /// any membership test has to parse it itself.
        /// </summary>
        private string m_RoleList;
        /// <summary>
        /// 所属角色的名称，以逗号分隔（只属于超级管理员角色时为“超级管理员”）
        /// </summary>
        public string RoleList
        {
            get { return m_RoleList; }
            set { m_RoleList = value; }
        }

        #endregion
    }
}
