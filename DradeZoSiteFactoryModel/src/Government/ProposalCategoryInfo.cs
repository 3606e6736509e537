namespace DradeZo.SiteFactory.Model.Government
{
    /// <summary>
    /// 提案类别（PE_GV_ProposalCategory）
    /// </summary>
    public class ProposalCategoryInfo
    {
        /// <summary>
        /// 初始化 ProposalCategoryInfo 类的新实例。
        /// </summary>
        public ProposalCategoryInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例。
        /// </summary>
        public ProposalCategoryInfo(bool isNull)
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
        /// CategoryID
        /// </summary>
        public int CategoryId
        {
            get { return m_CategoryId; }
            set { m_CategoryId = value; }
        }

        private string m_Name;
        /// <summary>
        /// 名称
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        #endregion
    }
}
