namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 科目(基础数据)
    /// </summary>
    public class SubjectInfo
    {
        /// <summary>
        /// 初始化 SubjectInfo 类的新实例。
        /// </summary>
        public SubjectInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public SubjectInfo(bool isNull)
        {
        }

        #region 属性

        private int m_SubjectId;
        /// <summary>
        /// 科目ID
        /// </summary>
        public int SubjectId
        {
            get { return m_SubjectId; }
            set { m_SubjectId = value; }
        }

        private string m_SubjectName;
        /// <summary>
        /// 科目名称
        /// </summary>
        public string SubjectName
        {
            get { return m_SubjectName; }
            set { m_SubjectName = value; }
        }

        private int m_Status;
        /// <summary>
        /// 状态
        /// </summary>
        public int Status
        {
            get { return m_Status; }
            set { m_Status = value; }
        }

        #endregion
    }
}
