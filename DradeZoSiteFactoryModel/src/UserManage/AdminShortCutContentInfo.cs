namespace DradeZo.SiteFactory.Model.UserManage
{
    /// <summary>
    /// 管理员的快捷录入内容（PE_AdminShortCutContent），编辑器的快捷录入插件从中选取
    /// </summary>
    public class AdminShortCutContentInfo
    {
        /// <summary>
        /// 初始化 AdminShortCutContentInfo 类的新实例。
        /// </summary>
        public AdminShortCutContentInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public AdminShortCutContentInfo(bool isNull)
        {
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录（此管理员没有快捷录入内容）
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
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

        private string m_Content;
        /// <summary>
        /// 快捷录入内容，各条之间以 {#$$$#} 分隔
        /// </summary>
        public string Content
        {
            get { return m_Content; }
            set { m_Content = value; }
        }

        #endregion
    }
}
