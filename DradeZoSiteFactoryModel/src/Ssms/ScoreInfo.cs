/*
 * Carries one score record: the student it belongs to, located by node, school, grade and class
 * IDs, plus the test, the subject, the mark itself, and a target mark with status codes. Every
 * property is a plain get/set over a private field, so an instance is filled field by field and
 * any value left unset stays at zero.
 */
namespace DradeZo.SiteFactory.Model.Ssms
{
    /// <summary>
    /// 成绩
    /// </summary>
    public class ScoreInfo
    {
        /// <summary>
        /// 初始化 ScoreInfo 类的新实例。
        /// </summary>
        public ScoreInfo()
        {
        }

        /// <summary>
        /// 数据访问层查无此记录时以 true 构造的实例；没有调用方读取这一标志，各属性保持默认值。
        /// </summary>
        public ScoreInfo(bool isNull)
        {
        }

        #region 属性

        private int m_ScoreId;
        /// <summary>
        /// 成绩ID
        /// </summary>
        public int ScoreId
        {
            get { return m_ScoreId; }
            set { m_ScoreId = value; }
        }

        private int m_NodeId;
        /// <summary>
        /// 节点ID
        /// </summary>
        public int NodeId
        {
            get { return m_NodeId; }
            set { m_NodeId = value; }
        }

        /// <summary>
        /// The school, grade and class IDs are stored beside StudentId as separate values. This
        /// class does not check that they agree with the student's own record.
        /// </summary>
        private int m_SchoolId;
        /// <summary>
        /// 学校ID
        /// </summary>
        public int SchoolId
        {
            get { return m_SchoolId; }
            set { m_SchoolId = value; }
        }

        private int m_GradeId;
        /// <summary>
        /// 年级ID
        /// </summary>
        public int GradeId
        {
            get { return m_GradeId; }
            set { m_GradeId = value; }
        }

        private int m_ClassId;
        /// <summary>
        /// 班级ID
        /// </summary>
        public int ClassId
        {
            get { return m_ClassId; }
            set { m_ClassId = value; }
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

        private int m_TestId;
        /// <summary>
        /// 考试ID
        /// </summary>
        public int TestId
        {
            get { return m_TestId; }
            set { m_TestId = value; }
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
        /// Score is a float, so a mark such as 87.5 keeps its fraction.
        /// </summary>
        private float m_Score;
        /// <summary>
        /// 分数
        /// </summary>
        public float Score
        {
            get { return m_Score; }
            set { m_Score = value; }
        }

        /// <summary>
        /// The status is stored as a bare int whose meaning is fixed outside this class, and an
        /// unset value reads as 0.
        /// </summary>
        private int m_ScoreStatus;
        /// <summary>
        /// 成绩状态
        /// </summary>
        public int ScoreStatus
        {
            get { return m_ScoreStatus; }
            set { m_ScoreStatus = value; }
        }

        /// <summary>
        /// TargetScore is an int, unlike Score, so a target can only hold whole numbers.
        /// </summary>
        private int m_TargetScore;
        /// <summary>
        /// 目标分数
        /// </summary>
        public int TargetScore
        {
            get { return m_TargetScore; }
            set { m_TargetScore = value; }
        }

        private int m_TargetScoreStatus;
        /// <summary>
        /// 目标分数状态
        /// </summary>
        public int TargetScoreStatus
        {
            get { return m_TargetScoreStatus; }
            set { m_TargetScoreStatus = value; }
        }

        #endregion
    }
}
