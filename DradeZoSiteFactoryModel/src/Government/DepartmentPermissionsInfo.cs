/*
 * Links an admin ID to a department ID and a GVOperateCode value as a mutable data object; it has
 * no IsNull flag and no declared constructor, so a new instance holds zeros and the enum value
 * whose underlying number is 0.
 */
using DradeZo.SiteFactory.Enumerations;

namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 部门权限（PE_GV_DepartmentPermissions）
    /// </summary>
    public class DepartmentPermissionsInfo
    {
        #region 属性

        private int m_AdminId;
        /// <summary>
        /// AdminID
        /// </summary>
        public int AdminId
        {
            get { return m_AdminId; }
            set { m_AdminId = value; }
        }

        private int m_DepartmentId;
        /// <summary>
        /// 部门ID
        /// </summary>
        public int DepartmentId
        {
            get { return m_DepartmentId; }
            set { m_DepartmentId = value; }
        }

        /// <summary>
        /// Property and type share the name GVOperateCode, which C# allows inside the class.
        /// </summary>
        private GVOperateCode m_GVOperateCode;
        /// <summary>
        /// GVOperateCode
        /// </summary>
        public GVOperateCode GVOperateCode
        {
            get { return m_GVOperateCode; }
            set { m_GVOperateCode = value; }
        }

        #endregion
    }
}
