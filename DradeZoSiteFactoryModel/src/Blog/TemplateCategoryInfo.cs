/*
 * Holds one blog template category as an ID, a name and a Data string. An IsNull flag, set only
 * through the bool constructor, marks a missing record.
 */
namespace DradeZo.SiteFactory.Model.Blog
{
    /// <summary>
    /// 博客模板分类
    /// </summary>
    public class TemplateCategoryInfo
    {
        /// <summary>
        /// 初始化 TemplateCategoryInfo 类的新实例。
        /// </summary>
        public TemplateCategoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public TemplateCategoryInfo(bool isNull)
        {
            // Leaves CategoryID at 0 and both strings null.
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

        /// <summary>
        /// The key that BlogTemplateInfo.CategoryID refers to.
        /// </summary>
        private int m_CategoryID;
        /// <summary>
        /// CategoryID
        /// </summary>
        public int CategoryID
        {
            get { return m_CategoryID; }
            set { m_CategoryID = value; }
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
        /// An opaque string that this class does not parse.
        /// </summary>
        private string m_Data;
        /// <summary>
        /// Data
        /// </summary>
        public string Data
        {
            get { return m_Data; }
            set { m_Data = value; }
        }

        #endregion
    }
}
