namespace DradeZo.SiteGroup.WebService.TransferModel
{
    /// <summary>
    /// 站点的管理员角色
    /// </summary>
    public class RoleTM : BaseTransferModel
    {
        private int m_RoleId;
        private string m_RoleName;
        private string m_Description;

        /// <summary>
        /// 角色ID
        /// </summary>
        public int RoleId
        {
            get { return this.m_RoleId; }
            set { this.m_RoleId = value; }
        }

        /// <summary>
        /// 角色名
        /// </summary>
        public string RoleName
        {
            get { return this.m_RoleName; }
            set { this.m_RoleName = value; }
        }

        /// <summary>
        /// 角色说明
        /// </summary>
        public string Description
        {
            get { return this.m_Description; }
            set { this.m_Description = value; }
        }
    }
}
