/*
 * Holds one category that a blogger defines for their own posts: its ID, name, owning blog and
 * sort order. An IsNull flag, fixed at construction, marks a missing record.
 */
namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博主自定义分类
    /// </summary>
    public class UserCategoryInfo
    {
        /// <summary>
        /// 初始化 UserCategoryInfo 类的新实例。
        /// </summary>
        public UserCategoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public UserCategoryInfo(bool isNull)
        {
            // Only the flag is set; the other fields stay 0 or null.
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

        private int m_UserCategoryID;
        /// <summary>
        /// ID
        /// </summary>
        public int UserCategoryID
        {
            get { return m_UserCategoryID; }
            set { m_UserCategoryID = value; }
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

        /// <summary>
        /// Ties the category to one blog. Nothing here stops the same name from appearing under
        /// different BlogID values.
        /// </summary>
        private int m_BlogID;
        /// <summary>
        /// BlogID
        /// </summary>
        public int BlogID
        {
            get { return m_BlogID; }
            set { m_BlogID = value; }
        }

        /// <summary>
        /// Stored only; unlike BaseCategoryInfo, this class defines no comparison by it.
        /// </summary>
        private int m_OrderID;
        /// <summary>
        /// 排序
        /// </summary>
        public int OrderID
        {
            get { return m_OrderID; }
            set { m_OrderID = value; }
        }

        #endregion
    }
}
