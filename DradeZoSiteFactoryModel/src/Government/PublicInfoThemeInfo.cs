/*
 * Holds one public-information theme with parent and root ids, a sort order, a title and a
 * description. It stores the tree position as plain ints and leaves keeping them consistent to
 * callers, and PublicInformationInfo refers to themes through an int ThemeId.
 */
namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 政务公开主题（PE_GV_PublicInfoTheme）
    /// </summary>
    public class PublicInfoThemeInfo
    {
        /// <summary>
        /// 初始化 PublicInfoThemeInfo 类的新实例。
        /// </summary>
        public PublicInfoThemeInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public PublicInfoThemeInfo(bool isNull)
        {
            // IsNull has no setter, so passing true here is the only way to build an instance that
            // reports a missing row.
            m_IsNull = isNull;
        }

        #region 属性

        private bool m_IsNull;
        /// <summary>
        /// 是否为空记录
        /// </summary>
        public bool IsNull
        {
            get { return m_IsNull; }
        }

        private int m_ThemeId;
        /// <summary>
        /// ThemeID
        /// </summary>
        public int ThemeId
        {
            get { return m_ThemeId; }
            set { m_ThemeId = value; }
        }

        /// <summary>
        /// Unlike PublicCatalogInfo, this class has no Depth, ArrChild or ParentPath, so a theme's
        /// level can only be worked out from ParentId and RootId.
        /// </summary>
        private int m_ParentId;
        /// <summary>
        /// 父级ID
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        private int m_RootId;
        /// <summary>
        /// RootID
        /// </summary>
        public int RootId
        {
            get { return m_RootId; }
            set { m_RootId = value; }
        }

        private int m_OrderId;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderId
        {
            get { return m_OrderId; }
            set { m_OrderId = value; }
        }

        private string m_ThemeTitle;
        /// <summary>
        /// ThemeTitle
        /// </summary>
        public string ThemeTitle
        {
            get { return m_ThemeTitle; }
            set { m_ThemeTitle = value; }
        }

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        #endregion
    }
}
