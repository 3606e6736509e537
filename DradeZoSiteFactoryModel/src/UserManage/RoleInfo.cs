/*
 * Holds one administrator role as a mutable object with an id, a name and a description, each in a
 * private field behind a get/set property. It is marked Serializable and, unlike the other record
 * classes here, has no IsNull flag, so a missing role cannot be marked on the object itself.
 */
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

        private string m_RoleName;
        /// <summary>
        /// 角色名
        /// </summary>
        public string RoleName
        {
            get { return m_RoleName; }
            set { m_RoleName = value; }
        }

        private string m_Description;
        /// <summary>
        /// 角色说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        #endregion
    }
}
