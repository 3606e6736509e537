namespace DradeZo.SiteFactory.Model.Recruitment
{
    /// <summary>
    /// 职位类别
    /// </summary>
    public class JobTypeInfo
    {
        #region 属性

        private int m_TypeId;
        /// <summary>
        /// TypeID
        /// </summary>
        public int TypeId
        {
            get { return m_TypeId; }
            set { m_TypeId = value; }
        }

        private int m_ParentId;
        /// <summary>
        /// 父级ID
        /// </summary>
        public int ParentId
        {
            get { return m_ParentId; }
            set { m_ParentId = value; }
        }

        private string m_TypeName;
        /// <summary>
        /// 类型名称
        /// </summary>
        public string TypeName
        {
            get { return m_TypeName; }
            set { m_TypeName = value; }
        }

        private string m_ParentName;
        /// <summary>
        /// 父级名称
        /// </summary>
        public string ParentName
        {
            get { return m_ParentName; }
            set { m_ParentName = value; }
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

        private string m_PTID;
        /// <summary>
        /// 选中项的值（父类别ID|类别ID）
        /// </summary>
        public string PTID
        {
            get { return m_PTID; }
            set { m_PTID = value; }
        }

        #endregion
    }
}
