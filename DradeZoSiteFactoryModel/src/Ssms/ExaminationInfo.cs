namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 统一考试
    /// </summary>
    public class ExaminationInfo
    {
        /// <summary>
        /// 初始化 ExaminationInfo 类的新实例。
        /// </summary>
        public ExaminationInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public ExaminationInfo(bool isNull)
        {
        }

        #region 属性

        private int m_ExaminationId;
        /// <summary>
        /// 考试ID
        /// </summary>
        public int ExaminationId
        {
            get { return m_ExaminationId; }
            set { m_ExaminationId = value; }
        }

        private string m_ExaminationIdName;
        /// <summary>
        /// 考试名称（ExaminationName 列）
        /// </summary>
        public string ExaminationIdName
        {
            get { return m_ExaminationIdName; }
            set { m_ExaminationIdName = value; }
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

        private bool m_Locked;
        /// <summary>
        /// 锁定状态（GetTestList 只列出值为 true 的考试）
        /// </summary>
        public bool Locked
        {
            get { return m_Locked; }
            set { m_Locked = value; }
        }

        #endregion
    }
}
