/*
 * Holds one question category as a node in a parent-child tree. CategoryID identifies it, ParentID
 * names its parent by number, and ParentName carries the parent's name alongside for display. All
 * are independent get/set properties, and the read-only IsNull flag comes only from the bool
 * constructor.
 */
namespace DradeZo.SiteFactory.Model.QA
{
    /// <summary>
    /// 问题分类（PE_QA_Category）
    /// </summary>
    public class QuestionCategoryInfo
    {
        /// <summary>
        /// 初始化 QuestionCategoryInfo 类的新实例。
        /// </summary>
        public QuestionCategoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public QuestionCategoryInfo(bool isNull)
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

        private int m_CategoryID;
        /// <summary>
        /// CategoryID
        /// </summary>
        public int CategoryID
        {
            get { return m_CategoryID; }
            set { m_CategoryID = value; }
        }

        /// <summary>
        /// Stored as a bare int that defaults to 0. The class does not look it up or compare it
        /// with CategoryID.
        /// </summary>
        private int m_ParentID;
        /// <summary>
        /// 父级ID
        /// </summary>
        public int ParentID
        {
            get { return m_ParentID; }
            set { m_ParentID = value; }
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

        private string m_Description;
        /// <summary>
        /// 说明
        /// </summary>
        public string Description
        {
            get { return m_Description; }
            set { m_Description = value; }
        }

        /// <summary>
        /// ParentName is kept apart from ParentID, so changing ParentID does not update it. A
        /// caller that changes one must set the other to keep them matched.
        /// </summary>
        private string m_ParentName;
        /// <summary>
        /// 父级名称
        /// </summary>
        public string ParentName
        {
            get { return m_ParentName; }
            set { m_ParentName = value; }
        }

        #endregion
    }
}
