namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 会员或会员组的权限设置，以 XML 序列化后保存在 PE_Users.UserSetting 或 PE_UserGroups.GroupSetting 中
    /// </summary>
    public class UserPurviewInfo
    {
        /// <summary>
        /// 初始化 UserPurviewInfo 类的新实例。
        /// </summary>
        public UserPurviewInfo()
        {
        }

        /// <summary>
        /// 没有保存权限设置时以 true 构造的实例。
        /// </summary>
        public UserPurviewInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空设置（没有保存的权限设置）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private string m_AllCheckCode;
        /// <summary>
        /// 拥有的前台权限检查码，以逗号分隔并以逗号结尾：CheckCode 中的码为其整数值，其他码为码文字的 MD5
        /// </summary>
        public string AllCheckCode
        {
            get { return m_AllCheckCode; }
            set { m_AllCheckCode = value; }
        }

        private int m_MaxPublicInfoOneDay;
        /// <summary>
        /// 每天最多可发表的内容数，0 为不限
        /// </summary>
        public int MaxPublicInfoOneDay
        {
            get { return m_MaxPublicInfoOneDay; }
            set { m_MaxPublicInfoOneDay = value; }
        }

        #endregion
    }
}
