namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 目标分数
    /// </summary>
    public class TargeScoreInfo
    {
        /// <summary>
        /// 初始化 TargeScoreInfo 类的新实例。
        /// </summary>
        public TargeScoreInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public TargeScoreInfo(bool isNull)
        {
        }

        #region 属性

        private int m_TargeScoreId;
        /// <summary>
        /// 目标分数ID（TargetScoreId 列）
        /// </summary>
        public int TargeScoreId
        {
            get { return m_TargeScoreId; }
            set { m_TargeScoreId = value; }
        }

        private int m_StudentId;
        /// <summary>
        /// 学生ID
        /// </summary>
        public int StudentId
        {
            get { return m_StudentId; }
            set { m_StudentId = value; }
        }

        private int m_SubjectId;
        /// <summary>
        /// 科目ID
        /// </summary>
        public int SubjectId
        {
            get { return m_SubjectId; }
            set { m_SubjectId = value; }
        }

        private float m_TargeScore;
        /// <summary>
        /// 目标分数（TargetScore 列）
        /// </summary>
        public float TargeScore
        {
            get { return m_TargeScore; }
            set { m_TargeScore = value; }
        }

        #endregion
    }
}
