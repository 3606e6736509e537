namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博客文摘分类
    /// </summary>
    public class CategoryInfo
    {
        /// <summary>
        /// 初始化 CategoryInfo 类的新实例。
        /// </summary>
        public CategoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public CategoryInfo(bool isNull)
        {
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

        private int m_CategoryId;
        /// <summary>
        /// ID
        /// </summary>
        public int CategoryId
        {
            get { return m_CategoryId; }
            set { m_CategoryId = value; }
        }

        private int m_OrderID;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderID
        {
            get { return m_OrderID; }
            set { m_OrderID = value; }
        }

        private string m_CategoryName;
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName
        {
            get { return m_CategoryName; }
            set { m_CategoryName = value; }
        }

        #endregion
    }
}
