namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 管理员的个人设置（PE_AdminProfile）：工作台的挂件布局和快捷菜单
    /// </summary>
    public class AdminProfileInfo
    {
        /// <summary>
        /// 初始化 AdminProfileInfo 类的新实例。
        /// </summary>
        public AdminProfileInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public AdminProfileInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（此管理员还没有个人设置）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private string m_AdminName;
        /// <summary>
        /// 管理员名；没有个人设置时也为所查的管理员名，以便添加
        /// </summary>
        public string AdminName
        {
            get { return m_AdminName; }
            set { m_AdminName = value; }
        }

        private string m_WebPartSetting;
        /// <summary>
        /// 工作台的挂件布局（widgets.xml 的内容，见 WidgetXML）
        /// </summary>
        public string WebPartSetting
        {
            get { return m_WebPartSetting; }
            set { m_WebPartSetting = value; }
        }

        private string m_QuickLinksConfig;
        /// <summary>
        /// 快捷菜单：后台菜单项的 id，按显示顺序以逗号分隔；null 时显示菜单文件中的默认快捷菜单
        /// </summary>
        public string QuickLinksConfig
        {
            get { return m_QuickLinksConfig; }
            set { m_QuickLinksConfig = value; }
        }

        #endregion
    }
}
