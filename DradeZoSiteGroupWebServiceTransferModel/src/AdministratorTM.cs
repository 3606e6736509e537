using System;

namespace DradeZo.SiteGroup.WebService.TransferModel
{
    /// <summary>
    /// 站点的管理员
    /// </summary>
    public class AdministratorTM : BaseTransferModel
    {
        private int m_AdminId;
        private string m_AdminName;
        private string m_AdminPassword;
        private string m_UserName;
        private bool m_EnableModifyPassword;
        private bool m_EnableMultiLogOn;
        private string m_Hash;
        private bool m_IsLock;
        private DateTime? m_LastLogOffTime;
        private string m_RndPassword;
        private string m_RoleList;

        /// <summary>
        /// 管理员ID
        /// </summary>
        public int AdminId
        {
            get { return this.m_AdminId; }
            set { this.m_AdminId = value; }
        }

        /// <summary>
        /// 管理员名
        /// </summary>
        public string AdminName
        {
            get { return this.m_AdminName; }
            set { this.m_AdminName = value; }
        }

        /// <summary>
        /// 密码（MD5）
        /// </summary>
        public string AdminPassword
        {
            get { return this.m_AdminPassword; }
            set { this.m_AdminPassword = value; }
        }

        /// <summary>
        /// 对应的前台会员名
        /// </summary>
        public string UserName
        {
            get { return this.m_UserName; }
            set { this.m_UserName = value; }
        }

        /// <summary>
        /// 是否允许修改密码
        /// </summary>
        public bool EnableModifyPassword
        {
            get { return this.m_EnableModifyPassword; }
            set { this.m_EnableModifyPassword = value; }
        }

        /// <summary>
        /// 是否允许多人同时使用此帐号登录
        /// </summary>
        public bool EnableMultiLogOn
        {
            get { return this.m_EnableMultiLogOn; }
            set { this.m_EnableMultiLogOn = value; }
        }

        /// <summary>
        /// 密码的验证散列
        /// </summary>
        public string Hash
        {
            get { return this.m_Hash; }
            set { this.m_Hash = value; }
        }

        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool IsLock
        {
            get { return this.m_IsLock; }
            set { this.m_IsLock = value; }
        }

        /// <summary>
        /// 最后退出时间
        /// </summary>
        public DateTime? LastLogOffTime
        {
            get { return this.m_LastLogOffTime; }
            set { this.m_LastLogOffTime = value; }
        }

        /// <summary>
        /// 随机密码
        /// </summary>
        public string RndPassword
        {
            get { return this.m_RndPassword; }
            set { this.m_RndPassword = value; }
        }

        /// <summary>
        /// 所属角色
        /// </summary>
        public string RoleList
        {
            get { return this.m_RoleList; }
            set { this.m_RoleList = value; }
        }
    }
}
