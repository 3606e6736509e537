/*
 * Describes how one subject is scored within a unified exam. It links an exam and a subject by ID
 * and holds the full mark plus the thresholds for excellent, good and pass. All values are plain
 * ints stored as set, with no check on their order. Either constructor leaves every property at
 * its default.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 统一考试科目
    /// </summary>
    public class ExaminationSubjectInfo
    {
        /// <summary>
        /// 初始化 ExaminationSubjectInfo 类的新实例。
        /// </summary>
        public ExaminationSubjectInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public ExaminationSubjectInfo(bool isNull)
        {
        }

        #region 属性

        private int m_ExaminationSubjectId;
        /// <summary>
        /// 考试科目ID
        /// </summary>
        public int ExaminationSubjectId
        {
            get { return m_ExaminationSubjectId; }
            set { m_ExaminationSubjectId = value; }
        }

        /// <summary>
        /// Pairs with SubjectId to tie these score rules to one subject of one exam.
        /// </summary>
        private int m_ExaminationId;
        /// <summary>
        /// 考试ID
        /// </summary>
        public int ExaminationId
        {
            get { return m_ExaminationId; }
            set { m_ExaminationId = value; }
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

        /// <summary>
        /// With FullScore 100, thresholds such as ExcellenceScore 90, WellSorce 80 and PassSorce 60
        /// would form descending bands. The class does not enforce that ordering, so inverted
        /// values are stored unchanged.
        /// </summary>
        private int m_FullScore;
        /// <summary>
        /// 满分
        /// </summary>
        public int FullScore
        {
            get { return m_FullScore; }
            set { m_FullScore = value; }
        }

        private int m_ExcellenceScore;
        /// <summary>
        /// 优秀分
        /// </summary>
        public int ExcellenceScore
        {
            get { return m_ExcellenceScore; }
            set { m_ExcellenceScore = value; }
        }

        private int m_WellSorce;
        /// <summary>
        /// 良好分
        /// </summary>
        public int WellSorce
        {
            get { return m_WellSorce; }
            set { m_WellSorce = value; }
        }

        /// <summary>
        /// Like the other scores it defaults to 0, which would let every result pass if left unset.
        /// </summary>
        private int m_PassSorce;
        /// <summary>
        /// 及格分
        /// </summary>
        public int PassSorce
        {
            get { return m_PassSorce; }
            set { m_PassSorce = value; }
        }

        #endregion
    }
}
