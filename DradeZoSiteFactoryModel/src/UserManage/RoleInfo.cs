using System;

namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 管理员角色
    /// </summary>
    [Serializable]
    public class RoleInfo
    {
        #region 属性

        private int m_RoleId;
        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleId
        {
            get { return m_RoleId; }
            set { m_RoleId = value; }
        }

        #endregion
    }
}
